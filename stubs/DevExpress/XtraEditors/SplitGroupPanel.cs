// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>
  /// One panel of a SplitContainerControl: its controls, caption and smallest size are those of the
  /// split container's panel it stands for.
  /// </summary>
  public class SplitGroupPanel : ISupportInitialize
  {
    private readonly SplitContainer _Owner;
    private readonly bool _First;

    internal SplitGroupPanel( SplitContainer owner, bool first )
    {
      _Owner = owner;
      _First = first;
    }

    private SplitterPanel Panel { get { return _First ? _Owner.Panel1 : _Owner.Panel2; } }

    public Control.ControlCollection Controls { get { return Panel.Controls; } }

    public string Text
    {
      get { return Panel.Text; }
      set { Panel.Text = value; }
    }

    public string Name
    {
      get { return Panel.Name; }
      set { Panel.Name = value; }
    }

    /// <summary>The panel's smallest width (or height, one above the other) while the splitter moves.</summary>
    public int MinSize
    {
      get { return _First ? _Owner.Panel1MinSize : _Owner.Panel2MinSize; }
      set { if( _First ) _Owner.Panel1MinSize = value; else _Owner.Panel2MinSize = value; }
    }

    public void SuspendLayout() { Panel.SuspendLayout(); }
    public void ResumeLayout() { Panel.ResumeLayout(); }
    public void ResumeLayout( bool performLayout ) { Panel.ResumeLayout( performLayout ); }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
