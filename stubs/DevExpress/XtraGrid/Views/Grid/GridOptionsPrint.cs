// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>How a grid view is printed: PrintHeader false leaves the column headers out.</summary>
  public class GridOptionsPrint
  {
    public bool EnableAppearanceEvenRow { get; set; }
    public bool EnableAppearanceOddRow { get; set; }
    public bool PrintHeader { get; set; } = true;
  }
}
