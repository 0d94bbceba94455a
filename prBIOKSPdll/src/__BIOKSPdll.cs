/*
 * Declares a COM dispatch interface that is defined outside this code; the Guid names it and the
 * type-library flags mark it hidden, non-extensible and dispatchable. Because it is
 * IDispatch-only, each member is matched by its DispId through IDispatch, not by its place in the
 * declaration, so every DispId must agree with the component's type library. Members have no
 * managed bodies, and the runtime supplies them. Every member except TCPClose and TCPError starts
 * with the byte pair uiAppId and uiNodeId, and every parameter is passed by reference in both
 * directions.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;


namespace prBIOKSPdll
{
    // Define the COM interface
    [ComImport]
    [Guid("ADBD5B68-1847-4DEF-A040-00F39F5340A6")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface __BIOKSPdll
    {
        /// <summary>
        /// TCPClose takes no arguments at all, which makes it the only member without the uiAppId
        /// and uiNodeId pair, and it binds under DispId 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void TCPClose();

        /// <summary>
        /// DispId 58 is the highest number here, although this member is declared second. That
        /// shows binding follows the number and not the order. Number is a 16-bit short, so it
        /// holds -32768 to 32767, and Description travels as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(58)]
        void TCPError([In, Out] ref short Number, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Description);

        /// <summary>
        /// Both bytes are passed by reference, so the COM side can overwrite them, and callers must
        /// supply assignable variables rather than literals. A byte holds only 0 to 255, so a value
        /// such as 300 needs an explicit cast, which wraps it to 44.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void AnsTestNodeLink([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        void AnsHotReset([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        /// <summary>
        /// Dispatch has no overloading by argument count, so the two-Code form and the three-Code
        /// form below need distinct names and DispIds, 4 and 53.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        void AnsGetFirmwareVersion([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Code1, [In, Out] ref byte Code2);

        /// <summary>
        /// This member has the same shape as AnsGetFirmwareVersion plus Code3, but DispId 53 binds
        /// it separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(53)]
        void AnsGetFirmwareVersion3([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Code1, [In, Out] ref byte Code2, [In, Out] ref byte Code3);

        /// <summary>
        /// AnsGetConfig carries Param and ValPar as bytes, while AnsSetConfig below carries only
        /// Param, so the two members are not symmetric.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        void AnsGetConfig([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Param, [In, Out] ref byte ValPar);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        void AnsSetConfig([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Param);

        /// <summary>
        /// This member mirrors AnsGetConfig except that ValPar is a BSTR string instead of a byte,
        /// so the two cannot share a handler that expects one type.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        void AnsGetConfigNet([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Param, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string ValPar);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        void AnsSetConfigNet([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Param);

        /// <summary>
        /// The members from here to AnsSwitchBacklight that carry only the uiAppId and uiNodeId
        /// pair have no further arguments to read or write.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        void AnsFactoryConfig([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        void AnsActivateDigitalOutput([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        void AnsSwitchDigitalOutput([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        /// <summary>
        /// OnStatusDigitalOutput and OnStatusRelay (DispId 15) have the same shape: an index byte,
        /// then a Status byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        void OnStatusDigitalOutput([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte NumOut, [In, Out] ref byte Status);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        void AnsActivateRelay([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        void AnsSwitchRelay([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        void OnStatusRelay([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte NumRelay, [In, Out] ref byte Status);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        void AnsClearDisplay([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        void AnsWriteDisplay([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        void AnsWriteDisplay2([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        void AnsActivateBacklight([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        void AnsSwitchBacklight([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        /// <summary>
        /// DigInput is a single byte, so any value exchanged through it is limited to 0 to 255.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        void OnDigitalInput([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte DigInput);

        /// <summary>
        /// CardId is the only string in this member, and it is marshalled as a BSTR by reference,
        /// so the callee may replace it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        void AnsGetStatusReader([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte NumReader, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardId);

        /// <summary>
        /// AnsOpticBarrier, AnsEnableOptBar and AnsDisableOptBar share one signature with a Status
        /// byte, under consecutive DispIds 23 to 25.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        void AnsOpticBarrier([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Status);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        void AnsEnableOptBar([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Status);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        void AnsDisableOptBar([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Status);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        void AnsOutputUART([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        /// <summary>
        /// This member carries two independent BSTR strings, Ins and Data, after the NumUART byte,
        /// and either one can come back changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        void AnsInputUART([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte NumUART, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Ins, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Data);

        /// <summary>
        /// Each user member from here through AnsUserDelAll begins its own values with an ErrCod
        /// byte after the address pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        void AnsUserNum([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte ErrCod, [In, Out] ref byte UserNum);

        /// <summary>
        /// AnsUserGet adds a UserNum byte and a UserId BSTR to the ErrCod byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        void AnsUserGet([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte ErrCod, [In, Out] ref byte UserNum, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string UserId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        void AnsUserChk([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte ErrCod);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        void AnsUserAdd([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte ErrCod);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(32)]
        void AnsUserDel([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte ErrCod);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        void AnsUserDelAll([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte ErrCod);

        /// <summary>
        /// OnTrack and OnKey (DispId 35) each pass one BSTR after the address pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        void OnTrack([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Track);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        void OnKey([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Key);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]
        void AnsAutonomousIdentify([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Result, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string FPID);

        /// <summary>
        /// The V2 form inserts FunctKey between Result and FPID. Arguments pass positionally
        /// through dispatch, so a handler written for DispId 36 would misread these.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(37)]
        void AnsAutonomousIdentifyV2([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Result, [In, Out] ref byte FunctKey, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string FPID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(38)]
        void AnsLock([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Status);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        void AnsOfflineMode([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Status);

        /// <summary>
        /// This is the widest member, with ten bytes. LogID1 to LogID4 appear here and again as the
        /// first values of AnsGetTALog2.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        void AnsGetTALog1([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Result, [In, Out] ref byte NumLog1, [In, Out] ref byte NumLog2, [In, Out] ref byte FuncKey, [In, Out] ref byte LogID1, [In, Out] ref byte LogID2, [In, Out] ref byte LogID3, [In, Out] ref byte LogID4);

        /// <summary>
        /// Beyond the four LogID bytes, this member carries three more bytes and two BSTRs,
        /// TimeInfo and FPID.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(41)]
        void AnsGetTALog2([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte LogID1, [In, Out] ref byte LogID2, [In, Out] ref byte LogID3, [In, Out] ref byte LogID4, [In, Out] ref byte LogOp, [In, Out] ref byte LogOpResult1, [In, Out] ref byte LogOpResult2, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TimeInfo, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string FPID);

        /// <summary>
        /// The count arrives as two separate bytes, MSByte and LSByte, not as one wider value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]
        void AnsGetTALogCount([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Result, [In, Out] ref byte MSByte, [In, Out] ref byte LSByte);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(43)]
        void AnsDelAllTALog([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte Result);

        /// <summary>
        /// IdentificationRequest and IdentificationRequestV2 (DispId 45) have identical signatures
        /// and are told apart only by DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]
        void IdentificationRequest([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string FPID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(45)]
        void IdentificationRequestV2([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string FPID);

        /// <summary>
        /// AnsGetCrashInfo and OnCrashInfo (DispId 48) both carry a BSTR named sInfo, while
        /// AnsClearCrashInfo carries only the address pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(46)]
        void AnsGetCrashInfo([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string sInfo);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        void AnsClearCrashInfo([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(48)]
        void OnCrashInfo([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string sInfo);

        /// <summary>
        /// DispId 57 sits after DispId 48 in declaration order, which again shows the numbers are
        /// not sequential. sGCR and sETB are both BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(57)]
        void AnsSendGCR([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string sGCR, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string sETB);

        /// <summary>
        /// Arg is a System.Array passed by reference through dispatch, so the callee may hand back
        /// a different array and Arg can refer to a new object afterwards. NA and iNumETB are
        /// 16-bit shorts.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(56)]
        void AnsSendTrama([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte OP, [In, Out] ref short NA, [In, Out] ref Array Arg, [In, Out] ref short iNumETB);

        /// <summary>
        /// OnFrameDelay, OnFrameError and OnInstructionError use DispIds 49 to 51 and carry only
        /// the address pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(49)]
        void OnFrameDelay([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(50)]
        void OnFrameError([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(51)]
        void OnInstructionError([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        /// <summary>
        /// NodeConnected adds two bytes, uiCode1 and uiCode2, while NodeDisconnected below has only
        /// the pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(54)]
        void NodeConnected([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId, [In, Out] ref byte uiCode1, [In, Out] ref byte uiCode2);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(55)]
        void NodeDisconnected([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);

        /// <summary>
        /// NodeTimeOut uses DispId 52, which is lower than the two members declared before it. The
        /// order of members here does not affect binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(52)]
        void NodeTimeOut([In, Out] ref byte uiAppId, [In, Out] ref byte uiNodeId);
    }
}
