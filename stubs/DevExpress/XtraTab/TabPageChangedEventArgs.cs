// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraTab
{
  /// <summary>The pages before and after a change of the selected page.</summary>
  public class TabPageChangedEventArgs : EventArgs
  {
    public TabPageChangedEventArgs( XtraTabPage prevPage, XtraTabPage page )
    {
      PrevPage = prevPage;
      Page = page;
    }

    public XtraTabPage PrevPage { get; }
    public XtraTabPage Page { get; }
  }
}
