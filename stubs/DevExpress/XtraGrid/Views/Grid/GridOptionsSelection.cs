// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view selection options; MultiSelect and MultiSelectMode are put on the grid, the others only stored.</summary>
  public class GridOptionsSelection
  {
    public bool EnableAppearanceFocusedCell { get; set; } = true;
    public bool EnableAppearanceFocusedRow { get; set; } = true;
    public bool EnableAppearanceHideSelection { get; set; } = true;
    public bool UseIndicatorForSelection { get; set; } = true;
    public int CheckBoxSelectorColumnWidth { get; set; }

    /// <summary>Whether several rows (or cells, MultiSelectMode CellSelect) may be selected; put on the grid.</summary>
    public bool MultiSelect { get; set; }

    public GridMultiSelectMode MultiSelectMode { get; set; }
  }
}
