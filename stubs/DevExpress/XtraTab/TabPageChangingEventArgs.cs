// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTab
{
  /// <summary>Raised before another page is selected; Cancel keeps the current page.</summary>
  public class TabPageChangingEventArgs : TabPageChangedEventArgs
  {
    public TabPageChangingEventArgs( XtraTabPage prevPage, XtraTabPage page ) : base( prevPage, page ) { }

    public bool Cancel { get; set; }
  }
}
