// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>A button of a bar or menu: raises ItemClick when clicked.</summary>
  public class BarButtonItem : BarItem
  {
    public BarButtonItem() { }

    public BarButtonItem( BarManager manager, string caption )
    {
      Manager = manager;
      Caption = caption;
      manager?.Items.Add( this );
    }
  }
}
