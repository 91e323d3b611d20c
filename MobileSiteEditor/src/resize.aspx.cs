/*
 * Serves a picture from the application folder, resized according to the query string and written
 * straight to the response. Page_Load turns the FileName parameter into a path, keeps it inside
 * the folder through GetPathInFolder, and swaps in a bundled placeholder if that check or the load
 * fails. It then picks target dimensions, scales with GetThumbnailImage, and encodes in a format
 * chosen by extension.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Image = System.Drawing.Image;

public class resize : System.Web.UI.Page
{	
	private void Page_Load(object sender, System.EventArgs e)
	{
		System.Drawing.Image img,imgThumb;
		string FileName="";
		Image.GetThumbnailImageAbort myCallback = null;
		
		int imgWidth,imgHeight;
		
		int actualHeight,actualWidth,newHeight;
		string strPath;
	

		string strApp=System.AppDomain.CurrentDomain.BaseDirectory;
		// GetDirectoryName drops the trailing separator so the next step can take the last folder
		// name, e.g. C:\sites\editor\ becomes C:\sites\editor, then editor, mapped as /editor/.
		strApp=System.IO.Path.GetDirectoryName(strApp);
		//this is temp solution to for preview
		strApp=strApp.Substring(strApp.LastIndexOf (System.IO.Path.DirectorySeparatorChar)+1);
		strPath =Server.MapPath("/"+strApp+"/");
		FileName=strPath+Request.QueryString["FileName"];
		 
		try
		{     
		    // A path resolving outside strPath makes GetPathInFolder throw, and this catch turns
		    // that into the placeholder image, just as it does for a missing or unreadable file.
		    img = System.Drawing.Image.FromFile(GetPathInFolder(strPath, FileName));
		}
		catch 
		{ 
		    img = System.Drawing.Image.FromFile(Server.MapPath("Images/mobile.jpg")); 
		}   
	
		
		// An absent width keeps the source width and zero becomes 100. A non-numeric value throws
		// FormatException here, outside the try, and negative values pass through to steer the
		// branches below.
		if(Request.QueryString["width"] == null)
		    imgWidth = img.Width;
		else if (Convert.ToInt32(Request.QueryString["width"]) == 0)
		    imgWidth = 100;
		else
		    imgWidth = Convert.ToInt32(Request.QueryString["width"]);

		if(Request.QueryString["height"] == null)
		    imgHeight = img.Height;
		else if (Convert.ToInt32(Request.QueryString["height"]) == 0)
		    imgHeight = 100;
		else
		    imgHeight = Convert.ToInt32(Request.QueryString["height"]);

		actualHeight=Convert.ToInt32(img.PhysicalDimension.Height);
		actualWidth=Convert.ToInt32(img.PhysicalDimension.Width);
		
		// Sources wider than 510 pixels shrink to 510 wide with aspect kept only when both
		// requested sizes are negative, e.g. 1020x600 gives 510*600/1020 = 300 high. Two positive
		// sizes are used as given, and any other mix keeps the original size.
		if ( actualWidth >  510)
		{
			if (imgWidth < 0 && imgHeight < 0)
			{
				newHeight = (510 * actualHeight) / actualWidth ;
				imgThumb = img.GetThumbnailImage(510,newHeight, myCallback, System.IntPtr.Zero);		
			}
			else if (imgWidth > 0 && imgHeight > 0)
			{						
				imgThumb = img.GetThumbnailImage(imgWidth,imgHeight, myCallback, System.IntPtr.Zero);
			}
			else
			{
				imgThumb = img.GetThumbnailImage(actualWidth,actualHeight, myCallback, System.IntPtr.Zero);
			}
		}
		else
		{
			if (imgWidth > 0 && imgHeight > 0)
			{
				imgThumb = img.GetThumbnailImage(imgWidth,imgHeight, myCallback, System.IntPtr.Zero);
			}
			else
			{
				imgThumb = img.GetThumbnailImage(actualWidth,actualHeight, myCallback, System.IntPtr.Zero);
			}
		}
		// The format follows the requested FileName's extension, not the file actually loaded, so
		// the placeholder is re-encoded to match. Unknown extensions get GIF.
		switch(System.IO.Path.GetExtension(FileName).ToLower())
		{
			case ".gif":
				Response.ContentType = "image/gif";
				imgThumb.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Gif);
				break;
			case ".jpg":
				Response.ContentType = "image/jpeg";
				imgThumb.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
				break;
			case ".jpeg":
				Response.ContentType = "image/jpeg";
				imgThumb.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
				break;
			case ".bmp":
				Response.ContentType = "image/bmp";
				imgThumb.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Bmp);
				break;
			case ".png":
				Response.ContentType = "image/png";
				imgThumb.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Png);
				break;
			case ".tiff":
				Response.ContentType = "image/tiff";
				// TIFF is encoded into a memory buffer first and then copied to the response.
				System.IO.MemoryStream tiff = new System.IO.MemoryStream();
				imgThumb.Save(tiff, System.Drawing.Imaging.ImageFormat.Tiff);
				tiff.WriteTo(Response.OutputStream);
				break;
			case ".ico":
				Response.ContentType = "image/ico";
				imgThumb.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Icon);
				break;
			default:
				Response.ContentType = "image/gif";
				imgThumb.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Gif);
				break;
		}
		img.Dispose();
		imgThumb.Dispose();
	}

	private static string GetPathInFolder(string folder, string path)
	{
		// Both paths are normalized so .. segments resolve before comparing. The root gets a
		// trailing separator so a sibling like C:\app2 does not pass as inside C:\app.
		string root = System.IO.Path.GetFullPath(folder);
		if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
			root += System.IO.Path.DirectorySeparatorChar;
		string full = System.IO.Path.GetFullPath(path);
		if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
			throw new System.UnauthorizedAccessException();
		return full;
	}

	#region Web Form Designer generated code
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: This call is required by the ASP.NET Web Form Designer.
		//
		InitializeComponent();
		base.OnInit(e);
	}
	
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{    
		this.Load += new System.EventHandler(this.Page_Load);
	}
	#endregion
}
