// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>
  /// A dockable panel with a caption bar and a close button. Dock sets the side it fills; a floating panel
  /// stands free over its form at FloatLocation with FloatSize. Visibility shows or hides it (an
  /// auto-hidden panel stays docked and shown); the close button hides it and raises ClosedPanel.
  /// </summary>
  public class DockPanel : Panel
  {
    private readonly Panel _Header;
    private readonly Label _Caption;
    private DockingStyle _Dock = DockingStyle.Float;
    private DockVisibility _Visibility = DockVisibility.Visible;

    public event DockPanelEventHandler ClosedPanel;

    public event EventHandler DockChanged;

    public event VisibilityChangedEventHandler VisibilityChanged;

    public DockPanel()
    {
      _Header = new Panel();
      _Header.Dock = System.Windows.Forms.DockStyle.Top;
      _Header.Height = 20;
      _Header.BackColor = SystemColors.ActiveCaption;
      _Caption = new Label();
      _Caption.Dock = System.Windows.Forms.DockStyle.Fill;
      _Caption.TextAlign = ContentAlignment.MiddleLeft;
      _Caption.ForeColor = SystemColors.ActiveCaptionText;
      Button close = new Button();
      close.Text = "x";
      close.FlatStyle = FlatStyle.Flat;
      close.Dock = System.Windows.Forms.DockStyle.Right;
      close.Width = 20;
      close.Click += ( s, e ) => ClosePanel();
      Options.Changed += ( s, e ) => close.Visible = Options.ShowCloseButton;
      Appearance.Changed += ( s, e ) => { if( Appearance.Options.UseBackColor ) BackColor = Appearance.BackColor; };
      _Header.Controls.Add( _Caption );
      _Header.Controls.Add( close );
      Controls.Add( _Header );
    }

    public DockManager DockManager { get; internal set; }

    public new DockingStyle Dock
    {
      get { return _Dock; }
      set
      {
        if( _Dock == value ) return;
        _Dock = value;
        switch( value )
        {
          case DockingStyle.Top: base.Dock = System.Windows.Forms.DockStyle.Top; break;
          case DockingStyle.Bottom: base.Dock = System.Windows.Forms.DockStyle.Bottom; break;
          case DockingStyle.Left: base.Dock = System.Windows.Forms.DockStyle.Left; break;
          case DockingStyle.Right: base.Dock = System.Windows.Forms.DockStyle.Right; break;
          case DockingStyle.Fill: base.Dock = System.Windows.Forms.DockStyle.Fill; break;
          default:
            base.Dock = System.Windows.Forms.DockStyle.None;
            if( FloatSize.Width > 0 && FloatSize.Height > 0 ) Size = FloatSize;
            Location = FloatLocation;
            BringToFront();
            break;
        }
        DockChanged?.Invoke( this, EventArgs.Empty );
      }
    }

    public Point FloatLocation { get; set; }

    public Size FloatSize { get; set; }

    /// <summary>The name of the panel in saved layouts.</summary>
    public Guid ID { get; set; } = Guid.NewGuid();

    public DockPanelOptions Options { get; } = new DockPanelOptions();

    /// <summary>The panel's colours; BackColor is shown.</summary>
    public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();

    /// <summary>The size, side and place the designer noted for the panel when docked elsewhere; only stored.</summary>
    public Size OriginalSize { get; set; }

    public int SavedIndex { get; set; }

    public DockingStyle SavedDock { get; set; }

    public bool FloatVertical { get; set; }

    public DockVisibility Visibility
    {
      get { return _Visibility; }
      set
      {
        if( _Visibility == value ) return;
        DockVisibility old = _Visibility;
        _Visibility = value;
        Visible = value != DockVisibility.Hidden;
        VisibilityChanged?.Invoke( this, new VisibilityChangedEventArgs( this, value, old ) );
      }
    }

    /// <summary>Moves a floating panel so that it lies wholly inside its form.</summary>
    public void MakeFullyVisible()
    {
      if( Parent == null || _Dock != DockingStyle.Float ) return;
      Rectangle area = Parent.ClientRectangle;
      int x = Math.Max( area.Left, Math.Min( Left, area.Right - Width ) );
      int y = Math.Max( area.Top, Math.Min( Top, area.Bottom - Height ) );
      Location = new Point( x, y );
    }

    private void ClosePanel()
    {
      Visibility = DockVisibility.Hidden;
      ClosedPanel?.Invoke( this, new DockPanelEventArgs( this ) );
    }

    protected override void OnTextChanged( EventArgs e )
    {
      base.OnTextChanged( e );
      _Caption.Text = Text;
    }

    protected override void OnControlAdded( ControlEventArgs e )
    {
      base.OnControlAdded( e );
      // The caption bar is docked first, so that a container filling the panel lies below it.
      if( e.Control != _Header ) _Header.SendToBack();
    }

    protected override void OnSizeChanged( EventArgs e )
    {
      base.OnSizeChanged( e );
      DockManager?.RaiseSizing( this );
    }
  }
}
