/*
 * Gives .NET code typed access to a COM component and its events. BIOKSPdll joins the method
 * interface _BIOKSPdll with the event interface __BIOKSPdll_Event, and its CoClass attribute lets
 * callers write new BIOKSPdll(), which creates a BIOKSPdllClass instance. Handlers are added
 * through __BIOKSPdll_Event, whose ComEventInterface attribute sends add and remove to
 * __BIOKSPdll_EventProvider rather than to the component itself. BIOKSPdllClass declares the same
 * events without bodies, and the delegates at the end give the argument lists of several of them,
 * every parameter passed by reference.
 */
using System.Runtime.InteropServices;

namespace prBIOKSPdll
{
    /// <summary>
    /// The component's coclass interface: its methods (_BIOKSPdll) and its events.
    /// </summary>
    [ComImport]
    [Guid("D574FB1B-28C0-4954-B9F3-80979AE5E2F0")]
    [CoClass(typeof(BIOKSPdllClass))]
    public interface BIOKSPdll : _BIOKSPdll, __BIOKSPdll_Event
    {
    }

    /// <summary>
    /// The component's events (__BIOKSPdll) as .NET events; __BIOKSPdll_EventProvider connects
    /// them to the component's connection point.
    /// </summary>
    [ComEventInterface(typeof(__BIOKSPdll), typeof(__BIOKSPdll_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface __BIOKSPdll_Event
    {
        /// <summary>
        /// Each event here has a twin with the same name and delegate type on BIOKSPdllClass, in
        /// the same order. A handler is called only for the exact event it was added to, so pairs
        /// such as AnsWriteDisplay and AnsWriteDisplay2, or AnsGetTALog1 and AnsGetTALog2, each
        /// need their own subscription.
        /// </summary>
        event __BIOKSPdll_TCPCloseEventHandler TCPClose;
        /// <summary>
        /// TCPError gives the handler a short error number and a description text, both by
        /// reference (see its delegate below).
        /// </summary>
        event __BIOKSPdll_TCPErrorEventHandler TCPError;
        event __BIOKSPdll_AnsTestNodeLinkEventHandler AnsTestNodeLink;
        event __BIOKSPdll_AnsHotResetEventHandler AnsHotReset;
        event __BIOKSPdll_AnsGetFirmwareVersionEventHandler AnsGetFirmwareVersion;
        event __BIOKSPdll_AnsGetFirmwareVersion3EventHandler AnsGetFirmwareVersion3;
        event __BIOKSPdll_AnsGetConfigEventHandler AnsGetConfig;
        event __BIOKSPdll_AnsSetConfigEventHandler AnsSetConfig;
        event __BIOKSPdll_AnsGetConfigNetEventHandler AnsGetConfigNet;
        event __BIOKSPdll_AnsSetConfigNetEventHandler AnsSetConfigNet;
        event __BIOKSPdll_AnsFactoryConfigEventHandler AnsFactoryConfig;
        event __BIOKSPdll_AnsActivateDigitalOutputEventHandler AnsActivateDigitalOutput;
        event __BIOKSPdll_AnsSwitchDigitalOutputEventHandler AnsSwitchDigitalOutput;
        event __BIOKSPdll_OnStatusDigitalOutputEventHandler OnStatusDigitalOutput;
        event __BIOKSPdll_AnsActivateRelayEventHandler AnsActivateRelay;
        event __BIOKSPdll_AnsSwitchRelayEventHandler AnsSwitchRelay;
        event __BIOKSPdll_OnStatusRelayEventHandler OnStatusRelay;
        event __BIOKSPdll_AnsClearDisplayEventHandler AnsClearDisplay;
        event __BIOKSPdll_AnsWriteDisplayEventHandler AnsWriteDisplay;
        event __BIOKSPdll_AnsWriteDisplay2EventHandler AnsWriteDisplay2;
        event __BIOKSPdll_AnsActivateBacklightEventHandler AnsActivateBacklight;
        event __BIOKSPdll_AnsSwitchBacklightEventHandler AnsSwitchBacklight;
        event __BIOKSPdll_OnDigitalInputEventHandler OnDigitalInput;
        event __BIOKSPdll_AnsGetStatusReaderEventHandler AnsGetStatusReader;
        event __BIOKSPdll_AnsOpticBarrierEventHandler AnsOpticBarrier;
        event __BIOKSPdll_AnsEnableOptBarEventHandler AnsEnableOptBar;
        event __BIOKSPdll_AnsDisableOptBarEventHandler AnsDisableOptBar;
        event __BIOKSPdll_AnsOutputUARTEventHandler AnsOutputUART;
        event __BIOKSPdll_AnsInputUARTEventHandler AnsInputUART;
        event __BIOKSPdll_AnsUserNumEventHandler AnsUserNum;
        event __BIOKSPdll_AnsUserGetEventHandler AnsUserGet;
        event __BIOKSPdll_AnsUserChkEventHandler AnsUserChk;
        event __BIOKSPdll_AnsUserAddEventHandler AnsUserAdd;
        event __BIOKSPdll_AnsUserDelEventHandler AnsUserDel;
        event __BIOKSPdll_AnsUserDelAllEventHandler AnsUserDelAll;
        event __BIOKSPdll_OnTrackEventHandler OnTrack;
        event __BIOKSPdll_OnKeyEventHandler OnKey;
        event __BIOKSPdll_AnsAutonomousIdentifyEventHandler AnsAutonomousIdentify;
        event __BIOKSPdll_AnsAutonomousIdentifyV2EventHandler AnsAutonomousIdentifyV2;
        event __BIOKSPdll_AnsLockEventHandler AnsLock;
        event __BIOKSPdll_AnsOfflineModeEventHandler AnsOfflineMode;
        event __BIOKSPdll_AnsGetTALog1EventHandler AnsGetTALog1;
        event __BIOKSPdll_AnsGetTALog2EventHandler AnsGetTALog2;
        event __BIOKSPdll_AnsGetTALogCountEventHandler AnsGetTALogCount;
        event __BIOKSPdll_AnsDelAllTALogEventHandler AnsDelAllTALog;
        /// <summary>
        /// IdentificationRequest and IdentificationRequestV2 share one argument list (app id, node
        /// id and an FPID text) but have separate delegate types, so one handler method fits both
        /// yet must be added to each event.
        /// </summary>
        event __BIOKSPdll_IdentificationRequestEventHandler IdentificationRequest;
        event __BIOKSPdll_IdentificationRequestV2EventHandler IdentificationRequestV2;
        /// <summary>
        /// AnsGetCrashInfo and OnCrashInfo likewise pass the same arguments, the two byte ids and
        /// an sInfo text, through separate delegate types.
        /// </summary>
        event __BIOKSPdll_AnsGetCrashInfoEventHandler AnsGetCrashInfo;
        event __BIOKSPdll_AnsClearCrashInfoEventHandler AnsClearCrashInfo;
        event __BIOKSPdll_OnCrashInfoEventHandler OnCrashInfo;
        event __BIOKSPdll_AnsSendGCREventHandler AnsSendGCR;
        event __BIOKSPdll_AnsSendTramaEventHandler AnsSendTrama;
        event __BIOKSPdll_OnFrameDelayEventHandler OnFrameDelay;
        event __BIOKSPdll_OnFrameErrorEventHandler OnFrameError;
        event __BIOKSPdll_OnInstructionErrorEventHandler OnInstructionError;
        event __BIOKSPdll_NodeConnectedEventHandler NodeConnected;
        event __BIOKSPdll_NodeDisconnectedEventHandler NodeDisconnected;
        event __BIOKSPdll_NodeTimeOutEventHandler NodeTimeOut;
    }

    /// <summary>
    /// The coclass's events; the runtime binds them to __BIOKSPdll_EventProvider.
    /// </summary>
    public partial class BIOKSPdllClass
    {
        /// <summary>
        /// Extern events have no add or remove body in C#. The list matches __BIOKSPdll_Event name
        /// for name, in the same order and with the same delegate types, and virtual lets a derived
        /// class override an event.
        /// </summary>
        public virtual extern event __BIOKSPdll_TCPCloseEventHandler TCPClose;
        public virtual extern event __BIOKSPdll_TCPErrorEventHandler TCPError;
        public virtual extern event __BIOKSPdll_AnsTestNodeLinkEventHandler AnsTestNodeLink;
        public virtual extern event __BIOKSPdll_AnsHotResetEventHandler AnsHotReset;
        public virtual extern event __BIOKSPdll_AnsGetFirmwareVersionEventHandler AnsGetFirmwareVersion;
        public virtual extern event __BIOKSPdll_AnsGetFirmwareVersion3EventHandler AnsGetFirmwareVersion3;
        public virtual extern event __BIOKSPdll_AnsGetConfigEventHandler AnsGetConfig;
        public virtual extern event __BIOKSPdll_AnsSetConfigEventHandler AnsSetConfig;
        public virtual extern event __BIOKSPdll_AnsGetConfigNetEventHandler AnsGetConfigNet;
        public virtual extern event __BIOKSPdll_AnsSetConfigNetEventHandler AnsSetConfigNet;
        public virtual extern event __BIOKSPdll_AnsFactoryConfigEventHandler AnsFactoryConfig;
        public virtual extern event __BIOKSPdll_AnsActivateDigitalOutputEventHandler AnsActivateDigitalOutput;
        public virtual extern event __BIOKSPdll_AnsSwitchDigitalOutputEventHandler AnsSwitchDigitalOutput;
        public virtual extern event __BIOKSPdll_OnStatusDigitalOutputEventHandler OnStatusDigitalOutput;
        public virtual extern event __BIOKSPdll_AnsActivateRelayEventHandler AnsActivateRelay;
        public virtual extern event __BIOKSPdll_AnsSwitchRelayEventHandler AnsSwitchRelay;
        public virtual extern event __BIOKSPdll_OnStatusRelayEventHandler OnStatusRelay;
        public virtual extern event __BIOKSPdll_AnsClearDisplayEventHandler AnsClearDisplay;
        public virtual extern event __BIOKSPdll_AnsWriteDisplayEventHandler AnsWriteDisplay;
        public virtual extern event __BIOKSPdll_AnsWriteDisplay2EventHandler AnsWriteDisplay2;
        public virtual extern event __BIOKSPdll_AnsActivateBacklightEventHandler AnsActivateBacklight;
        public virtual extern event __BIOKSPdll_AnsSwitchBacklightEventHandler AnsSwitchBacklight;
        public virtual extern event __BIOKSPdll_OnDigitalInputEventHandler OnDigitalInput;
        public virtual extern event __BIOKSPdll_AnsGetStatusReaderEventHandler AnsGetStatusReader;
        public virtual extern event __BIOKSPdll_AnsOpticBarrierEventHandler AnsOpticBarrier;
        public virtual extern event __BIOKSPdll_AnsEnableOptBarEventHandler AnsEnableOptBar;
        public virtual extern event __BIOKSPdll_AnsDisableOptBarEventHandler AnsDisableOptBar;
        public virtual extern event __BIOKSPdll_AnsOutputUARTEventHandler AnsOutputUART;
        public virtual extern event __BIOKSPdll_AnsInputUARTEventHandler AnsInputUART;
        public virtual extern event __BIOKSPdll_AnsUserNumEventHandler AnsUserNum;
        public virtual extern event __BIOKSPdll_AnsUserGetEventHandler AnsUserGet;
        public virtual extern event __BIOKSPdll_AnsUserChkEventHandler AnsUserChk;
        public virtual extern event __BIOKSPdll_AnsUserAddEventHandler AnsUserAdd;
        public virtual extern event __BIOKSPdll_AnsUserDelEventHandler AnsUserDel;
        public virtual extern event __BIOKSPdll_AnsUserDelAllEventHandler AnsUserDelAll;
        public virtual extern event __BIOKSPdll_OnTrackEventHandler OnTrack;
        public virtual extern event __BIOKSPdll_OnKeyEventHandler OnKey;
        public virtual extern event __BIOKSPdll_AnsAutonomousIdentifyEventHandler AnsAutonomousIdentify;
        public virtual extern event __BIOKSPdll_AnsAutonomousIdentifyV2EventHandler AnsAutonomousIdentifyV2;
        public virtual extern event __BIOKSPdll_AnsLockEventHandler AnsLock;
        public virtual extern event __BIOKSPdll_AnsOfflineModeEventHandler AnsOfflineMode;
        public virtual extern event __BIOKSPdll_AnsGetTALog1EventHandler AnsGetTALog1;
        public virtual extern event __BIOKSPdll_AnsGetTALog2EventHandler AnsGetTALog2;
        public virtual extern event __BIOKSPdll_AnsGetTALogCountEventHandler AnsGetTALogCount;
        public virtual extern event __BIOKSPdll_AnsDelAllTALogEventHandler AnsDelAllTALog;
        public virtual extern event __BIOKSPdll_IdentificationRequestEventHandler IdentificationRequest;
        public virtual extern event __BIOKSPdll_IdentificationRequestV2EventHandler IdentificationRequestV2;
        public virtual extern event __BIOKSPdll_AnsGetCrashInfoEventHandler AnsGetCrashInfo;
        public virtual extern event __BIOKSPdll_AnsClearCrashInfoEventHandler AnsClearCrashInfo;
        public virtual extern event __BIOKSPdll_OnCrashInfoEventHandler OnCrashInfo;
        public virtual extern event __BIOKSPdll_AnsSendGCREventHandler AnsSendGCR;
        public virtual extern event __BIOKSPdll_AnsSendTramaEventHandler AnsSendTrama;
        public virtual extern event __BIOKSPdll_OnFrameDelayEventHandler OnFrameDelay;
        public virtual extern event __BIOKSPdll_OnFrameErrorEventHandler OnFrameError;
        public virtual extern event __BIOKSPdll_OnInstructionErrorEventHandler OnInstructionError;
        public virtual extern event __BIOKSPdll_NodeConnectedEventHandler NodeConnected;
        public virtual extern event __BIOKSPdll_NodeDisconnectedEventHandler NodeDisconnected;
        public virtual extern event __BIOKSPdll_NodeTimeOutEventHandler NodeTimeOut;
    }

    /// <summary>
    /// ComVisible(false) keeps these delegate types out of what COM sees; they are used only by
    /// .NET handlers. Number is a short, so it ranges from -32768 to 32767; both arguments are ref,
    /// so a handler can assign to them.
    /// </summary>
    [ComVisible(false)]
    public delegate void __BIOKSPdll_TCPErrorEventHandler(ref short Number, ref string Description);

    /// <summary>
    /// uiAppId and uiNodeId are bytes, so each id lies between 0 and 255; FPID arrives as text, and
    /// being ref, a handler may assign to it.
    /// </summary>
    [ComVisible(false)]
    public delegate void __BIOKSPdll_IdentificationRequestEventHandler(ref byte uiAppId, ref byte uiNodeId, ref string FPID);

    /// <summary>
    /// Same parameters as IdentificationRequest's delegate but a distinct type: a variable of one
    /// delegate type cannot be assigned to the other, though one method can be wrapped in either.
    /// </summary>
    [ComVisible(false)]
    public delegate void __BIOKSPdll_IdentificationRequestV2EventHandler(ref byte uiAppId, ref byte uiNodeId, ref string FPID);

    /// <summary>
    /// sInfo arrives as text after the two ids; OnCrashInfo's delegate below has this same shape.
    /// </summary>
    [ComVisible(false)]
    public delegate void __BIOKSPdll_AnsGetCrashInfoEventHandler(ref byte uiAppId, ref byte uiNodeId, ref string sInfo);

    /// <summary>
    /// A separate type from AnsGetCrashInfo's delegate despite equal parameters, so handlers for
    /// the two events can share one method.
    /// </summary>
    [ComVisible(false)]
    public delegate void __BIOKSPdll_OnCrashInfoEventHandler(ref byte uiAppId, ref byte uiNodeId, ref string sInfo);

    /// <summary>
    /// Two texts follow the ids, sGCR then sETB; the order matters, since both are strings and a
    /// handler that swaps them still compiles.
    /// </summary>
    [ComVisible(false)]
    public delegate void __BIOKSPdll_AnsSendGCREventHandler(ref byte uiAppId, ref byte uiNodeId, ref string sGCR, ref string sETB);

    /// <summary>
    /// NumUART is a byte placed between the node id and the two texts; Ins comes before Data, and
    /// as both are strings a handler that swaps them still compiles.
    /// </summary>
    [ComVisible(false)]
    public delegate void __BIOKSPdll_AnsInputUARTEventHandler(ref byte uiAppId, ref byte uiNodeId, ref byte NumUART, ref string Ins, ref string Data);

    /// <summary>
    /// Key is a string after the two byte ids; the handler returns void, so the only way it can
    /// hand values back is by assigning the ref arguments.
    /// </summary>
    [ComVisible(false)]
    public delegate void __BIOKSPdll_OnKeyEventHandler(ref byte uiAppId, ref byte uiNodeId, ref string Key);

    /// <summary>
    /// Same shape as OnKey's delegate, with Track in place of Key; the two events differ only in
    /// which one the handler is added to.
    /// </summary>
    [ComVisible(false)]
    public delegate void __BIOKSPdll_OnTrackEventHandler(ref byte uiAppId, ref byte uiNodeId, ref string Track);
}
