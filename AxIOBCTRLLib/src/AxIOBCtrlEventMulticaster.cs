namespace AxIOBCTRLLib
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// With no class interface, COM reaches this sink only through the _DIOBCtrlEvents interface it
    /// implements, so every event must be a method of that interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxIOBCtrlEventMulticaster : IOBCTRLLib._DIOBCtrlEvents
    {
        
        private AxIOBCtrl parent;
        
        /// <summary>
        /// parent must not be null; nothing checks it here, and every event method dereferences it.
        /// </summary>
        public AxIOBCtrlEventMulticaster(AxIOBCtrl parent)
        {
            this.parent = parent;
        }
        
        /// <summary>
        ///Handles the <see cref="E:Keyboard"/> event,
        /// and translates the event to AxIOBCtrlEvents.
        /// </summary>
        public virtual void Keyboard(string szIPAddress, string szKey)
        {
            _DIOBCtrlEvents_KeyboardEvent e = new _DIOBCtrlEvents_KeyboardEvent(szIPAddress, szKey);
            // The control, not this sink, is passed as the sender, so handlers attached to the
            // control see the control as the source.
            parent.RaiseOnKeyboard(parent, e);
        }
        
        /// <summary>
        ///Handles the <see cref="E:Reader"/> event,
        /// and translates the event to AxIOBCtrlEvents.
        /// </summary>
        public virtual void Reader(string szIPAddress, string szValue, short nReader)
        {
            // szValue and nReader are forwarded unchanged; no range or empty-value check is made.
            _DIOBCtrlEvents_ReaderEvent e = new _DIOBCtrlEvents_ReaderEvent(szIPAddress, szValue, nReader);
            parent.RaiseOnReader(parent, e);
        }
        
        /// <summary>
        ///Handles the <see cref="E:Edit"/> event,
        /// and translates the event to AxIOBCtrlEvents.
        /// </summary>
        public virtual void Edit(string szIPAddress, string szValue)
        {
            _DIOBCtrlEvents_EditEvent e = new _DIOBCtrlEvents_EditEvent(szIPAddress, szValue);
            parent.RaiseOnEdit(parent, e);
        }
        
        /// <summary>
        ///Handles the <see cref="E:ComOpen"/> event,
        /// and translates the event to AxIOBCtrlEvents.
        /// </summary>
        public virtual void ComOpen()
        {
            // ComOpen and ComClosed carry no board address or data, so a plain EventArgs is
            // raised.
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnComOpen(parent, e);
        }
        
        /// <summary>
        ///Handles the <see cref="E:ComClosed"/> event,
        /// and translates the event to AxIOBCtrlEvents.
        /// </summary>
        public virtual void ComClosed()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnComClosed(parent, e);
        }
        
        /// <summary>
        ///Handles the <see cref="E:BoardClosed"/> event,
        /// and translates the event to AxIOBCtrlEvents.
        /// </summary>
        public virtual void BoardClosed(string szIPAddress)
        {
            _DIOBCtrlEvents_BoardClosedEvent e = new _DIOBCtrlEvents_BoardClosedEvent(szIPAddress);
            parent.RaiseOnBoardClosed(parent, e);
        }
        
        /// <summary>
        ///Handles the <see cref="E:BoardOpen"/> event,
        /// and translates the event to AxIOBCtrlEvents.
        /// </summary>
        public virtual void BoardOpen(string szIPAddress)
        {
            _DIOBCtrlEvents_BoardOpenEvent e = new _DIOBCtrlEvents_BoardOpenEvent(szIPAddress);
            parent.RaiseOnBoardOpen(parent, e);
        }
        
        /// <summary>
        ///Handles the <see cref="E:Bio"/> event,
        /// and translates the event to AxIOBCtrlEvents.
        /// </summary>
        public virtual void Bio(string szIPAddress, int nUserID)
        {
            _DIOBCtrlEvents_BioEvent e = new _DIOBCtrlEvents_BioEvent(szIPAddress, nUserID);
            parent.RaiseOnBio(parent, e);
        }
        
        /// <summary>
        ///Handles the <see cref="E:BioNew"/> event,
        /// and translates the event to AxIOBCtrlEvents.
        /// </summary>
        public virtual void BioNew(string szIPAddress, short nStep, short nQuality)
        {
            // nStep and nQuality reach handlers exactly as received, with no range check.
            _DIOBCtrlEvents_BioNewEvent e = new _DIOBCtrlEvents_BioNewEvent(szIPAddress, nStep, nQuality);
            parent.RaiseOnBioNew(parent, e);
        }
        
        /// <summary>
        ///Handles the <see cref="E:BioVerify"/> event,
        /// and translates the event to AxIOBCtrlEvents.
        /// </summary>
        public virtual void BioVerify(string szIPAddress, bool bMatch)
        {
            _DIOBCtrlEvents_BioVerifyEvent e = new _DIOBCtrlEvents_BioVerifyEvent(szIPAddress, bMatch);
            parent.RaiseOnBioVerify(parent, e);
        }
    }
}
