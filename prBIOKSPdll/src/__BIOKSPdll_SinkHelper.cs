namespace prBIOKSPdll
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sink for the terminal's COM event interface. The control calls these methods, and each one
    /// forwards to the delegate field of the same name. ClassInterfaceType.None exposes only the
    /// implemented __BIOKSPdll interface to COM, so every event signature here must keep matching
    /// that interface in name, order and parameter types.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __BIOKSPdll_SinkHelper : __BIOKSPdll
    {
        public __BIOKSPdll_AnsActivateBacklightEventHandler m_AnsActivateBacklightDelegate;
        public __BIOKSPdll_AnsActivateDigitalOutputEventHandler m_AnsActivateDigitalOutputDelegate;
        public __BIOKSPdll_AnsActivateRelayEventHandler m_AnsActivateRelayDelegate;
        public __BIOKSPdll_AnsAutonomousIdentifyEventHandler m_AnsAutonomousIdentifyDelegate;
        public __BIOKSPdll_AnsAutonomousIdentifyV2EventHandler m_AnsAutonomousIdentifyV2Delegate;
        public __BIOKSPdll_AnsClearCrashInfoEventHandler m_AnsClearCrashInfoDelegate;
        public __BIOKSPdll_AnsClearDisplayEventHandler m_AnsClearDisplayDelegate;
        public __BIOKSPdll_AnsDelAllTALogEventHandler m_AnsDelAllTALogDelegate;
        public __BIOKSPdll_AnsDisableOptBarEventHandler m_AnsDisableOptBarDelegate;
        public __BIOKSPdll_AnsEnableOptBarEventHandler m_AnsEnableOptBarDelegate;
        public __BIOKSPdll_AnsFactoryConfigEventHandler m_AnsFactoryConfigDelegate;
        public __BIOKSPdll_AnsGetConfigEventHandler m_AnsGetConfigDelegate;
        public __BIOKSPdll_AnsGetConfigNetEventHandler m_AnsGetConfigNetDelegate;
        public __BIOKSPdll_AnsGetCrashInfoEventHandler m_AnsGetCrashInfoDelegate;
        public __BIOKSPdll_AnsGetFirmwareVersion3EventHandler m_AnsGetFirmwareVersion3Delegate;
        public __BIOKSPdll_AnsGetFirmwareVersionEventHandler m_AnsGetFirmwareVersionDelegate;
        public __BIOKSPdll_AnsGetStatusReaderEventHandler m_AnsGetStatusReaderDelegate;
        public __BIOKSPdll_AnsGetTALog1EventHandler m_AnsGetTALog1Delegate;
        public __BIOKSPdll_AnsGetTALog2EventHandler m_AnsGetTALog2Delegate;
        public __BIOKSPdll_AnsGetTALogCountEventHandler m_AnsGetTALogCountDelegate;
        public __BIOKSPdll_AnsHotResetEventHandler m_AnsHotResetDelegate;
        public __BIOKSPdll_AnsInputUARTEventHandler m_AnsInputUARTDelegate;
        public __BIOKSPdll_AnsLockEventHandler m_AnsLockDelegate;
        public __BIOKSPdll_AnsOfflineModeEventHandler m_AnsOfflineModeDelegate;
        public __BIOKSPdll_AnsOpticBarrierEventHandler m_AnsOpticBarrierDelegate;
        public __BIOKSPdll_AnsOutputUARTEventHandler m_AnsOutputUARTDelegate;
        public __BIOKSPdll_AnsSendGCREventHandler m_AnsSendGCRDelegate;
        public __BIOKSPdll_AnsSendTramaEventHandler m_AnsSendTramaDelegate;
        public __BIOKSPdll_AnsSetConfigEventHandler m_AnsSetConfigDelegate;
        public __BIOKSPdll_AnsSetConfigNetEventHandler m_AnsSetConfigNetDelegate;
        public __BIOKSPdll_AnsSwitchBacklightEventHandler m_AnsSwitchBacklightDelegate;
        public __BIOKSPdll_AnsSwitchDigitalOutputEventHandler m_AnsSwitchDigitalOutputDelegate;
        public __BIOKSPdll_AnsSwitchRelayEventHandler m_AnsSwitchRelayDelegate;
        public __BIOKSPdll_AnsTestNodeLinkEventHandler m_AnsTestNodeLinkDelegate;
        public __BIOKSPdll_AnsUserAddEventHandler m_AnsUserAddDelegate;
        public __BIOKSPdll_AnsUserChkEventHandler m_AnsUserChkDelegate;
        public __BIOKSPdll_AnsUserDelAllEventHandler m_AnsUserDelAllDelegate;
        public __BIOKSPdll_AnsUserDelEventHandler m_AnsUserDelDelegate;
        public __BIOKSPdll_AnsUserGetEventHandler m_AnsUserGetDelegate;
        public __BIOKSPdll_AnsUserNumEventHandler m_AnsUserNumDelegate;
        public __BIOKSPdll_AnsWriteDisplay2EventHandler m_AnsWriteDisplay2Delegate;
        public __BIOKSPdll_AnsWriteDisplayEventHandler m_AnsWriteDisplayDelegate;
        public int m_dwCookie;
        public __BIOKSPdll_IdentificationRequestEventHandler m_IdentificationRequestDelegate;
        public __BIOKSPdll_IdentificationRequestV2EventHandler m_IdentificationRequestV2Delegate;
        public __BIOKSPdll_NodeConnectedEventHandler m_NodeConnectedDelegate;
        public __BIOKSPdll_NodeDisconnectedEventHandler m_NodeDisconnectedDelegate;
        public __BIOKSPdll_NodeTimeOutEventHandler m_NodeTimeOutDelegate;
        public __BIOKSPdll_OnCrashInfoEventHandler m_OnCrashInfoDelegate;
        public __BIOKSPdll_OnDigitalInputEventHandler m_OnDigitalInputDelegate;
        public __BIOKSPdll_OnFrameDelayEventHandler m_OnFrameDelayDelegate;
        public __BIOKSPdll_OnFrameErrorEventHandler m_OnFrameErrorDelegate;
        public __BIOKSPdll_OnInstructionErrorEventHandler m_OnInstructionErrorDelegate;
        public __BIOKSPdll_OnKeyEventHandler m_OnKeyDelegate;
        public __BIOKSPdll_OnStatusDigitalOutputEventHandler m_OnStatusDigitalOutputDelegate;
        public __BIOKSPdll_OnStatusRelayEventHandler m_OnStatusRelayDelegate;
        public __BIOKSPdll_OnTrackEventHandler m_OnTrackDelegate;
        public __BIOKSPdll_TCPCloseEventHandler m_TCPCloseDelegate;
        public __BIOKSPdll_TCPErrorEventHandler m_TCPErrorDelegate;

        /// <summary>
        /// Internal, so only this assembly can create a sink. Every handler starts unset, so each
        /// event is dropped until a delegate is attached.
        /// </summary>
        internal __BIOKSPdll_SinkHelper()
        {
            // The cookie starts at 0.
            this.m_dwCookie = 0;
            this.m_TCPCloseDelegate = null;
            this.m_TCPErrorDelegate = null;
            this.m_AnsTestNodeLinkDelegate = null;
            this.m_AnsHotResetDelegate = null;
            this.m_AnsGetFirmwareVersionDelegate = null;
            this.m_AnsGetFirmwareVersion3Delegate = null;
            this.m_AnsGetConfigDelegate = null;
            this.m_AnsSetConfigDelegate = null;
            this.m_AnsGetConfigNetDelegate = null;
            this.m_AnsSetConfigNetDelegate = null;
            this.m_AnsFactoryConfigDelegate = null;
            this.m_AnsActivateDigitalOutputDelegate = null;
            this.m_AnsSwitchDigitalOutputDelegate = null;
            this.m_OnStatusDigitalOutputDelegate = null;
            this.m_AnsActivateRelayDelegate = null;
            this.m_AnsSwitchRelayDelegate = null;
            this.m_OnStatusRelayDelegate = null;
            this.m_AnsClearDisplayDelegate = null;
            this.m_AnsWriteDisplayDelegate = null;
            this.m_AnsWriteDisplay2Delegate = null;
            this.m_AnsActivateBacklightDelegate = null;
            this.m_AnsSwitchBacklightDelegate = null;
            this.m_OnDigitalInputDelegate = null;
            this.m_AnsGetStatusReaderDelegate = null;
            this.m_AnsOpticBarrierDelegate = null;
            this.m_AnsEnableOptBarDelegate = null;
            this.m_AnsDisableOptBarDelegate = null;
            this.m_AnsOutputUARTDelegate = null;
            this.m_AnsInputUARTDelegate = null;
            this.m_AnsUserNumDelegate = null;
            this.m_AnsUserGetDelegate = null;
            this.m_AnsUserChkDelegate = null;
            this.m_AnsUserAddDelegate = null;
            this.m_AnsUserDelDelegate = null;
            this.m_AnsUserDelAllDelegate = null;
            this.m_OnTrackDelegate = null;
            this.m_OnKeyDelegate = null;
            this.m_AnsAutonomousIdentifyDelegate = null;
            this.m_AnsAutonomousIdentifyV2Delegate = null;
            this.m_AnsLockDelegate = null;
            this.m_AnsOfflineModeDelegate = null;
            this.m_AnsGetTALog1Delegate = null;
            this.m_AnsGetTALog2Delegate = null;
            this.m_AnsGetTALogCountDelegate = null;
            this.m_AnsDelAllTALogDelegate = null;
            this.m_IdentificationRequestDelegate = null;
            this.m_IdentificationRequestV2Delegate = null;
            this.m_AnsGetCrashInfoDelegate = null;
            this.m_AnsClearCrashInfoDelegate = null;
            this.m_OnCrashInfoDelegate = null;
            this.m_AnsSendGCRDelegate = null;
            this.m_AnsSendTramaDelegate = null;
            this.m_OnFrameDelayDelegate = null;
            this.m_OnFrameErrorDelegate = null;
            this.m_OnInstructionErrorDelegate = null;
            this.m_NodeConnectedDelegate = null;
            this.m_NodeDisconnectedDelegate = null;
            this.m_NodeTimeOutDelegate = null;
        }

        public void AnsActivateBacklight(ref byte Identifier, ref byte Status)
        {
            // Every forwarder follows this pattern: with no handler attached, the event is ignored
            // and the call returns normally to the control. Removing the null check would throw
            // NullReferenceException back into the COM caller for each unhandled event.
            if (this.m_AnsActivateBacklightDelegate != null)
            {
                // Parameters are by reference, so any value a handler writes into them is visible
                // to the caller after the call returns. Handlers should leave them unchanged
                // unless the control expects a reply through them.
                this.m_AnsActivateBacklightDelegate(ref Identifier, ref Status);
            }
        }

        public void AnsActivateDigitalOutput(ref byte Signal, ref byte Status)
        {
            if (this.m_AnsActivateDigitalOutputDelegate != null)
            {
                this.m_AnsActivateDigitalOutputDelegate(ref Signal, ref Status);
            }
        }

        public void AnsActivateRelay(ref byte Signal, ref byte Status)
        {
            if (this.m_AnsActivateRelayDelegate != null)
            {
                this.m_AnsActivateRelayDelegate(ref Signal, ref Status);
            }
        }

        /// <summary>
        /// FingerData arrives as a string from the control. It is forwarded without checks, so it
        /// may be empty or null.
        /// </summary>
        public void AnsAutonomousIdentify(ref byte Result, ref byte UserNumber, ref byte UserMatch, ref string FingerData)
        {
            if (this.m_AnsAutonomousIdentifyDelegate != null)
            {
                this.m_AnsAutonomousIdentifyDelegate(ref Result, ref UserNumber, ref UserMatch, ref FingerData);
            }
        }

        /// <summary>
        /// Same as AnsAutonomousIdentify, with an additional Format byte placed before FingerData.
        /// The two events have separate handlers, and attaching one does not receive the other.
        /// </summary>
        public void AnsAutonomousIdentifyV2(ref byte Result, ref byte UserNumber, ref byte UserMatch, ref byte Format, ref string FingerData)
        {
            if (this.m_AnsAutonomousIdentifyV2Delegate != null)
            {
                this.m_AnsAutonomousIdentifyV2Delegate(ref Result, ref UserNumber, ref UserMatch, ref Format, ref FingerData);
            }
        }

        public void AnsClearCrashInfo(ref byte Result, ref byte Dummy)
        {
            if (this.m_AnsClearCrashInfoDelegate != null)
            {
                this.m_AnsClearCrashInfoDelegate(ref Result, ref Dummy);
            }
        }

        public void AnsClearDisplay(ref byte Identifier, ref byte Status)
        {
            if (this.m_AnsClearDisplayDelegate != null)
            {
                this.m_AnsClearDisplayDelegate(ref Identifier, ref Status);
            }
        }

        public void AnsDelAllTALog(ref byte Result, ref byte TALogCount, ref byte Lock)
        {
            if (this.m_AnsDelAllTALogDelegate != null)
            {
                this.m_AnsDelAllTALogDelegate(ref Result, ref TALogCount, ref Lock);
            }
        }

        public void AnsDisableOptBar(ref byte Result, ref byte Identifier, ref byte Status)
        {
            if (this.m_AnsDisableOptBarDelegate != null)
            {
                this.m_AnsDisableOptBarDelegate(ref Result, ref Identifier, ref Status);
            }
        }

        public void AnsEnableOptBar(ref byte Result, ref byte Identifier, ref byte Status)
        {
            if (this.m_AnsEnableOptBarDelegate != null)
            {
                this.m_AnsEnableOptBarDelegate(ref Result, ref Identifier, ref Status);
            }
        }

        public void AnsFactoryConfig(ref byte Result, ref byte Register)
        {
            if (this.m_AnsFactoryConfigDelegate != null)
            {
                this.m_AnsFactoryConfigDelegate(ref Result, ref Register);
            }
        }

        public void AnsGetConfig(ref byte Result, ref byte Register, ref byte Value, ref byte Lock)
        {
            if (this.m_AnsGetConfigDelegate != null)
            {
                this.m_AnsGetConfigDelegate(ref Result, ref Register, ref Value, ref Lock);
            }
        }

        public void AnsGetConfigNet(ref byte Result, ref byte Register, ref byte Lock, ref string Data)
        {
            if (this.m_AnsGetConfigNetDelegate != null)
            {
                this.m_AnsGetConfigNetDelegate(ref Result, ref Register, ref Lock, ref Data);
            }
        }

        /// <summary>
        /// CrashInfoLen and CrashInfoData are forwarded as received, and nothing here checks them
        /// against each other.
        /// </summary>
        public void AnsGetCrashInfo(ref byte Result, ref byte CrashInfoLen, ref string CrashInfoData)
        {
            if (this.m_AnsGetCrashInfoDelegate != null)
            {
                this.m_AnsGetCrashInfoDelegate(ref Result, ref CrashInfoLen, ref CrashInfoData);
            }
        }

        /// <summary>
        /// The three firmware bytes are forwarded separately, in the order the control supplies
        /// them.
        /// </summary>
        public void AnsGetFirmwareVersion(ref byte Result, ref byte FW_Ver_Dec, ref byte FW_Ver_Uni, ref byte FW_Ver_Cen)
        {
            if (this.m_AnsGetFirmwareVersionDelegate != null)
            {
                this.m_AnsGetFirmwareVersionDelegate(ref Result, ref FW_Ver_Dec, ref FW_Ver_Uni, ref FW_Ver_Cen);
            }
        }

        /// <summary>
        /// Adds a hardware version byte after the three firmware bytes. It uses its own handler,
        /// separate from AnsGetFirmwareVersion.
        /// </summary>
        public void AnsGetFirmwareVersion3(ref byte Result, ref byte FW_Ver_Dec, ref byte FW_Ver_Uni, ref byte FW_Ver_Cen, ref byte hardwareVersion)
        {
            if (this.m_AnsGetFirmwareVersion3Delegate != null)
            {
                this.m_AnsGetFirmwareVersion3Delegate(ref Result, ref FW_Ver_Dec, ref FW_Ver_Uni, ref FW_Ver_Cen, ref hardwareVersion);
            }
        }

        public void AnsGetStatusReader(ref byte Result, ref byte Identifier, ref byte ReaderFingerEnroll, ref string ReaderFinger)
        {
            if (this.m_AnsGetStatusReaderDelegate != null)
            {
                this.m_AnsGetStatusReaderDelegate(ref Result, ref Identifier, ref ReaderFingerEnroll, ref ReaderFinger);
            }
        }

        /// <summary>
        /// Time-and-attendance log entry with its timestamp split into single bytes. Year fits in
        /// one byte, so it cannot hold a full four-digit year.
        /// </summary>
        public void AnsGetTALog1(ref byte Result, ref byte Register, ref byte IntInOut, ref byte Year, ref byte Month, ref byte Day, ref byte WeekDay, ref byte Hour, ref byte Minute, ref byte Second)
        {
            if (this.m_AnsGetTALog1Delegate != null)
            {
                this.m_AnsGetTALog1Delegate(ref Result, ref Register, ref IntInOut, ref Year, ref Month, ref Day, ref WeekDay, ref Hour, ref Minute, ref Second);
            }
        }

        /// <summary>
        /// Second part of a log entry, forwarded to its own handler. DataLength is passed alongside
        /// Data1 and Data2, and nothing here checks them against each other.
        /// </summary>
        public void AnsGetTALog2(ref byte Result, ref byte Register, ref byte Integer1, ref byte Integer2, ref byte Integer3, ref byte Integer4, ref byte Integer5, ref byte DataType, ref byte DataLength, ref string Data1, ref string Data2)
        {
            if (this.m_AnsGetTALog2Delegate != null)
            {
                this.m_AnsGetTALog2Delegate(ref Result, ref Register, ref Integer1, ref Integer2, ref Integer3, ref Integer4, ref Integer5, ref DataType, ref DataLength, ref Data1, ref Data2);
            }
        }

        /// <summary>
        /// The log count and total each arrive as two separate bytes and are not combined here.
        /// Read as low and high bytes, LSB 44 with MSB 1 gives 1 * 256 + 44 = 300.
        /// </summary>
        public void AnsGetTALogCount(ref byte Result, ref byte TALogCount_LSB, ref byte TALogCount_MSB, ref byte TALogTotal_LSB, ref byte TALogTotal_MSB)
        {
            // The byte pairs are forwarded unchanged, so a handler combining them must apply the
            // same low/high order.
            if (this.m_AnsGetTALogCountDelegate != null)
            {
                this.m_AnsGetTALogCountDelegate(ref Result, ref TALogCount_LSB, ref TALogCount_MSB, ref TALogTotal_LSB, ref TALogTotal_MSB);
            }
        }

        public void AnsHotReset(ref byte Result, ref byte Dummy)
        {
            if (this.m_AnsHotResetDelegate != null)
            {
                this.m_AnsHotResetDelegate(ref Result, ref Dummy);
            }
        }

        /// <summary>
        /// DataLength is forwarded with the two data strings, and no check against their actual
        /// lengths is made here.
        /// </summary>
        public void AnsInputUART(ref byte Result, ref byte DataType, ref byte DataLength, ref string Data1, ref string Data2)
        {
            if (this.m_AnsInputUARTDelegate != null)
            {
                this.m_AnsInputUARTDelegate(ref Result, ref DataType, ref DataLength, ref Data1, ref Data2);
            }
        }

        public void AnsLock(ref byte Result, ref byte Register, ref byte SendValue)
        {
            if (this.m_AnsLockDelegate != null)
            {
                this.m_AnsLockDelegate(ref Result, ref Register, ref SendValue);
            }
        }

        public void AnsOfflineMode(ref byte Result, ref byte Mode, ref byte Dummy)
        {
            if (this.m_AnsOfflineModeDelegate != null)
            {
                this.m_AnsOfflineModeDelegate(ref Result, ref Mode, ref Dummy);
            }
        }

        public void AnsOpticBarrier(ref byte Result, ref byte Status, ref byte Lock)
        {
            if (this.m_AnsOpticBarrierDelegate != null)
            {
                this.m_AnsOpticBarrierDelegate(ref Result, ref Status, ref Lock);
            }
        }

        public void AnsOutputUART(ref byte Result, ref byte LastState)
        {
            if (this.m_AnsOutputUARTDelegate != null)
            {
                this.m_AnsOutputUARTDelegate(ref Result, ref LastState);
            }
        }

        public void AnsSendGCR(ref byte Result, ref byte Dummy, ref string ln2, ref string ConfigurationFormat)
        {
            if (this.m_AnsSendGCRDelegate != null)
            {
                this.m_AnsSendGCRDelegate(ref Result, ref Dummy, ref ln2, ref ConfigurationFormat);
            }
        }

        /// <summary>
        /// Unlike the other events, this one carries a short command code and frame length and an
        /// untyped Array payload. The handler receives the same Array reference, not a copy made
        /// here.
        /// </summary>
        public void AnsSendTrama(ref byte Result, ref byte AcceptCmd, ref byte CommandReaderGID, ref short CommandReader, ref Array DataTx, ref short RxFrameLength)
        {
            if (this.m_AnsSendTramaDelegate != null)
            {
                this.m_AnsSendTramaDelegate(ref Result, ref AcceptCmd, ref CommandReaderGID, ref CommandReader, ref DataTx, ref RxFrameLength);
            }
        }

        public void AnsSetConfig(ref byte Result, ref byte Register, ref byte WriteValue)
        {
            if (this.m_AnsSetConfigDelegate != null)
            {
                this.m_AnsSetConfigDelegate(ref Result, ref Register, ref WriteValue);
            }
        }

        public void AnsSetConfigNet(ref byte Result, ref byte Register, ref byte Lock)
        {
            if (this.m_AnsSetConfigNetDelegate != null)
            {
                this.m_AnsSetConfigNetDelegate(ref Result, ref Register, ref Lock);
            }
        }

        public void AnsSwitchBacklight(ref byte Identifier, ref byte Status)
        {
            if (this.m_AnsSwitchBacklightDelegate != null)
            {
                this.m_AnsSwitchBacklightDelegate(ref Identifier, ref Status);
            }
        }

        public void AnsSwitchDigitalOutput(ref byte Signal, ref byte Status)
        {
            if (this.m_AnsSwitchDigitalOutputDelegate != null)
            {
                this.m_AnsSwitchDigitalOutputDelegate(ref Signal, ref Status);
            }
        }

        public void AnsSwitchRelay(ref byte Signal, ref byte Status)
        {
            if (this.m_AnsSwitchRelayDelegate != null)
            {
                this.m_AnsSwitchRelayDelegate(ref Signal, ref Status);
            }
        }

        public void AnsTestNodeLink(ref byte Result, ref byte Dummy)
        {
            if (this.m_AnsTestNodeLinkDelegate != null)
            {
                this.m_AnsTestNodeLinkDelegate(ref Result, ref Dummy);
            }
        }

        public void AnsUserAdd(ref byte Result, ref byte Identifier, ref byte Number)
        {
            if (this.m_AnsUserAddDelegate != null)
            {
                this.m_AnsUserAddDelegate(ref Result, ref Identifier, ref Number);
            }
        }

        public void AnsUserChk(ref byte Result, ref byte Status, ref byte Number)
        {
            if (this.m_AnsUserChkDelegate != null)
            {
                this.m_AnsUserChkDelegate(ref Result, ref Status, ref Number);
            }
        }

        public void AnsUserDel(ref byte Result, ref byte UserList, ref byte Identifier)
        {
            if (this.m_AnsUserDelDelegate != null)
            {
                this.m_AnsUserDelDelegate(ref Result, ref UserList, ref Identifier);
            }
        }

        /// <summary>
        /// Same signature as AnsUserDel, routed to a different handler.
        /// </summary>
        public void AnsUserDelAll(ref byte Result, ref byte UserList, ref byte Identifier)
        {
            if (this.m_AnsUserDelAllDelegate != null)
            {
                this.m_AnsUserDelAllDelegate(ref Result, ref UserList, ref Identifier);
            }
        }

        public void AnsUserGet(ref byte Result, ref byte Identifier, ref byte UserList, ref byte Number, ref string FingerData)
        {
            if (this.m_AnsUserGetDelegate != null)
            {
                this.m_AnsUserGetDelegate(ref Result, ref Identifier, ref UserList, ref Number, ref FingerData);
            }
        }

        public void AnsUserNum(ref byte Result, ref byte Identifier, ref byte Users, ref byte UsersEnrolled)
        {
            if (this.m_AnsUserNumDelegate != null)
            {
                this.m_AnsUserNumDelegate(ref Result, ref Identifier, ref Users, ref UsersEnrolled);
            }
        }

        public void AnsWriteDisplay(ref byte LineNumber, ref byte Result)
        {
            if (this.m_AnsWriteDisplayDelegate != null)
            {
                this.m_AnsWriteDisplayDelegate(ref LineNumber, ref Result);
            }
        }

        /// <summary>
        /// Separate from AnsWriteDisplay despite the identical signature. Each needs its own
        /// handler.
        /// </summary>
        public void AnsWriteDisplay2(ref byte LineNumber, ref byte Result)
        {
            if (this.m_AnsWriteDisplay2Delegate != null)
            {
                this.m_AnsWriteDisplay2Delegate(ref LineNumber, ref Result);
            }
        }

        /// <summary>
        /// IdentificationRequest and IdentificationRequestV2 share one signature but have separate
        /// handlers, so a handler attached to one does not see events raised on the other.
        /// </summary>
        public void IdentificationRequest(ref byte LineNumber, ref byte Identifier, ref string FingerData)
        {
            if (this.m_IdentificationRequestDelegate != null)
            {
                this.m_IdentificationRequestDelegate(ref LineNumber, ref Identifier, ref FingerData);
            }
        }

        public void IdentificationRequestV2(ref byte LineNumber, ref byte Identifier, ref string FingerData)
        {
            if (this.m_IdentificationRequestV2Delegate != null)
            {
                this.m_IdentificationRequestV2Delegate(ref LineNumber, ref Identifier, ref FingerData);
            }
        }

        /// <summary>
        /// Node events identify the terminal by source_num, while the other events use LineNumber
        /// and Identifier.
        /// </summary>
        public void NodeConnected(ref byte src_addr, ref byte source_num, ref byte status, ref byte code)
        {
            if (this.m_NodeConnectedDelegate != null)
            {
                this.m_NodeConnectedDelegate(ref src_addr, ref source_num, ref status, ref code);
            }
        }

        public void NodeDisconnected(ref byte source_num, ref byte code)
        {
            if (this.m_NodeDisconnectedDelegate != null)
            {
                this.m_NodeDisconnectedDelegate(ref source_num, ref code);
            }
        }

        public void NodeTimeOut(ref byte source_num, ref byte code)
        {
            if (this.m_NodeTimeOutDelegate != null)
            {
                this.m_NodeTimeOutDelegate(ref source_num, ref code);
            }
        }

        public void OnCrashInfo(ref byte LineNumber, ref byte Identifier, ref string CrashInfoData)
        {
            if (this.m_OnCrashInfoDelegate != null)
            {
                this.m_OnCrashInfoDelegate(ref LineNumber, ref Identifier, ref CrashInfoData);
            }
        }

        public void OnDigitalInput(ref byte LineNumber, ref byte Identifier, ref byte Signal)
        {
            if (this.m_OnDigitalInputDelegate != null)
            {
                this.m_OnDigitalInputDelegate(ref LineNumber, ref Identifier, ref Signal);
            }
        }

        public void OnFrameDelay(ref byte LineNumber, ref byte Identifier)
        {
            if (this.m_OnFrameDelayDelegate != null)
            {
                this.m_OnFrameDelayDelegate(ref LineNumber, ref Identifier);
            }
        }

        public void OnFrameError(ref byte LineNumber, ref byte Identifier)
        {
            if (this.m_OnFrameErrorDelegate != null)
            {
                this.m_OnFrameErrorDelegate(ref LineNumber, ref Identifier);
            }
        }

        public void OnInstructionError(ref byte LineNumber, ref byte Identifier)
        {
            if (this.m_OnInstructionErrorDelegate != null)
            {
                this.m_OnInstructionErrorDelegate(ref LineNumber, ref Identifier);
            }
        }

        public void OnKey(ref byte LineNumber, ref byte Identifier, ref string KeyStatus)
        {
            if (this.m_OnKeyDelegate != null)
            {
                this.m_OnKeyDelegate(ref LineNumber, ref Identifier, ref KeyStatus);
            }
        }

        public void OnStatusDigitalOutput(ref byte LineNumber, ref byte Identifier, ref byte Signal, ref byte Status)
        {
            if (this.m_OnStatusDigitalOutputDelegate != null)
            {
                this.m_OnStatusDigitalOutputDelegate(ref LineNumber, ref Identifier, ref Signal, ref Status);
            }
        }

        public void OnStatusRelay(ref byte LineNumber, ref byte Identifier, ref byte Signal, ref byte Status)
        {
            if (this.m_OnStatusRelayDelegate != null)
            {
                this.m_OnStatusRelayDelegate(ref LineNumber, ref Identifier, ref Signal, ref Status);
            }
        }

        public void OnTrack(ref byte LineNumber, ref byte Identifier, ref string Track)
        {
            if (this.m_OnTrackDelegate != null)
            {
                this.m_OnTrackDelegate(ref LineNumber, ref Identifier, ref Track);
            }
        }

        /// <summary>
        /// The only event without arguments, so the handler learns only that the link closed.
        /// </summary>
        public void TCPClose()
        {
            if (this.m_TCPCloseDelegate != null)
            {
                this.m_TCPCloseDelegate();
            }
        }

        /// <summary>
        /// The error number is a short and the description a string. Both are passed through as
        /// received, including a null description.
        /// </summary>
        public void TCPError(ref short ErrorNumber, ref string ErrorDescription)
        {
            if (this.m_TCPErrorDelegate != null)
            {
                this.m_TCPErrorDelegate(ref ErrorNumber, ref ErrorDescription);
            }
        }
    }
}
