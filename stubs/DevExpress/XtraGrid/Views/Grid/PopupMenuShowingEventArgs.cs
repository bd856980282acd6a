// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Raised before a grid view shows a popup menu: the handler may change its items or set Allow false.</summary>
  public class PopupMenuShowingEventArgs : EventArgs
  {
    internal PopupMenuShowingEventArgs( GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, Point point )
    {
      MenuType = menuType;
      Menu = menu;
      HitInfo = hitInfo;
      Point = point;
    }

    public GridMenuType MenuType { get; }

    public GridViewMenu Menu { get; set; }

    public GridHitInfo HitInfo { get; }

    public Point Point { get; }

    public bool Allow { get; set; } = true;
  }
}
