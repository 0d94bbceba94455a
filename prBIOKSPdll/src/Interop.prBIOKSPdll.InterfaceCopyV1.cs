/*
 * Gives managed code typed access to a COM object whose implementation lives outside the runtime.
 * The interface has no method bodies; the runtime wrapper routes each call through the COM
 * interface identified by the Guid. The members open or close a serial, remote, UDP or TCP link or
 * a TCP server, set up, configure or command a node addressed by the uiAppId and uiNodeId pair,
 * and send raw frames. Almost every member returns a byte, and results that need more come back
 * through ref parameters that the marshaler copies back after the call.
 */
namespace prBIOKSPdll
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComImport without an InterfaceType attribute makes this a dual interface, so members are
    /// bound by vtable slot in declaration order as well as by DispId. Inserting, removing or
    /// reordering members, or changing the Guid or any DispId, breaks binding to the existing
    /// server. FHidden only hides the interface in type-library browsers.
    /// </summary>
    [Guid("FFFF01A5-0C4E-43D2-968D-24432F322F55"), TypeLibType(TypeLibTypeFlags.FHidden), ComImport]
    public interface BIOKSPdll___v1
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means the runtime supplies every call here
        /// rather than managed code; the returned BSTR is converted to a string and the native copy
        /// is freed by the marshaler.
        /// </summary>
        [DispId(0x600300a1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVersion();
        /// <summary>
        /// Both parameters are ref, so anything the server writes into iPortNo or sParam is visible
        /// to the caller afterwards. If sParam is omitted, C# passes a temporary holding the
        /// declared settings string, and whatever the server writes back into it is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300a2)]
        byte OpenPortCom(ref byte iPortNo, [Optional, DefaultParameterValue("19200,n,8,1"), MarshalAs(UnmanagedType.BStr)] ref string sParam);
        /// <summary>
        /// Omitting the ports sends iRemotePort 1001 (0x3e9) and iLocalPort 0. Both are 16-bit
        /// signed, so the range is -32768 to 32767; for example (short)40000 arrives as -25536.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300a3)]
        byte OpenPortRem([In, MarshalAs(UnmanagedType.BStr)] string sAddress, [In, Optional, DefaultParameterValue((short) 0x3e9)] short iRemotePort, [Optional, DefaultParameterValue((short) 0), In] short iLocalPort);
        /// <summary>
        /// Takes only a local port, which is 6001 (0x1771) when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300a4)]
        byte OpenPortUDP([In, MarshalAs(UnmanagedType.BStr)] string sAddress, [In, Optional, DefaultParameterValue((short) 0x1771)] short iLocalPort);
        /// <summary>
        /// Signature and defaults match OpenPortRem exactly: remote port 1001 and local port 0 when
        /// omitted.
        /// </summary>
        [DispId(0x600300a5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte OpenPortTCP([In, MarshalAs(UnmanagedType.BStr)] string sAddress, [Optional, DefaultParameterValue((short) 0x3e9), In] short iRemotePort, [Optional, DefaultParameterValue((short) 0), In] short iLocalPort);
        /// <summary>
        /// Unlike CloseServerTCP, this returns nothing, so there is no byte result to inspect after
        /// closing.
        /// </summary>
        [DispId(0x600300a6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ClosePort();
        /// <summary>
        /// The four SetUp members (this one, SetUpKBIO2, SetUpFingerVein and SetUpBiomaxPlus) share
        /// one signature. sIPAddress is in/out, so the server may replace the caller's string, and
        /// omitting it passes a temporary whose written-back value is lost.
        /// </summary>
        [DispId(0x600300a7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SetUpBIOMAX2(byte uiAppId, byte uiNodeId, byte Model, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string sIPAddress);
        [DispId(0x600300a8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SetUpKBIO2(byte uiAppId, byte uiNodeId, byte Model, [MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue(""), In, Out] ref string sIPAddress);
        /// <summary>
        /// From here, most members take uiAppId and then uiNodeId as their first two arguments;
        /// both are byte, so swapping them still compiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300a9)]
        byte TestNodeLink(byte uiAppId, byte uiNodeId);
        [DispId(0x600300aa), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte HotReset(byte uiAppId, byte uiNodeId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300ab)]
        byte GetFirmwareVersion(byte uiAppId, byte uiNodeId);
        /// <summary>
        /// SetConfig sends the value as a byte, while SetConfigNet takes it as a BSTR; the Get
        /// counterparts take only Param.
        /// </summary>
        [DispId(0x600300ac), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SetConfig(byte uiAppId, byte uiNodeId, byte Param, byte ValPar);
        [DispId(0x600300ad), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte GetConfig(byte uiAppId, byte uiNodeId, byte Param);
        [DispId(0x600300ae), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SetConfigNet(byte uiAppId, byte uiNodeId, byte Param, [In, MarshalAs(UnmanagedType.BStr)] string ValPar);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300af)]
        byte GetConfigNet(byte uiAppId, byte uiNodeId, byte Param);
        /// <summary>
        /// SelCfg is 0 when omitted and is marked In only, so no value comes back through it.
        /// </summary>
        [DispId(0x600300b0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte FactoryConfig(byte uiAppId, byte uiNodeId, [Optional, DefaultParameterValue((byte) 0), In] byte SelCfg);
        [DispId(0x600300b1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte ApplyConfig(byte uiAppId, byte uiNodeId);
        /// <summary>
        /// Each Activate/Switch pair differs only in its last argument: a byte TTime versus a bool
        /// Mode. Here bool crosses COM as a VARIANT_BOOL, so true is sent as -1, not 1.
        /// </summary>
        [DispId(0x600300b2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte ActivateDigitalOutput(byte uiAppId, byte uiNodeId, byte NumOut, byte TTime);
        [DispId(0x600300b3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SwitchDigitalOutput(byte uiAppId, byte uiNodeId, byte NumOut, bool Mode);
        [DispId(0x600300b4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte ActivateRelay(byte uiAppId, byte uiNodeId, byte NumRelay, byte TTime);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300b5)]
        byte SwitchRelay(byte uiAppId, byte uiNodeId, byte NumRelay, bool Mode);
        [DispId(0x600300b6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte ClearDisplay(byte uiAppId, byte uiNodeId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300b7)]
        byte WriteDisplay(byte uiAppId, byte uiNodeId, [MarshalAs(UnmanagedType.BStr), In] string Text);
        /// <summary>
        /// Like WriteDisplay, Text is copied In only as a BSTR, followed by two extra byte
        /// arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300b8)]
        byte WriteDisplay2(byte uiAppId, byte uiNodeId, [In, MarshalAs(UnmanagedType.BStr)] string Text, byte TLight, byte TBeep);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300b9)]
        byte ActivateBacklight(byte uiAppId, byte uiNodeId, byte TTime);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300ba)]
        byte SwitchBacklight(byte uiAppId, byte uiNodeId, bool Mode);
        [DispId(0x600300bb), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte TxDigitalInput(byte uiAppId, byte uiNodeId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300bc)]
        byte GetStatusReader(byte uiAppId, byte uiNodeId, byte NumReader);
        [DispId(0x600300bd), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte EnableOptBar(byte uiAppId, byte uiNodeId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300be)]
        byte DisableOptBar(byte uiAppId, byte uiNodeId);
        /// <summary>
        /// Ins and Data are two separate BSTRs, each copied in only, and never written back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300bf)]
        byte OutputUART(byte uiAppId, byte uiNodeId, byte NumUART, [MarshalAs(UnmanagedType.BStr), In] string Ins, [MarshalAs(UnmanagedType.BStr), In] string Data);
        [DispId(0x600300c0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte LockTerminal(byte uiAppId, byte uiNodeId, bool Mode);
        [DispId(0x600300c1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SetOfflineMode(byte uiAppId, byte uiNodeId, bool Mode);
        [DispId(0x600300c2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte GetTALogCount(byte uiAppId, byte uiNodeId);
        /// <summary>
        /// MSByte and LSByte are bytes passed by reference, so values the server stores in them are
        /// visible in the caller's variables after the call, apart from the byte returned.
        /// </summary>
        [DispId(0x600300c3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte GetTALog(byte uiAppId, byte uiNodeId, ref byte MSByte, ref byte LSByte);
        [DispId(0x600300c4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte DelAllTALog(byte uiAppId, byte uiNodeId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300c5)]
        byte AccessValidation(byte uiAppId, byte uiNodeId, byte Validation);
        [DispId(0x600300c6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte UserNum(byte uiAppId, byte uiNodeId);
        [DispId(0x600300c7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte UserGet(byte uiAppId, byte uiNodeId, byte Param);
        [DispId(0x600300c8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte UserChk(byte uiAppId, byte uiNodeId, [In, MarshalAs(UnmanagedType.BStr)] string sUserId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300c9)]
        byte UserAdd(byte uiAppId, byte uiNodeId, [In, MarshalAs(UnmanagedType.BStr)] string sUserId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300ca)]
        byte UserDel(byte uiAppId, byte uiNodeId, [In, MarshalAs(UnmanagedType.BStr)] string sUserId);
        [DispId(0x600300cb), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte UserDelAll(byte uiAppId, byte uiNodeId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300cc)]
        byte GetCrashInfo(byte uiAppId, byte uiNodeId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300cd)]
        byte ClearCrashInfo(byte uiAppId, byte uiNodeId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300d0)]
        byte GetFirmwareVersion3(byte uiAppId, byte uiNodeId);
        /// <summary>
        /// The server-side pair takes no node address. The local port has the same 16-bit signed
        /// range as the client link methods.
        /// </summary>
        [DispId(0x600300d3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte OpenServerTCP(short iLocalPort);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300d4)]
        byte CloseServerTCP();
        /// <summary>
        /// Both arguments are in/out, so sParam and iValue may hold server-written values on
        /// return. Unlike the SetUp members' ref strings, neither is optional.
        /// </summary>
        [DispId(0x600300d7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SetConfigOCX([In, MarshalAs(UnmanagedType.BStr), Out] ref string sParam, [Out, In] ref short iValue);
        [DispId(0x600300d8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SetUpFingerVein(byte uiAppId, byte uiNodeId, byte Model, [Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr), In, Out] ref string sIPAddress);
        /// <summary>
        /// sGCR is required and in/out. If sETB is omitted, a temporary holding the declared
        /// default is sent, and anything written back to it is lost.
        /// </summary>
        [DispId(0x600300d9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SendGCR(byte uiAppId, byte uiNodeId, [Out, In, MarshalAs(UnmanagedType.BStr)] ref string sGCR, [Optional, DefaultParameterValue(""), Out, In, MarshalAs(UnmanagedType.BStr)] ref string sETB);
        /// <summary>
        /// Arg is a System.Array passed by reference, which COM interop marshals as a SAFEARRAY. On
        /// return, the variable may refer to a new array rather than the one passed in. OpC and NA
        /// are in/out as well, and iNumETB is 0 when omitted.
        /// </summary>
        [DispId(0x600300da), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SendTrama(byte uiAppId, byte uiNodeId, [Out, In] ref byte OpC, [Out, In] ref short NA, [Out, In] ref Array Arg, [Optional, DefaultParameterValue((short) 0), Out, In] ref short iNumETB);
        /// <summary>
        /// Same signature as the other SetUp members. It is declared last, so members added after
        /// it leave the existing vtable slots unchanged.
        /// </summary>
        [DispId(0x600300dd), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        byte SetUpBiomaxPlus(byte uiAppId, byte uiNodeId, byte Model, [Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr), In, Out] ref string sIPAddress);
    }
}
