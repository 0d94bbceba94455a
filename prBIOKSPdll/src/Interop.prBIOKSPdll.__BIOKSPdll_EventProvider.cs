/*
 * Exposes the COM object's outgoing events as .NET events by advising one sink helper per
 * subscribed handler on a single connection point. The constructor only stores the object as an
 * IConnectionPointContainer. The first add accessor of any event calls Init, which looks up the
 * connection point by interface ID and creates the helper list. Every add advises a new helper,
 * records its cookie and handler, and appends it; every remove finds the oldest helper holding an
 * equal handler for that event, drops it and unadvises its cookie. The connection point and list
 * are shared by all events under a lock on the instance, and are released together when the last
 * helper of any event is removed, so a later add starts over with Init.
 */
namespace prBIOKSPdll
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;

    /// <summary>
    /// Every event below follows one pattern over the same three fields, so a change to the
    /// subscription logic has to be made in each add and remove accessor alike.
    /// </summary>
    internal sealed class __BIOKSPdll_EventProvider : __BIOKSPdll_Event, System.IDisposable
    {
        /// <summary>
        /// Set once in the constructor and never cleared, so Init can query it again each time the
        /// connection point has to be found after a teardown.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds every live sink helper across all events, in subscription order; null before the
        /// first add and after the last remove, and its Count decides when the connection point is
        /// released.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// The single connection point shared by all events; set by Init and cleared together with
        /// the helper list when the last helper is removed.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Looks up the connection point on the container and starts an empty helper list. Callers
        /// run it only while m_ConnectionPoint is null and under the instance lock, so the list it
        /// replaces holds no advised helpers.
        /// </summary>
        private void Init()
        {
            // Starts null and is filled by FindConnectionPoint's out parameter.
            IConnectionPoint pCP = null;
            // The connection point searched for is the one whose interface ID equals this GUID; it
            // is passed by reference as the lookup key.
            System.Guid _uuid = new System.Guid(0xADBD5B68, 0x1847, 0x4DEF, 0xA0, 0x40, 0x00, 0xF3, 0x9F, 0x53, 0x40, 0xA6);
            // Through the ComTypes interface a failing HRESULT from the container surfaces as an
            // exception, which leaves both fields unchanged, so the next add simply tries Init
            // again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref _uuid, out pCP);
            this.m_ConnectionPoint = pCP;
            // A fresh list on every Init, so helpers from a connected period that ended in
            // teardown never carry over.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Custom add and remove accessors replace the usual delegate field: each handler becomes
        /// its own advised sink helper on the shared connection point, and this class keeps no
        /// combined delegate to invoke. TCPClose handlers live in the helper's m_TCPCloseDelegate
        /// field, which remove searches.
        /// </summary>
        public event __BIOKSPdll_TCPCloseEventHandler TCPClose
        {
        add
        {
            // Every accessor of every event locks this same instance, so Init, Advise and list
            // changes from different events and threads never interleave; the lock statement
            // releases the monitor even when Advise throws.
            lock (this)
            {
                // True on the very first subscription to any event and again after the last helper
                // was removed, so the connection point is looked up lazily and found again after a
                // teardown.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // A new helper per call, even for a handler already added: adding the same
                // TCPClose handler twice yields two helpers with two cookies, and two removes are
                // needed to undo both.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // Advise registers the helper as a sink on the connection point and returns the
                // cookie identifying this connection; if it throws, nothing is appended, though a
                // connection point found by Init just now stays in place.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                // Kept on the helper because Unadvise in the remove accessor takes nothing but
                // this cookie.
                _SinkHelper.m_dwCookie = _dwCookie;
                // Only this one delegate field is assigned here, so the helper belongs to TCPClose
                // alone; a null value is stored as is, and remove skips any helper whose field is
                // null, so no remove call takes such a helper out.
                _SinkHelper.m_TCPCloseDelegate = value;
                // Appended at the end, so the list keeps subscription order, which decides which
                // of several equal handlers remove takes out first.
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        // Removes at most one subscription: the oldest helper whose TCPClose field equals the
        // given handler.
        remove
        {
            lock (this)
            {
                // Null before any add and after the last remove tore everything down, so removing
                // a handler then is a silent no-op.
                if (this.m_aEventSinkHelpers == null)
                    return;
                // Read before the loop and before any removal; it works as the loop bound only
                // because the loop stops right after its one RemoveAt, and it later tells whether
                // the list became empty.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    // The cast holds because only the add accessors append to this list, and they
                    // append sink helpers only.
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // The null test skips helpers with no handler in this field, such as those
                    // added for other events; Delegate.Equals compares target and method, so a new
                    // delegate built from the same method on the same object matches the one
                    // added, while a null value matches nothing.
                    if (_SinkHelper.m_TCPCloseDelegate != null &&
                        _SinkHelper.m_TCPCloseDelegate.Equals(value))
                    {
                        // Removed from the list before Unadvise, so if Unadvise throws, the helper
                        // is already gone from the list and the lock is still released.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        // Unadvise with the stored cookie detaches only this helper's sink; the
                        // connections of all other listed helpers stay open.
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        // Compares the count taken before RemoveAt, so 1 means the list is now
                        // empty. Example: with one TCPClose and one TCPError handler, removing
                        // TCPClose sees 2 and keeps the connection; removing TCPError afterwards
                        // sees 1 and tears down.
                        if (_numEventSinkHelpers == 1)
                        {
                            // ReleaseComObject drops the runtime wrapper's reference to the
                            // connection point; the container in m_ConnectionPointContainer is
                            // still held, so a later Init can find the point again.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            // Both fields go to null together, returning to the state the
                            // constructor left, so the next add of any event runs Init and the
                            // next remove returns early.
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        // Stops after the first match: indices shift after RemoveAt, and a handler
                        // added twice keeps its second helper advised until another remove.
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Shares the connection point and helper list with TCPClose and every other event here;
        /// subscribing to TCPError alone is enough to trigger Init.
        /// </summary>
        public event __BIOKSPdll_TCPErrorEventHandler TCPError
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // The initial 0 is overwritten by Advise; whatever cookie it returns is stored
                // unchanged and later passed back to Unadvise to end exactly this subscription.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_TCPErrorDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_TCPErrorDelegate != null &&
                        _SinkHelper.m_TCPErrorDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        // Example: a single TCPError handler added and then removed gives a
                        // snapshot of 1 here, so the connection point is released and both fields
                        // return to null.
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsTestNodeLinkEventHandler AnsTestNodeLink
        {
        add
        {
            lock (this)
            {
                // After a full teardown this reruns Init, which calls FindConnectionPoint again
                // and creates a new list, so resubscribing after removing everything works with
                // the same provider.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsTestNodeLinkDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Only m_AnsTestNodeLinkDelegate is compared, so a handler subscribed to some
                    // other event here is never removed by this accessor.
                    if (_SinkHelper.m_AnsTestNodeLinkDelegate != null &&
                        _SinkHelper.m_AnsTestNodeLinkDelegate.Equals(value))
                    {
                        // Index order equals subscription order, so with two equal AnsTestNodeLink
                        // handlers the earlier one is removed.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsHotResetEventHandler AnsHotReset
        {
        add
        {
            // The lock covers the whole add, including the Init check, so two threads subscribing
            // at once cannot both run Init and leave one connection point without a reference in
            // the field.
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsHotResetDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Removing an AnsHotReset handler that was never added falls through here:
                    // with a non-null list the loop finds no match and changes nothing.
                    if (_SinkHelper.m_AnsHotResetDelegate != null &&
                        _SinkHelper.m_AnsHotResetDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        // Teardown depends on the total count across all events, not on
                        // AnsHotReset alone; with other events still subscribed the connection
                        // point stays.
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsGetFirmwareVersionEventHandler AnsGetFirmwareVersion
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Each helper is a separate sink object with its own cookie, so one COM
                // subscription exists per added handler rather than one per event.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsGetFirmwareVersionDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    // The list is untyped, so each entry is cast back to the helper type to read
                    // its delegate field and cookie.
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsGetFirmwareVersionDelegate != null &&
                        _SinkHelper.m_AnsGetFirmwareVersionDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // Reached only when this removal emptied the list; no helper of any
                            // event remains advised on the point being released.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Its helpers store handlers in m_AnsGetFirmwareVersion3Delegate, separate from the
        /// AnsGetFirmwareVersion field, so the two events never match each other's handlers on
        /// remove.
        /// </summary>
        public event __BIOKSPdll_AnsGetFirmwareVersion3EventHandler AnsGetFirmwareVersion3
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // Advise runs while the lock is held, so a remove on another thread cannot see a
                // half-built entry; the helper reaches the list only after its cookie and handler
                // are set.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsGetFirmwareVersion3Delegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                // The bound stays at the pre-removal count; because the loop exits at the first
                // match, it never reads past the shortened list.
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsGetFirmwareVersion3Delegate != null &&
                        _SinkHelper.m_AnsGetFirmwareVersion3Delegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsGetConfigEventHandler AnsGetConfig
        {
        add
        {
            lock (this)
            {
                // m_ConnectionPoint is the only field tested here; Init creates the helper list
                // right after setting it, so a non-null point comes with a list.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                // Stored after Advise has returned, so an AnsGetConfig handler is listed only once
                // its sink connection exists.
                _SinkHelper.m_AnsGetConfigDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // A null handler passed to remove fails the Equals test against every stored
                    // delegate, so nothing is removed.
                    if (_SinkHelper.m_AnsGetConfigDelegate != null &&
                        _SinkHelper.m_AnsGetConfigDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// No backing delegate field exists for AnsSetConfig, so this class holds nothing to
        /// invoke; the handler is kept only on the sink helper advised in add.
        /// </summary>
        public event __BIOKSPdll_AnsSetConfigEventHandler AnsSetConfig
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsSetConfigDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                // This early return also covers a remove arriving after another thread's remove
                // emptied the list and released the connection point.
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsSetConfigDelegate != null &&
                        _SinkHelper.m_AnsSetConfigDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        // The cookie passed here is the one Advise returned for this helper in
                        // add; the connection point identifies the subscription by it alone.
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsGetConfigNetEventHandler AnsGetConfigNet
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // The helper gets only the one delegate field assigned below from this class, so a
                // single helper never carries handlers for two events.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsGetConfigNetDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                // Linear scan over helpers of all events; with n helpers listed a remove compares
                // at most n entries and stops at the first AnsGetConfigNet match.
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsGetConfigNetDelegate != null &&
                        _SinkHelper.m_AnsGetConfigNetDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // After this call the old wrapper must not be used; the field is
                            // nulled on the next line so no accessor can reach it.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsSetConfigNetEventHandler AnsSetConfigNet
        {
        add
        {
            lock (this)
            {
                // On a provider fresh from its constructor, this is where the container is first
                // queried for a connection point.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                // If the same handler is added to AnsSetConfigNet and AnsGetConfigNet, two
                // independent helpers result, each removed only by its own event's remove.
                _SinkHelper.m_AnsSetConfigNetDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsSetConfigNetDelegate != null &&
                        _SinkHelper.m_AnsSetConfigNetDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // Setting the list to null rather than leaving it empty lets later
                            // removes return before touching the released connection point.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsFactoryConfigEventHandler AnsFactoryConfig
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Example: adding handlers h, h and g yields three list entries and three cookies;
                // removing h once leaves the second h and g advised.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsFactoryConfigDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                // If the list exists but is empty, which can occur when Advise failed right after
                // Init, the count is 0, the loop body never runs and nothing changes.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsFactoryConfigDelegate != null &&
                        _SinkHelper.m_AnsFactoryConfigDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        // A snapshot of 0 never reaches this test, since the loop body runs only
                        // when at least one helper is listed.
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsActivateDigitalOutputEventHandler AnsActivateDigitalOutput
        {
        add
        {
            lock (this)
            {
                // If Init throws because the container offers no matching connection point, the
                // exception leaves this add before any helper is created and both fields stay
                // null.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsActivateDigitalOutputDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Equality, not identity: two delegates created separately from the same
                    // static method compare equal, so either one can remove the other's
                    // subscription.
                    if (_SinkHelper.m_AnsActivateDigitalOutputDelegate != null &&
                        _SinkHelper.m_AnsActivateDigitalOutputDelegate.Equals(value))
                    {
                        // RemoveAt shifts every later helper down one index; that does no harm
                        // here because the loop ends after this iteration.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsSwitchDigitalOutputEventHandler AnsSwitchDigitalOutput
        {
        add
        {
            lock (this)
            {
                // The null check and Init happen inside the lock, so the test and the assignment
                // it leads to act as one step for all events.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsSwitchDigitalOutputDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // The field read here is exactly the one the matching add accessor fills; if
                    // the two named different fields, remove would never find its helpers.
                    if (_SinkHelper.m_AnsSwitchDigitalOutputDelegate != null &&
                        _SinkHelper.m_AnsSwitchDigitalOutputDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // Releases the reference held by the runtime wrapper for the
                            // connection point; the COM object behind it may stay alive if other
                            // references to it exist.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Handlers are kept per subscription in m_OnStatusDigitalOutputDelegate; subscribing a
        /// multicast delegate stores it whole in one helper, and remove needs a delegate with an
        /// equal invocation list to match it.
        /// </summary>
        public event __BIOKSPdll_OnStatusDigitalOutputEventHandler OnStatusDigitalOutput
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // The out parameter yields a cookie only when Advise returns normally; on an
                // exception the new helper is dropped and never listed.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_OnStatusDigitalOutputDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_OnStatusDigitalOutputDelegate != null &&
                        _SinkHelper.m_OnStatusDigitalOutputDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // From here the provider is back to its post-constructor state, with
                            // m_ConnectionPointContainer still holding the container.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsActivateRelayEventHandler AnsActivateRelay
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // The helper object itself is the sink handed to Advise, and the same reference is
                // kept in the list for the later remove.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsActivateRelayDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                // The loop visits helpers in subscription order, starting with the oldest
                // subscription to any event.
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsActivateRelayDelegate != null &&
                        _SinkHelper.m_AnsActivateRelayDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // Only the last remove overall releases the connection point; removes
                            // that leave other helpers behind only Unadvise their own cookie.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsSwitchRelayEventHandler AnsSwitchRelay
        {
        add
        {
            lock (this)
            {
                // A non-null m_ConnectionPoint means an earlier Init succeeded and no teardown has
                // happened since, so the stored point is reused.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsSwitchRelayDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // A helper added for AnsSwitchRelay with a null handler fails the null test
                    // here, so it is never matched and keeps its advise connection and list entry.
                    if (_SinkHelper.m_AnsSwitchRelayDelegate != null &&
                        _SinkHelper.m_AnsSwitchRelayDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        // Without this break, a match before the last entry would let the loop go
                        // on to an index the shortened list no longer has. Example: snapshot 3,
                        // match at 0, list now 2 long, and reading index 2 would throw
                        // ArgumentOutOfRangeException.
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_OnStatusRelayEventHandler OnStatusRelay
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Helpers are never reused across adds; even after a remove freed one, the next
                // OnStatusRelay add builds and advises a new helper.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_OnStatusRelayDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                // Example: with helpers for TCPClose, OnStatusRelay and NodeConnected listed, this
                // snapshot is 3, so removing the OnStatusRelay handler does not tear down the
                // connection.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_OnStatusRelayDelegate != null &&
                        _SinkHelper.m_OnStatusRelayDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // Because the list is discarded here, every later add works on a list
                            // created by Init.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsClearDisplayEventHandler AnsClearDisplay
        {
        add
        {
            lock (this)
            {
                // Subscribing to AnsClearDisplay on a provider that has lost all its handlers
                // reconnects through Init before the new helper is advised.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsClearDisplayDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                // Read under the lock, so no add or remove on another thread can change the count
                // between this read and the loop.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsClearDisplayDelegate != null &&
                        _SinkHelper.m_AnsClearDisplayDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // Released only after the final Unadvise above has run, so no listed
                            // helper is left advised on the point being given up.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Distinct from AnsWriteDisplay2: each event has its own helper field, and a handler added
        /// to one is invisible to the other's remove.
        /// </summary>
        public event __BIOKSPdll_AnsWriteDisplayEventHandler AnsWriteDisplay
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // Advise is called on the shared connection point, so AnsWriteDisplay
                // subscriptions and those of every other event are registered on the same point.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsWriteDisplayDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsWriteDisplayDelegate != null &&
                        _SinkHelper.m_AnsWriteDisplayDelegate.Equals(value))
                    {
                        // Example: list [g for TCPError, h for AnsWriteDisplay, h2 for
                        // AnsWriteDisplay]; removing h deletes index 1, leaving g and h2 at
                        // indices 0 and 1.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsWriteDisplay2EventHandler AnsWriteDisplay2
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // One helper per subscription ties each cookie to exactly one handler, which lets
                // remove end a single subscription without disturbing the rest.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsWriteDisplay2Delegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                // A remove issued before any add on this provider ends here, with no COM call
                // made.
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsWriteDisplay2Delegate != null &&
                        _SinkHelper.m_AnsWriteDisplay2Delegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        // Equal to 1 only when the removed helper was the sole entry; a snapshot
                        // of 2 or more means others remain and the connection stays.
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsActivateBacklightEventHandler AnsActivateBacklight
        {
        add
        {
            // Holding the lock across Advise means the time this COM call takes also delays adds
            // and removes for every other event on this provider.
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsActivateBacklightDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // The field is tested for null before Equals is called on it, since calling
                    // Equals through a null field would throw NullReferenceException.
                    if (_SinkHelper.m_AnsActivateBacklightDelegate != null &&
                        _SinkHelper.m_AnsActivateBacklightDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // Runs under the lock, so no add can Advise on this point while it is
                            // being released.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsSwitchBacklightEventHandler AnsSwitchBacklight
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // A failing HRESULT from Advise surfaces as an exception through the ComTypes
                // interface, and the lock statement releases the monitor on the way out.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsSwitchBacklightDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Only a helper carrying an equal AnsSwitchBacklight handler matches; a helper
                    // for the same handler on any other event is skipped.
                    if (_SinkHelper.m_AnsSwitchBacklightDelegate != null &&
                        _SinkHelper.m_AnsSwitchBacklightDelegate.Equals(value))
                    {
                        // Removal by index avoids a second equality search over the list, since
                        // the position is already known.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Adding and removing OnDigitalInput handlers changes only which sink helpers are advised;
        /// the event holds no invocation list in this class.
        /// </summary>
        public event __BIOKSPdll_OnDigitalInputEventHandler OnDigitalInput
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // Example: the first OnDigitalInput add on a fresh provider runs Init, advises
                // helper 1 and lists it; a second add skips Init and advises helper 2 on the same
                // point.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_OnDigitalInputDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_OnDigitalInputDelegate != null &&
                        _SinkHelper.m_OnDigitalInputDelegate.Equals(value))
                    {
                        // Entries after the removed one keep their relative order, so oldest-first
                        // matching still holds for later removes.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsGetStatusReaderEventHandler AnsGetStatusReader
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                // Set before listing because remove identifies this subscription solely by the
                // value of this field.
                _SinkHelper.m_AnsGetStatusReaderDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                // Each listed helper was advised in add, so this count is also the number of
                // helpers with a cookie across all events.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsGetStatusReaderDelegate != null &&
                        _SinkHelper.m_AnsGetStatusReaderDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        // This test sits inside the match branch, so a remove that matches nothing
                        // never tears down, even if only one helper is listed.
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsOpticBarrierEventHandler AnsOpticBarrier
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // The references this class holds to the helper are its list entry and, through
                // Advise, the connection point; remove drops both.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsOpticBarrierDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // For instance methods Delegate.Equals also requires the same target object,
                    // so an AnsOpticBarrier handler bound to a different instance of the same
                    // class does not match.
                    if (_SinkHelper.m_AnsOpticBarrierDelegate != null &&
                        _SinkHelper.m_AnsOpticBarrierDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // One release per teardown, matching the single connection point
                            // reference obtained from FindConnectionPoint in Init.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Shares no state with AnsDisableOptBar or any other event beyond the common connection
        /// point and helper list.
        /// </summary>
        public event __BIOKSPdll_AnsEnableOptBarEventHandler AnsEnableOptBar
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // The helper is created before Advise because Advise needs the sink object itself,
                // and the cookie can be stored only once Advise returns it.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsEnableOptBarDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsEnableOptBarDelegate != null &&
                        _SinkHelper.m_AnsEnableOptBarDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // Nulling the list drops the last reference this class holds to it;
                            // all helpers were already removed above.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsDisableOptBarEventHandler AnsDisableOptBar
        {
        add
        {
            lock (this)
            {
                // This lazy check repeats in every add accessor, so whichever event is subscribed
                // first performs the connection point lookup.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsDisableOptBarDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                // With a non-null list the count is 0 only when an add failed after Init;
                // otherwise at least one helper is listed.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsDisableOptBarDelegate != null &&
                        _SinkHelper.m_AnsDisableOptBarDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // The field is cleared right after release, so the released wrapper is
                            // never passed to Unadvise again.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsOutputUARTEventHandler AnsOutputUART
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // Advise goes to the connection point, not the container; the container's only
                // role is to give up this point in Init.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsOutputUARTDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // The loop runs over the snapshot count; for a list of five helpers with the
                    // AnsOutputUART match at index 4, it removes index 4 and stops.
                    if (_SinkHelper.m_AnsOutputUARTDelegate != null &&
                        _SinkHelper.m_AnsOutputUARTDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // Teardown leaves m_ConnectionPointContainer untouched, which is what
                            // allows resubscription without passing the COM object again.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsInputUARTEventHandler AnsInputUART
        {
        add
        {
            lock (this)
            {
                // Init runs once per connected period, since m_ConnectionPoint stays set until the
                // last helper of all events is removed.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsInputUARTDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Delegate equality is by value, so removing with the same method group
                    // expression that was used to add succeeds even though each conversion creates
                    // a new delegate.
                    if (_SinkHelper.m_AnsInputUARTDelegate != null &&
                        _SinkHelper.m_AnsInputUARTDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // Reached only by the remove that empties the list, whichever event
                            // that remove belongs to.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsUserNumEventHandler AnsUserNum
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Every call builds a fresh sink; nothing checks whether an equal AnsUserNum
                // handler is already listed.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsUserNumDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsUserNumDelegate != null &&
                        _SinkHelper.m_AnsUserNumDelegate.Equals(value))
                    {
                        // Index-based removal takes out exactly this helper even if an equal
                        // handler appears later in the list.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // A null list also marks teardown for the remove accessors, which test
                            // the list rather than the connection point.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Subscribers to AnsUserGet are counted together with all other events when deciding
        /// whether to release the connection point.
        /// </summary>
        public event __BIOKSPdll_AnsUserGetEventHandler AnsUserGet
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // The cookie from Advise is an int here, stored on the helper and never
                // interpreted by this class.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsUserGetDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsUserGetDelegate != null &&
                        _SinkHelper.m_AnsUserGetDelegate.Equals(value))
                    {
                        // If the matched helper is the only entry, the list becomes empty here and
                        // the test below starts the teardown.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsUserChkEventHandler AnsUserChk
        {
        add
        {
            lock (this)
            {
                // If the connection point was released by a remove on another event, this add
                // reconnects before advising its own helper.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsUserChkDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                // Because this value is taken before RemoveAt, the emptiness test below is written
                // as == 1; reading Count afterwards would give 0 for the same case.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsUserChkDelegate != null &&
                        _SinkHelper.m_AnsUserChkDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        // Example: one AnsUserChk helper listed and its handler removed gives
                        // snapshot 1 and an empty list, so Unadvise is followed by release of the
                        // connection point.
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsUserAddEventHandler AnsUserAdd
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // No limit is placed on the number of helpers; each AnsUserAdd add grows the list
                // by one and adds one COM subscription.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsUserAddDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // The && short-circuits: when the field is null, Equals is not called at all.
                    if (_SinkHelper.m_AnsUserAddDelegate != null &&
                        _SinkHelper.m_AnsUserAddDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // The shared connection point is released for every event at once,
                            // which is why this happens only when no subscription of any kind is
                            // left.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsUserDelEventHandler AnsUserDel
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // If Advise fails, this new helper was never listed, so no remove will try to
                // unadvise it.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsUserDelDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsUserDelDelegate != null &&
                        _SinkHelper.m_AnsUserDelDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        // m_ConnectionPoint is still the point this helper was advised on, since
                        // teardown only happens further down and only with an empty list.
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        // One removal per call: a handler added n times needs n removes to detach
                        // all its AnsUserDel helpers.
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Removing a handler from AnsUserDelAll leaves AnsUserDel subscriptions untouched; each
        /// event matches only its own field.
        /// </summary>
        public event __BIOKSPdll_AnsUserDelAllEventHandler AnsUserDelAll
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // The helper type is the same for every event; what makes this one an
                // AnsUserDelAll subscription is only the field assigned below.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsUserDelAllDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsUserDelAllDelegate != null &&
                        _SinkHelper.m_AnsUserDelAllDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        // Example: three AnsUserDelAll handlers removed one by one see snapshots
                        // 3, 2 and 1; only the third removal releases the connection point.
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_OnTrackEventHandler OnTrack
        {
        add
        {
            lock (this)
            {
                // Init also resets the helper list, so it must not run while helpers are listed;
                // the null test on m_ConnectionPoint ensures that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_OnTrackDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_OnTrackDelegate != null &&
                        _SinkHelper.m_OnTrackDelegate.Equals(value))
                    {
                        // Once removed here, the helper is no longer visible to any later remove,
                        // even if Unadvise below fails.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // With both fields null, the next add of OnTrack or any other event
                            // looks up a fresh connection point through the container.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_OnKeyEventHandler OnKey
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // An OnKey handler added three times is tied to three distinct sinks, each with
                // its own cookie.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_OnKeyDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // A match needs both a non-null field and delegate equality; a helper from an
                    // OnKey add with a null handler fails the first test.
                    if (_SinkHelper.m_OnKeyDelegate != null &&
                        _SinkHelper.m_OnKeyDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // Every helper that was in this list has been unadvised by the time
                            // the list is discarded.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Separate from AnsAutonomousIdentifyV2, which uses its own helper field; the same handler
        /// may be subscribed to both and removed from each independently.
        /// </summary>
        public event __BIOKSPdll_AnsAutonomousIdentifyEventHandler AnsAutonomousIdentify
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // Cookies are issued by the connection point; this class neither checks nor
                // compares them, only stores them and hands them back to Unadvise.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsAutonomousIdentifyDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsAutonomousIdentifyDelegate != null &&
                        _SinkHelper.m_AnsAutonomousIdentifyDelegate.Equals(value))
                    {
                        // Example: list [a, b, c] with the match at b; after RemoveAt the list is
                        // [a, c] and the loop exits before index 2 would be read.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsAutonomousIdentifyV2EventHandler AnsAutonomousIdentifyV2
        {
        add
        {
            lock (this)
            {
                // Any thread may be first to subscribe; the instance lock allows just one Init per
                // connected period.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsAutonomousIdentifyV2Delegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                // The count includes helpers for every event, not just AnsAutonomousIdentifyV2, so
                // it measures the whole subscription set.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsAutonomousIdentifyV2Delegate != null &&
                        _SinkHelper.m_AnsAutonomousIdentifyV2Delegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // After this the old connection point is not reachable through this
                            // provider; any later need for one goes through Init.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsLockEventHandler AnsLock
        {
        add
        {
            lock (this)
            {
                // Subscribing AnsLock on a provider that already has handlers for other events
                // reuses their connection point without querying the container.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsLockDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Matching compares against the caller's delegate, so removing an AnsLock
                    // handler that was never added leaves the list and connections as they were.
                    if (_SinkHelper.m_AnsLockDelegate != null &&
                        _SinkHelper.m_AnsLockDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // Both fields are nulled under the lock, so another accessor sees
                            // either the full connected state or the fully torn-down one.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsOfflineModeEventHandler AnsOfflineMode
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // The helper is not shared with other subscriptions, so its cookie and delegate
                // field describe only this AnsOfflineMode handler.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsOfflineModeDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                // A non-null list means Init ran, and Init set m_ConnectionPoint just before
                // creating the list.
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsOfflineModeDelegate != null &&
                        _SinkHelper.m_AnsOfflineModeDelegate.Equals(value))
                    {
                        // Removal and Unadvise handle only this helper; other AnsOfflineMode
                        // handlers stay listed and advised.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Handlers go into m_AnsGetTALog1Delegate; AnsGetTALog2 uses a separate field, so the two
        /// events' subscriptions are matched and removed independently.
        /// </summary>
        public event __BIOKSPdll_AnsGetTALog1EventHandler AnsGetTALog1
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // Advise and the list append happen in the same locked block, keeping the rule
                // that every listed helper holds a cookie from a successful Advise.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsGetTALog1Delegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsGetTALog1Delegate != null &&
                        _SinkHelper.m_AnsGetTALog1Delegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        // Teardown is decided inside the match branch, so it happens in the same
                        // locked step as the removal that emptied the list.
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsGetTALog2EventHandler AnsGetTALog2
        {
        add
        {
            lock (this)
            {
                // The same lazy Init serves AnsGetTALog2 as every other event; there is no
                // per-event connection state.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsGetTALog2Delegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                // Example: after an Init whose add then failed the snapshot is 0 and the remove
                // ends at once; after two successful adds it is 2.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsGetTALog2Delegate != null &&
                        _SinkHelper.m_AnsGetTALog2Delegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // The release drops the wrapper reference obtained in Init, so the
                            // provider holds no reference to the connection point afterwards.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsGetTALogCountEventHandler AnsGetTALogCount
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Everything from helper creation to the list append runs under one lock, so a
                // concurrent remove sees the subscription either absent or complete.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsGetTALogCountDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Equals is called on the stored delegate with the caller's value as argument,
                    // so a null value simply yields false.
                    if (_SinkHelper.m_AnsGetTALogCountDelegate != null &&
                        _SinkHelper.m_AnsGetTALogCountDelegate.Equals(value))
                    {
                        // ArrayList is not synchronized itself; the surrounding lock keeps this
                        // RemoveAt from racing with an add's append.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// An AnsDelAllTALog subscription ends when remove is called with an equal delegate, which
        /// unadvises that helper's cookie.
        /// </summary>
        public event __BIOKSPdll_AnsDelAllTALogEventHandler AnsDelAllTALog
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // Example: on a provider already holding two helpers, this add advises a third and
                // the list count becomes 3.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsDelAllTALogDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsDelAllTALogDelegate != null &&
                        _SinkHelper.m_AnsDelAllTALogDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        // A snapshot of exactly 1 can only match the sole listed helper, so
                        // whichever event it belongs to, this is the final subscription.
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_IdentificationRequestEventHandler IdentificationRequest
        {
        add
        {
            lock (this)
            {
                // An add after full teardown rebuilds both fields; handlers removed earlier are
                // not restored, only this new one is advised.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_IdentificationRequestDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // IdentificationRequestV2 has its own field, so an IdentificationRequest
                    // remove never detaches an IdentificationRequestV2 subscription.
                    if (_SinkHelper.m_IdentificationRequestDelegate != null &&
                        _SinkHelper.m_IdentificationRequestDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        // Exiting after one removal also bounds the work to the position of the
                        // first match.
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_IdentificationRequestV2EventHandler IdentificationRequestV2
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // From the append on, the list references the helper while it is advised; remove
                // pairs dropping that entry with Unadvise.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_IdentificationRequestV2Delegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_IdentificationRequestV2Delegate != null &&
                        _SinkHelper.m_IdentificationRequestV2Delegate.Equals(value))
                    {
                        // The number of listed helpers drops here from the snapshot value to one
                        // less.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // Runs once per connected period, balancing the one
                            // FindConnectionPoint call that started it in Init.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Each of AnsGetCrashInfo, AnsClearCrashInfo and OnCrashInfo keeps its handlers in its own
        /// helper field.
        /// </summary>
        public event __BIOKSPdll_AnsGetCrashInfoEventHandler AnsGetCrashInfo
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // Each successful Advise adds one connection on the point; the list entry appended
                // below is what allows it to be undone later.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsGetCrashInfoDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Example: handler h added to both AnsGetCrashInfo and OnCrashInfo; this
                    // remove of h matches only the helper whose m_AnsGetCrashInfoDelegate is set.
                    if (_SinkHelper.m_AnsGetCrashInfoDelegate != null &&
                        _SinkHelper.m_AnsGetCrashInfoDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsClearCrashInfoEventHandler AnsClearCrashInfo
        {
        add
        {
            lock (this)
            {
                // Init queries the container afresh each time it runs, so a connection point
                // released earlier is never reused.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsClearCrashInfoDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                // Taken while holding the lock every add also takes, so the count matches the list
                // until RemoveAt changes it.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsClearCrashInfoDelegate != null &&
                        _SinkHelper.m_AnsClearCrashInfoDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // The lock statement releases the monitor even if this call throws, so
                            // other accessors are not left waiting.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_OnCrashInfoEventHandler OnCrashInfo
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                // The handler is kept on the helper only; the provider never combines OnCrashInfo
                // handlers into a multicast delegate.
                _SinkHelper.m_OnCrashInfoDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Both the stored field and the caller's value are OnCrashInfo handlers, so
                    // Equals decides on target and method.
                    if (_SinkHelper.m_OnCrashInfoDelegate != null &&
                        _SinkHelper.m_OnCrashInfoDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        // Later helpers are left untouched, including further OnCrashInfo helpers
                        // holding the same handler.
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsSendGCREventHandler AnsSendGCR
        {
        add
        {
            lock (this)
            {
                // Whether Init runs depends only on the shared m_ConnectionPoint, so the first
                // AnsSendGCR add may find a point already set up by another event.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_AnsSendGCRDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsSendGCRDelegate != null &&
                        _SinkHelper.m_AnsSendGCRDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        // Unadvise goes to m_ConnectionPoint, the point this helper was advised
                        // on, because the field only changes once the list is empty.
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_AnsSendTramaEventHandler AnsSendTrama
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                // Once listed, this AnsSendTrama helper counts toward keeping the connection point
                // alive until it is removed.
                _SinkHelper.m_AnsSendTramaDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                // Example: a remove on a list of four finds the AnsSendTrama match at index 2,
                // removes it and stops, leaving three helpers and an open connection.
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_AnsSendTramaDelegate != null &&
                        _SinkHelper.m_AnsSendTramaDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_OnFrameDelayEventHandler OnFrameDelay
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Each OnFrameDelay subscription gets its own sink, so unsubscribing one handler
                // leaves other OnFrameDelay helpers advised.
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_OnFrameDelayDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Delegate equality also checks the delegate type, but both sides here are
                    // OnFrameDelay handlers, so matching comes down to target and method.
                    if (_SinkHelper.m_OnFrameDelayDelegate != null &&
                        _SinkHelper.m_OnFrameDelayDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_OnFrameErrorEventHandler OnFrameError
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // If Advise fails for OnFrameError, the caller sees the exception and the event
                // gains no subscriber; existing helpers are unaffected.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_OnFrameErrorDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_OnFrameErrorDelegate != null &&
                        _SinkHelper.m_OnFrameErrorDelegate.Equals(value))
                    {
                        // Example: removing an OnFrameError handler from [x, y] where y matches:
                        // snapshot 2, y removed, connection kept because 2 is not 1.
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_OnInstructionErrorEventHandler OnInstructionError
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                // This field is the only link between the helper and the OnInstructionError event
                // in this class.
                _SinkHelper.m_OnInstructionErrorDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                // A teardown caused by another event's last remove sends later OnInstructionError
                // removes here too, since the state is shared.
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_OnInstructionErrorDelegate != null &&
                        _SinkHelper.m_OnInstructionErrorDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// NodeConnected, NodeDisconnected and NodeTimeOut each use their own helper field but the
        /// one shared connection point.
        /// </summary>
        public event __BIOKSPdll_NodeConnectedEventHandler NodeConnected
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // The cookie obtained here for NodeConnected is the value Unadvise receives when
                // an equal handler is later removed.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_NodeConnectedDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    if (_SinkHelper.m_NodeConnectedDelegate != null &&
                        _SinkHelper.m_NodeConnectedDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // The emptied list is dropped rather than reused; Init allocates a new
                            // one on the next add.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_NodeDisconnectedEventHandler NodeDisconnected
        {
        add
        {
            lock (this)
            {
                // Add and remove take the same lock, so an add cannot see m_ConnectionPoint
                // between its release and its reset to null.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_NodeDisconnectedDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // Only NodeDisconnected's add sets this field in this class, so helpers from
                    // other events fail the null test.
                    if (_SinkHelper.m_NodeDisconnectedDelegate != null &&
                        _SinkHelper.m_NodeDisconnectedDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        public event __BIOKSPdll_NodeTimeOutEventHandler NodeTimeOut
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                __BIOKSPdll_SinkHelper _SinkHelper = new __BIOKSPdll_SinkHelper();
                int _dwCookie = 0;
                // Follows the same sequence as every other add: lazy Init, new helper, Advise,
                // store cookie and handler, append.
                this.m_ConnectionPoint.Advise(_SinkHelper, out _dwCookie);
                _SinkHelper.m_dwCookie = _dwCookie;
                _SinkHelper.m_NodeTimeOutDelegate = value;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                    return;
                int _numEventSinkHelpers = this.m_aEventSinkHelpers.Count;
                for (int _index = 0; _index < _numEventSinkHelpers; _index++)
                {
                    __BIOKSPdll_SinkHelper _SinkHelper = (__BIOKSPdll_SinkHelper)this.m_aEventSinkHelpers[_index];
                    // A NodeTimeOut handler matches only if it equals the delegate stored at add
                    // time; a different handler of the same signature does not.
                    if (_SinkHelper.m_NodeTimeOutDelegate != null &&
                        _SinkHelper.m_NodeTimeOutDelegate.Equals(value))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(_index);
                        m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                        if (_numEventSinkHelpers == 1)
                        {
                            // As for every event, teardown here releases the point for all events,
                            // since no helper of any kind is left.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        }

        /// <summary>
        /// Only stores the object; no COM call is made until the first event subscription, so
        /// constructing a provider does not touch any connection point.
        /// </summary>
        public __BIOKSPdll_EventProvider(System.Object aConnectionPointContainer)
        {
            // The cast queries the object for IConnectionPointContainer and throws
            // InvalidCastException if it lacks it; a null argument passes the cast and fails only
            // at the first add, when Init calls FindConnectionPoint.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)aConnectionPointContainer;
        }

        /// <summary>
        /// Runs the instance's Finalize method through reflection and then suppresses finalization,
        /// so the runtime does not also run it during garbage collection.
        /// </summary>
        public void Dispose()
        {
            // GetMethod finds the non-public instance Finalize declared on Object; Invoke
            // dispatches virtually, so the most derived override for this instance is the one that
            // runs.
            typeof(System.Object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Called after the explicit run, so the garbage collector does not finalize the
            // provider a second time.
            System.GC.SuppressFinalize(this);
        }
    }
}
