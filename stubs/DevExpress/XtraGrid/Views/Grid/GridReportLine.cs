// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>One line of a grid view as printed or exported: the column headers, a group's row, a data row, a group's footer or the view's footer.</summary>
  internal class GridReportLine
  {
    public enum LineKind { Header, GroupRow, Row, GroupFooter, Footer }

    public LineKind Kind;

    /// <summary>How deep in the groups the line stands (0: outside any group).</summary>
    public int Level;

    /// <summary>A group row's text.</summary>
    public string Text;

    /// <summary>The texts under the printed columns (headers, cells or summaries).</summary>
    public string[] Cells;

    /// <summary>A data row's values under the printed columns.</summary>
    public object[] Values;
  }
}
