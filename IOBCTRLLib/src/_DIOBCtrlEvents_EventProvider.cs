/*
 * Bridges COM connection-point events to .NET events. Each handler added to one of the events gets
 * its own sink helper, which is advised on the source's connection point and kept in a shared list
 * together with the cookie that Advise returns. The connection point is looked up lazily from the
 * container passed to the constructor, on the first add after construction or after the list has
 * emptied. Removing a handler finds its helper by delegate equality and unadvises it with the
 * stored cookie. When the last helper goes, the connection point is released and both fields are
 * cleared so the next add starts over, and every add and remove shares one lock on the provider
 * instance.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Threading;

namespace IOBCTRLLib
{
    internal sealed partial class _DIOBCtrlEvents_EventProvider : _DIOBCtrlEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and never cleared, so Init can look the connection point up
        /// again after the last handler has been removed and the point released.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per successful add, across every event kind. It is null before the
        /// first add and again after the last remove, and it is null exactly when m_ConnectionPoint
        /// is null, because the two fields are set and cleared together.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null doubles as the "not yet initialised" flag that every add accessor checks before
        /// advising.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Runs only from an add accessor, under the lock, while m_ConnectionPoint is null. It asks
        /// the container for the connection point of the event interface and then creates an empty
        /// helper list, so both fields become usable in the same step.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tempConnectionPoint = null;
            // These sixteen bytes form the interface ID that is passed to FindConnectionPoint. The
            // container must expose a connection point for exactly this ID, or the lookup fails.
            Guid tempGuid = new Guid(new byte[]
			{
				129, 
				124, 
				172, 
				177, 
				116, 
				195, 
				37, 
				68, 
				146, 
				74, 
				68, 
				113, 
				93, 
				74, 
				249, 
				65
			});
            // This ComTypes method returns void, so a failing HRESULT surfaces as a COMException.
            // In that case neither field is assigned, the provider stays uninitialised, and the
            // calling accessor's finally still releases the lock.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tempGuid, out tempConnectionPoint);
            // Assigned only after the lookup has succeeded, so a failed lookup leaves the null
            // flag intact and the next add tries again.
            this.m_ConnectionPoint = tempConnectionPoint;
            // Created after the point is found, so every add that passes the null check finds a
            // list ready for its helper.
            this.m_aEventSinkHelpers = new ArrayList();
        }
        /// <summary>
        /// Uses explicit accessors instead of a delegate field because each handler needs its own
        /// COM subscription and cookie.
        /// </summary>
        public event _DIOBCtrlEvents_KeyboardEventHandler Keyboard
        {
        add
        {
            // Every event on this provider locks the same object, so Init, Advise, Unadvise and
            // list edits from different threads never interleave. Code outside the class that
            // locks the provider instance contends for the same lock.
            Monitor.Enter(this);
            try
            {
                // Example: on the very first add, both fields are null, so Init runs. A later
                // Keyboard or Reader add skips this branch and reuses the same point.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // A fresh helper for each call, so adding the same handler twice advises two
                // sinks, and the source calls that handler twice.
                _DIOBCtrlEvents_SinkHelper eventSinkHelper = new _DIOBCtrlEvents_SinkHelper();
                int dwCookie = 0;
                // Advise registers the helper with the COM source and hands back the cookie that
                // Unadvise later needs. If it throws, the helper is never stored, so there is
                // nothing to undo.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                // Only the Keyboard field is filled; the helper's other delegate fields stay
                // unset. This is how the remove accessors of other events tell this helper apart
                // and skip it.
                eventSinkHelper.m_KeyboardDelegate = value;
                // The helper is added only after Advise has succeeded, so every entry in the list
                // holds a live cookie.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                // Releases the lock even when Init or Advise throws.
                Monitor.Exit(this);
            }
        }
        remove
        {
            Monitor.Enter(this);
            try
            {
                // A null list means nothing is subscribed, either never or since the last removal,
                // so removing then does nothing. The check also keeps the code below from touching
                // a null connection point.
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count is taken before any removal. The release test further down relies
                    // on this pre-removal value.
                    int count = this.m_aEventSinkHelpers.Count;
                    // The do-while loop reads index 0 before it tests anything, so an empty list
                    // must be filtered out here.
                    if (0 < count)
                    {
                        int index = 0;
                        do
                        {
                            _DIOBCtrlEvents_SinkHelper eventSinkHelper = (_DIOBCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            // Helpers that were created by other events have no Keyboard delegate,
                            // so the scan passes over them.
                            if (eventSinkHelper.m_KeyboardDelegate != null)
                            {
                                // Delegate Equals compares the target and the method, so a new
                                // delegate built for the same method on the same object also
                                // matches. Only the first match is removed, and a null value never
                                // matches.
                                if (eventSinkHelper.m_KeyboardDelegate.Equals(value))
                                {
                                    // The helper leaves the list before Unadvise is called, so it
                                    // is gone from the list even if Unadvise throws.
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                    // Example: with count 1 the list is now empty, so the point is
                                    // released. With count 3 two helpers remain, so the point is
                                    // kept for them.
                                    if (count <= 1)
                                    {
                                        // Drops the runtime wrapper's reference to the connection
                                        // point. Nulling both fields then makes the next add run
                                        // Init again through the container.
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    // Stops at the first match, because after RemoveAt the index
                                    // and count no longer line up with the list.
                                    break;
                                }
                            }
                            // If no helper matches, the loop runs through all count entries and
                            // exits with nothing changed.
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        }
        /// <summary>
        /// Same add and remove scheme as Keyboard, differing only in which helper field is filled
        /// on add and matched on remove.
        /// </summary>
        public event _DIOBCtrlEvents_ReaderEventHandler Reader
        {
        add
        {
            Monitor.Enter(this);
            try
            {
                // The point is shared across events, so a Reader add after any earlier add of
                // another event skips Init.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _DIOBCtrlEvents_SinkHelper eventSinkHelper = new _DIOBCtrlEvents_SinkHelper();
                int dwCookie = 0;
                // Each add makes its own Advise call to the COM source, even for a handler that is
                // already subscribed.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                // This is the only field that the Reader removal scan below compares against.
                eventSinkHelper.m_ReaderDelegate = value;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        remove
        {
            Monitor.Enter(this);
            try
            {
                // Removing a Reader handler before any add, or after the last remove, finds the
                // list null and returns at once.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    if (0 < count)
                    {
                        int index = 0;
                        do
                        {
                            _DIOBCtrlEvents_SinkHelper eventSinkHelper = (_DIOBCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (eventSinkHelper.m_ReaderDelegate != null)
                            {
                                // Example: list [Keyboard A, Reader B, Reader C] and removing C.
                                // Index 0 has no Reader delegate, index 1 holds B, which does not
                                // equal C, and index 2 matches, so entry 2 is removed and C's
                                // cookie is unadvised.
                                if (eventSinkHelper.m_ReaderDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                    // The list is shared, so the point stays open while a helper
                                    // of any event remains. Only the removal that empties the list
                                    // releases it.
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        }
        /// <summary>
        /// Edit follows the same per-handler sink scheme as the other events.
        /// </summary>
        public event _DIOBCtrlEvents_EditEventHandler Edit
        {
        add
        {
            Monitor.Enter(this);
            try
            {
                // A failed Init throws out of this accessor before a helper is created, so no
                // half-built entry is left behind.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _DIOBCtrlEvents_SinkHelper eventSinkHelper = new _DIOBCtrlEvents_SinkHelper();
                int dwCookie = 0;
                // The cookie comes only from this call; without it the sink could not be unadvised
                // later.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                // The Edit field identifies this helper to the Edit removal scan.
                eventSinkHelper.m_EditDelegate = value;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        remove
        {
            Monitor.Enter(this);
            try
            {
                // Every remove accessor begins with the same null-list guard, so removing an
                // unknown handler is harmless.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    if (0 < count)
                    {
                        int index = 0;
                        do
                        {
                            _DIOBCtrlEvents_SinkHelper eventSinkHelper = (_DIOBCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (eventSinkHelper.m_EditDelegate != null)
                            {
                                // A handler that was added twice leaves one helper advised after a
                                // single remove, and a second remove unadvises the other.
                                if (eventSinkHelper.m_EditDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                    // Compares against the count from before RemoveAt, so a value
                                    // of 1 here means the list has just become empty.
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        // Both fields are cleared together, which keeps the rule
                                        // that the list is null exactly when the point is null.
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        }
        /// <summary>
        /// ComOpen uses its own helper field and otherwise the same add and remove steps.
        /// </summary>
        public event _DIOBCtrlEvents_ComOpenEventHandler ComOpen
        {
        add
        {
            Monitor.Enter(this);
            try
            {
                // Lazy lookup: the container is queried only when the first handler of any event
                // arrives.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _DIOBCtrlEvents_SinkHelper eventSinkHelper = new _DIOBCtrlEvents_SinkHelper();
                int dwCookie = 0;
                // A COMException from Advise propagates to the caller after the finally has
                // released the lock.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                // The cookie is stored before the delegate, but both are set while the lock is
                // held.
                eventSinkHelper.m_ComOpenDelegate = value;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        remove
        {
            Monitor.Enter(this);
            try
            {
                // Returns without effect when nothing is subscribed.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    if (0 < count)
                    {
                        int index = 0;
                        do
                        {
                            _DIOBCtrlEvents_SinkHelper eventSinkHelper = (_DIOBCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (eventSinkHelper.m_ComOpenDelegate != null)
                            {
                                // Matches by delegate equality rather than by reference, so
                                // removal works with a delegate recreated from the same method
                                // group.
                                if (eventSinkHelper.m_ComOpenDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        // Releasing here means a later ComOpen add needs a fresh
                                        // lookup.
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        }
        /// <summary>
        /// ComClosed follows the same scheme, using the ComClosed helper field.
        /// </summary>
        public event _DIOBCtrlEvents_ComClosedEventHandler ComClosed
        {
        add
        {
            Monitor.Enter(this);
            try
            {
                // Reuses an existing point whenever any event already has a handler.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _DIOBCtrlEvents_SinkHelper eventSinkHelper = new _DIOBCtrlEvents_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                // Only this field is set, so this helper is invisible to the removal scans of the
                // other events.
                eventSinkHelper.m_ComClosedDelegate = value;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        remove
        {
            Monitor.Enter(this);
            try
            {
                // The guard keeps Unadvise away from a connection point that has already been
                // released.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    if (0 < count)
                    {
                        int index = 0;
                        do
                        {
                            _DIOBCtrlEvents_SinkHelper eventSinkHelper = (_DIOBCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (eventSinkHelper.m_ComClosedDelegate != null)
                            {
                                // Skips non-matching ComClosed helpers and keeps scanning up to
                                // the original count.
                                if (eventSinkHelper.m_ComClosedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    // Unadvise receives the cookie that was stored when this
                                    // helper was advised.
                                    this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        // Only the removal that empties the list reaches this
                                        // release.
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        }
        /// <summary>
        /// BoardClosed subscriptions are tracked with their own helper field and otherwise handled
        /// as above.
        /// </summary>
        public event _DIOBCtrlEvents_BoardClosedEventHandler BoardClosed
        {
        add
        {
            Monitor.Enter(this);
            try
            {
                // The null point check is the trigger for Init after construction or after a full
                // release.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _DIOBCtrlEvents_SinkHelper eventSinkHelper = new _DIOBCtrlEvents_SinkHelper();
                int dwCookie = 0;
                // One sink per handler, so the source delivers this event once for each
                // BoardClosed subscription.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_BoardClosedDelegate = value;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        remove
        {
            Monitor.Enter(this);
            try
            {
                // If the list is null, nothing is advised and there is nothing to remove.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    if (0 < count)
                    {
                        int index = 0;
                        do
                        {
                            _DIOBCtrlEvents_SinkHelper eventSinkHelper = (_DIOBCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (eventSinkHelper.m_BoardClosedDelegate != null)
                            {
                                // Only the first equal BoardClosed delegate is removed, even when
                                // duplicates exist.
                                if (eventSinkHelper.m_BoardClosedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        // After this, the provider holds no connection point until
                                        // the next add of any event.
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        }
        /// <summary>
        /// BoardOpen uses the same per-handler sink and cookie bookkeeping.
        /// </summary>
        public event _DIOBCtrlEvents_BoardOpenEventHandler BoardOpen
        {
        add
        {
            Monitor.Enter(this);
            try
            {
                // If Init throws, this add fails and the provider stays uninitialised, so the next
                // add retries.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _DIOBCtrlEvents_SinkHelper eventSinkHelper = new _DIOBCtrlEvents_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                // The BoardOpen field marks this helper for the BoardOpen removal scan.
                eventSinkHelper.m_BoardOpenDelegate = value;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        remove
        {
            Monitor.Enter(this);
            try
            {
                // Guard shared by all remove accessors, covering both the never-subscribed and the
                // fully-released states.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    if (0 < count)
                    {
                        int index = 0;
                        do
                        {
                            _DIOBCtrlEvents_SinkHelper eventSinkHelper = (_DIOBCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (eventSinkHelper.m_BoardOpenDelegate != null)
                            {
                                // A delegate that was never added runs the loop to the end without
                                // any effect.
                                if (eventSinkHelper.m_BoardOpenDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        // Example: removing the last remaining handler of any
                                        // event lands here and releases the shared point.
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        }
        /// <summary>
        /// Bio uses the same scheme, with its own helper field.
        /// </summary>
        public event _DIOBCtrlEvents_BioEventHandler Bio
        {
        add
        {
            Monitor.Enter(this);
            try
            {
                // A Bio add reuses the point that any earlier handler created.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _DIOBCtrlEvents_SinkHelper eventSinkHelper = new _DIOBCtrlEvents_SinkHelper();
                int dwCookie = 0;
                // Advise failures surface as exceptions; the lock is still released by the finally
                // below.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                // Sets the Bio field only, so the other scans skip this helper.
                eventSinkHelper.m_BioDelegate = value;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        remove
        {
            Monitor.Enter(this);
            try
            {
                // No list means no subscription, so the remove returns immediately.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    if (0 < count)
                    {
                        int index = 0;
                        do
                        {
                            _DIOBCtrlEvents_SinkHelper eventSinkHelper = (_DIOBCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (eventSinkHelper.m_BioDelegate != null)
                            {
                                // Equals is called on the stored delegate, so a null value simply
                                // fails to match.
                                if (eventSinkHelper.m_BioDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        // The point is released only when the pre-removal count
                                        // shows this was the last helper.
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        }
        /// <summary>
        /// BioNew uses the same scheme, with its own helper field.
        /// </summary>
        public event _DIOBCtrlEvents_BioNewEventHandler BioNew
        {
        add
        {
            Monitor.Enter(this);
            try
            {
                // Init runs at most once per initialised period, because the point stays non-null
                // until the last removal.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _DIOBCtrlEvents_SinkHelper eventSinkHelper = new _DIOBCtrlEvents_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                // The BioNew field is what the removal scan below compares against.
                eventSinkHelper.m_BioNewDelegate = value;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        remove
        {
            Monitor.Enter(this);
            try
            {
                // Removing with nothing subscribed leaves both fields null and untouched.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    if (0 < count)
                    {
                        int index = 0;
                        do
                        {
                            _DIOBCtrlEvents_SinkHelper eventSinkHelper = (_DIOBCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (eventSinkHelper.m_BioNewDelegate != null)
                            {
                                // Stops at the first equal BioNew delegate, and later duplicates
                                // stay advised.
                                if (eventSinkHelper.m_BioNewDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        // Releasing and nulling here lets a later BioNew add start
                                        // cleanly through Init.
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        }
        /// <summary>
        /// BioVerify uses the same per-handler sink scheme, with its own helper field.
        /// </summary>
        public event _DIOBCtrlEvents_BioVerifyEventHandler BioVerify
        {
        add
        {
            Monitor.Enter(this);
            try
            {
                // The shared lock makes this check and the following Init atomic with respect to
                // other adds and removes.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _DIOBCtrlEvents_SinkHelper eventSinkHelper = new _DIOBCtrlEvents_SinkHelper();
                int dwCookie = 0;
                // The returned cookie is kept so this exact sink can be unadvised later.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                // The BioVerify field is the key for the removal scan below.
                eventSinkHelper.m_BioVerifyDelegate = value;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        remove
        {
            Monitor.Enter(this);
            try
            {
                // Guard against both the never-subscribed state and the state after a full
                // release.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    if (0 < count)
                    {
                        int index = 0;
                        do
                        {
                            _DIOBCtrlEvents_SinkHelper eventSinkHelper = (_DIOBCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (eventSinkHelper.m_BioVerifyDelegate != null)
                            {
                                // Example: list [BioVerify X] and removing X. Count is 1, index 0
                                // matches, the cookie is unadvised, and the point is released.
                                if (eventSinkHelper.m_BioVerifyDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        // Happens only when the list has just become empty.
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        }
        /// <summary>
        /// Takes any object and stores it only as a connection point container. The cast throws
        /// InvalidCastException for an object that does not implement that interface, and nothing
        /// is looked up until the first add.
        /// </summary>
        public _DIOBCtrlEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }
        /// <summary>
        /// Only suppresses finalization. Advised sinks and the connection point stay as they are
        /// and are released only through the remove accessors.
        /// </summary>
        public void Dispose()
        {
            // The provider declares no finalizer, so there is no finalization cleanup to run;
            // suppressing finalization keeps the collector from queueing it.
            GC.SuppressFinalize(this);
        }
    }
}
