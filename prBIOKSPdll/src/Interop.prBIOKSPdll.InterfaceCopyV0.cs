/*
 * Declares the managed view of a COM interface, so that .NET code can call a native component
 * through the runtime's COM wrapper. Its members open and close communication channels: a serial
 * port, a remote address, UDP, a TCP client and a TCP server. Others set up devices of several
 * models under an application id and a node id, then send per-node commands for configuration,
 * outputs, relays, the display, logs, users and argument arrays. No managed state lives here; each
 * call goes straight to the COM object, and results come back as return values or through ref
 * parameters that the server writes. Calls are bound by vtable slot and by DispId, so the
 * declarations must stay in step with the component's type library.
 */
namespace prBIOKSPdll
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;

	/// <summary>
	/// ComImport with this Guid makes the runtime treat the interface as the COM interface with
	/// that IID, not as an ordinary managed type. Casting a COM object to it performs a
	/// QueryInterface for this Guid, which surfaces as InvalidCastException if the object lacks it.
	/// With no InterfaceType attribute the runtime treats the interface as dual, so the order of
	/// the members below fixes their vtable slots; inserting, removing or reordering a member
	/// shifts every later call onto the wrong native method.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.TypeLibType((short) 16)]
	[System.Runtime.InteropServices.Guid("B89ED29D-7D59-450C-A6AB-C803820FD55D")]
	public interface BIOKSPdll___v0
	{
		/// <summary>
		/// InternalCall marks the body as supplied by the runtime's COM wrapper, which is why no
		/// managed implementation exists; the same pattern repeats on every member. No member sets
		/// PreserveSig, so a failing HRESULT from the server surfaces as an exception rather than
		/// as a return value. The returned BSTR is copied into a managed string by the marshaller.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809505)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		string GetVersion();
		/// <summary>
		/// iPortNo is in/out, so the caller must pass a variable, and the server may write a
		/// different number back into it. sParam is also in/out and optional; when it is omitted,
		/// compilers that honor Optional and DefaultParameterValue pass "19200,n,8,1", which
		/// follows the usual serial-settings order of speed, parity, data bits and stop bits.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809506)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte OpenPortCom([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref byte iPortNo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.Out] [System.Runtime.InteropServices.DefaultParameterValue("19200,n,8,1")] ref string sParam);
		/// <summary>
		/// Both port parameters are 16-bit signed, so they hold -32768 to 32767; a port above 32767
		/// fits only through an unchecked cast, so 40000 becomes -25536. When omitted, the remote
		/// port defaults to 1001 and the local port to 0, the same defaults as OpenPortTCP.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809507)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte OpenPortRem([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string sAddress, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue((short) 1001)] short iRemotePort, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue((short) 0)] short iLocalPort);
		/// <summary>
		/// Takes only a local port, which defaults to 6001 when omitted; the remote and TCP
		/// variants instead default a remote port to 1001 and a local port to 0.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809508)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte OpenPortUDP([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string sAddress, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue((short) 6001)] short iLocalPort);
		/// <summary>
		/// Has the same parameters and defaults as OpenPortRem but a separate DispId and vtable
		/// slot, so the two are distinct native methods even though managed callers see identical
		/// signatures.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809509)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte OpenPortTCP([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string sAddress, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue((short) 1001)] short iRemotePort, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue((short) 0)] short iLocalPort);
		/// <summary>
		/// The only member that returns nothing, so a failure here can reach managed code only as
		/// an exception from a failing HRESULT, never as a result byte.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809510)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ClosePort();
		/// <summary>
		/// The id bytes and Model go in by value. sIPAddress is optional and in/out with an
		/// empty-string default, so the server may return an address in the same variable.
		/// SetUpKBIO2, SetUpFingerVein and SetUpBiomaxPlus share this exact parameter shape and
		/// differ only by slot and DispId, so calling the wrong one still compiles.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809511)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SetUpBIOMAX2([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte Model, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue("")] [System.Runtime.InteropServices.Out] ref string sIPAddress);
		[System.Runtime.InteropServices.DispId(1610809512)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SetUpKBIO2([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte Model, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue("")] [System.Runtime.InteropServices.Out] ref string sIPAddress);
		/// <summary>
		/// Like most per-node members it takes the uiAppId and uiNodeId pair first. The byte result
		/// is whatever the component reports; this interface attaches no meaning to it.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809513)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte TestNodeLink([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		[System.Runtime.InteropServices.DispId(1610809514)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte HotReset([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		/// <summary>
		/// Returns a single byte, whereas GetVersion returns a string. GetFirmwareVersion3 has the
		/// same signature but is a separate native method.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809515)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte GetFirmwareVersion([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		/// <summary>
		/// Param and ValPar are both single bytes. GetConfig reads by the same Param byte, while
		/// SetConfigNet takes its value as a BSTR string instead of a byte.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809516)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SetConfig([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte Param, [System.Runtime.InteropServices.In] byte ValPar);
		[System.Runtime.InteropServices.DispId(1610809517)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte GetConfig([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte Param);
		[System.Runtime.InteropServices.DispId(1610809518)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SetConfigNet([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte Param, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string ValPar);
		[System.Runtime.InteropServices.DispId(1610809519)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte GetConfigNet([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte Param);
		/// <summary>
		/// SelCfg is optional and is passed as 0 when the caller omits it.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809520)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte FactoryConfig([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue((byte) 0)] byte SelCfg);
		[System.Runtime.InteropServices.DispId(1610809521)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte ApplyConfig([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		/// <summary>
		/// Pairs with SwitchDigitalOutput: this member takes a byte TTime, while the switch variant
		/// takes a bool Mode. The same pairing recurs for relays and for the backlight.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809522)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte ActivateDigitalOutput([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte NumOut, [System.Runtime.InteropServices.In] byte TTime);
		/// <summary>
		/// Mode has no MarshalAs, and COM interop marshals bool as VARIANT_BOOL by default, so true
		/// crosses as -1 and false as 0. The same holds for every bool Mode parameter in this
		/// interface.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809523)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SwitchDigitalOutput([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte NumOut, [System.Runtime.InteropServices.In] bool Mode);
		[System.Runtime.InteropServices.DispId(1610809524)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte ActivateRelay([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte NumRelay, [System.Runtime.InteropServices.In] byte TTime);
		[System.Runtime.InteropServices.DispId(1610809525)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SwitchRelay([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte NumRelay, [System.Runtime.InteropServices.In] bool Mode);
		[System.Runtime.InteropServices.DispId(1610809526)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte ClearDisplay([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		/// <summary>
		/// Text crosses as a length-prefixed UTF-16 BSTR, and a null managed string becomes a null
		/// BSTR. WriteDisplay2 carries TLight and TBeep bytes alongside the text.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809527)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte WriteDisplay([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string Text);
		[System.Runtime.InteropServices.DispId(1610809528)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte WriteDisplay2([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string Text, [System.Runtime.InteropServices.In] byte TLight, [System.Runtime.InteropServices.In] byte TBeep);
		[System.Runtime.InteropServices.DispId(1610809529)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte ActivateBacklight([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte TTime);
		[System.Runtime.InteropServices.DispId(1610809530)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SwitchBacklight([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] bool Mode);
		[System.Runtime.InteropServices.DispId(1610809531)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte TxDigitalInput([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		/// <summary>
		/// NumReader is a plain byte, so any limit on accepted values is enforced only by the
		/// component, not by this declaration.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809532)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte GetStatusReader([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte NumReader);
		[System.Runtime.InteropServices.DispId(1610809533)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte EnableOptBar([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		[System.Runtime.InteropServices.DispId(1610809534)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte DisableOptBar([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		/// <summary>
		/// Neither string is optional, so both Ins and Data must be supplied after the NumUART
		/// byte. Each crosses as its own BSTR.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809535)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte OutputUART([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte NumUART, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string Ins, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string Data);
		[System.Runtime.InteropServices.DispId(1610809536)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte LockTerminal([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] bool Mode);
		[System.Runtime.InteropServices.DispId(1610809537)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SetOfflineMode([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] bool Mode);
		[System.Runtime.InteropServices.DispId(1610809538)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte GetTALogCount([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		/// <summary>
		/// MSByte and LSByte are in/out refs: their current values are sent, and the server may
		/// overwrite them on return. C# already requires both to be definitely assigned before the
		/// call.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809539)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte GetTALog([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref byte MSByte, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref byte LSByte);
		[System.Runtime.InteropServices.DispId(1610809540)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte DelAllTALog([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		[System.Runtime.InteropServices.DispId(1610809541)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte AccessValidation([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte Validation);
		[System.Runtime.InteropServices.DispId(1610809542)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte UserNum([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		[System.Runtime.InteropServices.DispId(1610809543)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte UserGet([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte Param);
		/// <summary>
		/// UserChk, UserAdd and UserDel share one signature, the id pair plus an sUserId string,
		/// and differ only by slot and DispId. UserDelAll drops the string.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809544)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte UserChk([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string sUserId);
		[System.Runtime.InteropServices.DispId(1610809545)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte UserAdd([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string sUserId);
		[System.Runtime.InteropServices.DispId(1610809546)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte UserDel([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string sUserId);
		[System.Runtime.InteropServices.DispId(1610809547)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte UserDelAll([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		[System.Runtime.InteropServices.DispId(1610809548)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte GetCrashInfo([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		[System.Runtime.InteropServices.DispId(1610809549)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte ClearCrashInfo([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		[System.Runtime.InteropServices.DispId(1610809552)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte GetFirmwareVersion3([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId);
		/// <summary>
		/// Like the other channel-level members it takes no app or node id. iLocalPort has no
		/// default and carries the same 16-bit signed range limit as the other port parameters.
		/// Unlike ClosePort, CloseServerTCP returns a byte.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809555)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte OpenServerTCP([System.Runtime.InteropServices.In] short iLocalPort);
		[System.Runtime.InteropServices.DispId(1610809556)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte CloseServerTCP();
		/// <summary>
		/// Both arguments are in/out refs, so even a pure set must pass a string variable and a
		/// short variable. Either variable may hold a different value after the call returns.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809559)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SetConfigOCX([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string sParam, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref short iValue);
		[System.Runtime.InteropServices.DispId(1610809560)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SetUpFingerVein([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte Model, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue("")] [System.Runtime.InteropServices.Out] ref string sIPAddress);
		/// <summary>
		/// sGCR is required and in/out, so the same variable carries the outgoing text and any text
		/// the server writes back. sETB is optional, defaults to an empty string, and can also be
		/// written back.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809561)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SendGCR([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref string sGCR, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue("")] [System.Runtime.InteropServices.Out] ref string sETB);
		/// <summary>
		/// Every argument after the id pair is in/out. OpC, NA and Arg are sent and may be replaced
		/// on return, and iNumETB, optional with a default of 0, can come back changed. Because Arg
		/// is typed as System.Array, the element type that crosses is not fixed here, and the
		/// marshaller may return a different array instance, so callers should read Arg again after
		/// the call.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809562)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SendTrama([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref byte OpC, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref short NA, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Array Arg, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue((short) 0)] [System.Runtime.InteropServices.Out] ref short iNumETB);
		/// <summary>
		/// As the last declaration it occupies the final vtable slot the runtime maps. Placing a
		/// new declaration above it would shift this member and every member after the insertion
		/// point.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809565)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		byte SetUpBiomaxPlus([System.Runtime.InteropServices.In] byte uiAppId, [System.Runtime.InteropServices.In] byte uiNodeId, [System.Runtime.InteropServices.In] byte Model, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue("")] [System.Runtime.InteropServices.Out] ref string sIPAddress);
	}
}
