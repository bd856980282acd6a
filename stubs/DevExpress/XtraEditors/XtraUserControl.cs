// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
  /// <summary>A user control; Appearance colours and font are put on the control when set.</summary>
  public class XtraUserControl : UserControl
  {
    private readonly AppearanceObject _Appearance = new AppearanceObject();

    public XtraUserControl()
    {
      _Appearance.Changed += ( s, e ) => _Appearance.ApplyTo( this );
    }

    public AppearanceObject Appearance { get { return _Appearance; } }
  }
}
