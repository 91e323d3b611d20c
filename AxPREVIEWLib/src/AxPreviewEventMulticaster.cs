namespace AxPREVIEWLib
{
    /// <summary>
    /// The sink AxPreview connects to the control's DPreviewEvents: each event is raised again on
    /// the AxPreview as its .NET event, with the AxPreview as sender.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxPreviewEventMulticaster : PREVIEWLib.DPreviewEvents
    {
        private AxPreview parent;

        public AxPreviewEventMulticaster(AxPreview parent)
        {
            this.parent = parent;
        }

        public virtual void OnClose()
        {
            this.parent.RaiseOnOnClose(this.parent, System.EventArgs.Empty);
        }

        public virtual void OnPreviewReady()
        {
            this.parent.RaiseOnOnPreviewReady(this.parent, System.EventArgs.Empty);
        }

        public virtual void OnError()
        {
            this.parent.RaiseOnOnError(this.parent, System.EventArgs.Empty);
        }

        public virtual void OnBestFitPress()
        {
            this.parent.RaiseOnOnBestFitPress(this.parent, System.EventArgs.Empty);
        }

        public virtual void OnActualSizePress()
        {
            this.parent.RaiseOnOnActualSizePress(this.parent, System.EventArgs.Empty);
        }
    }
}
