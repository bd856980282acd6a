/*
 * Schedules floating callouts so that at most one is brought up per timer tick, and only on a form
 * that holds the focus. Callouts are kept in one list tied to an owner control and an anchor
 * control. They are added directly or built through AddCallout, and removed per owner by
 * CleanupCallouts. Every 500 ms, while enabled, OnTimer does nothing if any callout is visible.
 * Otherwise it shows the first pending callout of a focused owner, or failing that asks each
 * focused ICalloutHost owner once which callout it wants activated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Calnoza.WinForms
{
  public class CalloutController
  {
    //--------------------------------------------------------------------
    private class Nested { static Nested() { } internal static readonly CalloutController  CalloutController = new CalloutController(); }
    //--------------------------------------------------------------------
    public static CalloutController Instance { get { return Nested.CalloutController; } }
    //--------------------------------------------------------------------
    private List<FloatingCallout> _Callouts = new List<FloatingCallout>();
    /// <summary>
    /// A Windows Forms timer, so OnTimer runs on the UI thread. It stays off until Enabled is set
    /// to true.
    /// </summary>
    private Timer _timer = new Timer();
    private Color _HighlightColor = Color.Red;
    private int _DefaultDuration = 5;
    //--------------------------------------------------------------------
    public CalloutController()
    {
      _timer.Enabled = false;
      _timer.Interval = 500;
      _timer.Tick += OnTimer;
    }
    //--------------------------------------------------------------------
    public bool Enabled { get{return _timer.Enabled;} set{_timer.Enabled = value;} }
    //--------------------------------------------------------------------
    public int DefaultDuration {
      get { return _DefaultDuration; }
      set { _DefaultDuration = value; }
    }
    //--------------------------------------------------------------------
    public Color HighlightColor {
      get { return _HighlightColor; }
      set { _HighlightColor = value; }
    }
    //--------------------------------------------------------------------
    public FloatingCallout AddCallout(string text, Control owner, Control anchor, int duration, bool showNow)
    {
      FloatingCallout fc = new FloatingCallout(this, text, owner, anchor, duration);

      // The callout is added to the list before activation, so the timer can pick it up even when
      // showNow is false.
      AddCallout(fc, showNow);
      return fc;
    }
    //--------------------------------------------------------------------
    public void AddCallout(FloatingCallout callout, bool showNow) 
    {
      _Callouts.Add(callout);
      if (showNow) callout.Activate();
    }
    //--------------------------------------------------------------------
    public void CleanupCallouts(Control owner) 
    {
      int i = 0;

      // The index advances only when nothing is removed, so the entry that slides into slot i
      // after RemoveAt is checked too.
      while (i < _Callouts.Count) 
      {
        if (_Callouts[i].CalloutOwner == owner) 
        {
          _Callouts[i].HideCallout();
          _Callouts.RemoveAt(i);
        }
        else i++;
      }
    }
    //--------------------------------------------------------------------
    public void ResetCallouts(Control owner) 
    {
      // A null owner resets every callout rather than matching callouts that have no owner.
      foreach (FloatingCallout fc in _Callouts) if (owner == null || fc.CalloutOwner == owner) fc.Reset();
    }
    //--------------------------------------------------------------------
    public IEnumerable OwnedCallouts(Control owner) 
    {
      // The sequence is lazy. Changing _Callouts, for instance through CleanupCallouts, while a
      // caller is still iterating makes the list enumerator throw.
      foreach (FloatingCallout fc in _Callouts) if (fc.CalloutOwner == owner) yield return fc;
    }
    //--------------------------------------------------------------------
    public FloatingCallout FindFirstCallout(Control owner, Control anchor) 
    {
      foreach (FloatingCallout fc in _Callouts) if (fc.CalloutOwner == owner && fc.AnchorControl == anchor) return fc;
      return null;
    }
    //--------------------------------------------------------------------
    public FloatingCallout FindFirstCalloutByName(String aname)
    {
      // Names are matched as "OwnerName.AnchorName", for example "frmMain.btnSave". A callout with
      // a null owner or anchor makes the lookup throw.
      foreach (FloatingCallout fc in _Callouts) if (fc.CalloutOwner.Name + "." + fc.AnchorControl.Name == aname) return fc;
      return null;
    }
    //--------------------------------------------------------------------
    public FloatingCallout this[String aname]
		{
      get { return FindFirstCalloutByName(aname); }
      set { }
		}
    //--------------------------------------------------------------------
    private void CloseAllCallouts(FloatingCallout ExceptThis) 
    {
      foreach (FloatingCallout fc in _Callouts) if (ExceptThis == null || fc != ExceptThis) fc.HideCallout();
    }
    //--------------------------------------------------------------------
    private void OnTimer(object sender, EventArgs e) 
    {
      List<Control> ownersHandled = new List<Control>();
      bool visible = false;
      bool shown = false;

      // if one already out, let it stand. Show no more on this pass
      foreach (FloatingCallout fc in _Callouts) 
      {
        // A single visible callout anywhere blocks new callouts on every form during this tick.
        if (fc.IsVisible()) 
        {
          visible = true;
          break;
        }
      }

      if (!visible) 
      {
        // don't close them, just show any that need showing and the owner has focus

        // see if any callouts need to be shown and are on a form that contains the focused control
        foreach (FloatingCallout fc in _Callouts) 
        {
          // Only owners that contain the focused control qualify, and the loop stops after the
          // first callout shown.
          if (fc.CalloutOwner != null && fc.CalloutOwner.ContainsFocus && fc.NeedsShowing()) 
          {
            fc.ShowCallout();
            shown = true;
            break;
          }
        }
        
        // No callout shown yet. Ask each focused host once for the callout it wants shown
        if (!shown) 
        {
          foreach (FloatingCallout fc in _Callouts) 
          {
            // if we haven't done a callout handler for the host
            if (fc.CalloutOwner != null && fc.CalloutOwner is ICalloutHost && fc.CalloutOwner.ContainsFocus) 
            {
              // ownersHandled is rebuilt on each tick, so each host is asked at most once per tick
              // even when it owns several callouts.
              if (ownersHandled.IndexOf(fc.CalloutOwner) == -1) 
              {
                ownersHandled.Add(fc.CalloutOwner);
                FloatingCallout fc2 = (fc.CalloutOwner as ICalloutHost).CalloutToShow();
                // The host's choice is only activated here, and only if it has never been shown; a
                // later tick does the actual showing.
                if (fc2 != null && !fc2.HasBeenShown()) fc2.Activate();
              }
            }
          }
        }
      }
    }

  }
}
