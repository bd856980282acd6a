// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
  /// <summary>A form; Appearance colours are put on the form when set.</summary>
  public class XtraForm : Form
  {
    private readonly AppearanceObject _Appearance = new AppearanceObject();

    public XtraForm()
    {
      _Appearance.Changed += ( s, e ) => _Appearance.ApplyTo( this );
      IconOptions = new FormIconOptions( this );
    }

    public FormIconOptions IconOptions { get; }

    public AppearanceObject Appearance { get { return _Appearance; } }

    public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

    /// <summary>Shown comes once the code that showed the form has run (Mono raises it inside Show; .NET Framework posts it).</summary>
    protected override void OnShown( EventArgs e ) { BeginInvoke( new Action( () => base.OnShown( e ) ) ); }
  }
}
