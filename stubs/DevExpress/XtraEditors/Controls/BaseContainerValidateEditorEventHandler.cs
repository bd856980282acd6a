// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  public delegate void BaseContainerValidateEditorEventHandler( object sender, BaseContainerValidateEditorEventArgs e );
}
