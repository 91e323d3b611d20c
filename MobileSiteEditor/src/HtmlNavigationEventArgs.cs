/*
 * Carries a navigation URL, fixed at construction, with a Cancel flag that starts false and that
 * handlers may set.
 */
using System;
using System.Windows.Forms;

namespace MobileSiteEditor
{
public class HtmlNavigationEventArgs : EventArgs
   {
      private string _url = string.Empty;
      private bool _cancel = false;
		
      public HtmlNavigationEventArgs(string url) 
      {
         _url = url;
      }

      public string Url 
      {
         get { return(_url); }
      }

      public bool Cancel 
      {
         get { return(_cancel); }
         set { _cancel = value; }
      }
   }
}
