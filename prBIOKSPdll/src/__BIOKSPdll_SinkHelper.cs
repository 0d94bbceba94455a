/*
 * Receives event calls through the __BIOKSPdll interface and hands each one to a matching public
 * delegate field, with one field per event. Code holding the helper assigns handlers to the
 * m_...Delegate fields. When an interface method is called, it checks only its own field and, if a
 * handler is set, invokes it with the same arguments by reference. Events share no state beyond
 * the object itself, and there is no required call order: a method called before its handler is
 * assigned just returns and leaves its ref arguments as they were.
 */
namespace prBIOKSPdll
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM from getting an automatic class interface, so COM clients
    /// reach the object only through the interfaces it implements, here __BIOKSPdll. FHidden marks
    /// the type as hidden in a type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __BIOKSPdll_SinkHelper : __BIOKSPdll
    {
        /// <summary>
        /// Each delegate field is public, so a handler is attached by assigning to the field or
        /// combining into it, and detached by removing it or setting null. Every C# delegate is
        /// multicast, so several handlers combined into one field all run, in order, when the
        /// matching method is called.
        /// </summary>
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
        /// <summary>
        /// Integer slot that the constructor sets to 0. Because it is public, whoever holds the
        /// helper can store a value in it.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Both identification-request fields back methods with identical argument lists, so only
        /// the field chosen decides which handler runs.
        /// </summary>
        public __BIOKSPdll_IdentificationRequestEventHandler m_IdentificationRequestDelegate;
        public __BIOKSPdll_IdentificationRequestV2EventHandler m_IdentificationRequestV2Delegate;
        /// <summary>
        /// Node connection events: the connected event carries two extra code bytes, while the
        /// disconnected and timeout events carry only the two ids.
        /// </summary>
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
        /// <summary>
        /// TCPClose is the one event with no arguments. TCPError carries a short number and a
        /// string description instead of the app and node ids.
        /// </summary>
        public __BIOKSPdll_TCPCloseEventHandler m_TCPCloseDelegate;
        public __BIOKSPdll_TCPErrorEventHandler m_TCPErrorDelegate;

        /// <summary>
        /// Internal, so only code in this assembly can create a helper. Every delegate field starts
        /// cleared, so until handlers are assigned, each interface method returns without doing
        /// anything.
        /// </summary>
        internal __BIOKSPdll_SinkHelper()
        {
            // The cookie starts at 0 before any other value is stored in it.
            this.m_dwCookie = 0;
            // Assigning null matches the default a reference field already has, and it makes the
            // starting state explicit. The order of these assignments has no effect, because no
            // field depends on another.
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

        /// <summary>
        /// This is the pattern for the two-argument acknowledgements that follow. uiAppId and
        /// uiNodeId are passed by reference, so a handler that writes to them changes the caller's
        /// variables. For example, a caller passing uiNodeId 3 gets 3 back when no handler is set,
        /// or whatever value the handler left otherwise.
        /// </summary>
        public void AnsActivateBacklight(ref byte uiAppId, ref byte uiNodeId)
        {
            // The null test lets the method be called before any handler is attached. Without it,
            // invoking the empty field would throw NullReferenceException.
            if (this.m_AnsActivateBacklightDelegate != null)
            {
                // An exception thrown by the handler is not caught here, so it propagates to
                // whoever called this method.
                this.m_AnsActivateBacklightDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        /// <summary>
        /// Forwards the same way as AnsActivateBacklight, but to its own field. The Activate and
        /// Switch methods for outputs, relays and backlight each route to a distinct field, so one
        /// handler never receives the other's calls.
        /// </summary>
        public void AnsActivateDigitalOutput(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsActivateDigitalOutputDelegate != null)
            {
                this.m_AnsActivateDigitalOutputDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        public void AnsActivateRelay(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsActivateRelayDelegate != null)
            {
                this.m_AnsActivateRelayDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        /// <summary>
        /// FPID arrives as a string from the control. It is forwarded without checks, so it
        /// may be empty or null.
        /// </summary>
        public void AnsAutonomousIdentify(ref byte uiAppId, ref byte uiNodeId, ref byte Result, ref string FPID)
        {
            // Result is a ref byte, like the ids, so a handler may overwrite it. With no handler,
            // the caller gets it back unchanged.
            if (this.m_AnsAutonomousIdentifyDelegate != null)
            {
                this.m_AnsAutonomousIdentifyDelegate(ref uiAppId, ref uiNodeId, ref Result, ref FPID);
            }
        }

        /// <summary>
        /// Same as AnsAutonomousIdentify, with an additional FunctKey byte placed before FPID.
        /// The two events have separate handlers, and attaching one does not receive the other.
        /// </summary>
        public void AnsAutonomousIdentifyV2(ref byte uiAppId, ref byte uiNodeId, ref byte Result, ref byte FunctKey, ref string FPID)
        {
            if (this.m_AnsAutonomousIdentifyV2Delegate != null)
            {
                // Arguments keep the order they were received in, with FunctKey fourth and FPID
                // last, so the delegate's parameter list has to line up with them.
                this.m_AnsAutonomousIdentifyV2Delegate(ref uiAppId, ref uiNodeId, ref Result, ref FunctKey, ref FPID);
            }
        }

        public void AnsClearCrashInfo(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsClearCrashInfoDelegate != null)
            {
                this.m_AnsClearCrashInfoDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        public void AnsClearDisplay(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsClearDisplayDelegate != null)
            {
                this.m_AnsClearDisplayDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        /// <summary>
        /// This method, like the optic-bar, lock and offline-mode acknowledgements, adds one Result
        /// or Status byte after the ids and forwards it by reference.
        /// </summary>
        public void AnsDelAllTALog(ref byte uiAppId, ref byte uiNodeId, ref byte Result)
        {
            if (this.m_AnsDelAllTALogDelegate != null)
            {
                this.m_AnsDelAllTALogDelegate(ref uiAppId, ref uiNodeId, ref Result);
            }
        }

        /// <summary>
        /// Disable and enable each carry a Status byte but use separate fields, so code that wants
        /// both events has to be attached to both.
        /// </summary>
        public void AnsDisableOptBar(ref byte uiAppId, ref byte uiNodeId, ref byte Status)
        {
            if (this.m_AnsDisableOptBarDelegate != null)
            {
                this.m_AnsDisableOptBarDelegate(ref uiAppId, ref uiNodeId, ref Status);
            }
        }

        public void AnsEnableOptBar(ref byte uiAppId, ref byte uiNodeId, ref byte Status)
        {
            if (this.m_AnsEnableOptBarDelegate != null)
            {
                this.m_AnsEnableOptBarDelegate(ref uiAppId, ref uiNodeId, ref Status);
            }
        }

        public void AnsFactoryConfig(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsFactoryConfigDelegate != null)
            {
                this.m_AnsFactoryConfigDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        /// <summary>
        /// Here Param and ValPar are both bytes. AnsGetConfigNet keeps the byte Param but carries
        /// ValPar as a string, and the two methods go to different handlers.
        /// </summary>
        public void AnsGetConfig(ref byte uiAppId, ref byte uiNodeId, ref byte Param, ref byte ValPar)
        {
            if (this.m_AnsGetConfigDelegate != null)
            {
                this.m_AnsGetConfigDelegate(ref uiAppId, ref uiNodeId, ref Param, ref ValPar);
            }
        }

        public void AnsGetConfigNet(ref byte uiAppId, ref byte uiNodeId, ref byte Param, ref string ValPar)
        {
            if (this.m_AnsGetConfigNetDelegate != null)
            {
                this.m_AnsGetConfigNetDelegate(ref uiAppId, ref uiNodeId, ref Param, ref ValPar);
            }
        }

        /// <summary>
        /// sInfo is forwarded as received, and nothing here checks it.
        /// </summary>
        public void AnsGetCrashInfo(ref byte uiAppId, ref byte uiNodeId, ref string sInfo)
        {
            // AnsGetCrashInfo and OnCrashInfo take the same arguments but use separate fields, so
            // a crash-info string reaches only the handler for the event that delivered it.
            if (this.m_AnsGetCrashInfoDelegate != null)
            {
                this.m_AnsGetCrashInfoDelegate(ref uiAppId, ref uiNodeId, ref sInfo);
            }
        }

        /// <summary>
        /// The firmware code bytes are forwarded separately, in the order the control supplies
        /// them.
        /// </summary>
        public void AnsGetFirmwareVersion(ref byte uiAppId, ref byte uiNodeId, ref byte Code1, ref byte Code2)
        {
            if (this.m_AnsGetFirmwareVersionDelegate != null)
            {
                // Nothing relates Code1 to Code2, and any byte value from 0 to 255 passes straight
                // through.
                this.m_AnsGetFirmwareVersionDelegate(ref uiAppId, ref uiNodeId, ref Code1, ref Code2);
            }
        }

        /// <summary>
        /// Adds a third code byte, Code3, after Code1 and Code2. It uses its own handler, separate
        /// from AnsGetFirmwareVersion.
        /// </summary>
        public void AnsGetFirmwareVersion3(ref byte uiAppId, ref byte uiNodeId, ref byte Code1, ref byte Code2, ref byte Code3)
        {
            if (this.m_AnsGetFirmwareVersion3Delegate != null)
            {
                this.m_AnsGetFirmwareVersion3Delegate(ref uiAppId, ref uiNodeId, ref Code1, ref Code2, ref Code3);
            }
        }

        /// <summary>
        /// NumReader is a byte and CardId a string. Both reach the handler as received, and because
        /// both are ref, a handler may replace either one for the caller.
        /// </summary>
        public void AnsGetStatusReader(ref byte uiAppId, ref byte uiNodeId, ref byte NumReader, ref string CardId)
        {
            if (this.m_AnsGetStatusReaderDelegate != null)
            {
                this.m_AnsGetStatusReaderDelegate(ref uiAppId, ref uiNodeId, ref NumReader, ref CardId);
            }
        }

        /// <summary>
        /// Time-and-attendance log entry with its result, log numbers, function key and log id
        /// split into single bytes.
        /// </summary>
        public void AnsGetTALog1(ref byte uiAppId, ref byte uiNodeId, ref byte Result, ref byte NumLog1, ref byte NumLog2, ref byte FuncKey, ref byte LogID1, ref byte LogID2, ref byte LogID3, ref byte LogID4)
        {
            // LogID1 through LogID4 appear again in AnsGetTALog2, but this class does not link the
            // two calls. Pairing a first part with its second part, for instance by matching those
            // four bytes, is left to the handlers.
            if (this.m_AnsGetTALog1Delegate != null)
            {
                this.m_AnsGetTALog1Delegate(ref uiAppId, ref uiNodeId, ref Result, ref NumLog1, ref NumLog2, ref FuncKey, ref LogID1, ref LogID2, ref LogID3, ref LogID4);
            }
        }

        /// <summary>
        /// Second part of a log entry, forwarded to its own handler. TimeInfo and FPID are passed
        /// as strings, and nothing here checks them.
        /// </summary>
        public void AnsGetTALog2(ref byte uiAppId, ref byte uiNodeId, ref byte LogID1, ref byte LogID2, ref byte LogID3, ref byte LogID4, ref byte LogOp, ref byte LogOpResult1, ref byte LogOpResult2, ref string TimeInfo, ref string FPID)
        {
            // All eleven arguments pass through in received order. LogOpResult1 and LogOpResult2
            // stay separate bytes, and TimeInfo is not parsed.
            if (this.m_AnsGetTALog2Delegate != null)
            {
                this.m_AnsGetTALog2Delegate(ref uiAppId, ref uiNodeId, ref LogID1, ref LogID2, ref LogID3, ref LogID4, ref LogOp, ref LogOpResult1, ref LogOpResult2, ref TimeInfo, ref FPID);
            }
        }

        /// <summary>
        /// The log count arrives as two separate bytes, MSByte and LSByte, and is not combined here.
        /// Read as high and low bytes, MSB 1 with LSB 44 gives 1 * 256 + 44 = 300.
        /// </summary>
        public void AnsGetTALogCount(ref byte uiAppId, ref byte uiNodeId, ref byte Result, ref byte MSByte, ref byte LSByte)
        {
            if (this.m_AnsGetTALogCountDelegate != null)
            {
                // With no handler attached, MSByte and LSByte go back to the caller exactly as
                // they were passed.
                this.m_AnsGetTALogCountDelegate(ref uiAppId, ref uiNodeId, ref Result, ref MSByte, ref LSByte);
            }
        }

        public void AnsHotReset(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsHotResetDelegate != null)
            {
                this.m_AnsHotResetDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        /// <summary>
        /// NumUART is forwarded with the two strings Ins and Data, and no check on them is made
        /// here.
        /// </summary>
        public void AnsInputUART(ref byte uiAppId, ref byte uiNodeId, ref byte NumUART, ref string Ins, ref string Data)
        {
            if (this.m_AnsInputUARTDelegate != null)
            {
                this.m_AnsInputUARTDelegate(ref uiAppId, ref uiNodeId, ref NumUART, ref Ins, ref Data);
            }
        }

        public void AnsLock(ref byte uiAppId, ref byte uiNodeId, ref byte Status)
        {
            if (this.m_AnsLockDelegate != null)
            {
                this.m_AnsLockDelegate(ref uiAppId, ref uiNodeId, ref Status);
            }
        }

        public void AnsOfflineMode(ref byte uiAppId, ref byte uiNodeId, ref byte Status)
        {
            if (this.m_AnsOfflineModeDelegate != null)
            {
                this.m_AnsOfflineModeDelegate(ref uiAppId, ref uiNodeId, ref Status);
            }
        }

        public void AnsOpticBarrier(ref byte uiAppId, ref byte uiNodeId, ref byte Status)
        {
            // The Status byte is forwarded as it is, with no range check, so any value from 0 to
            // 255 reaches the handler.
            if (this.m_AnsOpticBarrierDelegate != null)
            {
                this.m_AnsOpticBarrierDelegate(ref uiAppId, ref uiNodeId, ref Status);
            }
        }

        public void AnsOutputUART(ref byte uiAppId, ref byte uiNodeId)
        {
            // AnsOutputUART carries only the two ids, unlike AnsInputUART, which also brings
            // NumUART and two strings.
            if (this.m_AnsOutputUARTDelegate != null)
            {
                this.m_AnsOutputUARTDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        public void AnsSendGCR(ref byte uiAppId, ref byte uiNodeId, ref string sGCR, ref string sETB)
        {
            // sGCR and sETB are two independent strings, passed through unchanged unless the
            // handler assigns to them.
            if (this.m_AnsSendGCRDelegate != null)
            {
                this.m_AnsSendGCRDelegate(ref uiAppId, ref uiNodeId, ref sGCR, ref sETB);
            }
        }

        /// <summary>
        /// This is the only event with a System.Array argument and short counts. Arg is passed by
        /// reference, so a handler may swap in a whole new array as well as edit its elements. NA
        /// and iNumETB are 16-bit, ranging from -32768 to 32767, and nothing here compares either
        /// with Arg.Length.
        /// </summary>
        public void AnsSendTrama(ref byte uiAppId, ref byte uiNodeId, ref byte OP, ref short NA, ref Array Arg, ref short iNumETB)
        {
            if (this.m_AnsSendTramaDelegate != null)
            {
                this.m_AnsSendTramaDelegate(ref uiAppId, ref uiNodeId, ref OP, ref NA, ref Arg, ref iNumETB);
            }
        }

        /// <summary>
        /// AnsSetConfig and AnsSetConfigNet take the same three bytes yet route to separate fields,
        /// so the method that was called, not Param, decides which handler runs.
        /// </summary>
        public void AnsSetConfig(ref byte uiAppId, ref byte uiNodeId, ref byte Param)
        {
            if (this.m_AnsSetConfigDelegate != null)
            {
                this.m_AnsSetConfigDelegate(ref uiAppId, ref uiNodeId, ref Param);
            }
        }

        public void AnsSetConfigNet(ref byte uiAppId, ref byte uiNodeId, ref byte Param)
        {
            if (this.m_AnsSetConfigNetDelegate != null)
            {
                this.m_AnsSetConfigNetDelegate(ref uiAppId, ref uiNodeId, ref Param);
            }
        }

        /// <summary>
        /// Switching goes through its own field, separate from AnsActivateBacklight, even though
        /// both pass only the ids.
        /// </summary>
        public void AnsSwitchBacklight(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsSwitchBacklightDelegate != null)
            {
                this.m_AnsSwitchBacklightDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        public void AnsSwitchDigitalOutput(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsSwitchDigitalOutputDelegate != null)
            {
                this.m_AnsSwitchDigitalOutputDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        public void AnsSwitchRelay(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsSwitchRelayDelegate != null)
            {
                this.m_AnsSwitchRelayDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        /// <summary>
        /// Carries only the ids, like the other two-argument acknowledgements, and is a no-op when
        /// its field is empty.
        /// </summary>
        public void AnsTestNodeLink(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsTestNodeLinkDelegate != null)
            {
                this.m_AnsTestNodeLinkDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        /// <summary>
        /// The user-management acknowledgements share an ErrCod byte after the ids. The add, check,
        /// delete and delete-all variants each have their own field, so one handler per operation
        /// must be attached.
        /// </summary>
        public void AnsUserAdd(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod)
        {
            if (this.m_AnsUserAddDelegate != null)
            {
                this.m_AnsUserAddDelegate(ref uiAppId, ref uiNodeId, ref ErrCod);
            }
        }

        public void AnsUserChk(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod)
        {
            if (this.m_AnsUserChkDelegate != null)
            {
                this.m_AnsUserChkDelegate(ref uiAppId, ref uiNodeId, ref ErrCod);
            }
        }

        public void AnsUserDel(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod)
        {
            if (this.m_AnsUserDelDelegate != null)
            {
                this.m_AnsUserDelDelegate(ref uiAppId, ref uiNodeId, ref ErrCod);
            }
        }

        public void AnsUserDelAll(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod)
        {
            if (this.m_AnsUserDelAllDelegate != null)
            {
                this.m_AnsUserDelAllDelegate(ref uiAppId, ref uiNodeId, ref ErrCod);
            }
        }

        /// <summary>
        /// UserGet adds a byte UserNum and a string UserId after ErrCod, while AnsUserNum returns
        /// only ErrCod and UserNum.
        /// </summary>
        public void AnsUserGet(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod, ref byte UserNum, ref string UserId)
        {
            if (this.m_AnsUserGetDelegate != null)
            {
                this.m_AnsUserGetDelegate(ref uiAppId, ref uiNodeId, ref ErrCod, ref UserNum, ref UserId);
            }
        }

        public void AnsUserNum(ref byte uiAppId, ref byte uiNodeId, ref byte ErrCod, ref byte UserNum)
        {
            if (this.m_AnsUserNumDelegate != null)
            {
                this.m_AnsUserNumDelegate(ref uiAppId, ref uiNodeId, ref ErrCod, ref UserNum);
            }
        }

        /// <summary>
        /// AnsWriteDisplay and AnsWriteDisplay2 have identical two-id signatures, so which one the
        /// sender calls is the only thing that separates their handlers.
        /// </summary>
        public void AnsWriteDisplay(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsWriteDisplayDelegate != null)
            {
                this.m_AnsWriteDisplayDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        public void AnsWriteDisplay2(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_AnsWriteDisplay2Delegate != null)
            {
                this.m_AnsWriteDisplay2Delegate(ref uiAppId, ref uiNodeId);
            }
        }

        /// <summary>
        /// IdentificationRequest and IdentificationRequestV2 take the same three arguments. The
        /// only difference here is which field handles them, so a handler assigned to one does not
        /// cover the other.
        /// </summary>
        public void IdentificationRequest(ref byte uiAppId, ref byte uiNodeId, ref string FPID)
        {
            if (this.m_IdentificationRequestDelegate != null)
            {
                this.m_IdentificationRequestDelegate(ref uiAppId, ref uiNodeId, ref FPID);
            }
        }

        public void IdentificationRequestV2(ref byte uiAppId, ref byte uiNodeId, ref string FPID)
        {
            if (this.m_IdentificationRequestV2Delegate != null)
            {
                this.m_IdentificationRequestV2Delegate(ref uiAppId, ref uiNodeId, ref FPID);
            }
        }

        /// <summary>
        /// Node events identify the terminal by uiAppId and uiNodeId, as the other events do.
        /// </summary>
        public void NodeConnected(ref byte uiAppId, ref byte uiNodeId, ref byte uiCode1, ref byte uiCode2)
        {
            if (this.m_NodeConnectedDelegate != null)
            {
                // uiCode1 and uiCode2 are forwarded as two separate bytes and are not combined
                // here.
                this.m_NodeConnectedDelegate(ref uiAppId, ref uiNodeId, ref uiCode1, ref uiCode2);
            }
        }

        public void NodeDisconnected(ref byte uiAppId, ref byte uiNodeId)
        {
            // NodeDisconnected and NodeTimeOut both pass only the ids but route to separate
            // fields, so code that reacts the same way to both must be attached twice.
            if (this.m_NodeDisconnectedDelegate != null)
            {
                this.m_NodeDisconnectedDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        public void NodeTimeOut(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_NodeTimeOutDelegate != null)
            {
                this.m_NodeTimeOutDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        public void OnCrashInfo(ref byte uiAppId, ref byte uiNodeId, ref string sInfo)
        {
            if (this.m_OnCrashInfoDelegate != null)
            {
                this.m_OnCrashInfoDelegate(ref uiAppId, ref uiNodeId, ref sInfo);
            }
        }

        /// <summary>
        /// DigInput is a single byte, and nothing here splits it into individual inputs.
        /// </summary>
        public void OnDigitalInput(ref byte uiAppId, ref byte uiNodeId, ref byte DigInput)
        {
            if (this.m_OnDigitalInputDelegate != null)
            {
                this.m_OnDigitalInputDelegate(ref uiAppId, ref uiNodeId, ref DigInput);
            }
        }

        public void OnFrameDelay(ref byte uiAppId, ref byte uiNodeId)
        {
            // OnFrameDelay, OnFrameError and OnInstructionError carry only the ids, so a handler
            // learns which kind of event happened only from the field it was attached to.
            if (this.m_OnFrameDelayDelegate != null)
            {
                this.m_OnFrameDelayDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        public void OnFrameError(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_OnFrameErrorDelegate != null)
            {
                this.m_OnFrameErrorDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        public void OnInstructionError(ref byte uiAppId, ref byte uiNodeId)
        {
            if (this.m_OnInstructionErrorDelegate != null)
            {
                this.m_OnInstructionErrorDelegate(ref uiAppId, ref uiNodeId);
            }
        }

        /// <summary>
        /// Key arrives as a string rather than a byte, and nothing here limits its length or checks
        /// it for null or empty.
        /// </summary>
        public void OnKey(ref byte uiAppId, ref byte uiNodeId, ref string Key)
        {
            if (this.m_OnKeyDelegate != null)
            {
                this.m_OnKeyDelegate(ref uiAppId, ref uiNodeId, ref Key);
            }
        }

        /// <summary>
        /// The output number and Status byte stay separate and reach the handler unchanged.
        /// OnStatusRelay below follows the same shape with its own field.
        /// </summary>
        public void OnStatusDigitalOutput(ref byte uiAppId, ref byte uiNodeId, ref byte NumOut, ref byte Status)
        {
            if (this.m_OnStatusDigitalOutputDelegate != null)
            {
                this.m_OnStatusDigitalOutputDelegate(ref uiAppId, ref uiNodeId, ref NumOut, ref Status);
            }
        }

        public void OnStatusRelay(ref byte uiAppId, ref byte uiNodeId, ref byte NumRelay, ref byte Status)
        {
            if (this.m_OnStatusRelayDelegate != null)
            {
                this.m_OnStatusRelayDelegate(ref uiAppId, ref uiNodeId, ref NumRelay, ref Status);
            }
        }

        /// <summary>
        /// Track is forwarded as received, with no parsing or null check in this method.
        /// </summary>
        public void OnTrack(ref byte uiAppId, ref byte uiNodeId, ref string Track)
        {
            if (this.m_OnTrackDelegate != null)
            {
                this.m_OnTrackDelegate(ref uiAppId, ref uiNodeId, ref Track);
            }
        }

        /// <summary>
        /// Takes no arguments, so the handler is a parameterless call and has nothing it can hand
        /// back to the caller.
        /// </summary>
        public void TCPClose()
        {
            if (this.m_TCPCloseDelegate != null)
            {
                this.m_TCPCloseDelegate();
            }
        }

        /// <summary>
        /// Number is a short, and like Description it is passed by reference, so a handler can
        /// change both values the caller sees after the call returns.
        /// </summary>
        public void TCPError(ref short Number, ref string Description)
        {
            if (this.m_TCPErrorDelegate != null)
            {
                // If several handlers are combined in this field, each one receives the Number and
                // Description left by the one before it, because ref arguments are shared across
                // the invocation list.
                this.m_TCPErrorDelegate(ref Number, ref Description);
            }
        }
    }
}
