/*
 * Declares a managed view of a COM automation interface so that .NET code can call the object that
 * implements it through the runtime callable wrapper. Every call crosses into native code. Strings
 * travel as BSTRs, booleans as COM booleans, and parameters marked ref with In and Out are copied
 * in and then copied back into the caller's variable. Most methods take an application id and a
 * node id as bytes, and every method except GetVersion and ClosePort returns a single byte. A
 * failing HRESULT from the object surfaces as a COMException rather than through that byte, and
 * the interface holds no state of its own.
 */
namespace prBIOKSPdll {
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    /// ComImport tells the runtime that a COM object implements this interface, and the Guid is the
    /// interface identifier the wrapper asks the object for, so it must not change. For such
    /// interfaces the runtime maps members to vtable slots in declaration order. Reordering,
    /// inserting or deleting a member shifts every later slot and sends calls to the wrong native
    /// function. The DispIds serve late-bound IDispatch calls and must keep matching the object's
    /// type library.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)16)]
    [System.Runtime.InteropServices.GuidAttribute("43E4685C-654C-4159-B39D-4DE7CBFC33F9")]
    public interface BIOKSPdll___v2 {
        
        /// <summary>
        /// The object's BSTR result is converted into a managed string and the native copy is
        /// released by the marshaler. This is the only member that returns text instead of a byte,
        /// and it takes no ids.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809505)]
        string GetVersion();
        
        /// <summary>
        /// Both parameters are in/out: the caller's port byte and settings string are sent, then
        /// overwritten with whatever the object leaves in them. sParam is optional and defaults to
        /// "19200,n,8,1" when omitted. For COM methods C# also lets the ref keyword be dropped,
        /// with the compiler supplying a temporary variable. Because iPortNo is a byte, only 0 to
        /// 255 can be passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809506)]
        System.Byte OpenPortCom([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref System.Byte iPortNo, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute("19200,n,8,1")] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sParam);
        
