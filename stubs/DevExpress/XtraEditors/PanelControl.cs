// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
  /// <summary>A panel holding other controls; NoBorder draws no border, any other style a single line.</summary>
  public class PanelControl : Panel, ISupportInitialize
  {
    private BorderStyles _BorderStyle = BorderStyles.Default;
    private readonly AppearanceObject _Appearance = new AppearanceObject();

    public PanelControl()
    {
      _Appearance.Changed += ( s, e ) => _Appearance.ApplyTo( this );
      base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    }

    public AppearanceObject Appearance { get { return _Appearance; } }

    public new BorderStyles BorderStyle
    {
      get { return _BorderStyle; }
      set
      {
        _BorderStyle = value;
        base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
      }
    }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
