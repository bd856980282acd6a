/*
 * Shows a timed guidance balloon next to an anchor control and tints the anchor while the balloon
 * is pending or up. A callout moves through a small state machine: Activate queues a New or Shown
 * callout, and ShowCallout recolors the anchor and starts a one-second pause. The first timer tick
 * pops a DevExpress tooltip and restarts the timer for the display duration, and the next tick
 * hides everything and marks the callout Shown. Reset hides the callout and returns it to New so
 * it counts as never shown. One WinForms timer drives both phases, so its interval is rewritten at
 * each step.
 */
#region Using directives

using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

#endregion

namespace Calnoza.WinForms
{
  /// <summary>
  /// This class implements custom callouts that guide the user.
  /// </summary>
  public class FloatingCallout
  {
    #region Fields ==============================================

    String _Text = "";
    /// <summary>
    /// Display time in seconds; zero or less means the controller's default, resolved by
    /// ActualDuration.
    /// </summary>
    private int _Duration = 5;

    Timer _Timer = null;
    Control _AnchorControl = null;
    CalloutController _Controller = null;
    Control _Owner = null; // The control the callout is added to

    /// <summary>
    /// New until activated, Queued while waiting to be shown, Pause during the one-second delay
    /// before the balloon appears, Showing while it is up, and Shown after it has been hidden.
    /// </summary>
    enum State
    {
      New,
      Queued,
      Pause,
      Showing,
      Shown,
    };

    State _State = State.New;

    #endregion

    #region Constructors ==============================================
    public FloatingCallout(
     CalloutController controller,
     string text,
     Control owner,
     Control button,
     int duration
    )
    {
      _Text = text;
      _Duration = duration;
      _Owner = owner;
      _AnchorControl = button;
      _Controller = controller;

      // The timer starts disabled, and ShowCallout replaces the interval set here before the timer
      // first runs.
      _Timer = new Timer();
      _Timer.Enabled = false;
      _Timer.Interval = ActualDuration( _Duration ) * 1000;
      _Timer.Tick += new EventHandler( OnTimer );
    }
    #endregion

    #region Properties ==============================================
    public Control CalloutOwner { get { return _Owner; } }
    public Control AnchorControl { get { return _AnchorControl; } }
    #endregion

    #region Public functions =====================================

    /// <summary>
    /// Tooltip controller from the most recent ShowHint call, which HideCallout uses to take the
    /// balloon down; it stays null until the first hint.
    /// </summary>
    DevExpress.Utils.ToolTipController _TopCntl = null;

    /// <summary>
    /// Highlights the anchor at once but delays the balloon by one second, because OnTimer sees the
    /// Pause state and calls ShowHint. The current state is not checked, so calling this again
    /// restarts the pause.
    /// </summary>
    public void ShowCallout()
    {
      HighlightControl();
      _Timer.Interval = 1000; // Cause a wait
      _Timer.Enabled = true;
      _State = State.Pause;
    }

    public bool NeedsShowing()
    {
      return _State == State.Queued;
    }

    /// <summary>
    /// True for every state except New, including Queued, so a callout counts as shown as soon as
    /// it is activated.
    /// </summary>
    public bool HasBeenShown()
    {
      return _State != State.New;
    }

    /// <summary>
    /// Only New or Shown callouts are requeued; one that is already queued, pausing or showing
    /// keeps its state.
    /// </summary>
    public void Activate()
    {
      if( _State == State.Shown || _State == State.New )
        _State = State.Queued;
    }

    /// <summary>
    /// The null check lets this run even if no hint was ever shown; the timer is stopped so no
    /// later tick runs.
    /// </summary>
    public void HideCallout()
    {
      if( _TopCntl != null )
        _TopCntl.HideHint();
      _Timer.Enabled = false;
      DeHighlightControl();
      _State = State.Shown;
    }

    /// <summary>
    /// HideCallout sets Shown, so the state is overwritten afterwards to make the callout count as
    /// new again.
    /// </summary>
    public void Reset()
    {
      HideCallout();
      _State = State.New;
    }

    /// <summary>
    /// The one-second pause counts as visible because the anchor is already highlighted by then.
    /// </summary>
    public bool IsVisible()
    {
      return _State == State.Showing || _State == State.Pause;
    }

    #endregion

    #region Private functions ==========================

