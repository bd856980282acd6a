/*
 * Drives one timed hint bubble pinned to an anchor control through a small state machine. A
 * controller marks it with Activate, polls NeedsShowing and calls ShowCallout, which recolours the
 * anchor button and starts a one-second timer. The first tick creates a DevExpress tooltip below
 * the anchor and rearms the timer for the callout's duration; the next tick hides the tooltip and
 * restores the button. HideCallout and Reset can cut this short at any point, and Activate
 * re-queues a finished callout so it can run again.
 */
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace Calnoza.WinForms
{
  public class FloatingCallout
  {
    /// <summary>
    /// New is untouched, Queued waits for the controller, Pause is the one-second delay with the
    /// anchor highlighted, Showing has the hint on screen, and Shown means finished or hidden.
    /// </summary>
    private enum State
    {
      New,
      Queued,
      Pause,
      Showing,
      Shown
    }

    private string _Text = "";
    /// <summary>
    /// Seconds; zero or less means the controller's default duration is used.
    /// </summary>
    private int _Duration = 5;
    private Timer _Timer;
    private Control _AnchorControl;
    private CalloutController _Controller;
    private Control _Owner;
    private State _State;
    private ToolTipController _TopCntl = null;

    // -----------------------------------------------------------------------
    public FloatingCallout(CalloutController controller, string text, Control owner, Control button, int duration)
    {
      _Text = text;
      _Duration = duration;
      _Owner = owner;
      _AnchorControl = button;
      _Controller = controller;

      // A WinForms timer ticks on the UI thread, so OnTimer can touch controls directly; the
      // interval set here is replaced by ShowCallout before the timer is first enabled.
      _Timer = new Timer();
      _Timer.Enabled = false;
      // Interval is in milliseconds, so a duration of 5 gives 5000.
      _Timer.Interval = ActualDuration(_Duration) * 1000;
      _Timer.Tick += OnTimer;
    }
    // -----------------------------------------------------------------------
    public Control CalloutOwner { get { return _Owner;  } }
    public Control AnchorControl { get { return _AnchorControl; } }
    // -----------------------------------------------------------------------
    public void ShowCallout()
    {
      HighlightControl();
      _Timer.Interval = 1000;
      _Timer.Enabled = true;
      // The state is set here without checking the previous one; the first tick one second later
      // finds Pause and shows the hint.
      _State = State.Pause;

    }
    // -----------------------------------------------------------------------
    public bool NeedsShowing()
    {
      return (_State == State.Queued);
    }
    // -----------------------------------------------------------------------
    public bool HasBeenShown()
    {
      return (_State != State.New);
    }  
    // -----------------------------------------------------------------------
    //  This must be called for a new Callout to reset it, or mark it for showing
    //  by the parent controller.

    public void Activate()
    {
      // Callouts already queued or on screen are left alone, so repeated calls don't restart one
      // in progress.
      if (_State == State.Shown || _State == State.New)
      {
        _State = State.Queued;
      }
    }
    // -----------------------------------------------------------------------
    public void HideCallout()
    {
      if (_TopCntl != null)
      {
        _TopCntl.HideHint();
      }

      _Timer.Enabled = false;
      DeHighlightControl();

      // Shown keeps HasBeenShown true and lets Activate queue the callout again.
      _State = State.Shown;
    }
    // -----------------------------------------------------------------------
    public void Reset()
    {
      HideCallout();
      // Back to New, so HasBeenShown reports false until it is activated again.
      _State = State.New;
    }
    // -----------------------------------------------------------------------
    public bool IsVisible()
    {
      return (_State == State.Showing || _State == State.Pause);
    }
    // -----------------------------------------------------------------------
    private void ShowHint()
    {
      // A fresh controller is created on each showing; HideCallout hides only the one held in
      // _TopCntl.
      _TopCntl = new ToolTipController();
      _TopCntl.Rounded = true;
      _TopCntl.ShowBeak = true;
      _TopCntl.ShowShadow = true;
      _TopCntl.Appearance.BackColor = Color.MistyRose;
      _TopCntl.Appearance.BackColor2 = Color.Salmon;
      _TopCntl.Appearance.BorderColor = Color.Red;
      // The tooltip's own timeout and the timer below use the same duration, so both end the hint
      // together.
      _TopCntl.AutoPopDelay = ActualDuration(_Duration) * 1000;

      ToolTipControlInfo info = new ToolTipControlInfo(_AnchorControl, _Text, Properties.StrResources.stGuidence, true, ToolTipIconType.Hand);
      info.ToolTipLocation = ToolTipLocation.BottomLeft;
        
      // The position is computed in screen coordinates from the anchor's bounds rather than left
      // to the tooltip.
      info.ToolTipPosition = CallOutLoc(AnchorControl, info.ToolTipLocation);

      _TopCntl.ShowHint(info);

      // Rearmed so the next tick, now in Showing, goes to HideCallout.
      _Timer.Interval = ActualDuration(_Duration) * 1000;
      _Timer.Enabled = true;

      _State = State.Showing;

    }
    // -----------------------------------------------------------------------
    /// <summary>
    ///   Determines the location to place the floating callout, based on an item and a location
    ///   relative to that item.
    /// </summary>
    /// <param name="item">Control</param>
    /// <param name="Location">The position of the callout relative to the control.</param>
    /// <returns>The screen point at which the callout is placed.</returns>
    private Point CallOutLoc(Control item, ToolTipLocation Location)
    {
      // Bounds are in the parent's coordinates, so every branch converts through item.Parent and
      // the anchor must have a parent.
      Rectangle rect = item.Bounds;
      
      switch (Location)
      {
        case ToolTipLocation.BottomLeft:
          // For bounds Left 100, Right 180, Top 40, Bottom 64 this gives (140, 42): the horizontal
          // centre and 10 pixels above the vertical centre, then mapped to screen.
          return item.Parent.PointToScreen(new Point(((rect.Left + rect.Right) / 2),
            ((rect.Top + rect.Bottom) / 2) -10));
        case ToolTipLocation.BottomRight:
          return item.Parent.PointToScreen(new Point(rect.Right, rect.Bottom));
        case ToolTipLocation.TopLeft:
          return item.Parent.PointToScreen(new Point(rect.Left, rect.Top));

        case ToolTipLocation.LeftCenter:
          return item.Parent.PointToScreen(new Point(rect.Left, ((rect.Top + rect.Bottom) / 2)));
        case ToolTipLocation.Default:
          return item.Parent.PointToScreen(new Point(rect.Left, rect.Top));


        default:
          return item.Parent.PointToScreen(new Point(((rect.Left + rect.Right) / 2),
            ((rect.Top + rect.Bottom) / 2)));
      }
  }


    // -----------------------------------------------------------------------
    private Color HighlightColor()
    {
      if (_Controller == null)
      {
        // Red is used when no controller was supplied.
        return Color.Red;
      }


      return _Controller.HighlightColor;
    }
    // -----------------------------------------------------------------------
    private int ActualDuration(int duration)
    {
      if (duration <= 0)
      {
        // This fallback is the only place the duration reads the controller.
        return _Controller.DefaultDuration;
      }

      return duration;
    }
    // -----------------------------------------------------------------------
    private void HighlightControl()
    {
      if (_AnchorControl == null)
      {
        return;
      }

      // Only SimpleButton anchors are recoloured, with the default look-and-feel turned off so the
      // custom ForeColor takes effect; other controls still anchor the hint but get no highlight.
      if (_AnchorControl is SimpleButton)
      {
        (_AnchorControl as SimpleButton).LookAndFeel.UseDefaultLookAndFeel = false;
        (_AnchorControl as SimpleButton).Appearance.ForeColor = HighlightColor();
      }

      
    }
    // -----------------------------------------------------------------------
    private void DeHighlightControl()
    {
      if (_AnchorControl == null)
      {
        return;
      }

      // Turning the default look-and-feel back on and setting Color.Empty undoes what
      // HighlightControl changed.
      if (_AnchorControl is SimpleButton)
      {
        (_AnchorControl as SimpleButton).LookAndFeel.UseDefaultLookAndFeel = true;
        (_AnchorControl as SimpleButton).Appearance.ForeColor = Color.Empty;
      }

    }
    // -----------------------------------------------------------------------
    private void OnTimer(object sender, EventArgs e)
    {
      // Pause means the one-second delay is over; at a tick in any other state, normally Showing,
      // the callout ends.
      if (_State == State.Pause)
      {
        ShowHint();
      }
      else
      {
        HideCallout();
      }

    }
    // ----------------------------------------------------------------------
  }

}
