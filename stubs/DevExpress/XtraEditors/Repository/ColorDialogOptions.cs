// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Options of the colour dialog of a ColorPickEdit; only stored.</summary>
  public class ColorDialogOptions
  {
    public bool AllowTransparency { get; set; } = true;

    public ShowTabs ShowTabs { get; set; }
  }
}
