/*
 * Declares a COM dual interface through which managed code calls an external unmanaged component.
 * The runtime wraps a COM object cast to this interface and forwards each call either through the
 * vtable, in declaration order, or through IDispatch by DispId. The members cover opening and
 * closing serial, remote, UDP and TCP ports or a TCP server, device setup, and per-node commands,
 * and most of them take an application id and a node id as their first two arguments. Each call
 * other than GetVersion and ClosePort returns a single byte from the component, and this code
 * gives that byte no meaning.
 */
using System;
using System.Runtime.InteropServices;


namespace prBIOKSPdll
{
    /// <summary>
    /// ComImport means no managed body exists for these members. The GUID must match the interface
    /// id the component exposes, or casting a COM object to this interface fails.
    /// </summary>
    [ComImport()]
    [Guid("567561B2-F9CA-4DB9-908F-EDF283D8EF3F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface BIOKSPdll___v3
    {
        /// <summary>
        /// Because the interface is dual, member order defines the vtable slots. Inserting,
        /// removing or reordering members shifts every later slot, so early-bound calls would reach
        /// the wrong function. The DispIds have gaps, so each value must stay as it stands.
        /// </summary>
        [DispId(1610809505)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVersion();
        /// <summary>
        /// Both arguments are passed by reference, so the component can write back into them. If
        /// sParam is omitted, the default settings string declared here is passed.
        /// </summary>
        [DispId(1610809506)]
        byte OpenPortCom(ref byte iPortNo, [Optional][DefaultParameterValue("19200,n,8,1")] ref string sParam);
        /// <summary>
        /// Ports travel as 16-bit signed shorts. Any omitted port argument takes the default
        /// declared here, and the local port defaults to 0.
        /// </summary>
        [DispId(1610809507)]
        byte OpenPortRem([MarshalAs(UnmanagedType.BStr)][In] string sAddress, [In] short iRemotePort = 1001, [In] short iLocalPort = 0);
        [DispId(1610809508)]
        byte OpenPortUDP([MarshalAs(UnmanagedType.BStr)][In] string sAddress, [In] short iLocalPort = 6001);
        [DispId(1610809509)]
        byte OpenPortTCP([MarshalAs(UnmanagedType.BStr)][In] string sAddress, [In] short iRemotePort = 1001, [In] short iLocalPort = 0);
        [DispId(1610809510)]
        void ClosePort();
        /// <summary>
        /// The four SetUp methods share this shape. The IP address is an optional by-reference
        /// string that is passed as empty when the caller leaves it out.
        /// </summary>
        [DispId(1610809511)]
        byte SetUpBIOMAX2(byte uiAppId, byte uiNodeId, byte Model, [DefaultParameterValue(""), Optional] ref string sIPAddress);
        [DispId(1610809512)]
        byte SetUpKBIO2(byte uiAppId, byte uiNodeId, byte Model, [DefaultParameterValue(""), Optional] ref string sIPAddress);
        [DispId(1610809513)]
        byte TestNodeLink(byte uiAppId, byte uiNodeId);
        [DispId(1610809514)]
        byte HotReset(byte uiAppId, byte uiNodeId);
        [DispId(1610809515)]
        byte GetFirmwareVersion(byte uiAppId, byte uiNodeId);
        [DispId(1610809516)]
        byte SetConfig(byte uiAppId, byte uiNodeId, byte Param, byte ValPar);
        [DispId(1610809517)]
        byte GetConfig(byte uiAppId, byte uiNodeId, byte Param);
        [DispId(1610809518)]
        byte SetConfigNet(byte uiAppId, byte uiNodeId, byte Param, [MarshalAs(UnmanagedType.BStr)][In] string ValPar);
        [DispId(1610809519)]
        byte GetConfigNet(byte uiAppId, byte uiNodeId, byte Param);
        [DispId(1610809520)]
        byte FactoryConfig(byte uiAppId, byte uiNodeId, byte SelCfg = 0);
        [DispId(1610809521)]
        byte ApplyConfig(byte uiAppId, byte uiNodeId);
        [DispId(1610809522)]
        byte ActivateDigitalOutput(byte uiAppId, byte uiNodeId, byte NumOut, byte TTime);
        /// <summary>
        /// By default, bool parameters such as Mode on a COM interface are marshaled as
        /// VARIANT_BOOL.
        /// </summary>
        [DispId(1610809523)]
        byte SwitchDigitalOutput(byte uiAppId, byte uiNodeId, byte NumOut, bool Mode);
        [DispId(1610809524)]
        byte ActivateRelay(byte uiAppId, byte uiNodeId, byte NumRelay, byte TTime);
        [DispId(1610809525)]
        byte SwitchRelay(byte uiAppId, byte uiNodeId, byte NumRelay, bool Mode);
        [DispId(1610809526)]
        byte ClearDisplay(byte uiAppId, byte uiNodeId);
        [DispId(1610809527)]
        byte WriteDisplay(byte uiAppId, byte uiNodeId, [MarshalAs(UnmanagedType.BStr)][In] string Text);
        [DispId(1610809528)]
        byte WriteDisplay2(byte uiAppId, byte uiNodeId, [MarshalAs(UnmanagedType.BStr)][In] string Text, byte TLight, byte TBeep);
        [DispId(1610809529)]
        byte ActivateBacklight(byte uiAppId, byte uiNodeId, byte TTime);
        [DispId(1610809530)]
        byte SwitchBacklight(byte uiAppId, byte uiNodeId, bool Mode);
        [DispId(1610809531)]
        byte TxDigitalInput(byte uiAppId, byte uiNodeId);
        [DispId(1610809532)]
        byte GetStatusReader(byte uiAppId, byte uiNodeId, byte NumReader);
        [DispId(1610809533)]
        byte EnableOptBar(byte uiAppId, byte uiNodeId);
        [DispId(1610809534)]
        byte DisableOptBar(byte uiAppId, byte uiNodeId);
        [DispId(1610809535)]
        byte OutputUART(byte uiAppId, byte uiNodeId, byte NumUART, [MarshalAs(UnmanagedType.BStr)][In] string Ins, [MarshalAs(UnmanagedType.BStr)][In] string Data);
        [DispId(1610809536)]
        byte LockTerminal(byte uiAppId, byte uiNodeId, bool Mode);
        [DispId(1610809537)]
        byte SetOfflineMode(byte uiAppId, byte uiNodeId, bool Mode);
        [DispId(1610809538)]
        byte GetTALogCount(byte uiAppId, byte uiNodeId);
        /// <summary>
        /// MSByte and LSByte are passed by reference, so values the component stores in them are
        /// visible to the caller after the call returns.
        /// </summary>
        [DispId(1610809539)]
        byte GetTALog(byte uiAppId, byte uiNodeId, ref byte MSByte, ref byte LSByte);
        [DispId(1610809540)]
        byte DelAllTALog(byte uiAppId, byte uiNodeId);
        [DispId(1610809541)]
        byte AccessValidation(byte uiAppId, byte uiNodeId, byte Validation);
        [DispId(1610809542)]
        byte UserNum(byte uiAppId, byte uiNodeId);
        [DispId(1610809543)]
        byte UserGet(byte uiAppId, byte uiNodeId, byte Param);
        [DispId(1610809544)]
        byte UserChk(byte uiAppId, byte uiNodeId, [MarshalAs(UnmanagedType.BStr)][In] string sUserId);
        [DispId(1610809545)]
        byte UserAdd(byte uiAppId, byte uiNodeId, [MarshalAs(UnmanagedType.BStr)][In] string sUserId);
        [DispId(1610809546)]
        byte UserDel(byte uiAppId, byte uiNodeId, [MarshalAs(UnmanagedType.BStr)][In] string sUserId);
        [DispId(1610809547)]
        byte UserDelAll(byte uiAppId, byte uiNodeId);
        [DispId(1610809548)]
        byte GetCrashInfo(byte uiAppId, byte uiNodeId);
        [DispId(1610809549)]
        byte ClearCrashInfo(byte uiAppId, byte uiNodeId);
        [DispId(1610809552)]
        byte GetFirmwareVersion3(byte uiAppId, byte uiNodeId);
        [DispId(1610809555)]
        byte OpenServerTCP(short iLocalPort);
        [DispId(1610809556)]
        byte CloseServerTCP();
        /// <summary>
        /// Both arguments are marked in and out. The string and the short are sent to the
        /// component, and any values it writes come back into the caller's variables.
        /// </summary>
        [DispId(1610809559)]
        byte SetConfigOCX([MarshalAs(UnmanagedType.BStr)][In][Out] ref string sParam, [In][Out] ref short iValue);
        [DispId(1610809560)]
        byte SetUpFingerVein(byte uiAppId, byte uiNodeId, byte Model, [DefaultParameterValue(""), Optional] ref string sIPAddress);
        /// <summary>
        /// sGCR and the optional sETB are in/out BSTRs, so their contents may differ after the
        /// call. sETB is passed as empty when omitted.
        /// </summary>
        [DispId(1610809561)]
        byte SendGCR(byte uiAppId, byte uiNodeId, [MarshalAs(UnmanagedType.BStr)][In][Out] ref string sGCR, [MarshalAs(UnmanagedType.BStr)][DefaultParameterValue(""), Optional][In][Out] ref string sETB);
        /// <summary>
        /// Every argument after the two ids is passed by reference, and iNumETB is optional with a
        /// default of 0. Arg is a System.Array passed by reference, so after the call the caller's
        /// variable may refer to a different array.
        /// </summary>
        [DispId(1610809562)]
        byte SendTrama(byte uiAppId, byte uiNodeId, ref byte OpC, ref short NA, ref Array Arg, [DefaultParameterValue((short)0), Optional][In][Out] ref short iNumETB);
        [DispId(1610809565)]
        byte SetUpBiomaxPlus(byte uiAppId, byte uiNodeId, byte Model, [DefaultParameterValue(""), Optional] ref string sIPAddress);
    }
    
}
