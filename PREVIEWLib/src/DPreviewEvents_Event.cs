/*
 * Binds the control's DPreviewEvents source interface to five .NET events and joins them with
 * IPreview2 in the Preview coclass interface. DPreviewEvents_EventProvider implements those events
 * explicitly, handing each handler to its own add_ or remove_ method. Its finalizer disconnects
 * any remaining sinks through UnadviseAll, which works on m_ConnectionPoint and
 * m_aEventSinkHelpers.
 */
namespace PREVIEWLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DPreviewEvents_Event: the .NET events of the control's DPreviewEvents source interface,
    /// served by DPreviewEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(DPreviewEvents), typeof(DPreviewEvents_EventProvider)), ComVisible(false), TypeLibType((short) 16)]
    public interface DPreviewEvents_Event
    {
        event DPreviewEvents_OnCloseEventHandler OnClose;
        event DPreviewEvents_OnPreviewReadyEventHandler OnPreviewReady;
        event DPreviewEvents_OnErrorEventHandler OnError;
        event DPreviewEvents_OnBestFitPressEventHandler OnBestFitPress;
        event DPreviewEvents_OnActualSizePressEventHandler OnActualSizePress;
    }

    /// <summary>
    /// Preview: the coclass interface of PreviewClass.
    /// </summary>
    [ComImport, Guid("0AE0A2B1-3A34-11D3-9626-00C04F8EEC8C"), CoClass(typeof(PreviewClass))]
    public interface Preview : IPreview2, DPreviewEvents_Event
    {
    }

    internal sealed partial class DPreviewEvents_EventProvider
    {
        /// <summary>
        /// These events are implemented explicitly, so they can be reached only through a
        /// DPreviewEvents_Event reference. Each accessor forwards the handler unchanged, and the
        /// four events below follow the same pattern.
        /// </summary>
        event DPreviewEvents_OnCloseEventHandler DPreviewEvents_Event.OnClose
        {
            add { add_OnClose(value); }
            remove { remove_OnClose(value); }
        }

        event DPreviewEvents_OnPreviewReadyEventHandler DPreviewEvents_Event.OnPreviewReady
        {
            add { add_OnPreviewReady(value); }
            remove { remove_OnPreviewReady(value); }
        }

        event DPreviewEvents_OnErrorEventHandler DPreviewEvents_Event.OnError
        {
            add { add_OnError(value); }
            remove { remove_OnError(value); }
        }

        event DPreviewEvents_OnBestFitPressEventHandler DPreviewEvents_Event.OnBestFitPress
        {
            add { add_OnBestFitPress(value); }
            remove { remove_OnBestFitPress(value); }
        }

        event DPreviewEvents_OnActualSizePressEventHandler DPreviewEvents_Event.OnActualSizePress
        {
            add { add_OnActualSizePress(value); }
            remove { remove_OnActualSizePress(value); }
        }

        /// <summary>
        /// Runs when the provider is collected, so sinks still advised on the connection point get
        /// disconnected even if no caller tore them down.
        /// </summary>
        ~DPreviewEvents_EventProvider()
        {
            UnadviseAll();
        }

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point.
        /// </summary>
        private void UnadviseAll()
        {
            lock (this)
            {
                // Any exception is caught and dropped, so the finalizer never throws. A failure
                // partway leaves both fields as they were.
                try
                {
                    // A null connection point means nothing is connected or teardown already ran,
                    // so a repeated call returns here.
                    if (this.m_ConnectionPoint == null)
                        return;
                    // Each helper's m_dwCookie tells Unadvise which connection to drop.
                    foreach (DPreviewEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    // Nulling both fields sends later calls to the early return.
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
