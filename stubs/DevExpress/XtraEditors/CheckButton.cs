// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>
  /// A push button that stays pressed: a check box drawn as a button. Buttons of one parent with
  /// the same GroupIndex (0 or more) act as a radio group; unless AllowAllUnchecked, a click on the
  /// pressed one leaves it pressed.
  /// </summary>
  public class CheckButton : CheckBox
  {
    private readonly SimpleButtonImageOptions _ImageOptions = new SimpleButtonImageOptions();

    public CheckButton()
    {
      Appearance = System.Windows.Forms.Appearance.Button;
      TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      _ImageOptions.Changed += ( s, e ) => _ImageOptions.ApplyTo( this );
    }

    public int GroupIndex { get; set; } = -1;

    public bool AllowAllUnchecked { get; set; }

    public SimpleButtonImageOptions ImageOptions { get { return _ImageOptions; } }

    protected override void OnClick( EventArgs e )
    {
      if( Checked && GroupIndex >= 0 && !AllowAllUnchecked && AutoCheck )
      {
        AutoCheck = false;
        base.OnClick( e );
        AutoCheck = true;
        return;
      }
      base.OnClick( e );
    }

    protected override void OnCheckedChanged( EventArgs e )
    {
      if( Checked && GroupIndex >= 0 && Parent != null )
      {
        foreach( Control c in Parent.Controls )
        {
          CheckButton other = c as CheckButton;
          if( other != null && other != this && other.GroupIndex == GroupIndex )
            other.Checked = false;
        }
      }
      base.OnCheckedChanged( e );
    }
  }
}
