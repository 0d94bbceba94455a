/*
 * Receives control events through the _DIOBCtrlEvents interface and forwards each one to a
 * matching delegate field, if that field is set. Each interface method checks only its own field
 * and invokes it with the arguments unchanged. When the field is null, the event is dropped
 * without error. The fields and m_dwCookie are public so the code that creates a helper can set
 * them after construction, and the internal constructor limits creation to this assembly.
 */
using System.Runtime.InteropServices;

namespace IOBCTRLLib
{
    /// <summary>
    /// ClassInterfaceType.None stops a class interface from being generated, so COM sees the object
    /// only through the interfaces it implements, here _DIOBCtrlEvents. FHidden keeps the type out
    /// of type library browsers.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)]
    public sealed class _DIOBCtrlEvents_SinkHelper :
        _DIOBCtrlEvents
    {
        #region Class members
        /// <summary>
        /// Each delegate field backs one interface method below, and a null field means that event
        /// has no handler. Assigning a field replaces the current handler rather than adding to it,
        /// unless the caller combines delegates itself.
        /// </summary>
        public _DIOBCtrlEvents_KeyboardEventHandler m_KeyboardDelegate;
        public _DIOBCtrlEvents_ReaderEventHandler m_ReaderDelegate;
        public _DIOBCtrlEvents_EditEventHandler m_EditDelegate;
        public _DIOBCtrlEvents_ComOpenEventHandler m_ComOpenDelegate;
        public _DIOBCtrlEvents_ComClosedEventHandler m_ComClosedDelegate;
        public _DIOBCtrlEvents_BoardClosedEventHandler m_BoardClosedDelegate;
        public _DIOBCtrlEvents_BoardOpenEventHandler m_BoardOpenDelegate;
        public _DIOBCtrlEvents_BioEventHandler m_BioDelegate;
        public _DIOBCtrlEvents_BioNewEventHandler m_BioNewDelegate;
        public _DIOBCtrlEvents_BioVerifyEventHandler m_BioVerifyDelegate;
        #endregion
        #region Implementation of _DIOBCtrlEvents
        /// <summary>
        /// The handler runs synchronously on the calling thread, so an exception thrown by it
        /// propagates back to whoever raised Keyboard.
        /// </summary>
        public void Keyboard(string szIPAddress, string szKey)
        {
            if (m_KeyboardDelegate != null)
            {
                m_KeyboardDelegate.Invoke(szIPAddress, szKey);
                return;
            }
        }
        /// <summary>
        /// The reader number and value are passed through as received, with no range or null checks
        /// here.
        /// </summary>
        public void Reader(string szIPAddress, string szValue, short nReader)
        {
            if (m_ReaderDelegate != null)
            {
                m_ReaderDelegate.Invoke(szIPAddress, szValue, nReader);
                return;
            }
        }
        public void Edit(string szIPAddress, string szValue)
        {
            if (m_EditDelegate != null)
            {
                m_EditDelegate.Invoke(szIPAddress, szValue);
                return;
            }
        }
        public void ComOpen()
        {
            if (m_ComOpenDelegate != null)
            {
                m_ComOpenDelegate.Invoke();
                return;
            }
        }
        public void ComClosed()
        {
            if (m_ComClosedDelegate != null)
            {
                m_ComClosedDelegate.Invoke();
                return;
            }
        }
        public void BoardClosed(string szIPAddress)
        {
            if (m_BoardClosedDelegate != null)
            {
                m_BoardClosedDelegate.Invoke(szIPAddress);
                return;
            }
        }
        public void BoardOpen(string szIPAddress)
        {
            if (m_BoardOpenDelegate != null)
            {
                m_BoardOpenDelegate.Invoke(szIPAddress);
                return;
            }
        }
        public void Bio(string szIPAddress, int nUserID)
        {
            if (m_BioDelegate != null)
            {
                m_BioDelegate.Invoke(szIPAddress, nUserID);
                return;
            }
        }
        /// <summary>
        /// The step and quality values are forwarded as received, without checking.
        /// </summary>
        public void BioNew(string szIPAddress, short nStep, short nQuality)
        {
            if (m_BioNewDelegate != null)
            {
                m_BioNewDelegate.Invoke(szIPAddress, nStep, nQuality);
                return;
            }
        }
        public void BioVerify(string szIPAddress, bool bMatch)
        {
            if (m_BioVerifyDelegate != null)
            {
                m_BioVerifyDelegate.Invoke(szIPAddress, bMatch);
                return;
            }
        }
        #endregion
        /// <summary>
        /// Starts at 0, and this class never reads or changes it after the constructor.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Sets every field explicitly, so a new helper forwards no events until handlers are
        /// assigned.
        /// </summary>
        internal _DIOBCtrlEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_KeyboardDelegate = null;
            m_ReaderDelegate = null;
            m_EditDelegate = null;
            m_ComOpenDelegate = null;
            m_ComClosedDelegate = null;
            m_BoardClosedDelegate = null;
            m_BoardOpenDelegate = null;
            m_BioDelegate = null;
            m_BioNewDelegate = null;
            m_BioVerifyDelegate = null;
        }
    }
}
