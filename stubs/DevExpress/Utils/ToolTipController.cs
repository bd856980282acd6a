// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
  /// <summary>Shows hints on a Windows Forms ToolTip: hints of controls, and hints shown on demand by ShowHint.</summary>
  public class ToolTipController : Component
  {
    private readonly ToolTip _Tip = new ToolTip();
    private Control _Shown;

    public ToolTipController() { }

    /// <summary>The controller that shows the hints of controls given none.</summary>
    internal static ToolTipController Default { get; } = new ToolTipController();

    public ToolTipController( IContainer container ) : this()
    {
      container?.Add( this );
    }

    public AppearanceObject Appearance { get; } = new AppearanceObject();

    public bool Rounded { get; set; }
    public bool ShowBeak { get; set; }
    public bool ShowShadow { get; set; }

    /// <summary>How long a hint stays, in milliseconds.</summary>
    public int AutoPopDelay
    {
      get { return _Tip.AutoPopDelay; }
      set { _Tip.AutoPopDelay = value; }
    }

    /// <summary>Sets the hint shown when the mouse rests on the control.</summary>
    public void SetToolTip( Control control, string text )
    {
      _Tip.SetToolTip( control, text );
    }

    public void ShowHint( ToolTipControlInfo info )
    {
      Control control = info.Object as Control;
      if( control == null || !control.IsHandleCreated ) return;
      HideHint();
      _Tip.ToolTipTitle = info.Title ?? "";
      Point p = info.ToolTipPosition.X == -10000 ? new Point( 0, control.Height ) : control.PointToClient( info.ToolTipPosition );
      _Tip.Show( info.Text ?? "", control, p, AutoPopDelay > 0 ? AutoPopDelay : 5000 );
      _Shown = control;
    }

    public void HideHint()
    {
      if( _Shown != null && !_Shown.IsDisposed ) _Tip.Hide( _Shown );
      _Shown = null;
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing ) _Tip.Dispose();
      base.Dispose( disposing );
    }
  }
}
