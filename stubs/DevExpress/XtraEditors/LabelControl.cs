// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
  /// <summary>A text label; Appearance colours are put on the label when set.</summary>
  public class LabelControl : Label
  {
    private readonly AppearanceObject _Appearance = new AppearanceObject();

    public LabelControl()
    {
      _Appearance.Changed += ( s, e ) => _Appearance.ApplyTo( this );
    }

    public AppearanceObject Appearance { get { return _Appearance; } }
  }
}
