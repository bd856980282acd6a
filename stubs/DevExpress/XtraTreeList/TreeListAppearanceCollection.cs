// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
  /// <summary>The looks of the parts of a tree list; empty colours take the system's.</summary>
  public class TreeListAppearanceCollection
  {
    public AppearanceObject Row { get; } = new AppearanceObject();

    public AppearanceObject FocusedRow { get; } = new AppearanceObject();

    public AppearanceObject FocusedCell { get; } = new AppearanceObject();

    public AppearanceObject SelectedRow { get; } = new AppearanceObject();

    public AppearanceObject HeaderPanel { get; } = new AppearanceObject();

    public AppearanceObject Empty { get; } = new AppearanceObject();

    public AppearanceObject TreeLine { get; } = new AppearanceObject();

    /// <summary>The colours in use: what was set, else the system colours.</summary>
    internal TreeListAppearanceCollection Resolve( Font font )
    {
      var r = new TreeListAppearanceCollection();
      Fill( r.Row, Row, SystemColors.Window, SystemColors.WindowText, font );
      Fill( r.FocusedRow, FocusedRow, SystemColors.Highlight, SystemColors.HighlightText, font );
      Fill( r.FocusedCell, FocusedCell.Options.UseBackColor ? FocusedCell : FocusedRow, SystemColors.Highlight, SystemColors.HighlightText, font );
      Fill( r.SelectedRow, SelectedRow, Color.FromArgb( 205, 225, 245 ), SystemColors.WindowText, font );
      Fill( r.HeaderPanel, HeaderPanel, SystemColors.Control, SystemColors.ControlText, font );
      Fill( r.Empty, Empty, SystemColors.Window, SystemColors.WindowText, font );
      Fill( r.TreeLine, TreeLine, SystemColors.Window, SystemColors.GrayText, font );
      return r;
    }

    private static void Fill( AppearanceObject to, AppearanceObject from, Color back, Color fore, Font font )
    {
      to.BackColor = from.Options.UseBackColor && !from.BackColor.IsEmpty ? from.BackColor : back;
      to.ForeColor = from.Options.UseForeColor && !from.ForeColor.IsEmpty ? from.ForeColor : fore;
      to.Font = from.Font ?? font;
    }
  }
}
