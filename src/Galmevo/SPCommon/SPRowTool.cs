/*
 * A design-mode tool that adds a row of holes to the blast. If a baseline is selected when the
 * tool starts, it shows a baseline row dialog that is registered for notifications, and it ignores
 * mouse input. Otherwise it shows an individual-row dialog and the user clicks two points. The
 * first left click stores the start point, and MouseMove and AfterRender then draw a rubber-band
 * line. The second click calls MarkPoint, which reads hole settings from the dialog and builds an
 * SPRow inside an undo transaction. It can shift the row down to grade, fills the row with holes
 * and relabels them from the blast's next hole ID. _Started links these handlers and also drives
 * the cancel item and ToolBusy.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Calnoza.Utils;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Summary description for SPRowTool.
	/// </summary>
	public class SPRowTool : BaseTool
	{
        //*** Constructors
		public SPRowTool() : base()
		{
			// Both constructors set the same mode, name and hint; the button overload also passes
			// the bar button to the base class.
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stRowTool; 
			_ToolHint = StrResources.stRowToolHint;
		}

        public SPRowTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stRowTool;
            _ToolHint = StrResources.stRowToolHint;
        }
        
        // Data Members
        private T3DVector       _Point1 = new T3DVector();
        //
        private HoleDesignData  _HoleData;
        /// <summary>
        /// _Started is true between the first and second click; _XStart/_YStart hold the
        /// constrained screen position of the first click, and _X/_Y hold the current end of the
        /// rubber-band line.
        /// </summary>
        private bool            _Started;
        private int             _XStart;
        private int             _YStart;
        private int             _X;
        private int             _Y;
        //
        protected BarButtonItem _mnuCancel;

        /// <summary>
        /// Screen location of the last left click, used as the pivot for the V and H key
        /// constraints.
        /// </summary>
        private Point _MouseStart;

        /// <summary>
        /// Non-null when the tool was started on a selected baseline; it selects the dialog type,
        /// turns off mouse entry and hides the coords, data and cancel menu items.
        /// </summary>
        private SPBaseline _Baseline;

        /// <summary>
        /// Holds either an frmAddIndRowDlg or an frmAddRowDlg depending on _Baseline, and is cast
        /// to the matching type where used.
        /// </summary>
        private XtraForm _WorkBox;

        //*** Tool Management
        public override Cursor Cursor
		{
			get
			{
                // The cursor is built from an embedded resource byte array each time the property
                // is read.
                System.IO.Stream cursorStream = new System.IO.MemoryStream(Galmevo.SPCommon.Properties.Resources.SPRowTool);
                return new Cursor(cursorStream);
            }
		}
		//
		public override void PopulatePopupMenu(PopupMenu popup)
		{
            popup.ClearLinks();
            // Add Close item
            BarItem menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            menuItem.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(menuItem);
            //
            if (_Baseline == null)
            {
                // Add coords item
                _mnuCoords = new BarCheckItem(_Manager._BarManager);
                // The coords, data and cancel items are added only without a baseline, because
                // only then does the tool take clicks.
                _mnuCoords.Caption = StrResources.stCoordsBox;
                _mnuCoords.ItemClick += new ItemClickEventHandler(mnuCoords_Click);
                popup.AddItem(_mnuCoords);
                // Add Data
                menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stSetRowProps);
                menuItem.ItemClick += new ItemClickEventHandler(mnuData_Click);
                popup.AddItem(menuItem);
                // Add cancel
                _mnuCancel = new BarButtonItem(_Manager._BarManager, StrResources.stCancelEntry);
                _mnuCancel.ItemClick += new ItemClickEventHandler(mnuCancelEntry_Click);
                popup.AddItem(_mnuCancel);
            }
            // see whether we can add the set orientation item
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
            // Close menu item
            menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(menuItem);
		}
		//
		public override void BeforePopup(PopupMenu menu)
		{
			// These states are refreshed just before each popup; cancel is enabled only while a
			// row is half entered.
			if (_mnuCoords != null)
				_mnuCoords.Checked = _Manager.ShowCoordinates;
			if (_mnuCancel != null)
				_mnuCancel.Enabled = _Started;
        }
        //
        private void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }
		//
		public override void OnCancelEntry(bool esc)
		{
			// A row in progress is dropped first. Escape with nothing in progress closes the tool,
			// and the menu's cancel passes false so it never closes the tool.
			if (_Started)
			{
				_Started = false;
                SetProgressStatus(0, "");
                _Manager.EditView.RefreshViewImmediate((Region)null);
			}
			else if (esc)
			{
				_Manager.CloseTool(this);
                _Manager.EditView.RefreshViewImmediate((Region)null);
			}
		}
        //
		public override void OnClick()
        {
            // State is reset on each activation, and the first selected baseline, if any, picks
            // the mode.
            _HoleData = null;
            _Started = false;
            //
            _Baseline = null;
            if (Manager.EntityOwner.SelectionCount > 0)
            {
                foreach (BaseEntity entity in Manager.EntityOwner.Selected())
                {
                    if (entity is SPBaseline)
                    {
                        _Baseline = entity as SPBaseline;
                        break;
                    }
                }
            }
            //
            EnsureLayerVisible((int)SPLayerID.LAYER_NEW, false);
            EnsureLayerVisible((int)SPLayerID.LAYER_ENTITIES, false);
            //
            EnsureLayerVisible((int)SPLayerID.LAYER_NEW, false);
            // The entities layer is refreshed at once, since the new row is placed on it.
            EnsureLayerVisible((int)SPLayerID.LAYER_ENTITIES, true);
            // The status line prompts for the first point of the row.
            SetProgressStatus(0, StrResources.stSelRowStart);
            if (_Baseline == null)
            {
                // _HoleData is passed by reference, so the dialog may assign it.
                _WorkBox = new frmAddIndRowDlg(Manager.EntityOwner, this, ref _HoleData);
                _WorkBox.Show(AppUtils.MainForm);
            }
            else
            {
                EnsureLayerVisible((int)SPLayerID.LAYER_BASELINES, true);
                _WorkBox = new frmAddRowDlg(Manager.EntityOwner, _Baseline, this);
                // Only the baseline dialog is registered as an observer; Closing unregisters it
                // under the same _Baseline check.
                NotificationMgr.RegisterObserver(_WorkBox as INotifyObserver);
                _WorkBox.Show(AppUtils.MainForm);
            }
        }
        //
        private void mnuData_Click(object sender, EventArgs e)
        {
            // Reopens the existing dialog; this item is only offered in non-baseline mode.
            _WorkBox.Show(AppUtils.MainForm);
        }
        //
        private void mnuResetView_Click(object sender, EventArgs e)
        {
            // Sets a plan-down view and forces a repaint when the edit view is the OpenGL control.
            if (Manager.EditView is EVOpenGLControl)
            {
                (Manager.EditView as EVOpenGLControl).SetViewPlanDown();
                (Manager.EditView as EVOpenGLControl).Invalidate();
                (Manager.EditView as EVOpenGLControl).Refresh();
            }
        }
		//
		public override void Closing()
		{
			// Closing clears any half-entered row and the status text before closing the dialog.
			_Started = false;
            SetProgressStatus(0, "");
            //
			if (_WorkBox != null)
			{
                if (_Baseline != null)
                    NotificationMgr.UnRegisterObserver(_WorkBox as INotifyObserver);
				_WorkBox.Close();
				_WorkBox = null;
			}
			//
			_Manager.EditView.RefreshViewImmediate((Region)null);
		}
		//
		public override void MouseDown(MouseEventArgs e)
		{
            // In baseline mode clicks are ignored; otherwise points are taken only while the
            // dialog's settings are valid.
            if (_Baseline != null)
                return;
            //
            if ((_WorkBox as frmAddIndRowDlg).SettingsValid)
			{
				if (e.Button == MouseButtons.Left)
				{
					T3DVector point =new T3DVector();
					int x = e.X;
					int y = e.Y;
                    // Holding V after the first click keeps the previous click's x and holding H
                    // keeps its y; for example, a first click at (100,50) and a second at (130,80)
                    // with V held uses (100,80).
                    if ((_Started) && (IsKeyPressed(System.Windows.Forms.Keys.V)))
                        x = _MouseStart.X;
                    if ((_Started) && (IsKeyPressed(System.Windows.Forms.Keys.H)))
                        y = _MouseStart.Y;
					// The constrained screen point is converted to world coordinates and then
					// snapping is applied to it.
					_Manager.EditView.ScreenToWorld(x, y, point);
                    this.SnapToTarget(x, y, point);
                    // The pivot takes the raw click location, not the constrained x and y.
                    _MouseStart = e.Location;
					//
					if (_Started == false)
					{
						_Started = true;
				        SetProgressStatus(0, StrResources.stSelRowEnd);
						// AssignData copies the coordinates, so _Point1 keeps the first point
						// after the local vector goes out of scope.
						_Point1.AssignData(point);
						_XStart = x;
						_YStart = y;
					}
					else
					{
   						// The second click builds the row, and the tool is then ready for a new
   						// row.
   						MarkPoint(point);
						_Started = false;
					}
				}
			}
		}
        //
		public override void AfterRender(EVOpenGLControl glcontrol)
		{
			// The rubber-band line is drawn only while a row is half entered.
			if (!_Started)
				return;
            Point[] points = new Point[2];
            points[0] = new Point(_XStart, _YStart);
            points[1] = new Point(_X, _Y);
            _Manager.EditView.DrawPolyline(new System.Collections.Generic.List<Point>(points), 1);
        }
        //
        public override void MouseStill(System.Windows.Forms.MouseEventArgs e)
        {
            // Snapping is skipped when there is no view or owner to work against.
            if ((_Manager == null) || (_Manager.EditView == null) || (_Manager.EntityOwner == null))
                return;
            //
            base.MouseStill(e);
            //
            this.SnapToTarget(e.Location);
        }
        //
		public override void MouseMove(MouseEventArgs e)
		{
            // While entering, the line end follows the mouse under the same V and H constraints;
            // the immediate refresh triggers AfterRender.
            if (_Started)
			{
                int x = e.X;
                int y = e.Y;
                if ((_Started) && (IsKeyPressed(System.Windows.Forms.Keys.V)))
                    x = _MouseStart.X;
                if ((_Started) && (IsKeyPressed(System.Windows.Forms.Keys.H)))
                    y = _MouseStart.Y;
				//
				_X = x;
				_Y = y;
				_Manager.EditView.RefreshViewImmediate((System.Drawing.Region)null);
			};
		}
		//
		public override void MouseUp(MouseEventArgs e)
		{
		}
		//
		public override void MouseClick(MouseEventArgs e)
		{
		}
        //
		public override void MarkPoint(T3DVector coords)
		{
            //
            if (_HoleData == null)
                _HoleData = new HoleDesignData();
            //
			if (((_WorkBox as frmAddIndRowDlg).GetHoleData(ref _HoleData)) == false)
			{
				// If the dialog does not supply hole data, nothing is added and only the view is
				// redrawn.
				_Manager.EditView.RefreshViewImmediate((Region)null);
				return;
			}
            //
            if (_HoleData.Spacing < 0.01)
            {
                // A spacing under 0.01 is rejected before any undo transaction is opened.
                DevExpress.XtraEditors.XtraMessageBox.Show(StrResources.stSpacingTooSmall);
                return;
            }
			// On an exception the transaction is aborted and the exception rethrown; finally
			// commits only if the transaction is still open.
			_Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoAddRow);
			try
			{
				SPRow row = new SPRow(_Point1, coords);
                // The row goes on the entities layer, and that layer is made visible.
                row.Layer = _Manager.EntityOwner.LayerManager.LayerByID((int)SPLayerID.LAYER_ENTITIES);
                row.Layer.Visible = true;
				_Manager.EntityOwner.AddEntity(row, false);
				_Manager.EntityOwner.UndoManager.MarkForAddUndo(row);
                // Only the row part of the next hole ID becomes the row ID; the full ID is later
                // advanced by RelabelHoles and written back.
                string id = ((_Manager.EntityOwner as SPBlast).SPDesignData).NextHoleID;
                string rowId, holeId, subHoleId;
                BaseHole.SplitHoleID(id, out rowId, out holeId, out subHoleId);
                row.ID = rowId;
				//
				row.RevLabelOrder = (_Manager.EntityOwner as SPBlast).SPDesignData.LabelFromRight;
				row.LabelStep = (_Manager.EntityOwner as SPBlast).SPDesignData.LabelStep;
				// New rows start with no end offsets, no stagger and no square-off.
				row.LeftOfs = 0;
				row.RightOfs = 0;
				row.Staggered = false;
				row.Burden = _HoleData.Burden;
				row.Spacing = _HoleData.Spacing;
				row.HoleOfs = _HoleData.HoleOffset;
				row.SquareOpts=RowSquareOffOptions.None;
                //
                if (_HoleData.DesignAtGrade)
                {
                    // Design at grade: a Z unit vector is tilted by the hole angle about X and
                    // turned about Z by the negative of the row's horizontal angle plus 90. Both
                    // end points are then moved by the same vector, so the row keeps its direction
                    // and length.
                    _HoleData.MaintainTrack = true;
                    //
                    T3DVector offVect = T3DVector.ZUnitVector;
                    //
                    offVect.Rotate(T3DVector.XUnitVector, _HoleData.Angle);
                    offVect.Rotate(T3DVector.ZUnitVector, 0 - row.HorizontalAnglePlus90());
                    //
                    if (_HoleData.DrillMethod == DrillingMethodType.DrillToBenchHeight)
                    {
                        // Both ends are set to the grade level and then shifted by length minus
                        // subdrill; for example, a length of 12 and a subdrill of 1 moves them 11
                        // units along the offset vector.
                        row.EndCoords.Z = _HoleData.GradeRL.Value;
                        row.StartCoords.Z = _HoleData.GradeRL.Value;
                        //
                        offVect.Scale(_HoleData.Length - _HoleData.Subdrill);
                        //
                        row.EndCoords.AddVector(offVect);
                        row.StartCoords.AddVector(offVect);
                    }
                    else if (_HoleData.DrillMethod == DrillingMethodType.DrillToFloor)
                    {
                        //
                        T3DVector floorCoords;
                        //
                        if (BlastContext.Context.SurfaceMgr.DrapePointOnFloor(row.StartCoords, 0, 0, out floorCoords,
                            _HoleData.DrillSurface))
                            row.StartCoords.AssignData(floorCoords);
                        //
                        if (BlastContext.Context.SurfaceMgr.DrapePointOnFloor(row.EndCoords, 0, 0, out floorCoords,
                            _HoleData.DrillSurface))
                            row.EndCoords.AssignData(floorCoords);
                        //
                        offVect.Scale(_HoleData.Length - _HoleData.Subdrill);
                        //
                        row.EndCoords.AddVector(offVect);
                        // End points that drape onto the drill surface were first moved to the
                        // floor, and those that do not keep their clicked position; both are then
                        // shifted by length minus subdrill.
                        row.StartCoords.AddVector(offVect);
                    }
                    else if (_HoleData.DrillMethod == DrillingMethodType.InclinedBench)
                    {
                        // Inclined bench: the offset is the bench height along the slope, height /
                        // cos(angle), e.g. 10 at 0.3 rad gives about 10.47. At angle 0 the offset
                        // is the bench height.
                        if (_HoleData.Angle != 0)
                            offVect.Scale(_HoleData.BenchHeight.Value / Math.Cos(_HoleData.Angle));
                        else
                            offVect.Scale(_HoleData.BenchHeight.Value);
                        //
                        row.EndCoords.AddVector(offVect);
                        row.StartCoords.AddVector(offVect);
                    }
                    else
                    {
                        // For any other drill method the clicked points are shifted by length
                        // minus subdrill with no change of level.
                        offVect.Scale(_HoleData.Length - _HoleData.Subdrill);
                        //
                        row.EndCoords.AddVector(offVect);
                        row.StartCoords.AddVector(offVect);
                    }
                }
                //
                (row as BaseEntity).Invalidate(UndoOperation.UndoOperationType.Edit);

                // The hole bearing is set from the row's direction before the holes are added
                // along it.
                _HoleData.Bearing = row.HorizontalAnglePlus90();
				row.AddHolesAlongRow(0, true, null, _HoleData);
				//
				row.RelabelHoles(ref id, 
					row.RevLabelOrder, row.LabelStep, false);
				//
                (_Manager.EntityOwner as SPBlast).SPDesignData.NextHoleID = id;
                //
                frmAddIndRowDlg addRowDlg = _WorkBox as frmAddIndRowDlg; 
                if (addRowDlg != null)
                    addRowDlg.UpdateRowId();
            }
			catch
			{
				_Manager.EntityOwner.UndoManager.AbortTransaction();
				throw;
			}
			finally
			{
				if (_Manager.EntityOwner.UndoManager.InTransaction())
				{
					_Manager.EntityOwner.UndoManager.CommitTransaction();
				}
			}
			//
			_Started = false;
            // After the row is added, the mouse reference point moves to the row's end, then the
            // markout is invalidated and the views are redrawn.
            _Manager.EditView.SetMouseRefPoint(coords);        

            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            _Manager.EntityOwner.RefreshViews(false);
		}



        /// <summary>
        /// Converts holeData.Angle, measured against the screen, into a world angle and bearing. It
        /// builds a vector from sin(angle) along the in-screen direction square to the row plus
        /// -cos(angle) along the screen normal. The angle becomes PI minus that vector's vertical
        /// angle, and the bearing becomes its horizontal angle.
        /// </summary>
        private void SetAnglesInView(T3DVector rowDirection, HoleDesignData holeData)
        {
            T3DVector designVector = new T3DVector();
            T3DVector projectVector = new T3DVector();
            T3DVector normVector = new T3DVector();

            // Compute vector at right angles to row on screen
            rowDirection.NormalTo(_Manager.EditView.ScreenNormal, normVector);
            normVector.Normalize();

            // find the in design plane vector at right angles to normVector
            projectVector = _Manager.EditView.ScreenNormal.CrossProduct(normVector);
            projectVector.Normalize();

            // Determine in design plane vector at right angles to rowDirection
            designVector.AssignData(projectVector);
            // For example, an angle of 0 leaves no in-plane part, so the vector lies along the
            // negative screen normal; an angle of PI/2 leaves it wholly in the screen plane.
            designVector.Scale(Math.Sin(holeData.Angle));

            //
            projectVector.AssignData(_Manager.EditView.ScreenNormal);
            projectVector.Normalize();
            projectVector.Scale(-1.0 * Math.Cos(holeData.Angle));
            // rotate vector backwards in angle up to design plane
            designVector.AddVector(projectVector);
            //
            holeData.Angle = Math.PI - designVector.VertAngle();
            //
            if (Math.Abs(holeData.Angle) < 0.0001)
            {
                // Design vector is trying to align with screen normal
                // Nudge design vector to line up with something more predictable
                projectVector = _Manager.EditView.ScreenNormal.CrossProduct(normVector);
                // When the result is close to the screen normal its horizontal angle is not
                // meaningful, so the bearing is taken from the in-plane vector instead.
                holeData.Bearing = projectVector.HorzAngle();
            }
            else
                holeData.Bearing = designVector.HorzAngle();

            // Negative bearings are wrapped into 0 to 2 PI; for example, -PI/2 becomes 3 PI/2.
            if (holeData.Bearing < 0)
                holeData.Bearing = 2 * Math.PI + holeData.Bearing;
        }
        //
        public override bool ToolBusy()
        {
            // The tool reports busy only between the first and second click of a row.
            return _Started;
        }
    }
}
