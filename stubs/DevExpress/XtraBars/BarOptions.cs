// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>What the user may do with a bar; only stored (the stand-in offers no bar customization).</summary>
  public class BarOptions
  {
    public bool AllowCollapse { get; set; } = true;
    public bool AllowDelete { get; set; } = true;
    public bool AllowQuickCustomization { get; set; } = true;
    public bool DisableClose { get; set; }
    public bool DisableCustomization { get; set; }
    public bool AllowRename { get; set; }
    public bool DrawDragBorder { get; set; } = true;
    public bool MultiLine { get; set; }
    public bool UseWholeRow { get; set; }
    public bool Hidden { get; set; }
  }
}
