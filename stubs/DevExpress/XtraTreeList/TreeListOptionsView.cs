// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>What the tree list shows: column headers, root lines, grid lines, check boxes.</summary>
  public class TreeListOptionsView
  {
    public bool ShowColumns { get; set; } = true;

    public bool ShowIndicator { get; set; } = true;

    public bool ShowHorzLines { get; set; } = true;

    public bool ShowVertLines { get; set; } = true;

    public bool ShowRoot { get; set; } = true;

    public bool ShowButtons { get; set; } = true;

    public bool ShowCheckBoxes { get; set; }

    public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; } = DefaultNodeCheckBoxStyle.Default;

    public bool ShowFocusedFrame { get; set; } = true;
  }
}
