// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
  /// <summary>An editor on a bar: shows EditValue in a text box and takes what the user types.</summary>
  public class BarEditItem : BarItem
  {
    private object _EditValue;

    public event EventHandler EditValueChanged;

    public RepositoryItem Edit { get; set; }

    /// <summary>Where the caption stands beside the editor, and whether the editor fills a menu's width; only stored.</summary>
    public DevExpress.Utils.HorzAlignment CaptionAlignment { get; set; }

    public DevExpress.Utils.DefaultBoolean AutoFillWidthInMenu { get; set; } = DevExpress.Utils.DefaultBoolean.Default;

    public object EditValue
    {
      get { return _EditValue; }
      set
      {
        if( Equals( _EditValue, value ) ) return;
        _EditValue = value;
        foreach( ToolStripItem t in Shown )
        {
          if( t is ToolStripTextBox box ) box.Text = Convert.ToString( value );
          else if( t is ToolStripProgressBar bar ) ShowProgress( bar );
        }
        EditValueChanged?.Invoke( this, EventArgs.Empty );
      }
    }

    protected override ToolStripItem CreateToolStripItem( BarItemLink link, bool inMenu )
    {
      if( Edit is RepositoryItemProgressBar progress )
      {
        ToolStripProgressBar bar = new ToolStripProgressBar();
        bar.Minimum = progress.Minimum;
        bar.Maximum = progress.Maximum;
        ShowProgress( bar );
        return bar;
      }
      ToolStripTextBox box = new ToolStripTextBox();
      if( link != null && link.Width > 0 ) box.Width = link.Width;
      box.Text = Convert.ToString( _EditValue );
      box.Leave += ( s, e ) => EditValue = box.Text;
      return box;
    }

    private void ShowProgress( ToolStripProgressBar bar )
    {
      int v = _EditValue == null ? bar.Minimum : Convert.ToInt32( _EditValue );
      bar.Value = Math.Max( bar.Minimum, Math.Min( bar.Maximum, v ) );
    }
  }
}
