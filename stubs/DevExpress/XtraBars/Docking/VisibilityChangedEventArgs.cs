// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars.Docking
{
  /// <summary>A dock panel's new and former visibility.</summary>
  public class VisibilityChangedEventArgs : DockPanelEventArgs
  {
    public VisibilityChangedEventArgs( DockPanel panel, DockVisibility visibility, DockVisibility oldVisibility ) : base( panel )
    {
      Visibility = visibility;
      OldVisibility = oldVisibility;
    }

    public DockVisibility Visibility { get; }
    public DockVisibility OldVisibility { get; }
  }
}
