/*
 * Bridges .NET-style event subscription to a COM connection point. Each add_ method attaches a
 * handler by advising a new sink helper on the connection point, and each remove_ method finds the
 * matching helper, unadvises it by its cookie and drops it. The connection point is looked up
 * lazily from the container given to the constructor, on the first add and again on the first add
 * after the last helper is removed. The container, the connection point and the helper list are
 * shared by all ten accessors, which lock on the instance so adds and removes don't interleave.
 */
namespace PREVIEWLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;

    internal sealed partial class DPreviewEvents_EventProvider : DPreviewEvents_Event, IDisposable
    {
        /// <summary>
        /// Held from construction onward; it is the only source Init uses to find the connection
        /// point again after a full release.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One sink helper per subscription, in the order the subscriptions were added; it is null
        /// before Init and after the last helper is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means "not connected": each add_ method tests it to decide whether Init must run
        /// first.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Must run before any Advise call, because it both finds the connection point and creates
        /// the helper list that the add_ methods append to.
        /// </summary>
        private void Init()
        {
            UCOMIConnectionPoint pPoint = null;
            Guid tmp_guid = new Guid(new byte[] { 150, 2, 0x49, 0x1b, 0xdf, 80, 0xd1, 0x11, 0x8b, 0x44, 0, 0xc0, 0x4f, 0xc3, 0x18, 0x3b });
            // The interface id is built from the fixed byte array above, and the container returns
            // the matching connection point through the out parameter.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out pPoint);
            this.m_ConnectionPoint = pPoint;

            // A new, empty list replaces whatever was there, so helpers from an earlier connection
            // are never carried over.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Every call makes its own sink helper and cookie, even for a handler already added, so
        /// adding the same handler twice gives two separate subscriptions.
        /// </summary>
        public void add_OnActualSizePress(DPreviewEvents_OnActualSizePressEventHandler handler)
        {
            lock (this)
            {
                // True on the first subscription and again after the last removal has released the
                // connection point and nulled it.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                DPreviewEvents_SinkHelper sinkHelper = new DPreviewEvents_SinkHelper();
                int cookie = 0;
                // The connection point returns a cookie that identifies this sink; the matching
                // remove_ method later passes it to Unadvise.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only this one delegate field is set, so this helper matches only in
                // remove_OnActualSizePress.
                sinkHelper.m_OnActualSizePressDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removes at most one subscription: the first helper in the list whose delegate equals the
        /// handler; a second copy of the same handler stays advised.
        /// </summary>
        public void remove_OnActualSizePress(DPreviewEvents_OnActualSizePressEventHandler handler)
        {
            lock (this)
            {
                // Count is read before any removal, so a value of 1 below means the list held only
                // this helper and is now empty.
                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    DPreviewEvents_SinkHelper sinkHelper = (DPreviewEvents_SinkHelper)m_aEventSinkHelpers[i];

                    // Delegate Equals compares target and method, so a different delegate instance
                    // wrapping the same method still matches.
                    if ((sinkHelper.m_OnActualSizePressDelegate != null) && (sinkHelper.m_OnActualSizePressDelegate.Equals(handler)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        // The helper is taken out of the list before Unadvise, using the cookie it
                        // stored when it was added.
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // Example: with two helpers, count is 2 and the connection stays open;
                        // removing the remaining one later sees count 1 and releases it.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // Nulling both fields returns the object to its unconnected state, so
                            // the next add_ call runs Init again.
                            this.m_aEventSinkHelpers = null;
                        }
                        // Stops after the first match, which also keeps the loop from reading past
                        // the list that has just shrunk by one.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as add_OnActualSizePress, except the handler goes into the helper's
        /// best-fit delegate field.
        /// </summary>
        public void add_OnBestFitPress(DPreviewEvents_OnBestFitPressEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                DPreviewEvents_SinkHelper sinkHelper = new DPreviewEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnBestFitPressDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Matches only helpers whose best-fit delegate is set, so subscriptions for other events
        /// are never removed here.
        /// </summary>
        public void remove_OnBestFitPress(DPreviewEvents_OnBestFitPressEventHandler handler)
        {
            lock (this)
            {
                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    DPreviewEvents_SinkHelper sinkHelper = (DPreviewEvents_SinkHelper)m_aEventSinkHelpers[i];

                    if ((sinkHelper.m_OnBestFitPressDelegate != null) && (sinkHelper.m_OnBestFitPressDelegate.Equals(handler)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the other add_ methods; the handler is stored in the helper's error
        /// delegate field.
        /// </summary>
        public void add_OnError(DPreviewEvents_OnErrorEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                DPreviewEvents_SinkHelper sinkHelper = new DPreviewEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnErrorDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removes the first helper whose error delegate equals the handler and releases the
        /// connection point if it was the last helper.
        /// </summary>
        public void remove_OnError(DPreviewEvents_OnErrorEventHandler handler)
        {
            lock (this)
            {
                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    DPreviewEvents_SinkHelper sinkHelper = (DPreviewEvents_SinkHelper)m_aEventSinkHelpers[i];

                    if ((sinkHelper.m_OnErrorDelegate != null) && (sinkHelper.m_OnErrorDelegate.Equals(handler)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Advises a new helper that carries only the preview-ready delegate.
        /// </summary>
        public void add_OnPreviewReady(DPreviewEvents_OnPreviewReadyEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                DPreviewEvents_SinkHelper sinkHelper = new DPreviewEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnPreviewReadyDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Matches on the preview-ready delegate only; releases the connection point when the
        /// removed helper was the last one in the list.
        /// </summary>
        public void remove_OnPreviewReady(DPreviewEvents_OnPreviewReadyEventHandler handler)
        {
            lock (this)
            {
                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    DPreviewEvents_SinkHelper sinkHelper = (DPreviewEvents_SinkHelper)m_aEventSinkHelpers[i];

                    if ((sinkHelper.m_OnPreviewReadyDelegate != null) && (sinkHelper.m_OnPreviewReadyDelegate.Equals(handler)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Advises a new helper that carries only the close delegate.
        /// </summary>
        public void add_OnClose(DPreviewEvents_OnCloseEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                DPreviewEvents_SinkHelper sinkHelper = new DPreviewEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnCloseDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Matches on the close delegate only, with the same release rule as the other remove_
        /// methods.
        /// </summary>
        public void remove_OnClose(DPreviewEvents_OnCloseEventHandler handler)
        {
            lock (this)
            {
                int count = m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    DPreviewEvents_SinkHelper sinkHelper = (DPreviewEvents_SinkHelper)m_aEventSinkHelpers[i];

                    if ((sinkHelper.m_OnCloseDelegate != null) && (sinkHelper.m_OnCloseDelegate.Equals(handler)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only casts and stores the container; no connection point is looked up until the first
        /// add_ call.
        /// </summary>
        public DPreviewEvents_EventProvider(System.Object pContainer)
        {
            // The cast throws if the object does not implement the connection point container
            // interface.
            this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)pContainer;
        }

        public void Dispose()
        {
            // UnadviseAll is called first, and finalization is suppressed only after it returns.
            UnadviseAll();
            System.GC.SuppressFinalize(this);
        }
    }
}
