/*
 * Declares the COM interface through which managed code drives a registered component. Each method
 * is bound to the component's member by this interface's GUID and by the method's DispId. Strings
 * cross as BSTRs. Every method except GetVersion and ClosePort returns one byte, whose meaning the
 * component defines. Most device methods take an application id and a node id as their first two
 * bytes. Parameters marked In and Out with ref let the component write values back into the
 * caller's variables.
 */
namespace prBIOKSPdll
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComImport means the runtime supplies no implementation. Casting a COM object to this type
    /// queries it for the GUID below, and the cast fails if the object does not offer it. No
    /// InterfaceType attribute is given, so the runtime treats the interface as dual and calls
    /// through the vtable in declaration order. Reordering, removing or inserting members here
    /// shifts every later slot. The DispIds matter for late-bound calls.
    /// </summary>
    [ComImport]
    [Guid("D574FB1B-28C0-4954-B9F3-80979AE5E2F0")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _BIOKSPdll
    {
        /// <summary>
        /// The returned BSTR is converted to a managed string and freed by the marshaler, so
        /// callers need no cleanup.
        /// </summary>
        [DispId(0x600300A1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVersion();
        
        /// <summary>
        /// Both arguments are passed by reference, so the caller's variables may hold different
        /// values after the call. When a C# caller omits sParam, the default is used; it is written
        /// in the usual baud, parity, data bits, stop bits form.
        /// </summary>
        [DispId(0x600300A2)]
        byte OpenPortCom(
            [In] [Out] ref byte iPortNo, 
            [In] [Out] [MarshalAs(UnmanagedType.BStr)] [Optional] [DefaultParameterValue("19200,n,8,1")] ref string sParam);

        /// <summary>
        /// Ports are 16-bit signed shorts, so values above 32767 cannot be passed as positive
        /// numbers. For example, port 40000 would have to be cast and would arrive as -25536.
        /// Omitted ports default to 1001 remote and 0 local.
        /// </summary>
        [DispId(0x600300A3)]
        byte OpenPortRem(
            [In] [MarshalAs(UnmanagedType.BStr)] string sAddress, 
            [In] [Optional] [DefaultParameterValue((short)1001)] short iRemotePort, 
            [In] [Optional] [DefaultParameterValue((short)0)] short iLocalPort);
        
        /// <summary>
        /// Only a local port is taken here, defaulting to 6001 when omitted, with the same short
        /// range limit as the other port methods.
        /// </summary>
        [DispId(0x600300A4)]
        byte OpenPortUDP(
            [In] [MarshalAs(UnmanagedType.BStr)] string sAddress, 
            [In] [Optional] [DefaultParameterValue((short)6001)] short iLocalPort);
        
        [DispId(0x600300A5)]
        byte OpenPortTCP(
            [In] [MarshalAs(UnmanagedType.BStr)] string sAddress, 
            [In] [Optional] [DefaultParameterValue((short)1001)] short iRemotePort, 
            [In] [Optional] [DefaultParameterValue((short)0)] short iLocalPort);
        
        /// <summary>
        /// ClosePort is the only method with no return value, so closing gives the caller no status
        /// byte.
        /// </summary>
        [DispId(0x600300A6)]
        void ClosePort();
        
        /// <summary>
        /// sIPAddress is optional and passed by reference, so the component can overwrite a
        /// caller's variable. SetUpKBIO2, SetUpFingerVein and SetUpBiomaxPlus share this exact
        /// signature.
        /// </summary>
        [DispId(0x600300A7)]
        byte SetUpBIOMAX2(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte Model, 
            [In] [Out] [MarshalAs(UnmanagedType.BStr)] [Optional] [DefaultParameterValue("")] ref string sIPAddress);
        
        [DispId(0x600300A8)]
        byte SetUpKBIO2(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte Model, 
            [In] [Out] [MarshalAs(UnmanagedType.BStr)] [Optional] [DefaultParameterValue("")] ref string sIPAddress);
        
        [DispId(0x600300A9)]
        byte TestNodeLink(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300AA)]
        byte HotReset(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300AB)]
        byte GetFirmwareVersion(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300AC)]
        byte SetConfig(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte Param, 
            [In] byte ValPar);
        
        [DispId(0x600300AD)]
        byte GetConfig(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte Param);
        
        [DispId(0x600300AE)]
        byte SetConfigNet(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte Param, 
            [In] [MarshalAs(UnmanagedType.BStr)] string ValPar);
        
        [DispId(0x600300AF)]
        byte GetConfigNet(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte Param);
        
        /// <summary>
        /// SelCfg may be omitted, and then it goes through as 0.
        /// </summary>
        [DispId(0x600300B0)]
        byte FactoryConfig(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] [Optional] [DefaultParameterValue((byte)0)] byte SelCfg);
        
        [DispId(0x600300B1)]
        byte ApplyConfig(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        /// <summary>
        /// The Activate methods take a byte TTime, limited to 0 through 255, while their Switch
        /// counterparts take a bool Mode instead.
        /// </summary>
        [DispId(0x600300B2)]
        byte ActivateDigitalOutput(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte NumOut, 
            [In] byte TTime);
        
        /// <summary>
        /// By default a bool crosses to COM as a VARIANT_BOOL, so true reaches the component as -1
        /// and false as 0.
        /// </summary>
        [DispId(0x600300B3)]
        byte SwitchDigitalOutput(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte NumOut, 
            [In] bool Mode);
        
        [DispId(0x600300B4)]
        byte ActivateRelay(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte NumRelay, 
            [In] byte TTime);
        
        [DispId(0x600300B5)]
        byte SwitchRelay(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte NumRelay, 
            [In] bool Mode);
        
        [DispId(0x600300B6)]
        byte ClearDisplay(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300B7)]
        byte WriteDisplay(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] [MarshalAs(UnmanagedType.BStr)] string Text);
        
        /// <summary>
        /// WriteDisplay2 adds two byte values, TLight and TBeep, to the WriteDisplay arguments;
        /// each value is limited to 0 through 255.
        /// </summary>
        [DispId(0x600300B8)]
        byte WriteDisplay2(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] [MarshalAs(UnmanagedType.BStr)] string Text, 
            [In] byte TLight, 
            [In] byte TBeep);
        
        [DispId(0x600300B9)]
        byte ActivateBacklight(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte TTime);
        
        [DispId(0x600300BA)]
        byte SwitchBacklight(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] bool Mode);
        
        [DispId(0x600300BB)]
        byte TxDigitalInput(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300BC)]
        byte GetStatusReader(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte NumReader);
        
        [DispId(0x600300BD)]
        byte EnableOptBar(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300BE)]
        byte DisableOptBar(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300BF)]
        byte OutputUART(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte NumUART, 
            [In] [MarshalAs(UnmanagedType.BStr)] string Ins, 
            [In] [MarshalAs(UnmanagedType.BStr)] string Data);
        
        [DispId(0x600300C0)]
        byte LockTerminal(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] bool Mode);
        
        [DispId(0x600300C1)]
        byte SetOfflineMode(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] bool Mode);
        
        [DispId(0x600300C2)]
        byte GetTALogCount(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        /// <summary>
        /// MSByte and LSByte are both in and out, so the component can return two bytes through
        /// them besides the return byte.
        /// </summary>
        [DispId(0x600300C3)]
        byte GetTALog(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] [Out] ref byte MSByte, 
            [In] [Out] ref byte LSByte);
        
        [DispId(0x600300C4)]
        byte DelAllTALog(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300C5)]
        byte AccessValidation(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte Validation);
        
        [DispId(0x600300C6)]
        byte UserNum(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300C7)]
        byte UserGet(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] byte Param);

        [DispId(0x600300C8)]
        byte UserChk(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] [MarshalAs(UnmanagedType.BStr)] string sUserId);
        
        [DispId(0x600300C9)]
        byte UserAdd(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] [MarshalAs(UnmanagedType.BStr)] string sUserId);
        
        [DispId(0x600300CA)]
        byte UserDel(
            [In] byte uiAppId, 
            [In] byte uiNodeId, 
            [In] [MarshalAs(UnmanagedType.BStr)] string sUserId);
        
        [DispId(0x600300CB)]
        byte UserDelAll(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300CC)]
        byte GetCrashInfo(
            [In] byte uiAppId, 
            [In] byte uiNodeId);
        
        [DispId(0x600300CD)]
        byte ClearCrashInfo(
            [In] byte uiAppId, 
            [In] byte uiNodeId);

        [DispId(0x600300D0)]
        byte GetFirmwareVersion3(
            [In] byte uiAppId, 
            [In] byte uiNodeId);

        /// <summary>
        /// OpenServerTCP and CloseServerTCP carry no application or node id. Unlike ClosePort, the
        /// close call here returns a status byte.
        /// </summary>
        [DispId(0x600300D3)]
        byte OpenServerTCP(
            [In] short iLocalPort);

        [DispId(0x600300D4)]
        byte CloseServerTCP();

        /// <summary>
        /// Both arguments are by reference, so the component can replace the caller's string and
        /// short.
        /// </summary>
        [DispId(0x600300D7)]
        byte SetConfigOCX(
            [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string sParam,
            [In] [Out] ref short iValue);

        [DispId(0x600300D8)]
        byte SetUpFingerVein(
            [In] byte uiAppId,
            [In] byte uiNodeId,
            [In] byte Model,
            [In] [Out] [MarshalAs(UnmanagedType.BStr)] [Optional] [DefaultParameterValue("")] ref string sIPAddress);

        /// <summary>
        /// sGCR is required and sETB is optional, taking its declared default when omitted. The
        /// component may overwrite either one.
        /// </summary>
        [DispId(0x600300D9)]
        byte SendGCR(
            [In] byte uiAppId,
            [In] byte uiNodeId,
            [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string sGCR,
            [In] [Out] [MarshalAs(UnmanagedType.BStr)] [Optional] [DefaultParameterValue("")] ref string sETB);

        /// <summary>
        /// Every argument after the node id is by reference, so OpC, NA, Arg and iNumETB may all
        /// hold new values after the call. Arg may even come back as a different array. Arg is
        /// typed as System.Array, so its element type is not checked here and must match what the
        /// component expects. iNumETB defaults to 0.
        /// </summary>
        [DispId(0x600300DA)]
        byte SendTrama(
            [In] byte uiAppId,
            [In] byte uiNodeId,
            [In] [Out] ref byte OpC,
            [In] [Out] ref short NA,
            [In] [Out] ref System.Array Arg,
            [In] [Out] [Optional] [DefaultParameterValue((short)0)] ref short iNumETB);

        /// <summary>
        /// This has the same signature as the other SetUp methods. Its attributes are written in
        /// one bracket, which works the same as the separate brackets used above.
        /// </summary>
        [DispId(0x600300DD)]
        byte SetUpBiomaxPlus([In] byte uiAppId, [In] byte uiNodeId, [In] byte Model, [In, Out, MarshalAs(UnmanagedType.BStr), Optional, DefaultParameterValue("")] ref string sIPAddress);
    }
}
