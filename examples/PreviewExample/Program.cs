// Example: the image-preview control wrapper (AxInterop.PREVIEWLib). A form hosts AxPreview, shows
// the image file named on the command line and writes the control's events to the console. The
// control is Windows' COM image-preview control: where it can't be created, the example says so.
using System;
using System.IO;
using System.Windows.Forms;
using AxPREVIEWLib;

class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Form form = new Form { Text = "Preview", Width = 640, Height = 480 };
        AxPreview preview;
        try
        {
            preview = new AxPreview { Dock = DockStyle.Fill };
            form.Controls.Add(preview);
            IntPtr handle = preview.Handle;   // creates the COM control
        }
        catch (Exception ex)
        {
            Console.WriteLine("The image-preview control can't be created here: " + ex.Message);
            return;
        }
        preview.OnPreviewReady += (s, e) => Console.WriteLine("OnPreviewReady");
        preview.OnError += (s, e) => Console.WriteLine("OnError");
        preview.OnBestFitPress += (s, e) => Console.WriteLine("OnBestFitPress");
        preview.OnActualSizePress += (s, e) => Console.WriteLine("OnActualSizePress");
        preview.OnClose += (s, e) => { Console.WriteLine("OnClose"); form.Close(); };
        form.Shown += (s, e) => preview.ShowFile(Path.GetFullPath(args[0]), 1);
        Application.Run(form);
    }
}
