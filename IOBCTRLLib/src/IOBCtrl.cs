/*
 * COM interop declarations for a control. IOBCtrl is the interface that callers hold; it joins the
 * method interface _DIOBCtrl with the event interface. Because of CoClass, writing new IOBCtrl()
 * creates an IOBCtrlClass. The control's callbacks appear as ordinary .NET events: adding or
 * removing a handler goes through _DIOBCtrlEvents_EventProvider, which deals with the control's
 * connection point. The extern events on IOBCtrlClass have no bodies here; the runtime supplies
 * their add and remove.
 */
using System.Runtime.InteropServices;

namespace IOBCTRLLib
{
    /// <summary>
    /// The control's coclass interface: its methods (_DIOBCtrl) and its events.
    /// </summary>
    [ComImport]
    [Guid("9C6E19BE-8CF1-4EF6-9542-B83CB9ED68DC")]
    [CoClass(typeof(IOBCtrlClass))]
    public interface IOBCtrl : _DIOBCtrl, _DIOBCtrlEvents_Event
    {
    }

    /// <summary>
    /// The control's events as .NET events; _DIOBCtrlEvents_EventProvider connects them to the
    /// control's connection point.
    /// </summary>
    [ComEventInterface(typeof(_DIOBCtrlEvents), typeof(_DIOBCtrlEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DIOBCtrlEvents_Event
    {
        /// <summary>
        /// Each of the ten events has its own delegate type, and that delegate's signature decides
        /// what arguments a handler receives.
        /// </summary>
        event _DIOBCtrlEvents_KeyboardEventHandler Keyboard;
        event _DIOBCtrlEvents_ReaderEventHandler Reader;
        event _DIOBCtrlEvents_EditEventHandler Edit;
        event _DIOBCtrlEvents_ComOpenEventHandler ComOpen;
        event _DIOBCtrlEvents_ComClosedEventHandler ComClosed;
        event _DIOBCtrlEvents_BoardClosedEventHandler BoardClosed;
        event _DIOBCtrlEvents_BoardOpenEventHandler BoardOpen;
        event _DIOBCtrlEvents_BioEventHandler Bio;
        event _DIOBCtrlEvents_BioNewEventHandler BioNew;
        event _DIOBCtrlEvents_BioVerifyEventHandler BioVerify;
    }
}

namespace IOBCTRLLib
{
    /// <summary>
    /// The coclass's events; the runtime binds them to _DIOBCtrlEvents_EventProvider.
    /// </summary>
    public partial class IOBCtrlClass
    {
        /// <summary>
        /// Declared extern with no accessor bodies. Subscribing is done by the runtime through the
        /// event provider named on _DIOBCtrlEvents_Event.
        /// </summary>
        public virtual extern event _DIOBCtrlEvents_KeyboardEventHandler Keyboard;
        public virtual extern event _DIOBCtrlEvents_ReaderEventHandler Reader;
        public virtual extern event _DIOBCtrlEvents_EditEventHandler Edit;
        public virtual extern event _DIOBCtrlEvents_ComOpenEventHandler ComOpen;
        public virtual extern event _DIOBCtrlEvents_ComClosedEventHandler ComClosed;
        public virtual extern event _DIOBCtrlEvents_BoardClosedEventHandler BoardClosed;
        public virtual extern event _DIOBCtrlEvents_BoardOpenEventHandler BoardOpen;
        public virtual extern event _DIOBCtrlEvents_BioEventHandler Bio;
        public virtual extern event _DIOBCtrlEvents_BioNewEventHandler BioNew;
        public virtual extern event _DIOBCtrlEvents_BioVerifyEventHandler BioVerify;
    }
}
