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

    /// <summary>False stops the controller from showing hints.</summary>
    public bool Active { get; set; } = true;

    /// <summary>Where hints stand by default, relative to the point they are shown at.</summary>
    public ToolTipLocation ToolTipLocation { get; set; }

    /// <summary>Raised as the mouse moves over a control served by this controller; a handler sets Info to show a hint.</summary>
    public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

    /// <summary>Serves a control: asks GetActiveObjectInfo as the mouse moves over it and shows or hides the hint.</summary>
    internal void Attach( Control control, Control reported = null )
    {
      if( control == null ) return;
      control.MouseMove += ( s, e ) =>
      {
        if( !Active || GetActiveObjectInfo == null ) return;
        var args = new ToolTipControllerGetActiveObjectInfoEventArgs( reported ?? control, e.Location );
        GetActiveObjectInfo( this, args );
        if( args.Info == null ) { if( _Shown == control ) HideHint(); return; }
        if( _Shown == control && _Tip.GetToolTip( control ) == args.Info.Text ) return;
        ShowHint( args.Info );
      };
      control.MouseLeave += ( s, e ) => { if( _Shown == control ) HideHint(); };
    }

    public void ShowHint( ToolTipControllerShowEventArgs args )
    {
      ShowHint( args, Cursor.Position );
    }

    /// <summary>Shows the hint of args (its text, or the texts of its SuperTip) at a screen point.</summary>
    public void ShowHint( ToolTipControllerShowEventArgs args, Point screenPoint )
    {
      if( !Active || args == null ) return;
      string text = args.ToolTip ?? "";
      if( args.SuperTip != null )
        text = string.Join( "\n", args.SuperTip.Items.ConvertAll( i => i.Text ?? "" ).FindAll( t => t.Length > 0 ) );
      Control control = args.SelectedControl ?? Form.ActiveForm;
      if( control == null ) return;
      ShowHint( new ToolTipControlInfo( control, text, args.Title, true, args.IconType ) { ToolTipPosition = screenPoint, ToolTipLocation = args.ToolTipLocation } );
      if( !args.AutoHide ) _Tip.AutoPopDelay = 32767;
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
