/*
 * Declares the COM interop bindings for an image preview component. The interfaces IPreview,
 * IPreview2, IPreview3 and IImgCmdTarget let managed code call into the component, PreviewClass is
 * the coclass the runtime creates as a COM object, and DPreviewEvents is the outgoing event
 * dispinterface. Calls go inward through extern and InternalCall members that have no C# bodies,
 * and the runtime marshals them, passing strings as BSTRs and objects as VARIANTs. Events come
 * back the other way: the component calls DPreviewEvents methods by DispId on
 * DPreviewEvents_SinkHelper, which forwards each call to the managed delegate stored for that
 * event. The five delegate fields, the five parameterless delegate types and the five events on
 * PreviewClass pair up by name.
 */
namespace PREVIEWLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// DPreviewEvents_SinkHelper
    /// </summary>
    /// <remarks>
    /// ClassInterface(None)
    /// </remarks>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DPreviewEvents_SinkHelper : DPreviewEvents
    {
        /// <summary>
        /// Holds the handler run when the component raises OnActualSizePress. A null value means
        /// nobody has subscribed, and the dispatch method then returns without doing anything. The
        /// field is public, so code outside the class can assign to it or combine delegates into it
        /// directly.
        /// </summary>
        public DPreviewEvents_OnActualSizePressEventHandler m_OnActualSizePressDelegate;
        /// <summary>
        /// Holds the handler for OnBestFitPress. It follows the same rule as the other delegate
        /// fields: null means no subscriber, and a multicast delegate runs each of its targets in
        /// turn.
        /// </summary>
        public DPreviewEvents_OnBestFitPressEventHandler m_OnBestFitPressDelegate;
        /// <summary>
        /// Holds the handler for OnError. The dispinterface method takes no arguments, so a handler
        /// is told only that an error happened and gets no detail about it.
        /// </summary>
        public DPreviewEvents_OnErrorEventHandler m_OnErrorDelegate;
        /// <summary>
        /// Holds the handler for OnPreviewReady. It stays null until code outside the class stores
        /// a delegate here.
        /// </summary>
        public DPreviewEvents_OnPreviewReadyEventHandler m_OnPreviewReadyDelegate;
        /// <summary>
        /// Holds the handler for OnClose. The OnClose method on the class reads this field when the
        /// component raises that event.
        /// </summary>
        public DPreviewEvents_OnCloseEventHandler m_OnCloseDelegate;
        /// <summary>
        /// m_dwCookie
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// OnActualSizePress
        /// </summary>
        public void OnActualSizePress()
        {
            // The component may call this method whether or not a managed handler is attached.
            // Without the null check, an event with no subscriber would throw
            // NullReferenceException inside a method that COM called.
            if (this.m_OnActualSizePressDelegate != null)
            {
                // Invokes every delegate combined into the field, in the order they were added.
                // Nothing is passed and nothing is returned to the component.
                this.m_OnActualSizePressDelegate();
            }
        }

        /// <summary>
        /// OnBestFitPress
        /// </summary>
        public void OnBestFitPress()
        {
            // The null check lets the component raise OnBestFitPress even when no handler is
            // attached.
            if (this.m_OnBestFitPressDelegate != null)
            {
                // Forwards the DispId 4 callback from the component to the managed handler.
                this.m_OnBestFitPressDelegate();
            }
        }

        /// <summary>
        /// OnError
        /// </summary>
        public void OnError()
        {
            // The null check means an OnError raised with no subscriber is silently ignored rather
            // than failing.
            if (this.m_OnErrorDelegate != null)
            {
                // Runs the error handler. An exception thrown by the handler propagates out of
                // this method and back toward the COM caller.
                this.m_OnErrorDelegate();
            }
        }

        /// <summary>
        /// OnPreviewReady
        /// </summary>
        public void OnPreviewReady()
        {
            // The null check lets the component signal a ready preview even when no managed code
            // is listening.
            if (this.m_OnPreviewReadyDelegate != null)
            {
                // Forwards the DispId 2 callback, which the component raises when a preview is
                // ready, to the managed handler.
                this.m_OnPreviewReadyDelegate();
            }
        }

        /// <summary>
        /// OnClose
        /// </summary>
        public void OnClose()
        {
            // The null check follows the same pattern as the other four dispatch methods: no
            // handler means no action.
            if (this.m_OnCloseDelegate != null)
            {
                // Forwards the DispId 1 callback to the close handler.
                this.m_OnCloseDelegate();
            }
        }

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink. A new sink
        /// starts with no handlers and a cookie of zero.
        /// </summary>
        internal DPreviewEvents_SinkHelper()
        {
            // The cookie starts at zero. Because the field is public, code outside the class can
            // store a value here later.
            this.m_dwCookie = 0;
            // Sets each delegate field to null, which is the same value the field would hold by
            // default. Every event therefore stays a no-op until a handler is assigned.
            this.m_OnActualSizePressDelegate = null;
            this.m_OnBestFitPressDelegate = null;
            this.m_OnErrorDelegate = null;
            this.m_OnPreviewReadyDelegate = null;
            this.m_OnCloseDelegate = null;
        }
    }

    /// <summary>
    /// DPreviewEvents
    /// </summary>
    [ComImport, Guid("1B490296-50DF-11D1-8B44-00C04FC3183B"), TypeLibType((short) 4096), InterfaceType((short) 2)]
    public interface DPreviewEvents
    {
        /// <summary>
        /// OnClose
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void OnClose();
        /// <summary>
        /// OnPreviewReady
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        void OnPreviewReady();
        /// <summary>
        /// OnError
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnError();
        /// <summary>
        /// OnBestFitPress
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnBestFitPress();
        /// <summary>
        /// OnActualSizePress
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnActualSizePress();
    }

    /// <summary>
    /// DPreviewEvents_OnActualSizePressEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void DPreviewEvents_OnActualSizePressEventHandler();

    /// <summary>
    /// DPreviewEvents_OnBestFitPressEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void DPreviewEvents_OnBestFitPressEventHandler();

    /// <summary>
    /// DPreviewEvents_OnCloseEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void DPreviewEvents_OnCloseEventHandler();

    /// <summary>
    /// DPreviewEvents_OnErrorEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void DPreviewEvents_OnErrorEventHandler();

    /// <summary>
    /// DPreviewEvents_OnPreviewReadyEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void DPreviewEvents_OnPreviewReadyEventHandler();

    /// <summary>
    /// IImgCmdTarget
    /// </summary>
    [Guid("FF36E952-72E9-4EA0-92FB-B63FE5037D78"), InterfaceType((short) 1), ComImport]
    public interface IImgCmdTarget
    {
        /// <summary>
        /// GetMode
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetMode(ref uint pdw);
        /// <summary>
        /// GetPageFlags
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPageFlags(ref uint pdw);
        /// <summary>
        /// ZoomIn
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ZoomIn();
        /// <summary>
        /// ZoomOut
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ZoomOut();
        /// <summary>
        /// ActualSize
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ActualSize();
        /// <summary>
        /// BestFit
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BestFit();
        /// <summary>
        /// Rotate
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate([In] uint dwAngle);
        /// <summary>
        /// NextPage
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void NextPage();
        /// <summary>
        /// PreviousPage
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PreviousPage();
    }

    /// <summary>
    /// IPreview
    /// </summary>
    [Guid("50F16B25-467E-11D1-8271-00C04FC3183B"), ComImport, TypeLibType(0x1040)]
    public interface IPreview
    {
        /// <summary>
        /// ShowFile
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void ShowFile([MarshalAs(UnmanagedType.BStr)] string bstrFileName, int iSelectCount);
        /// <summary>
        /// Show
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void Show([MarshalAs(UnmanagedType.Struct)] object var);
    }

    /// <summary>
    /// IPreview2
    /// </summary>
    [ComImport, TypeLibType(0x1040), Guid("0AE0A2B1-3A34-11D3-9626-00C04F8EEC8C")]
    public interface IPreview2 : IPreview
    {
        /// <summary>
        /// ShowFile
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        new void ShowFile([MarshalAs(UnmanagedType.BStr)] string bstrFileName, int iSelectCount);
        /// <summary>
        /// Show
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        new void Show([MarshalAs(UnmanagedType.Struct)] object var);
        /// <summary>
        /// Zoom
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        void Zoom([In] int iSelectCount);
        /// <summary>
        /// BestFit
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030001)]
        void BestFit();
        /// <summary>
        /// ActualSize
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        void ActualSize();
        /// <summary>
        /// SlideShow
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        void SlideShow();
        /// <summary>
        /// printable
        /// </summary>
        [DispId(2)]
        int printable { [MethodImpl(MethodImplOptions.InternalCall)]
        get; [MethodImpl(MethodImplOptions.InternalCall)]
        set; }
        /// <summary>
        /// cxImage
        /// </summary>
        [DispId(3)]
        int cxImage { [MethodImpl(MethodImplOptions.InternalCall)]
        get; }
        /// <summary>
        /// cyImage
        /// </summary>
        [DispId(4)]
        int cyImage { [MethodImpl(MethodImplOptions.InternalCall)]
        get; }
    }

    /// <summary>
    /// IPreview3
    /// </summary>
    [ComImport, Guid("497431AD-5481-4DF7-AE5D-130D9CD50DB3"), InterfaceType((short) 1)]
    public interface IPreview3
    {
        /// <summary>
        /// ShowFile
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ShowFile([MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// Show
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Show([MarshalAs(UnmanagedType.Struct)] object var);
        /// <summary>
        /// Zoom
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Zoom([In] int iSelectCount);
        /// <summary>
        /// BestFit
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BestFit();
        /// <summary>
        /// ActualSize
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ActualSize();
        /// <summary>
        /// SlideShow
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SlideShow();
        /// <summary>
        /// Rotate
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate([In] uint dwAngle);
        /// <summary>
        /// SetWallpaper
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetWallpaper([MarshalAs(UnmanagedType.BStr), In] string bstrPath);
        /// <summary>
        /// SaveAs
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([MarshalAs(UnmanagedType.BStr), In] string bstrPath);
        /// <summary>
        /// cxImage
        /// </summary>
        [DispId(0x60010009)]
        int cxImage { [MethodImpl(MethodImplOptions.InternalCall)]
        get; }
        /// <summary>
        /// cyImage
        /// </summary>
        [DispId(0x6001000A)]
        int cyImage { [MethodImpl(MethodImplOptions.InternalCall)]
        get; }
    }

    /// <summary>
    /// PreviewClass
    /// </summary>
    /// <remarks>
    /// ClassInterface(None)
    /// ComSourceInterfaces(PREVIEWLib.DPreviewEvents)
    /// TypeLibType(TypeLibTypeFlags.FCanCreate)
    /// </remarks>
    [Guid("50F16B26-467E-11D1-8271-00C04FC3183B"), ClassInterface((short) 0), ComSourceInterfaces("PREVIEWLib.DPreviewEvents\0\0"), ComImport, TypeLibType((short) 2)]
    public class PreviewClass : IPreview2, Preview, DPreviewEvents_Event
    {
        /// <summary>
        /// ShowFile
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ShowFile([MarshalAs(UnmanagedType.BStr)] string bstrFileName, int iSelectCount);
        /// <summary>
        /// Show
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Show([MarshalAs(UnmanagedType.Struct)] object var);
        /// <summary>
        /// Zoom
        /// </summary>
        [DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Zoom([In] int iSelectCount);
        /// <summary>
        /// BestFit
        /// </summary>
        [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BestFit();
        /// <summary>
        /// ActualSize
        /// </summary>
        [DispId(0x60030002), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ActualSize();
        /// <summary>
        /// SlideShow
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        public virtual extern void SlideShow();
        /// <summary>
        /// printable
        /// </summary>
        [DispId(2)]
        public virtual extern int printable { [MethodImpl(MethodImplOptions.InternalCall)]
        get; [MethodImpl(MethodImplOptions.InternalCall)]
        set; }
        /// <summary>
        /// cxImage
        /// </summary>
        [DispId(3)]
        public virtual extern int cxImage { [MethodImpl(MethodImplOptions.InternalCall)]
        get; }
        /// <summary>
        /// cyImage
        /// </summary>
        [DispId(4)]
        public virtual extern int cyImage { [MethodImpl(MethodImplOptions.InternalCall)]
        get; }
        /// <summary>
        /// The event is declared extern on a ComImport class, so it has no C# add or remove body.
        /// Its delegate type takes no arguments, which matches the parameterless OnClose method on
        /// DPreviewEvents.
        /// </summary>
        public virtual extern event DPreviewEvents_OnCloseEventHandler OnClose;
        /// <summary>
        /// Subscribers here are meant to hear the component's OnPreviewReady callback. That
        /// callback reaches a delegate of this same type through the sink helper's
        /// m_OnPreviewReadyDelegate field.
        /// </summary>
        public virtual extern event DPreviewEvents_OnPreviewReadyEventHandler OnPreviewReady;
        /// <summary>
        /// The OnError event gives its handlers no error details, because its delegate type has no
        /// parameters.
        /// </summary>
        public virtual extern event DPreviewEvents_OnErrorEventHandler OnError;
        /// <summary>
        /// The OnBestFitPress event pairs with the sink helper's m_OnBestFitPressDelegate field and
        /// with DispId 4 on DPreviewEvents.
        /// </summary>
        public virtual extern event DPreviewEvents_OnBestFitPressEventHandler OnBestFitPress;
        /// <summary>
        /// The OnActualSizePress event pairs with m_OnActualSizePressDelegate and with DispId 5,
        /// the last of the five events declared on DPreviewEvents.
        /// </summary>
        public virtual extern event DPreviewEvents_OnActualSizePressEventHandler OnActualSizePress;
    }
}