        /// <summary>
        /// Both ports are Int16, so values above 32767 must be cast. For example, (short)40000
        /// becomes -25536, which carries the same sixteen bits. Omitting both ports sends remote
        /// 1001 and local 0. sAddress is required and travels one way only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809507)]
        System.Byte OpenPortRem([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sAddress, [System.Runtime.InteropServices.InAttribute()] System.Int16 iRemotePort = 1001, [System.Runtime.InteropServices.InAttribute()] System.Int16 iLocalPort = 0);
        
        /// <summary>
        /// Only a local port is taken here, defaulting to 6001 when omitted, with the same Int16
        /// range rule as the other openers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809508)]
        System.Byte OpenPortUDP([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sAddress, [System.Runtime.InteropServices.InAttribute()] System.Int16 iLocalPort = 6001);
        
        /// <summary>
        /// This has the same parameter shape and defaults (1001 and 0) as OpenPortRem, but its own
        /// DispId and vtable slot. The two are separate native entry points, and calls to one
        /// cannot stand in for the other.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809509)]
        System.Byte OpenPortTCP([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sAddress, [System.Runtime.InteropServices.InAttribute()] System.Int16 iRemotePort = 1001, [System.Runtime.InteropServices.InAttribute()] System.Int16 iLocalPort = 0);
        
        /// <summary>
        /// This returns nothing, so the only failure signal managed code can receive is a
        /// COMException raised from a failing HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809510)]
        void ClosePort();
        
        /// <summary>
        /// sIPAddress is optional and defaults to an empty string. Because it is in/out, the
        /// caller's variable may hold different text after the call. uiAppId, uiNodeId and Model
        /// are plain bytes passed by value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809511)]
        System.Byte SetUpBIOMAX2([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte Model, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute("")] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sIPAddress);
        
        /// <summary>
        /// This has the same parameter layout as SetUpBIOMAX2, SetUpFingerVein and SetUpBiomaxPlus.
        /// A caller switching between them changes only the native entry point, not the arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809512)]
        System.Byte SetUpKBIO2([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte Model, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute("")] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sIPAddress);
        
        /// <summary>
        /// uiAppId and uiNodeId are bytes, so each is limited to 0 to 255. This pair is the
        /// addressing argument that nearly every later method repeats.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809513)]
        System.Byte TestNodeLink([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809514)]
        System.Byte HotReset([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// No parameter is written back here. The byte result is the only value that returns to
        /// managed code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809515)]
        System.Byte GetFirmwareVersion([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// Param and ValPar are single bytes, so any value set this way lies in 0 to 255. Values
        /// needing text go through SetConfigNet instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809516)]
        System.Byte SetConfig([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte Param, [System.Runtime.InteropServices.InAttribute()] System.Byte ValPar);
        
        /// <summary>
        /// Unlike GetTALog, this has no ref parameter, so the returned byte is the only data coming
        /// back from the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809517)]
        System.Byte GetConfig([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte Param);
        
        /// <summary>
        /// ValPar is marshaled in only as a BSTR and is never copied back. A null managed string
        /// goes across as a null BSTR rather than an empty one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809518)]
        System.Byte SetConfigNet([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte Param, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ValPar);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809519)]
        System.Byte GetConfigNet([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte Param);
        
        /// <summary>
        /// SelCfg is optional. Leaving it out passes 0, which is the value the object receives when
        /// the caller supplies nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809520)]
        System.Byte FactoryConfig([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte SelCfg = 0);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809521)]
        System.Byte ApplyConfig([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// TTime is a byte, so the largest value it can carry is 255. SwitchDigitalOutput takes a
        /// Boolean in the same position instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809522)]
        System.Byte ActivateDigitalOutput([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte NumOut, [System.Runtime.InteropServices.InAttribute()] System.Byte TTime);
        
        /// <summary>
        /// Mode is marshaled as a COM VARIANT_BOOL, so true crosses as -1 and false as 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809523)]
        System.Byte SwitchDigitalOutput([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte NumOut, [System.Runtime.InteropServices.InAttribute()] System.Boolean Mode);
        
        /// <summary>
        /// This mirrors ActivateDigitalOutput argument for argument, with NumRelay and TTime each
        /// limited to 0 to 255.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809524)]
        System.Byte ActivateRelay([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte NumRelay, [System.Runtime.InteropServices.InAttribute()] System.Byte TTime);
        
        /// <summary>
        /// As with SwitchDigitalOutput, Mode crosses as a VARIANT_BOOL of -1 or 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809525)]
        System.Byte SwitchRelay([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte NumRelay, [System.Runtime.InteropServices.InAttribute()] System.Boolean Mode);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809526)]
        System.Byte ClearDisplay([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// Text is sent in only. Managed strings and BSTRs are both UTF-16, so no code page
        /// conversion happens on the managed side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809527)]
        System.Byte WriteDisplay([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);
        
        /// <summary>
        /// This takes the same Text as WriteDisplay plus two extra bytes, TLight and TBeep, each
        /// ranging over 0 to 255.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809528)]
        System.Byte WriteDisplay2([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text, [System.Runtime.InteropServices.InAttribute()] System.Byte TLight, [System.Runtime.InteropServices.InAttribute()] System.Byte TBeep);
        
        /// <summary>
        /// TTime is a single byte, matching the timing arguments of ActivateDigitalOutput and
        /// ActivateRelay.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809529)]
        System.Byte ActivateBacklight([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte TTime);
        
        /// <summary>
        /// Mode crosses as a VARIANT_BOOL, so the two states reach the object as -1 and 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809530)]
        System.Byte SwitchBacklight([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Boolean Mode);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809531)]
        System.Byte TxDigitalInput([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// NumReader is a byte passed by value and is limited to 0 to 255.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809532)]
        System.Byte GetStatusReader([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte NumReader);
        
        /// <summary>
        /// EnableOptBar and DisableOptBar are two separate entry points rather than one call with a
        /// Boolean. Each needs only the id pair.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809533)]
        System.Byte EnableOptBar([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809534)]
        System.Byte DisableOptBar([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// Ins and Data are separate BSTRs, both in only, so the caller's strings are not modified
        /// by the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809535)]
        System.Byte OutputUART([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte NumUART, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Ins, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
        
        /// <summary>
        /// Mode is marshaled as a VARIANT_BOOL; the same holds for SetOfflineMode below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809536)]
        System.Byte LockTerminal([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Boolean Mode);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809537)]
        System.Byte SetOfflineMode([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Boolean Mode);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809538)]
        System.Byte GetTALogCount([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// MSByte and LSByte are in/out. Their current values are sent first, and after the call
        /// the caller's variables hold whatever the object wrote, so the earlier contents should
        /// not be relied on afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809539)]
        System.Byte GetTALog([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref System.Byte MSByte, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref System.Byte LSByte);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809540)]
        System.Byte DelAllTALog([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// Validation is a single byte passed by value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809541)]
        System.Byte AccessValidation([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte Validation);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809542)]
        System.Byte UserNum([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// Param is a byte, so at most 256 distinct selections can be expressed through it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809543)]
        System.Byte UserGet([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte Param);
        
        /// <summary>
        /// sUserId is sent in only as a BSTR. UserAdd and UserDel take the same argument, so all
        /// three address a user by identical text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809544)]
        System.Byte UserChk([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sUserId);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809545)]
        System.Byte UserAdd([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sUserId);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809546)]
        System.Byte UserDel([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sUserId);
        
        /// <summary>
        /// This takes no user id, unlike UserDel, and acts with only the application and node ids.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809547)]
        System.Byte UserDelAll([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809548)]
        System.Byte GetCrashInfo([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809549)]
        System.Byte ClearCrashInfo([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// DispIds need not be consecutive. Each must equal the value in the object's type library,
        /// and renumbering them breaks late-bound calls even though vtable calls would still work.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809552)]
        System.Byte GetFirmwareVersion3([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId);
        
        /// <summary>
        /// Unlike the client openers, iLocalPort has no default and must be given. As an Int16,
        /// values above 32767 need a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809555)]
        System.Byte OpenServerTCP([System.Runtime.InteropServices.InAttribute()] System.Int16 iLocalPort);
        
        /// <summary>
        /// Unlike ClosePort, this returns a byte, so the two closing calls report results
        /// differently.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809556)]
        System.Byte CloseServerTCP();
        
        /// <summary>
        /// Neither parameter is optional and both are in/out. After the call, the caller's string
        /// and short may hold values written by the object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809559)]
        System.Byte SetConfigOCX([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sParam, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref System.Int16 iValue);
        
        /// <summary>
        /// This has the same layout as the other SetUp methods: three bytes plus an optional in/out
        /// address that defaults to an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809560)]
        System.Byte SetUpFingerVein([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte Model, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute("")] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sIPAddress);
        
        /// <summary>
        /// sGCR is required and in/out, so its text can come back changed. sETB is optional,
        /// defaults to an empty string, and is written back as well.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809561)]
        System.Byte SendGCR([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sGCR, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute("")] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sETB);
        
        /// <summary>
        /// OpC, NA and Arg are all in/out. Because Arg is an array passed by reference, the
        /// caller's variable may point to a different array after the call. iNumETB is optional and
        /// sends 0 when omitted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809562)]
        System.Byte SendTrama([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref System.Byte OpC, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref System.Int16 NA, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref System.Array Arg, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute((short)0)] ref System.Int16 iNumETB);
        
        /// <summary>
        /// This has the same argument layout as SetUpBIOMAX2, with its own DispId and slot as the
        /// last member of the interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809565)]
        System.Byte SetUpBiomaxPlus([System.Runtime.InteropServices.InAttribute()] System.Byte uiAppId, [System.Runtime.InteropServices.InAttribute()] System.Byte uiNodeId, [System.Runtime.InteropServices.InAttribute()] System.Byte Model, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute("")] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sIPAddress);
    }
}
