// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>Two panels with a splitter between them on a SplitContainer; Horizontal puts them side by side.</summary>
  public class SplitContainerControl : SplitContainer
  {
    private SplitFixedPanel _FixedPanel;

    public SplitContainerControl()
    {
      Panel1 = new SplitGroupPanel( this, true );
      Panel2 = new SplitGroupPanel( this, false );
    }

    /// <summary>The first (left or top) panel.</summary>
    public new SplitGroupPanel Panel1 { get; }

    /// <summary>The second (right or bottom) panel.</summary>
    public new SplitGroupPanel Panel2 { get; }

    public bool Horizontal
    {
      get { return Orientation == Orientation.Vertical; }
      set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
    }

    /// <summary>The distance of the splitter from the fixed panel's side.</summary>
    public int SplitterPosition
    {
      get { return _FixedPanel == SplitFixedPanel.Panel2 ? Extent - SplitterDistance - SplitterWidth : SplitterDistance; }
      set
      {
        int distance = _FixedPanel == SplitFixedPanel.Panel2 ? Extent - value - SplitterWidth : value;
        if( distance > 0 && distance < Extent ) SplitterDistance = distance;
      }
    }

    /// <summary>The panel that keeps its size when the control is resized.</summary>
    public new SplitFixedPanel FixedPanel
    {
      get { return _FixedPanel; }
      set
      {
        _FixedPanel = value;
        base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None;
      }
    }

    private int Extent { get { return Orientation == Orientation.Vertical ? Width : Height; } }
  }
}