    /// <summary>
    /// Builds a fresh tooltip controller on each call, with AutoPopDelay equal to the timer
    /// interval so the balloon and the timer end together; the next tick finds the state Showing
    /// and hides the callout.
    /// </summary>
    private void ShowHint()
    {
      _TopCntl = new DevExpress.Utils.ToolTipController();
      _TopCntl.Rounded = true;
      _TopCntl.ShowBeak = true;
      _TopCntl.ShowShadow = true;
      _TopCntl.Appearance.BackColor = System.Drawing.Color.MistyRose;
      _TopCntl.Appearance.BackColor2 = System.Drawing.Color.Salmon;
      _TopCntl.Appearance.BorderColor = System.Drawing.Color.Red;
      _TopCntl.AutoPopDelay = ActualDuration( _Duration ) * 1000;

      DevExpress.Utils.ToolTipControlInfo cntlInfo = new DevExpress.Utils.ToolTipControlInfo(
       AnchorControl, _Text, Properties.StrResources.stGuidence, true, DevExpress.Utils.ToolTipIconType.Hand );

      cntlInfo.ToolTipLocation = DevExpress.Utils.ToolTipLocation.Default;
      // Only the Default location is passed here, so CallOutLoc returns the anchor's centre raised
      // by 10 pixels.
      cntlInfo.ToolTipPosition = CallOutLoc( AnchorControl, cntlInfo.ToolTipLocation );

      _TopCntl.ShowHint( cntlInfo );

      _Timer.Interval = ActualDuration( _Duration ) * 1000;
      _Timer.Enabled = true;
      _State = State.Showing;
    }

    /// <summary>
    /// Anchor bounds are in the parent's client coordinates, hence the conversion through
    /// item.Parent. For Default, bounds with left 20, width 100, top 30 and height 40 give right
    /// 120 and bottom 70, so the point is (70, 40) before conversion to screen coordinates.
    /// </summary>
    private System.Drawing.Point CallOutLoc( Control item, DevExpress.Utils.ToolTipLocation Location )
    {
      Rectangle SourceRect = item.Bounds;
      switch( Location )
      {
      case DevExpress.Utils.ToolTipLocation.Default:
        return item.Parent.PointToScreen( new System.Drawing.Point( ( SourceRect.Left + SourceRect.Right ) / 2, ( SourceRect.Top + SourceRect.Bottom ) / 2 - 10 ) );
      case DevExpress.Utils.ToolTipLocation.BottomCenter:
        return item.Parent.PointToScreen( new System.Drawing.Point( SourceRect.Right, SourceRect.Bottom ) );
      case DevExpress.Utils.ToolTipLocation.BottomRight:
        return item.Parent.PointToScreen( new System.Drawing.Point( SourceRect.Left, SourceRect.Top ) );
      case DevExpress.Utils.ToolTipLocation.LeftTop:
        return item.Parent.PointToScreen( new System.Drawing.Point( SourceRect.Left, ( SourceRect.Top + SourceRect.Bottom ) / 2 ) );
      case DevExpress.Utils.ToolTipLocation.RightBottom:
        return item.Parent.PointToScreen( new System.Drawing.Point( SourceRect.Left, SourceRect.Top ) );
      case DevExpress.Utils.ToolTipLocation.BottomLeft:
      default:
        return item.Parent.PointToScreen( new System.Drawing.Point( ( SourceRect.Left + SourceRect.Right ) / 2, ( SourceRect.Top + SourceRect.Bottom ) / 2 ) );
      }
    }

    private Color HighlightColor()
    {
      // Falls back to red when no controller was supplied.
      if( _Controller == null )
        return Color.Red;
      else
        return _Controller.HighlightColor;
    }

    /// <summary>
    /// Determine the actual duration of this callout.
    /// </summary>
    private int ActualDuration( int duration )
    {
      // A duration of 0 with a controller default of 8 yields 8, which becomes an 8000 ms timer
      // interval; this branch reads the controller, so one is needed whenever duration is zero or
      // less.
      if( duration <= 0 )
      {
        return _Controller.DefaultDuration;
      }
      else
      {
        return duration;
      }
    }

    private void HighlightControl()
    {
      if( _AnchorControl == null ) return;

      // Only DevExpress SimpleButton anchors are recolored, and other anchor types get no visual
      // change. The default look-and-feel is switched off before ForeColor is set, and
      // DeHighlightControl switches it back on and clears the color to Color.Empty.
      if( _AnchorControl is DevExpress.XtraEditors.SimpleButton )
      {
        ( _AnchorControl as DevExpress.XtraEditors.SimpleButton ).LookAndFeel.UseDefaultLookAndFeel = false;
        ( _AnchorControl as DevExpress.XtraEditors.SimpleButton ).Appearance.ForeColor = HighlightColor();
      }
    }

    private void DeHighlightControl()
    {
      if( _AnchorControl == null ) return;

      if( _AnchorControl is DevExpress.XtraEditors.SimpleButton )
      {
        ( _AnchorControl as DevExpress.XtraEditors.SimpleButton ).LookAndFeel.UseDefaultLookAndFeel = true;
        ( _AnchorControl as DevExpress.XtraEditors.SimpleButton ).Appearance.ForeColor = System.Drawing.Color.Empty;
      }
    }

    /// <summary>
    /// One handler serves both phases: a tick in Pause shows the balloon, and any other tick hides
    /// the callout.
    /// </summary>
    private void OnTimer( object sender, EventArgs e )
    {
      if( _State == State.Pause )
        ShowHint();
      else
        HideCallout();
    }
    #endregion
  }
}
