// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
  /// <summary>
  /// An editor on a bar: shows EditValue in a text box and takes what the user types; with a check editor (Edit a
  /// RepositoryItemCheckEdit) a button with the caption and a check box, checked while EditValue is true, whose click toggles it.
  /// </summary>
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
          else if( t is ToolStripButton button ) button.Checked = IsChecked;
          else if( t is ToolStripMenuItem menuItem ) menuItem.Checked = IsChecked;
        }
        if( Edit is RepositoryItemCheckEdit ) RefreshLooks();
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
      if( Edit is RepositoryItemCheckEdit )
      {
        ToolStripItem t = inMenu ? (ToolStripItem)new ToolStripMenuItem { Checked = IsChecked } : new ToolStripButton { Checked = IsChecked };
        t.Click += ( s, e ) => Toggle();
        return t;
      }
      ToolStripTextBox box = new ToolStripTextBox();
      if( link != null && link.Width > 0 ) box.Width = link.Width;
      box.Text = Convert.ToString( _EditValue );
      box.Leave += ( s, e ) => EditValue = box.Text;
      return box;
    }

    private bool IsChecked { get { return _EditValue is bool && (bool)_EditValue; } }

    private static readonly System.Collections.Generic.Dictionary<ButtonState, System.Drawing.Image> CheckGlyphs = new System.Collections.Generic.Dictionary<ButtonState, System.Drawing.Image>();

    /// <summary>A check editor shows a check box as its image.</summary>
    internal override System.Drawing.Image CurrentImage()
    {
      if( !( Edit is RepositoryItemCheckEdit ) ) return base.CurrentImage();
      ButtonState state = ( IsChecked ? ButtonState.Checked : ButtonState.Normal ) | ( Enabled ? ButtonState.Normal : ButtonState.Inactive );
      System.Drawing.Image glyph;
      if( !CheckGlyphs.TryGetValue( state, out glyph ) )
      {
        glyph = new System.Drawing.Bitmap( 16, 16 );
        using( System.Drawing.Graphics g = System.Drawing.Graphics.FromImage( glyph ) ) ControlPaint.DrawCheckBox( g, 1, 1, 14, 14, state );
        CheckGlyphs[state] = glyph;
      }
      return glyph;
    }

    /// <summary>
    /// What a click on a check editor does: raises its repository item's EditValueChanged, sent by a CheckEdit
    /// with the new value (as the editor the user clicked), then sets EditValue.
    /// </summary>
    private void Toggle()
    {
      bool value = !IsChecked;
      using( DevExpress.XtraEditors.CheckEdit editor = new DevExpress.XtraEditors.CheckEdit() )
      {
        editor.EditValue = value;
        Edit.RaiseEditValueChanged( editor );
      }
      EditValue = value;
    }

    private void ShowProgress( ToolStripProgressBar bar )
    {
      int v = _EditValue == null ? bar.Minimum : Convert.ToInt32( _EditValue );
      bar.Value = Math.Max( bar.Minimum, Math.Min( bar.Maximum, v ) );
    }
  }
}
