// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>What a dock panel offers: ShowCloseButton shows or hides its close button; the rest is only stored.</summary>
  public class DockPanelOptions
  {
    private bool _ShowCloseButton = true;

    public event EventHandler Changed;

    public bool ShowCloseButton
    {
      get { return _ShowCloseButton; }
      set { _ShowCloseButton = value; Changed?.Invoke( this, EventArgs.Empty ); }
    }

    public bool ShowMaximizeButton { get; set; } = true;

    public bool ShowAutoHideButton { get; set; } = true;

    public bool AllowDockTop { get; set; } = true;

    public bool AllowDockBottom { get; set; } = true;

    public bool AllowDockLeft { get; set; } = true;

    public bool AllowDockRight { get; set; } = true;

    public bool AllowDockFill { get; set; } = true;
  }
}
