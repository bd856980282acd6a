// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>
  /// The looks of a grid view's parts. The grid shows the focused/selected row colours as its
  /// selection colours, the header panel's as its column headers', the even rows' as alternating
  /// rows' and the page client's as its background.
  /// </summary>
  public class GridViewAppearances
  {
    public AppearanceObject EvenRow { get; } = new AppearanceObject();
    public AppearanceObject FocusedCell { get; } = new AppearanceObject();
    public AppearanceObject FocusedRow { get; } = new AppearanceObject();
    public AppearanceObject GroupRow { get; } = new AppearanceObject();
    public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
    public AppearanceObject PageClient { get; } = new AppearanceObject();
    public AppearanceObject SelectedRow { get; } = new AppearanceObject();

    internal void ApplyTo( DataGridView grid )
    {
      foreach( AppearanceObject sel in new[] { SelectedRow, FocusedRow } )
      {
        if( !sel.BackColor.IsEmpty ) grid.DefaultCellStyle.SelectionBackColor = sel.BackColor;
        if( !sel.ForeColor.IsEmpty ) grid.DefaultCellStyle.SelectionForeColor = sel.ForeColor;
      }
      if( !HeaderPanel.BackColor.IsEmpty )
      {
        grid.EnableHeadersVisualStyles = false;
        grid.ColumnHeadersDefaultCellStyle.BackColor = HeaderPanel.BackColor;
      }
      if( !HeaderPanel.ForeColor.IsEmpty ) grid.ColumnHeadersDefaultCellStyle.ForeColor = HeaderPanel.ForeColor;
      if( HeaderPanel.Font != null ) grid.ColumnHeadersDefaultCellStyle.Font = HeaderPanel.Font;
      if( !EvenRow.BackColor.IsEmpty ) grid.AlternatingRowsDefaultCellStyle.BackColor = EvenRow.BackColor;
      if( !PageClient.BackColor.IsEmpty ) grid.BackgroundColor = PageClient.BackColor;
    }
  }
}
