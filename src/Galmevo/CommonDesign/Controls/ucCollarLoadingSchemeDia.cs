/*
 * Draws a loading scheme as a depth diagram and lets the user move range boundaries and variation
 * points with the mouse or by typing a depth. Paint calls Render, which draws the outline for the
 * scheme type, rebuilds the range view objects from _Scheme, draws them, and then collects their
 * mouse handles. HitTest reads those handles, so hit testing always matches the last paint. The
 * mouse handlers run a small state machine over _MouseState: btnSelect picks edit mode and
 * unchecking it picks view mode. Pixel-to-depth mapping uses a GraphicsResources built with the
 * same arguments as Render. Edits go straight into _Scheme and are announced through the public
 * events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.Utils;
using Galmevo.CommonDesign.Classes;
using QuateLio;
using Galmevo.WinForms;
using DevExpress.XtraEditors;
using Calnoza.WinForms;

namespace Galmevo.CommonDesign.Controls
{
  public partial class ucCollarLoadingSchemeDia : XtraUserControl, IucTranslationCheck
  {
    private const int INFO_DECAY_TIME = 5000;
    /// <summary>
    /// Interval in milliseconds for the hover timer; the timer is restarted on every move in
    /// Default state, so it fires only after the pointer stays still this long.
    /// </summary>
    private const int INFO_STILL_TIME = 750;
    /// <summary>
    /// Manhattan distance in pixels from the press point; e.g. dx=3 and dy=3 give 6, which is more
    /// than 5 and starts a drag.
    /// </summary>
    private const int DRAG_TOL		  = 5;

    private HotspotMouseStates	_MouseState;
    /// <summary>
    /// Last usable drag or view position; X = -1 means there is no valid position and nothing is
    /// committed or drawn from it.
    /// </summary>
    private Point				  _MouseLoc;
    /// <summary>
    /// Rebuilt from _Scheme on every Render.
    /// </summary>
    private readonly List<SERangeViewObj>	Ranges  = new List<SERangeViewObj>();
    /// <summary>
    /// Filled from Ranges after each Render; HitTest searches it in this order.
    /// </summary>
    private readonly List<SEMouseHandle>	Handles = new List<SEMouseHandle>();

    /// <summary>
    /// _SelectRange holds the hit handle's Id, or -1 for none; _SelectPt is 0 for a range boundary
    /// handle, otherwise the handle's Id2. Both are passed to each range's Draw.
    /// </summary>
    private int	  _SelectRange		= -1, _SelectPt = -1;
    private Point _StartCoords		= new Point();
    private SchemeAlternative _Scheme;
    private SEMouseHandle _ActiveHotSpot;
    private readonly System.Timers.Timer _MoveTimer = new System.Timers.Timer(INFO_STILL_TIME);
    /// <summary>
    /// Letter index for the outline labels through InterceptLabel (1 gives "A"); in collar and toe
    /// schemes 0 means no label.
    /// </summary>
    private int _Intercept = 0;
    /// <summary>
    /// Depth of the red view-mode line; only updated while in View state.
    /// </summary>
    private float _ViewDepth;

    public ucCollarLoadingSchemeDia()
    {
			InitializeComponent();
			// SynchronizingObject = this raises Elapsed on the UI thread, so OnMoveTimer can read
			// control state; AutoReset false makes each Start fire once.
			_MoveTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnMoveTimer);
			_MoveTimer.AutoReset = false;
			_MoveTimer.SynchronizingObject = this;
	}

	/// <summary>
	/// Setting the scheme repaints at once, which also rebuilds the handles.
	/// </summary>
	public SchemeAlternative Scheme
    {
		get { return _Scheme;   }
		set { SetScheme(value); }
	}

	/// <summary>
	/// The setter does not repaint; callers must invalidate for the labels to change.
	/// </summary>
	public int Intercept
	{
		get { return _Intercept; }
		set { _Intercept = value; }
	}

	private void ucCollarLoadingSchemeDia_Paint(object sender, PaintEventArgs e)
    {
      Render(e.Graphics);
    }

    private void ucCollarLoadingSchemeDia_MouseDown(object sender, MouseEventArgs e)
    {
      switch (_MouseState)
      {
      case HotspotMouseStates.Default:
        // Only edit mode reacts to presses; a handle hit takes precedence over a click on a range
        // body.
        if (e.Button == MouseButtons.Left && btnSelect.Checked)
        {
			SEMouseHandle hit = HitTest(e.Location.X, e.Location.Y);
			LoadingSchemeRange hitRange = RangeTest(e.Location.X, e.Location.Y);
			if (hit != null)
			{
				_MouseState = HotspotMouseStates.OnHotspot;
				_StartCoords = e.Location;
				_ActiveHotSpot = hit;
				// Both branches store the range index from hit.Id; a range handle selects point 0,
				// a variation point selects its Id2.
				if (hit.ViewObj is SERangeViewObj)
				{
					_SelectRange = hit.Id;
					_SelectPt = 0;
				}
				else
				{
					_SelectRange = hit.Id;
					_SelectPt = hit.Id2;
				}
			}
			else if (hitRange != null)
			{
				// A click on a range body clears any handle selection and reports the range.
				_SelectRange = -1;
				OnRangeSelect?.Invoke(this, new LoadingSchemeRangeSelectedEventArgs() { Range = hitRange });
			}
			else
			{
				_SelectRange = -1;
			}
        }
        else if (e.Button == MouseButtons.Right && btnSelect.Checked) 
		{
			SEMouseHandle hit = HitTest(e.Location.X, e.Location.Y);
			if(hit != null)
			{
				// Subscribers get screen coordinates, e.g. for placing a popup menu.
				Point Pt = PointToScreen(e.Location);
				if (hit.ViewObj is SERangeViewObj)
					OnRightClick?.Invoke(this, new LoadingSchemeRightClickEventArgs() { Range = ((hit.ViewObj as SERangeViewObj).Range as LoadingSchemeRange) as LoadingSchemeRange, SubRange = null, Position = (Pt) });
				else if (hit.ViewObj is SEVariationPtViewObj)
					OnRightClick?.Invoke(this, new LoadingSchemeRightClickEventArgs() { Range = ((hit.ViewObj as SEVariationPtViewObj).Range as LoadingSchemeRange) as LoadingSchemeRange, SubRange = ((hit.ViewObj as SEVariationPtViewObj).VarPt as LoadingSchemeItem) as LoadingSchemeItem, Position = (Pt) });
			}
        }
        break;

      // In view mode presses do nothing; MouseUp handles the toggling.
      case HotspotMouseStates.View:
        break;
      default:
        Cursor = System.Windows.Forms.Cursors.Default;
        break;
      }
    }

    private void ucCollarLoadingSchemeDia_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      switch (_MouseState)
      {
      case HotspotMouseStates.OnHotspot:
      case HotspotMouseStates.Drag:
        // Reached only after a MouseDown on a handle put the control into OnHotspot.
        if (e.Button == MouseButtons.Left && btnSelect.Checked)
        {
          SEMouseHandle hit = HitTest(e.Location.X, e.Location.Y);
          if (hit!=null)
          {
			// The dialog works in display units, so the internal depth is converted out and the
			// result converted back.
			double dDepth = UnitsMgr.Convert((double)hit.Depth, UnitType.Length);
			frmDoubleInput.Execute(this, "Enter new depth", "HOLE_LENGTH", ref dDepth);
			dDepth = UnitsMgr.ConvertExternal(dDepth, UnitType.Length);
			if (hit.ViewObj is SERangeViewObj)  
			{
				LoadingSchemeRange range = (hit.ViewObj as SERangeViewObj).Range as LoadingSchemeRange;
				int rangeIndex = _Scheme.Ranges.IndexOf(range);
				// A range boundary is kept 0.01 below the next range's EndDepth and 0.01 above its
				// own StartDepth; e.g. next EndDepth 12 and input 15 gives 11.99.
				if ( rangeIndex < _Scheme.Ranges.Count - 1 && dDepth > _Scheme.Ranges[rangeIndex + 1].EndDepth)
				{ dDepth = _Scheme.Ranges[rangeIndex + 1].EndDepth - 0.01; }
				if (dDepth < range.StartDepth)
				{ dDepth = range.StartDepth + 0.01; }
				_Scheme.MoveRange(range, dDepth);
				OnEditDepth.Invoke(this, new LoadingSchemeEditDepthEventArgs() { Depth = dDepth, Range = range as LoadingSchemeRange }) ;
			}
			else  // variation point
			{
				LoadingSchemeRange range = (hit.ViewObj as SEVariationPtViewObj).Range as LoadingSchemeRange;
				int rangeIndex = _Scheme.Ranges.IndexOf(range);

				LoadingSchemeItem varIt = (hit.ViewObj as SEVariationPtViewObj).VarPt as LoadingSchemeItem;
				int VarIndex = range.DeckVariations.IndexOf(varIt);
				// Only interior variation points are edited; the first and last points are left
				// unchanged, but the state still returns to Default.
				if ( VarIndex < range.DeckVariations.Count - 1 && VarIndex > 0)
				{
					// Clamps between the neighbouring points with the same 0.01 margin.
					if (dDepth > range.DeckVariations[VarIndex + 1].Depth)
					{ dDepth = range.DeckVariations[VarIndex + 1].Depth - 0.01; }
					if (dDepth < range.DeckVariations[VarIndex - 1].Depth)
					{ dDepth = range.DeckVariations[VarIndex - 1].Depth + 0.01; }
					range.MoveDepthVariation(varIt, dDepth);
					OnEditDepth.Invoke(this, new LoadingSchemeEditDepthEventArgs() { Depth = dDepth, Range = (hit.ViewObj as SEVariationPtViewObj).Range as LoadingSchemeRange, VarPt= ((hit.ViewObj as SEVariationPtViewObj).VarPt as LoadingSchemeItem) as LoadingSchemeItem });
				}
			}
            Invalidate();
            _MouseState = HotspotMouseStates.Default;
          }
        }
        break;
      }
    }

	private void ucCollarLoadingSchemeDia_MouseMove(object sender, MouseEventArgs e)
    {
      switch (_MouseState)
      {
      // Hover: show a split cursor over handles and restart the still timer.
      case HotspotMouseStates.Default:
        _ActiveHotSpot = null;
        SEMouseHandle hit = HitTest(e.Location.X, e.Location.Y);
        if (hit != null)
        {
          _ActiveHotSpot = hit;
          Cursor = Cursors.VSplit;
        }
        if (_ActiveHotSpot == null)
          Cursor = Cursors.Default;
        _MouseState = HotspotMouseStates.Default;
        _MoveTimer.Stop();
        _MoveTimer.Start();
        _SelectRange = -1;
        break;

      case HotspotMouseStates.OnHotspot:
        // Stays OnHotspot until the pointer moves past DRAG_TOL, so a slight jitter during a click
        // does not move anything.
        if (Math.Abs(e.X - _StartCoords.X) + Math.Abs(e.Y - _StartCoords.Y) > DRAG_TOL)
        {
          _MouseState = HotspotMouseStates.Drag;
          // X = -1 until the first in-bounds move, so releasing before that commits no new depth.
          _MouseLoc = new Point(-1, 0);
        }
        else
          Cursor = Cursors.VSplit;
        break;

      case HotspotMouseStates.Drag:
        // Outside the handle's Min/Max X the last valid _MouseLoc is kept, so a drop uses the last
        // allowed position.
        if (_ActiveHotSpot.MaxPosition.X < e.Location.X || _ActiveHotSpot.MinPosition.X > e.Location.X)
          Cursor = Cursors.No;
        else
        {
          Cursor = Cursors.VSplit;
          _MouseLoc = e.Location;
        }
        Invalidate();
        break;

      case HotspotMouseStates.View:
        Cursor = Cursors.Help;
        _MouseLoc = e.Location;
        _SelectRange = -1;
		// Built with a null Graphics only for geometry; the arguments match Render so depths line
		// up with the drawing.
		GraphicsResources graphics = new GraphicsResources(null, _Scheme, this.Font, 0, 0, Width, Height, 20, _Scheme?.Height ?? 0d);
		if (_MouseLoc.X != -1)
		{
			// Pixel to depth is (x - LeftPt.X) / XScale, rounded by RoundUp.
			_ViewDepth		 = (float)SchemeAlternative.RoundUp(Convert.ToDouble((_MouseLoc.X -graphics.LeftPt.X) / graphics.XScale), true);
			// Depths outside (0, Height) are reported as -1.
			if(_Scheme != null && _ViewDepth>0 && _ViewDepth<_Scheme.Height && OnTestLoading!=null)
				OnTestLoading.Invoke(this, new LoadingSchemeTestLoadingEventArgs(){Depth=_ViewDepth});  
			else
				OnTestLoading?.Invoke(this, new LoadingSchemeTestLoadingEventArgs(){Depth=-1});
			Invalidate();
		}
		break;
      }
    }

    private void ucCollarLoadingSchemeDia_MouseUp(object sender, MouseEventArgs e)
    {
      switch (_MouseState)
      {
      case HotspotMouseStates.Drag:
        if (btnSelect.Checked)
        {
          GraphicsResources graphics = new GraphicsResources(null, _Scheme, this.Font, 0, 0, Width, Height, 20, _Scheme?.Height ?? 0d);
          // Inverse of Render's mapping; e.g. LeftPt.X 20, XScale 10 and x 145 give depth 12.5.
          float depth = (_MouseLoc.X - graphics.LeftPt.X) / graphics.XScale;

          if (_MouseLoc.X != -1 && _ActiveHotSpot.ViewObj is SERangeViewObj)
          {
            LoadingSchemeRange range = (_ActiveHotSpot.ViewObj as SERangeViewObj).Range as LoadingSchemeRange;
            // The range boundary is placed 0.1 beyond the computed depth.
            _Scheme.MoveRange(range, depth + 0.1);
          }
          else if (_MouseLoc.X != -1 && _ActiveHotSpot.ViewObj is SEVariationPtViewObj)
          {
            LoadingSchemeRange range = (_ActiveHotSpot.ViewObj as SEVariationPtViewObj).Range as LoadingSchemeRange;
            LoadingSchemeItem item  = (_ActiveHotSpot.ViewObj as SEVariationPtViewObj).VarPt as LoadingSchemeItem;
            range.MoveDepthVariation(item, depth);
          }
          // Raised on every drop in edit mode, even when no position was recorded.
          if (OnUpdate != null)
            OnUpdate.Invoke(this, new LoadingSchemeUpdateEventArgs());
          Invalidate();
          Cursor = Cursors.Default;
          _MouseState = HotspotMouseStates.Default;
          _MouseLoc = new Point(-1, 0);
        }
        break;
      // In view mode each release toggles between View and Default, so a click freezes or resumes
      // the tracking line, because MouseMove in Default does not update _ViewDepth.
      case HotspotMouseStates.View:
        if (!btnSelect.Checked)
        {
          Cursor = Cursors.Help;
          _MouseState = HotspotMouseStates.Default;
          _MouseLoc = new Point(-1, 0);
        }
        break;
      case HotspotMouseStates.Default:
        if (!btnSelect.Checked)
        {
          Cursor = Cursors.Help;
          _MouseState = HotspotMouseStates.View;
        }
        break;
      }
      // The selection is always cleared on release.
      _SelectRange = -1;
    }

    private void ucCollarLoadingSchemeDia_MouseLeave(object sender, EventArgs e)
    {
      _MoveTimer.Stop();
    }

    private void ucCollarLoadingSchemeDia_Leave(object sender, EventArgs e)
    {
      _MoveTimer.Stop();
      Cursor = Cursors.Default;
      _MouseState  = HotspotMouseStates.Default;
      _MouseLoc = new Point(-1, 0);
    }

    //==============================================================================
    #region private event handlers

    private void OnMoveTimer(Object source, System.Timers.ElapsedEventArgs e)
    {
      // Ignores ticks once the timer has no synchronizing control.
      if (_MoveTimer.SynchronizingObject == null)
        return;
      // Shows information only while the pointer rests on a handle.
      if (_ActiveHotSpot != null)
        ShowInfo(Cursor.Position);
    }

    private void ShowInfo(Point pos)
    {
    }
    #endregion
    //==============================================================================
    #region private helper functions:

    private void SetScheme(SchemeAlternative scheme)
    {
      _Scheme = scheme;
      // Refresh paints synchronously, so Handles matches the new scheme before the next mouse
      // event.
      Refresh();
    }


    /// <summary>
    /// One translation view; ShowTranslationView has nothing to switch.
    /// </summary>
    public int GetNumTranslationViews() { return 1; }
    public void ShowTranslationView(int view) {}
	// Find the first RangeObject that point is over
	private LoadingSchemeRange RangeTest(int x, int y)
	{
		GraphicsResources graphics = new GraphicsResources(null, _Scheme, this.Font, 0, 0, Width, Height, 20, _Scheme?.Height ?? 0d);
		float depth = (float)(SchemeAlternative.RoundUp(Convert.ToDouble((x - graphics.LeftPt.X) / graphics.XScale), true));
		// Needs a scheme, a depth within [0, Height) and a point below the top edge; the first
		// range whose EndDepth exceeds the depth wins, which assumes the ranges are ordered by
		// depth.
		if(_Scheme != null && depth>=0 && depth<_Scheme.Height && y>graphics.LeftPt.Y)
		{
			foreach (LoadingSchemeRange range in _Scheme.Ranges)
			{
				if (depth < range.EndDepth)
					return range;
			}
		}

		return null;
	}

    // Find the first hot spot that point is over
    private SEMouseHandle HitTest(int x, int y)
    {
      // Box test: x within ±HandleSizeX of the handle, y from HandleSizeY above it down to
      // HandleDepth; the first match wins.
      foreach (SEMouseHandle handle in Handles)
      {
        if (x > handle.Position.X - handle.HandleSizeX)
        {
          if (x < handle.Position.X + handle.HandleSizeX)
          {
            if (y > handle.Position.Y - handle.HandleSizeY &&
                y < handle.HandleDepth)
              return handle;
          }
        }
      }
      return null;
    }

    private void Render(Graphics g)
    {
      if (_Scheme == null) return;

		GraphicsResources graphics = new GraphicsResources(g, _Scheme, this.Font, 0, 0, Width, Height, 20, _Scheme?.Height ?? 0d);

		// Draws an intercept letter to the right of pos, vertically centred on it.
		void GlText(int val, PointF pos)
		{
			string text = InterceptLabel(val);
			g.DrawString(text, Font, graphics.HorizonBrush, pos.Add(new PointF(g.MeasureString(text, Font).Width, -g.MeasureString(text, Font).Height / 2)));
		}

	  // Collar and toe outlines show a label only for a non-zero intercept; other types always
	  // draw both horizon lines, labelled with _Intercept and _Intercept+1.
	  if(_Scheme.SchemeType==LoadingSchemeType.CollarRegion)
	  {
		g.DrawLine(graphics.BenchPen, graphics.LeftPt , graphics.RightPt );
		g.DrawLine(graphics.BenchPen, graphics.RightPt, graphics.BotRightPt);
		if (_Intercept != 0)
		{
			g.DrawLine(graphics.HorizonPen, graphics.BotRightPt, graphics.LeftPt);
			GlText(_Intercept, graphics.BotRightPt);
		}
		else
			g.DrawLine(graphics.BenchPen, graphics.BotRightPt, graphics.LeftPt );
	  }
	  else if(_Scheme.SchemeType==LoadingSchemeType.ToeRegion)
	  {
		g.DrawLine(graphics.HorizonPen, graphics.LeftPt , graphics.RightPt );
		g.DrawLine(graphics.BenchPen, graphics.RightPt, graphics.BotRightPt);
		if (_Intercept != 0)
		{
			g.DrawLine(graphics.BenchPen, graphics.BotRightPt, graphics.LeftPt);
			GlText(_Intercept, graphics.RightPt);
		}
		else
			g.DrawLine(graphics.BenchPen, graphics.BotRightPt, graphics.LeftPt );
	  }
	  else 
	  {
		  g.DrawLine(graphics.HorizonPen, graphics.LeftMidPt, graphics.RightPt);
		  GlText(_Intercept, graphics.RightPt);
		  g.DrawLine(graphics.BenchPen, graphics.RightPt, graphics.BotRightPt);
		  g.DrawLine(graphics.HorizonPen, graphics.BotRightPt, graphics.LeftMidPt);
		  GlText(_Intercept+1, graphics.BotRightPt);
	  }
		// Rebuilt on every paint from the current scheme contents.
		Ranges.Clear();
      for (int rangeIndex = 0; rangeIndex < _Scheme.Ranges.Count; rangeIndex++)
      {
        LoadingSchemeRange range = _Scheme.Ranges[rangeIndex];
		double ist = range.StartDepth;
		// The start passed to the view object is the range's second-to-last deck variation depth,
		// so each range needs at least two variations.
		ist = (range.DeckVariations[range.DeckVariations.Count-2] as LoadingSchemeItem).Depth;
        double ien;
        // The last range gets -1 as its end; other ranges use the next range's DeckVariations[1]
        // depth.
        if (rangeIndex == _Scheme.Ranges.Count - 1)
          ien = -1;
        else
        {
          ien = _Scheme.Ranges[rangeIndex + 1].EndDepth;
          ien = (_Scheme.Ranges[rangeIndex + 1].DeckVariations[1] as LoadingSchemeItem).Depth;
        }
        Ranges.Add(new SERangeViewObj(_Scheme, range, ist, ien, rangeIndex));
      }
		// Depth under the drag position, passed to each range's Draw.
		float depth = (_MouseLoc.X - graphics.LeftPt.X) / graphics.XScale;
		Ranges.ForEach(delegate(SERangeViewObj x) { x.Draw(graphics, _SelectRange, _SelectPt, depth); });

      // Collected after drawing; HitTest uses these until the next paint.
      Handles.Clear();
	  Ranges.ForEach(delegate(SERangeViewObj x) { x.GetHandles(graphics).ForEach(delegate(SEMouseHandle h) { Handles.Add(h); }); });

	  if (btnSelect.Checked)
	  {
		// The red guide line is drawn while dragging a range boundary (point 0) or with no
		// selected range; its depth label appears only in the latter case.
		if (_MouseState == HotspotMouseStates.Drag && _MouseLoc.X != -1 && (_SelectPt == 0 || _SelectRange == -1))
		{
			PointF A = graphics.LeftPt.Add(new PointF(depth * graphics.XScale, 0));
			PointF B = A.Add(new PointF(0, depth * graphics.YScale));
			g.DrawLine(Pens.Red, A, B);
					 
			if (_SelectRange == -1)
			{
				// Label in display units, one decimal.
				string rn = SchemeAlternative.RoundUp(UnitsMgr.Convert(depth, UnitType.Length), UnitsMgr.IsMetric).ToString("F1");
				g.DrawString(rn, Font, Brushes.Red, A.Add(new PointF(-g.MeasureString(rn, Font).Width / 2, -g.MeasureString(rn, Font).Height)));
			}
		}
	  }
	  else
	  {
		// The view line extends 20 px beyond the outline at both ends (offset -20, length plus
		// 40).
		PointF A = graphics.LeftPt.Add(new PointF(_ViewDepth * graphics.XScale, -20));
		PointF B = A.Add(new PointF(0, ((float)_Scheme.Height) * graphics.YScale + 40));
		g.DrawLine(Pens.Red, A, B);

		string rn = UnitsMgr.Convert(_ViewDepth, UnitType.Length).ToString("F1");
		g.DrawString(rn, Font, Brushes.Red, A.Add(new PointF(-g.MeasureString(rn, Font).Width / 2, -g.MeasureString(rn, Font).Height)));
	  }
	}

	/// <summary>
	/// Maps 1 to "A", 2 to "B", and so on.
	/// </summary>
	internal static string InterceptLabel(int i) { return string.Format("{0}", (char)('A' + i - 1)); }


    #endregion
    //==============================================================================
    #region mouse event handlers

	private void btnSelect_Click(object sender, EventArgs e)
	{
		// Reached from both btnSelect.Click and btnView.CheckedChanged; the buttons share group 1,
		// so btnSelect's checked state picks edit or view mode.
		if(btnSelect.Checked)
		{
			_MouseState = HotspotMouseStates.Default;
		}
		else
		{
			_MouseState = HotspotMouseStates.View;
		}
		Invalidate();
	}

    #endregion

	/// <summary>
	/// Escape cancels a drag or view position and clears the selection; the key is still passed on
	/// to the base.
	/// </summary>
	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		if (keyData == (Keys.Escape))
		{
			Cursor = Cursors.Default;
			_MouseState = HotspotMouseStates.Default;
			_MouseLoc = new Point(-1, 0);
			_SelectRange = -1;
			Invalidate();
		}

		return base.ProcessCmdKey(ref msg, keyData);
	}

	private void ucCollarLoadingSchemeDia_MouseEnter(object sender, EventArgs e)
	{
		// Takes focus on enter so Escape reaches ProcessCmdKey without a click.
		Focus();
		Select();
    }
  //==============================================================================
	public event LoadingSchemeUpdateEventHandler OnUpdate;
	/// <summary>
	/// Depth is -1 when the pointer is outside the scheme.
	/// </summary>
	public event LoadingSchemeTestLoadingEventHandler OnTestLoading;
	/// <summary>
	/// Raised after a typed depth has been applied to the scheme.
	/// </summary>
	public event LoadingSchemeEditDepthEventHandler OnEditDepth;
	public event LoadingSchemeRightClickEventHandler OnRightClick;
	public event LoadingSchemeRangeSelectedEventHandler OnRangeSelect;

	/// <summary>
	/// Default is hover or idle, OnHotspot is pressed on a handle, Drag is moving a handle, and
	/// View tracks the depth line.
	/// </summary>
	private enum HotspotMouseStates
	{
		Default   = 0,
		OnHotspot = 1,
		Drag      = 2,
		View      = 3,
	}
	}

		public class LoadingSchemeRangeSelectedEventArgs : System.EventArgs
		{
			public LoadingSchemeRange Range{ get; set;}
		}

		public class LoadingSchemeUpdateEventArgs : System.EventArgs
		{}
		public class LoadingSchemeTestLoadingEventArgs : System.EventArgs
		{
			public double Depth{ get; set;}
		}
		public class LoadingSchemeEditDepthEventArgs : System.EventArgs
		{
			public double Depth{ get; set;}
			public LoadingSchemeRange Range{ get; set;}
			/// <summary>
			/// Left null when a range boundary was edited.
			/// </summary>
			public LoadingSchemeItem VarPt{ get; set;}
		}

		public class LoadingSchemeRightClickEventArgs : System.EventArgs
		{
			public LoadingSchemeRange Range{ get; set;}
			/// <summary>
			/// Null when a range handle, not a variation point, was right-clicked.
			/// </summary>
			public LoadingSchemeItem SubRange{ get; set;}
			/// <summary>
			/// Screen coordinates of the click.
			/// </summary>
			public Point Position{ get; set;}
		}
}
