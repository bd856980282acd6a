// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
  /// <summary>A push button; Appearance colours are put on the button when set.</summary>
  public class SimpleButton : Button
  {
    private readonly AppearanceObject _Appearance = new AppearanceObject();

    public SimpleButton()
    {
      _Appearance.Changed += ( s, e ) => _Appearance.ApplyTo( this );
    }

    public AppearanceObject Appearance { get { return _Appearance; } }

    public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
  }
}
