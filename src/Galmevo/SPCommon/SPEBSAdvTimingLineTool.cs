/*
 * Interactive design tool that collects an ordered list of world points on the blast view and
 * turns them into an advanced-burn EBS timing line. A left mouse-down starts the line, either at
 * the nearest hole or at a free point, and each later click adds a point. Any point within 0.1 of
 * one already collected is skipped. In swipe mode, holes are added as the mouse passes over them
 * instead. A double-click or the Finish menu item sets _Ready, which stops further points being
 * added, and the public AddLine then builds the entity from _Coords inside an undo transaction.
 * _WorkBox is created in OnClick, and ResetTool, Closing, AfterRender and the swipe and finish
 * handlers all use it, so OnClick must run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon
{
    public class SPEBSAdvTimingLineTool : BaseTool
    {

        /// <summary>
        /// Pixel distance the mouse must move from (_XStart, _YStart) in non-swipe MouseMove before
        /// rubber-banding starts; a move from (100,100) to (104,106) starts it because 6 &gt; 5 on
        /// Y.
        /// </summary>
        private const int DRAG_TOLERANCE = 5;

        /// <summary>
        /// Set when the first point is placed; cleared by ResetTool and Closing.
        /// </summary>
        private bool _Started;

        /// <summary>
        /// Assigned the hole clicked as the start or as a later point.
        /// </summary>
        private BaseNode _Node1;

        protected BarButtonItem _mnuCancel;
        protected BarButtonItem _mnuFinish;

        /// <summary>
        /// _TieCursor is shown before a line starts and after a reset; _TieCursor2 once started
        /// outside swipe mode.
        /// </summary>
        private Cursor _TieCursor;
        private Cursor _TieCursor2;
        private Cursor _TieCursor3;

        /// <summary>
        /// When true, AfterRender appends the live mouse position (_X, _Y) as a trailing
        /// rubber-band vertex.
        /// </summary>
        private bool _Dragging;

        /// <summary>
        /// Screen position of the last clicked point; a value of -1 skips the drag check in
        /// MouseMove and the angle guide in AfterRender.
        /// </summary>
        private int _XStart;
        private int _YStart;
        /// <summary>
        /// Current mouse position; in swipe mode it only updates when the mouse is over a hole.
        /// </summary>
        private int _X;
        private int _Y;

        private bool _SwipeMode;

        protected BarCheckItem _mnuSwipe;

        /// <summary>
        /// Shared options form, created once in OnClick and reused; it supplies the quadrant angles
        /// and swipe state.
        /// </summary>
        private frmEBSAdvTimingAddBox _WorkBox;

        /// <summary>
        /// Set when the entry is finished; while true, clicks and swipes add no more points until
        /// ResetTool clears it.
        /// </summary>
        private bool _Ready;

        /// <summary>
        /// World points of the line in order, where index 0 is the start; entries are only added
        /// when no existing entry is within 0.1.
        /// </summary>
        private readonly List<T3DVector> _Coords = new List<T3DVector>();

        /// <summary>
        /// Write-only; goes through SetSwipeMode so the rubber-band state follows the new mode.
        /// </summary>
        public bool SwipeMode
        {
            set => SetSwipeMode(value);
        }

        public bool Started => _Started;

        public bool Ready => _Ready;

    /// <summary>
    /// Cursors are built from embedded resource bytes held in memory streams.
    /// </summary>
    public SPEBSAdvTimingLineTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSAdvancedTimeLineTool;
            _ToolHint = StrResources.stEBSAdvancedTimeLineToolHint;

            _TieCursor = new Cursor(new MemoryStream(Resources.SPTieTool));
            _TieCursor2 = new Cursor(new MemoryStream(Resources.SPTieTool2));
            _TieCursor3 = new Cursor(new MemoryStream(Resources.SPTieTool3));
        }

        /// <summary>
        /// Same as the default constructor except the tool name also carries the prompt to select
        /// the opening hole.
        /// </summary>
        public SPEBSAdvTimingLineTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSAdvancedTimeLineTool + "-" + StrResources.stSelectOpeningHole;
            _ToolHint = StrResources.stEBSAdvancedTimeLineToolHint;

            _TieCursor = new Cursor(new MemoryStream(Resources.SPTieTool));
            _TieCursor2 = new Cursor(new MemoryStream(Resources.SPTieTool2));
            _TieCursor3 = new Cursor(new MemoryStream(Resources.SPTieTool3));
        }

        public override Cursor Cursor
        {

            // Before a start the tie cursor shows; after a start, swipe mode shows the plain arrow
            // and click mode shows _TieCursor2.
            get
            {
                if (_Started)
                {
                    if(_SwipeMode)
                        return Cursors.Arrow;

                    return _TieCursor2;
                }
                else
                    return _TieCursor;
            }
        }

        /// <summary>
        /// Rebuilds the menu on each call and keeps the swipe, cancel and finish items in fields,
        /// because BeforePopup toggles them and reads _mnuCancel without a null check.
        /// </summary>
        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            item.ItemClick += mnuClose_Click;
            popup.AddItem(item);

            _mnuSwipe = new BarCheckItem(_Manager._BarManager, false);
            _mnuSwipe.Caption = StrResources.stTieToolSwipeMode;
            _mnuSwipe.ItemClick += mnuSwipe_ItemClick;
            popup.AddItem(_mnuSwipe);

            _mnuCancel = new BarButtonItem(_Manager._BarManager, StrResources.stCancelEntry);
            _mnuCancel.ItemClick += mnuCancelEntry_Click;
            popup.AddItem(_mnuCancel);

            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(item);

            _mnuFinish = new BarButtonItem(_Manager._BarManager, StrResources.stFinishEntry);
            _mnuFinish.ItemClick += mnuFinishEntry_Click;
            popup.AddItem(_mnuFinish);

            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
        }
        /// <summary>
        /// Cancel is enabled only once started, and Finish only when started with at least two
        /// points, matching the double-click rule.
        /// </summary>
        public override void BeforePopup(PopupMenu menu)
        {
            _mnuCancel.Enabled = _Started;
            if (_mnuSwipe != null)
            {
                _mnuSwipe.Enabled = true;
                // Enabled was just set to true, so the check mark simply mirrors _SwipeMode.
                _mnuSwipe.Checked = _mnuSwipe.Enabled && _SwipeMode;
                _mnuFinish.Enabled = _Started && _Coords.Count > 1;
            }
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }

        /// <summary>
        /// Ends the entry like a double-click does, but adds no point at the mouse position.
        /// </summary>
        private void mnuFinishEntry_Click(object sender, EventArgs e)
        {
            if (_Started)
            {
                _Ready = true;
                _WorkBox.UpdateForm();
                _Dragging = false;
                _Manager.EditView.RefreshViewImmediate();
            }
        }


        /// <summary>
        /// Applies the current swipe state to the shared hole target radius: AutoConnectDist in
        /// swipe mode, otherwise 0.
        /// </summary>
        public void UpdateTool()
        {
            BlastContext.Context.HoleTargetRadius = _SwipeMode ? BlastContext.Context.SPDefaultValues.AutoConnectDist : 0;
            _Manager.EditView.RefreshViewImmediate();
        }
        /// <summary>
        /// Sets _SwipeMode directly rather than through SetSwipeMode, so _Dragging is left as it
        /// was; the form is told of the change last.
        /// </summary>
        private void mnuSwipe_ItemClick(object sender, ItemClickEventArgs e)
        {
            _SwipeMode = _mnuSwipe.Checked;
            BlastContext.Context.HoleTargetRadius = _SwipeMode ? BlastContext.Context.SPDefaultValues.AutoConnectDist : 0;
            _Manager.EditView.RefreshViewImmediate();
            BlastContext.Context.RefreshViews();
            _WorkBox.SwipeMode = _SwipeMode;
        }

        /// <summary>
        /// Escape and the Cancel menu both discard every collected point.
        /// </summary>
        public override void OnCancelEntry(bool esc)
        {
            ResetTool();

        }

        /// <summary>
        /// Clears all entry state and reloads _SwipeMode from the form, so after a reset the form's
        /// setting wins over the tool's.
        /// </summary>
        public void ResetTool()
        {
            _Ready = false;
            _Started = false;
            _Coords.Clear();
            _Dragging = false;

            _SwipeMode = _WorkBox.SwipeMode;
            _Manager.EditView.ViewCursor = _TieCursor;
            _Manager.EditView.RefreshViewImmediate();
            SetProgressStatus(0, StrResources.stSelectOpeningHole);
            _WorkBox.UpdateForm();
            
        }

        /// <summary>
        /// Activation shows the form before ResetTool, because ResetTool reads and updates the
        /// form.
        /// </summary>
        public override void OnClick()
        {
            if (_WorkBox == null)
            {
                _WorkBox = new frmEBSAdvTimingAddBox();
            }
            _WorkBox.Tool = this;

            _WorkBox.Show();
            ResetTool();

            BlastContext.Context.HoleTargetRadius = _SwipeMode ? BlastContext.Context.SPDefaultValues.AutoConnectDist : 0;
            _Manager.EditView.RefreshViewImmediate();
            BlastContext.Context.RefreshViews();
        }
        /// <summary>
        /// Only acts when the owner is an SPBlast; views are refreshed only if visibility actually
        /// changed and refresh is true.
        /// </summary>
        protected void EnsureVisible(SPHoleVisibilityType aType, bool refresh)
        {
            if (_Manager == null || _Manager.EntityOwner == null || !(_Manager.EntityOwner is SPBlast))
                return;

            SPBlast blast = _Manager.EntityOwner as SPBlast;
            if (!blast.HoleVisibilityMgr.IsVisible(aType))
            {
                blast.HoleVisibilityMgr.SetVisible(aType, true);
                if (refresh)
                    _Manager.EntityOwner.RefreshViews();
            }
        }

        /// <summary>
        /// Sets the target radius back to 0 when the tool closes. _Coords and _Ready are left as
        /// they are, and the next OnClick clears them through ResetTool.
        /// </summary>
        public override void Closing()
        {
            _Started = false;
            _Dragging = false;

            SetProgressStatus(0, "");
            _WorkBox.Hide();

            if (BlastContext.Context != null)
            {
                BlastContext.Context.HoleTargetRadius = 0;
                _Manager.EditView.RefreshViewImmediate();
                BlastContext.Context.RefreshViews();
            }
        }

        /// <summary>
        /// Backspace removes the last point, but never the start: with 3 points, presses leave 2,
        /// then 1, then do nothing.
        /// </summary>
        public override void KeyDown(KeyEventArgs e)
        {
            if (Started && _Coords.Count > 1)
            {
                if (e.KeyCode == Keys.Back)
                {
                    _Coords.RemoveAt(_Coords.Count - 1);
                    _Manager.EditView.RefreshViewImmediate();
                }
            }
        }

		/// <summary>
		/// Left button only and ignored once _Ready is set. The branches are: double-click to
		/// finish, empty space to start or add a free point, and a hole to start or add a hole
		/// point.
		/// </summary>
		public override void DelayedMouseDown(MouseEventArgs e, bool doubleClick)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (!_Ready)
				{
					// A double-click needs at least two points; outside swipe mode the clicked
					// spot is added as a final point unless it duplicates one within 0.1.
					if (doubleClick && _Coords.Count > 1)
					{
						if (!_SwipeMode)
						{
							T3DVector wpos = new T3DVector();
							_Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, wpos);
							bool found = false;
							foreach (T3DVector vector in _Coords)
							{
								if (vector.Equals(wpos, 0.1))
								{
									found = true;
									break;
								}
							}
							if (!found)
								_Coords.Add((T3DVector)wpos.Clone());
						}
						_Ready = true;
						_WorkBox.UpdateForm();
						_Dragging = false;
						_Manager.EditView.RefreshViewImmediate();
						return;
					}
					// Nodes that are not holes are treated like empty space.
					BaseNode node = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y, false, false);
					SPHole hole = node as SPHole;
					if (hole == null)
					{
						if (_Started)
						{
							// here if making a non-tie line, just add to the points... after making sure we are not adding duplicates
							_XStart = e.Location.X;
							_YStart = e.Location.Y;
							T3DVector wpos = new T3DVector();
							_Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, wpos);
							bool found = false;
							foreach (T3DVector vector in _Coords)
							{
								if (vector.Equals(wpos, 0.1))
								{
									found = true;
									break;
								}
							}
							if (!found)
								_Coords.Add((T3DVector)wpos.Clone());
							_Manager.EditView.RefreshViewImmediate();
						}
						else
						{
							// here if not started - we can do a normal mouse down
							_Started = true;
							_Manager.EditView.ViewCursor = Cursor;
							SetProgressStatus(0, StrResources.stEndTie);
							// The start screen position is passed by ref to WorldToScreen along
							// with its world point, so the guide and drag check measure from
							// there.
							_XStart = e.Location.X;
							_YStart = e.Location.Y;
							T3DVector wpos = new T3DVector();
							_Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, wpos);
							WorldToScreen(wpos, ref _XStart, ref _YStart);

							_Coords.Clear();
							_Coords.Add(wpos);
							_Manager.EditView.SetMouseRefPoint(wpos);
							SoundManager.SetListener(_Manager.EditView.WorldViewer.ToSoundLocation(), _Manager.EditView.CentreView.ToSoundLocation(), _Manager.EditView.UpVector.ToSoundLocation());
							SoundManager.PlaySound("StartTie.WAV", wpos.ToSoundLocation());
							_WorkBox.UpdateForm();
							_Manager.EditView.RefreshViewImmediate();
							_Dragging = true;
						}
						return;
					}
					if (!_Started)
					{
						// here if starting the tie>  the first should be the source
						_Started = true;
						// A hole start uses the hole's coordinates, not the exact click position.
						_Manager.EditView.ViewCursor = Cursor;
						SetProgressStatus(0, StrResources.stEndTie);
						_XStart = e.Location.X;
						_YStart = e.Location.Y;
						_Node1 = node;
						T3DVector wpos = (T3DVector)node.Coords.Clone();
						WorldToScreen(wpos, ref _XStart, ref _YStart);
						_Coords.Clear();
						_Coords.Add(wpos);
						_Manager.EditView.SetMouseRefPoint(wpos);
						SoundManager.SetListener(_Manager.EditView.WorldViewer.ToSoundLocation(), _Manager.EditView.CentreView.ToSoundLocation(), _Manager.EditView.UpVector.ToSoundLocation());
						SoundManager.PlaySound("StartTie.WAV", node.Coords.ToSoundLocation());
						_WorkBox.UpdateForm();
						_Manager.EditView.RefreshViewImmediate();
						_Dragging = true;
						return;
					}
					else
					{
						// Rubber-banding stops here and only resumes once MouseMove sees the mouse
						// leave DRAG_TOLERANCE around this hole's screen position.
						_Dragging = false;

						_XStart = -1;
						_Manager.EditView.RefreshViewImmediate();
						_Node1 = node;
						_XStart = e.Location.X;
						_YStart = e.Location.Y;
						T3DVector wpos = (T3DVector)node.Coords.Clone();
						WorldToScreen(wpos, ref _XStart, ref _YStart);
						bool found = false;
						foreach (T3DVector vector in _Coords)
						{
							if (vector.Equals(wpos, 0.1))
							{
								found = true;
								break;
							}
						}
						// The sound and redraw happen only when the hole was not already on the
						// line.
						if (!found)
						{
							_Coords.Add(wpos);
							SoundManager.SetListener(_Manager.EditView.WorldViewer.ToSoundLocation(), _Manager.EditView.CentreView.ToSoundLocation(), _Manager.EditView.UpVector.ToSoundLocation());
							SoundManager.PlaySound("StartTie.WAV", node.Coords.ToSoundLocation());
							_Manager.EditView.RefreshViewImmediate();
						}
					}
				}
			}
		}

        /// <summary>
        /// Draws only while started: a red circle of radius 6 at the start, a red polyline through
        /// every point (plus the mouse while dragging), then a green guide.
        /// </summary>
        public override void AfterRender(EVOpenGLControl glcontrol)
        {
            if (!_Started || base.IsClosing)
                return;

            if (_Coords.Count == 0)
                return;

            _Manager.EditView.DrawCircle(_Manager.EditView.WorldToScreen(_Coords[0]), 6, Color.Red, 3);
            List<Point> pts = new List<Point>();
            foreach (T3DVector v in _Coords)
            {
                pts.Add(_Manager.EditView.WorldToScreen(v));
            }
            if (_Dragging)
            {
                pts.Add(new Point(_X, _Y));
            }
            _Manager.EditView.DrawPolyline(pts, 1, Color.Red, (BaseLayer.LayerLineStyle)1);


            // The guide is a three-vertex polyline: leg end, start point, other leg end.
            if (_XStart > -1)
            {
                // draw the current graph position, start with one vertex being _Coords[0] and the other only just being calculated (follows the mouse) so it can show a 0 graph offset
                List<Point> quad = new List<Point>();

                T3DVector dir;
                // With only the start point, the direction runs from the start's screen position
                // to the mouse, both converted back to world coordinates.
                if (_Coords.Count < 2)
                {
                    // we haven't started the actual line yet -- so use the current mouse position and the start
                    T3DVector wpos = new T3DVector();
                    T3DVector wposStart = new T3DVector();
                    _Manager.EditView.ScreenToWorld(_X, _Y, wpos);
                    _Manager.EditView.ScreenToWorld(_XStart, _YStart, wposStart);
                    dir = wpos - wposStart;
                }
                else
                    // otherwise use the first line segment
                    dir = _Coords[1] - _Coords[0];

                // Legs are 20 units long. They are rotated about Z by +(π/2 + Quad1Angle) and
                // −(π/2 + Quad2Angle), so with both angles 0 a direction of (20,0,0) gives
                // opposite legs and a straight 40-unit line across the start.
                dir.Normalize();
                dir.Scale(20);

                // legs
                T3DVector v = new T3DVector(dir);
                v.Rotate(T3DVector.ZUnitVector, Math.PI / 2 + _WorkBox.Quad1Angle);
                v.AddVector(_Coords[0]);
                quad.Add(_Manager.EditView.WorldToScreen(v));

                quad.Add(_Manager.EditView.WorldToScreen(_Coords[0]));

                v = new T3DVector(dir);
                v.Rotate(T3DVector.ZUnitVector, -(Math.PI / 2 + _WorkBox.Quad2Angle));
                v.AddVector(_Coords[0]);
                quad.Add(_Manager.EditView.WorldToScreen(v));
                _Manager.EditView.DrawPolyline(quad, 1, Color.Green, (BaseLayer.LayerLineStyle)3);
            }
        }

        /// <summary>
        /// Swipe mode adds holes under the moving mouse; click mode only tracks the mouse for the
        /// rubber band.
        /// </summary>
        public override void MouseMove(MouseEventArgs e)
        {

            
            if (_SwipeMode)
            {
                // Puts the hole target radius back if something has reset it to 0 while swiping.
                if (BlastContext.Context.HoleTargetRadius == 0)
                {
                    BlastContext.Context.HoleTargetRadius = BlastContext.Context.SPDefaultValues.AutoConnectDist;

                }
                if (_Started)
                {
                    if (!_Ready)
                    {
                        SPBaseBlast blast = _Manager.EntityOwner as SPBaseBlast;
                        BaseNode node = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y, false, false);
                        SPBlast spBlast = blast as SPBlast;
                        SPHole hole = node as SPHole;
                        // Only holes count in swipe mode, and only when the owner is an SPBlast;
                        // positions over empty space are not recorded.
                        if (hole != null && spBlast != null)
                        {
                            _X = e.Location.X;
                            _Y = e.Location.Y;
                            T3DVector wpos = (T3DVector)node.Coords.Clone();
                            WorldToScreen(wpos, ref _X, ref _Y);
                            
                            bool found = false;
                            foreach (T3DVector vector in _Coords)
                            {
                                if (vector.Equals(wpos, 0.1))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                _Coords.Add(wpos);

                                SoundManager.SetListener(_Manager.EditView.WorldViewer.ToSoundLocation(), _Manager.EditView.CentreView.ToSoundLocation(), _Manager.EditView.UpVector.ToSoundLocation());
                                SoundManager.PlaySound("StartTie.WAV", node.Coords.ToSoundLocation());
                                _Manager.EditView.RefreshViewImmediate();
                            }

						}
                        
                    }
                }
            }
            else
            {
                // Dragging turns on once the mouse leaves the tolerance box, and the redraw then
                // follows the cursor.
                if (_Started && !_Ready)
                {
                    if (!_Dragging)
                    {
                        if (_XStart > -1)
                        {
                            if (Math.Abs(e.Location.X - this._XStart) > DRAG_TOLERANCE || Math.Abs(e.Location.Y - this._YStart) > DRAG_TOLERANCE)
                            {
                                _Dragging = true;
                                _Manager.EditView.ViewCursor = Cursor;
                            }
                        }
                    }

                    _X = e.Location.X;
                    _Y = e.Location.Y;
                    _Manager.EditView.RefreshViewImmediate();
                }
            }
        }


		/// <summary>
		/// Does nothing without a manager, view or owner; otherwise runs the base behaviour and
		/// then snaps to the target under the mouse.
		/// </summary>
		public override void MouseStill(MouseEventArgs e)
		{
			if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
				return;

			base.MouseStill(e);

			SnapToTarget(e.Location);
		}

		/// <summary>
		/// Left empty; points are placed in DelayedMouseDown instead.
		/// </summary>
		public override void MouseUp(MouseEventArgs e)
		{
		}

        public override void MouseClick(MouseEventArgs e)
        {
        }
        /// <summary>
        /// After a start, switching to swipe mode stops the rubber band and switching back restarts
        /// it; before a start, only the flag changes.
        /// </summary>
        private void SetSwipeMode(bool value)
        {
            _SwipeMode = value;
            if (!Started)
                return;
            
            if (value)
            {
                _Dragging = false;
            }
            else
            {
                _Dragging = true;
               
            }
        }

		/// <summary>
		/// Drops near-duplicate points (0.1) first and does nothing with fewer than two left. The
		/// line is created inside one undo transaction with the given settings and the
		/// advanced-burn style, and timing is then invalidated. _Coords itself is not cleared.
		/// </summary>
		public void AddLine(int horizon, double offset, double burdenRelief, double angle1, double angle2, bool applyToManaual)
		{
			EVGeometricAlgor.RemoveDuplicates(_Coords, 0.1);
			if (_Coords.Count < 2)
				return;
			_Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stEBSAddTimingLine);
			{
				SPEBSTimingLine leLine = new SPEBSTimingLine();
				{
					leLine.Layer = _Manager.EntityOwner.LayerManager.LayerByID(9/*LID_EBSTIMING*/);
					leLine.Offset = offset;

					// Horizon is set only when strata blasting is available and the design enables
					// EBS strata timing.
					if (QuateLio.SPFeatures.StrataBlasting && BlastContext.Context.SPDesignData.EBSStrataTiming)
						leLine.Horizon = horizon;

					leLine.Angle1 = angle1;
					leLine.Angle2 = angle2;
					leLine.BurdenRelief = burdenRelief;
					leLine.ApplyToManuallyTimed = applyToManaual;
					leLine.RequiresReCalc = true;
					leLine.Style = EBSTimingLineStyle.EBS_AdvBurn;
					foreach (T3DVector vector in _Coords)
					{
						leLine.CoordsList.Add(vector);
					}
					// Called only after every point has been copied into CoordsList.
					leLine.CalcAngleEnds();
					_Manager.EntityOwner.AddEntity(leLine);
					_Manager.EntityOwner.UndoManager.MarkForAddUndo(leLine);
				}
			}
			_Manager.EntityOwner.UndoManager.CommitTransaction();

			SPBlast blast = BlastContext.Context as SPBlast;
			// Marks timing as needing recalculation once the new line is committed.
			blast.Invalidate(SPInvalidationSet.INVLD_TIMING);
			_Manager.EntityOwner.RefreshViews();
		}

		
    }
}
