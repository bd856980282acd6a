// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
  /// <summary>A detail level of a grid: the view (LevelTemplate) for the rows of a master row's relation RelationName. Only kept (the stand-in shows no detail rows).</summary>
  public class GridLevelNode
  {
    public string RelationName { get; set; } = "";

    public BaseView LevelTemplate { get; set; }

    public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
  }
}
