// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>What the user selects when a grid view allows several: whole rows, cells, or rows by their check boxes.</summary>
  public enum GridMultiSelectMode
  {
    RowSelect,
    CellSelect,
    CheckBoxRowSelect
  }
}
