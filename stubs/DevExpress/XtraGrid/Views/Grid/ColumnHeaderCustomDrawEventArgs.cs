// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Raised before a column header is drawn: the handler may change Info (a Hot state draws it highlighted) or draw it (Handled).</summary>
  public class ColumnHeaderCustomDrawEventArgs : EventArgs
  {
    public ColumnHeaderCustomDrawEventArgs( Graphics graphics, GridColumn column, HeaderObjectInfoArgs info, AppearanceObject appearance )
    {
      Graphics = graphics;
      Column = column;
      Info = info;
      Appearance = appearance;
    }

    public Graphics Graphics { get; }

    public Rectangle Bounds { get { return Info.Bounds; } }

    public GridColumn Column { get; }

    public HeaderObjectInfoArgs Info { get; }

    public AppearanceObject Appearance { get; }

    public bool Handled { get; set; }
  }
}
