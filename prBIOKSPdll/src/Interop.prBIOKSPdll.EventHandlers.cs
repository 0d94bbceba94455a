/*
 * Declares the delegate types that give the callback signatures for events raised through this
 * interop layer. Every delegate but the last takes an application id and a node id first, then any
 * reply values. All of them return void and take every argument by ref, so a handler can assign to
 * a parameter and the code that raised the event sees the new value after the call. String
 * arguments are marshaled as COM BSTRs. Each type is marked hidden from COM, so only managed code
 * sees these signatures. Nothing here holds state or fixes the order in which events arrive.
 */
namespace prBIOKSPdll
{
    /// <summary>
    /// ComVisible(false), repeated on every delegate here, keeps the type out of COM type export.
    /// This shape, which carries only the two id bytes, is shared by many of the delegates below.
    /// Those events carry no payload, so a handler learns only which application and node the
    /// notification concerns.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsActivateBacklightEventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsActivateDigitalOutputEventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsActivateRelayEventHandler(ref byte uiAppId, ref byte uiNodeId);

    /// <summary>
    /// FPID is marshaled as a BSTR and passed by ref, so a handler may replace the string as well
    /// as read it. Result arrives as a single byte ahead of it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsAutonomousIdentifyEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Result, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FPID);

    /// <summary>
    /// Differs from the non-V2 signature only by the FunctKey byte before FPID. The two delegate
    /// types do not convert to each other, so a handler written for one cannot be attached to the
    /// other's event.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsAutonomousIdentifyV2EventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Result, ref byte FunctKey, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FPID);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsClearCrashInfoEventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsClearDisplayEventHandler(ref byte uiAppId, ref byte uiNodeId);

    /// <summary>
    /// Reports only a Result byte. Its values are not interpreted anywhere in this declaration.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsDelAllTALogEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Result);

    /// <summary>
    /// This event and the enable, lock, offline and optic barrier events all share the same single
    /// Status byte shape.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsDisableOptBarEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Status);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsEnableOptBarEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Status);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsFactoryConfigEventHandler(ref byte uiAppId, ref byte uiNodeId);

    /// <summary>
    /// Returns the configuration value as one byte. The Net variant below keeps the same Param byte
    /// but carries the value as a BSTR string.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsGetConfigEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Param, ref byte ValPar);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsGetConfigNetEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Param, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string ValPar);

    /// <summary>
    /// Carries three version code bytes, where the signature below carries two. A subscriber must
    /// pick the delegate that matches the event it attaches to.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsGetFirmwareVersion3EventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Code1, ref byte Code2, ref byte Code3);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsGetFirmwareVersionEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Code1, ref byte Code2);

    /// <summary>
    /// NumReader selects which reader the CardId string belongs to.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsGetStatusReaderEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte NumReader, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string CardId);

    /// <summary>
    /// The widest signature here, with ten ref bytes. A count is split over NumLog1 and NumLog2,
    /// and an identifier is split over LogID1 to LogID4. Combining them into wider values is left
    /// to the handler, because the signature fixes no byte order.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsGetTALog1EventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Result, ref byte NumLog1, ref byte NumLog2, ref byte FuncKey, ref byte LogID1, ref byte LogID2, ref byte LogID3, ref byte LogID4);

    /// <summary>
    /// Repeats the four LogID bytes that also appear in the Log1 signature. It also carries two
    /// BSTR strings and a result split over LogOpResult1 and LogOpResult2.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsGetTALog2EventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte LogID1, ref byte LogID2, ref byte LogID3, ref byte LogID4, ref byte LogOp, ref byte LogOpResult1, ref byte LogOpResult2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string TimeInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FPID);

    /// <summary>
    /// The count arrives as two separate bytes rather than one integer, so a handler has to join
    /// them itself.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsGetTALogCountEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Result, ref byte MSByte, ref byte LSByte);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsHotResetEventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsLockEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Status);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsOfflineModeEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Status);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsOpticBarrierEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Status);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsOutputUARTEventHandler(ref byte uiAppId, ref byte uiNodeId);

    /// <summary>
    /// The only signature using 16-bit signed short counters and an untyped System.Array. The
    /// element type and length of Arg are not fixed by the delegate, so a handler must check them
    /// before casting or indexing.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsSendTramaEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte OP, ref short NA, ref System.Array Arg, ref short iNumETB);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsSetConfigEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Param);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsSetConfigNetEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte Param);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsSwitchBacklightEventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsSwitchDigitalOutputEventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsSwitchRelayEventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsTestNodeLinkEventHandler(ref byte uiAppId, ref byte uiNodeId);

    /// <summary>
    /// The user add, check, delete and delete-all events share this shape and report a single
    /// ErrCod byte.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsUserAddEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsUserChkEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsUserDelAllEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsUserDelEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod);

    /// <summary>
    /// Extends the ErrCod shape with a UserNum byte and a UserId string marshaled as a BSTR.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsUserGetEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod, ref byte UserNum, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string UserId);

    /// <summary>
    /// Same as the user get signature above but without the UserId string.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsUserNumEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod, ref byte UserNum);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsWriteDisplay2EventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_AnsWriteDisplayEventHandler(ref byte uiAppId, ref byte uiNodeId);

    /// <summary>
    /// Carries two code bytes after the ids, matching the shape of the two-code firmware version
    /// signature.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_NodeConnectedEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte uiCode1, ref byte uiCode2);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_NodeDisconnectedEventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_NodeTimeOutEventHandler(ref byte uiAppId, ref byte uiNodeId);

    /// <summary>
    /// DigInput is the only payload. The signature does not say whether it names an input or
    /// carries its state.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_OnDigitalInputEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte DigInput);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_OnFrameDelayEventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_OnFrameErrorEventHandler(ref byte uiAppId, ref byte uiNodeId);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_OnInstructionErrorEventHandler(ref byte uiAppId, ref byte uiNodeId);

    /// <summary>
    /// NumOut selects the output and Status gives its reported state. The relay signature below has
    /// the same layout with NumRelay.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_OnStatusDigitalOutputEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte NumOut, ref byte Status);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_OnStatusRelayEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte NumRelay, ref byte Status);

    /// <summary>
    /// The only delegate with no parameters, so its handler cannot tell which application or node
    /// the close concerns.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __BIOKSPdll_TCPCloseEventHandler();
}
