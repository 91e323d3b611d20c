/*
 * Wraps a COM ActiveX preview control in a Windows Forms AxHost so it can be placed on forms and
 * used from managed code. AttachInterfaces casts the hosted object to PREVIEWLib.IPreview2 and
 * stores it in ocx, and every property and method forwards to ocx. While ocx is null, each of them
 * throws InvalidActiveXStateException instead. CreateSink connects a multicaster to the control's
 * DPreviewEvents connection point, and DetachSink disconnects it through the stored cookie. The
 * internal Raise methods invoke the matching public EventHandler events for any subscribers.
 */
namespace AxPREVIEWLib 
{
    
    
    /// <summary>
    /// The ClsidAttribute GUID must match the string passed to the base constructor. DefaultEvent
    /// makes OnClose the event the designer selects first.
    /// </summary>
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{50f16b26-467e-11d1-8271-00c04fc3183b}")]
    [System.ComponentModel.DefaultEventAttribute("OnClose")]
    public class AxPreview : System.Windows.Forms.AxHost
    {
        
        /// <summary>
        /// Typed COM interface to the hosted control, set only by AttachInterfaces; null until
        /// then, or if the cast fails, which makes every forwarding member throw.
        /// </summary>
        private PREVIEWLib.IPreview2 ocx;
        
        /// <summary>
        /// Event sink created in CreateSink with a reference back to this control.
        /// </summary>
        private AxPREVIEWLib.AxPreviewEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Handle for the connection point link made in CreateSink; DetachSink needs it to
        /// disconnect.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Passes the same CLSID as the ClsidAttribute so AxHost creates that COM class.
        /// </summary>
        public AxPreview() : 
                base("50f16b26-467e-11d1-8271-00c04fc3183b")
        {
        }
        
        /// <summary>
        /// DispId 2 identifies this property on the COM dispatch interface. Hidden keeps the
        /// designer from writing it into generated code, where ocx may not exist yet.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int printable
        {
            // Reads through to the COM object on each call; no value is cached here.
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("printable", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.printable;
            }
            // Writes straight to the COM object; any range check is left to the control.
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("printable", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.printable = value;
            }
        }
        
        /// <summary>
        /// Read-only with DispId 3; it has a getter only, so callers cannot set it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int cxImage
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("cxImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.cxImage;
            }
        }
        
        /// <summary>
        /// Read-only with DispId 4, handled the same way as cxImage.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int cyImage
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("cyImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.cyImage;
            }
        }
        /// <summary>
        /// With no subscribers the delegate field is null, so the call does nothing. The same
        /// pattern holds for the four Raise methods below.
        /// </summary>
        internal void RaiseOnOnActualSizePress(object sender, System.EventArgs e)
        {
            if ((OnActualSizePressEvent != null))
            {
                OnActualSizePressEvent(sender, e);
            }
        }
        
        internal void RaiseOnOnBestFitPress(object sender, System.EventArgs e)
        {
            if ((OnBestFitPressEvent != null))
            {
                OnBestFitPressEvent(sender, e);
            }
        }
        
        internal void RaiseOnOnError(object sender, System.EventArgs e)
        {
            if ((OnErrorEvent != null))
            {
                OnErrorEvent(sender, e);
            }
        }
        
        internal void RaiseOnOnPreviewReady(object sender, System.EventArgs e)
        {
            if ((OnPreviewReadyEvent != null))
            {
                OnPreviewReadyEvent(sender, e);
            }
        }
        
        internal void RaiseOnOnClose(object sender, System.EventArgs e)
        {
            if ((OnCloseEvent != null))
            {
                OnCloseEvent(sender, e);
            }
        }
        
        /// <summary>
        ///イベントにフックするために使用できるイベント
        ///</summary>
        public event System.EventHandler OnActualSizePress
        {
            // Synchronized makes add and remove lock on this instance, so handlers added or
            // removed at the same time from several threads are not lost.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.OnActualSizePressEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.OnActualSizePressEvent -= value;
            }
        }

        /// <summary>
        /// Backing delegate that RaiseOnOnActualSizePress reads. A null value means there are no
        /// subscribers.
        /// </summary>
        private System.EventHandler OnActualSizePressEvent;

        /// <summary>
        ///イベントにフックするために使用できるイベント
        ///</summary>
        public event System.EventHandler OnBestFitPress
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.OnBestFitPressEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.OnBestFitPressEvent -= value;
            }
        }

        /// <summary>
        /// Backing delegate that RaiseOnOnBestFitPress reads.
        /// </summary>
        private System.EventHandler OnBestFitPressEvent;

        /// <summary>
        ///イベントにフックするために使用できるイベント
        ///</summary>
        public event System.EventHandler OnError
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.OnErrorEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.OnErrorEvent -= value;
            }
        }

        /// <summary>
        /// Backing delegate that RaiseOnOnError reads. Handlers get plain EventArgs, so no error
        /// details pass through it.
        /// </summary>
        private System.EventHandler OnErrorEvent;

        /// <summary>
        ///イベントにフックするために使用できるイベント
        ///</summary>
        public event System.EventHandler OnPreviewReady
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.OnPreviewReadyEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.OnPreviewReadyEvent -= value;
            }
        }

        /// <summary>
        /// Backing delegate that RaiseOnOnPreviewReady reads.
        /// </summary>
        private System.EventHandler OnPreviewReadyEvent;

        /// <summary>
        ///イベントにフックするために使用できるイベント
        ///</summary>
        public event System.EventHandler OnClose
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.OnCloseEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.OnCloseEvent -= value;
            }
        }

        /// <summary>
        /// Backing delegate that RaiseOnOnClose reads.
        /// </summary>
        private System.EventHandler OnCloseEvent;
        
        public virtual void SlideShow()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SlideShow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SlideShow();
        }
        
        public virtual void ActualSize()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ActualSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ActualSize();
        }
        
        public virtual void BestFit()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BestFit", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.BestFit();
        }
        
        /// <summary>
        /// Passes iSelectCount to the COM Zoom method unchanged; its meaning and range are set by
        /// the control.
        /// </summary>
        public virtual void Zoom(int iSelectCount)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Zoom", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom(iSelectCount);
        }
        
        /// <summary>
        /// Forwards to the COM Show method. The wrapper uses a different name because Control
        /// already defines a Show method. The argument is passed as an untyped object.
        /// </summary>
        public virtual void CtlShow(object var)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlShow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Show(var);
        }
        
        /// <summary>
        /// Passes the file name and count unchanged to the control. Any failure in the control
        /// comes back as an exception from the COM call.
        /// </summary>
        public virtual void ShowFile(string bstrFileName, int iSelectCount)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowFile(bstrFileName, iSelectCount);
        }
        
        /// <summary>
        /// Builds the multicaster first because the cookie constructor needs it as the sink. Any
        /// exception is swallowed, for example when ocx is null. The control then still works, but
        /// it raises no events and cookie stays unset.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxPREVIEWLib.AxPreviewEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(PREVIEWLib.DPreviewEvents));
            }
            catch (System.Exception)
            {
            }
        }
        
        /// <summary>
        /// If CreateSink failed, cookie is null and Disconnect throws. The empty catch swallows
        /// that error along with any COM error.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception)
            {
            }
        }
        
        /// <summary>
        /// Sets ocx from the hosted object. If the object does not implement IPreview2, the cast
        /// throws, the error is discarded, and ocx stays null. Members then fail later with
        /// InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((PREVIEWLib.IPreview2)(this.GetOcx()));
            }
            catch (System.Exception)
            {
            }
        }
    }
}
