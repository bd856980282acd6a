/*
 * Lays out a straight row of holes between two left clicks in the edit view. OnClick resets state
 * and opens the row dialog, which fills _HoleData; if the dialog returns false the tool closes.
 * The first click stores the start point and sets _Started. Mouse moves then update the
 * rubber-band end that AfterRender draws. The second click calls MarkPoint, which places holes at
 * the dialog spacing inside one undo transaction. While a row is started, holding V keeps the
 * screen x of the last press and holding H keeps its y, giving vertical or horizontal rows.
 */
using System;
using System.Collections.Generic;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon
{
    public class SPSimpleRowTool : BaseTool
    {
        /// <summary>
        /// World start of the row. MarkPoint moves it one step per placed hole, so after a row it
        /// sits one spacing past the last hole rather than at the first click.
        /// </summary>
        private T3DVector _Point1 = new T3DVector();
        /// <summary>
        /// Set by the dialog in OnClick or mnuData_Click. MarkPoint dereferences it with no null
        /// check, so a dialog must have filled it before the second click.
        /// </summary>
        private HoleDesignData _HoleData;
        private bool _Started;
        /// <summary>
        /// _XStart/_YStart hold the screen pixels of the first click, and _X/_Y the latest
        /// rubber-band end from MouseMove; AfterRender draws between the two pairs.
        /// </summary>
        private int _XStart;
        private int _YStart;
        private int _X;
        private int _Y;
        protected BarButtonItem _mnuCancel;
        /// <summary>
        /// Raw location of the latest left press, not the axis-locked one; V and H lock against it.
        /// </summary>
        private System.Drawing.Point _MouseStart;

        public SPSimpleRowTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stRowTool;
            _ToolHint = StrResources.stRowToolHint;
        }

        public SPSimpleRowTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stRowTool;
            _ToolHint = StrResources.stRowToolHint;
        }

        /// <summary>
        /// A new cursor is built from the embedded resource on every get.
        /// </summary>
        public override System.Windows.Forms.Cursor Cursor
        {
            get
            {
                var _ = new System.IO.MemoryStream(global::Galmevo.SPCommon.Properties.Resources.SPRowTool);
                return new System.Windows.Forms.Cursor(_);
            }
        }

        /// <summary>
        /// The menu is rebuilt on each call; _mnuCoords and _mnuCancel are kept as fields so
        /// BeforePopup can update their state.
        /// </summary>
        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
            BarItem item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            item.ItemClick += mnuClose_Click;
            popup.AddItem(item);
            _mnuCoords = new BarCheckItem(_Manager._BarManager, false);
            _mnuCoords.Caption = StrResources.stCoordsBox;
            _mnuCoords.ItemClick += mnuCoords_Click;
            popup.AddItem(_mnuCoords);
            item = new BarButtonItem(_Manager._BarManager, StrResources.stSetRowProps);
            item.ItemClick += mnuData_Click;
            popup.AddItem(item);
            _mnuCancel = new BarButtonItem(_Manager._BarManager, StrResources.stCancelEntry);
            _mnuCancel.ItemClick += mnuCancelEntry_Click;
            popup.AddItem(_mnuCancel);
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(item);
        }

        public override void BeforePopup(PopupMenu menu)
        {
            _mnuCoords.Checked = _Manager.ShowCoordinates;
            // Cancel entry is only enabled between the first and second click.
            _mnuCancel.Enabled = _Started;
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }

        /// <summary>
        /// The first Escape drops a started row; Escape with nothing started closes the tool. The
        /// menu path passes false, so it never closes the tool.
        /// </summary>
        public override void OnCancelEntry(bool esc)
        {
            if (this._Started)
            {
                this._Started = false;
                BaseTool.SetProgressStatus(0, "");
                this._Manager.EditView.RefreshViewImmediate(null);
            }
            else if (esc)
            {
                this._Manager.CloseTool(this);
                this._Manager.EditView.RefreshViewImmediate(null);
            }
        }

        public override void OnClick()
        {
            _HoleData = null;
            _Started = false;
            BaseTool.SetProgressStatus(0, StrResources.stSelRowStart);
            if (!frmAddSimpleRowDlg.Execute(AppUtils.MainForm, ref _HoleData))
                _Manager.CloseTool(this);
            // Runs even when the dialog was cancelled and the tool was closed; layer 2 is the
            // layer MarkPoint puts holes on.
            EnsureLayerVisible(2, true);
        }

        private void mnuData_Click(object sender, EventArgs e)
        {
            frmAddSimpleRowDlg.Execute(AppUtils.MainForm, ref _HoleData);
        }

        public override void Closing()
        {
            this._Started = false;
            BaseTool.SetProgressStatus(0, "");
        }

        public override void MouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                var MouseCoord = new T3DVector();
                int x = e.X;
                int y = e.Y;
                // Axis locking only applies once a start point exists, so the first click is never
                // constrained.
                if (_Started && IsKeyPressed(System.Windows.Forms.Keys.V))
                    x = this._MouseStart.X;
                if (_Started && IsKeyPressed(System.Windows.Forms.Keys.H))
                    y = this._MouseStart.Y;
                _Manager.EditView.ScreenToWorld(x, y, MouseCoord);
                SnapToTarget(x, y, MouseCoord);
                _MouseStart = e.Location;
                if (!this._Started)
                {
                    this._Started = true;
                    BaseTool.SetProgressStatus(0, StrResources.stSelRowEnd);
                    // The world start is copied into _Point1, while the locked screen pixels are
                    // kept for drawing the rubber band.
                    this._Point1.AssignData(MouseCoord);
                    this._XStart = x;
                    this._YStart = y;
                }
                else
                {
                    // _Started is cleared here as well, because MarkPoint returns early without
                    // clearing it when the spacing is too small.
                    this.MarkPoint(MouseCoord);
                    this._Started = false;
                }
            }
        }

        /// <summary>
        /// Draws in screen pixels from the first click to the last moved position, and only while a
        /// row is started.
        /// </summary>
        public override void AfterRender(EVOpenGLControl glcontrol)
        {
            if (!this._Started)
                return;
            List<System.Drawing.Point> Points = new List<System.Drawing.Point>();
            Points.Add(new System.Drawing.Point(this._XStart, this._YStart));
            Points.Add(new System.Drawing.Point(this._X, this._Y));
            _Manager.EditView.DrawPolyline(Points, 1);
        }

        public override void MouseStill(System.Windows.Forms.MouseEventArgs e)
        {
            // Snapping needs a view and an owner, so it is skipped while either is missing.
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;
            base.MouseStill(e);
            SnapToTarget(e.Location);
        }

        /// <summary>
        /// Only tracks the mouse while started; the immediate refresh is what triggers AfterRender
        /// to redraw the line.
        /// </summary>
        public override void MouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (this._Started)
            {
                int x = e.X;
                int y = e.Y;
                if (_Started && IsKeyPressed(System.Windows.Forms.Keys.V))
                    x = this._MouseStart.X;
                if (_Started && IsKeyPressed(System.Windows.Forms.Keys.H))
                    y = this._MouseStart.Y;
                this._X = x;
                this._Y = y;
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        /// <summary>
        /// MouseUp and MouseClick do nothing; all point entry happens in MouseDown.
        /// </summary>
        public override void MouseUp(System.Windows.Forms.MouseEventArgs e)
        {
        }

        public override void MouseClick(System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Uses a do-while, so at least one hole is placed even when both clicks hit the same
        /// point. Example: a row from x=0 to x=10 with spacing 3 places holes at 0, 3, 6 and 9;
        /// Dist becomes 3, 6, 9 and then 12, and 12 ≥ 10 ends the loop. A spacing below 0.01 is
        /// refused with a message before any transaction starts.
        /// </summary>
        public override void MarkPoint(T3DVector coords)
        {
            if (_HoleData.Spacing < 0.01)
            {
                XtraMessageBox.Show(StrResources.stSpacingTooSmall);
                return;
            }
            // SetAnglesInView overwrites _HoleData.Angle with the world dip, so the dialog value
            // is saved and restored in finally for the next row; Bearing is left as computed.
            var DialogAngle = _HoleData.Angle;
            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoAddRow);
            try
            {
                var RowDirection = coords.Sub(_Point1);
                double RowLength = RowDirection.Magnitude();
                // The step added to _Point1 per hole, one spacing long, matching the Dist
                // increment.
                RowDirection = RowDirection.UnitVector(_HoleData.Spacing);
                // Called once before the loop, so every hole in the row gets the same dip and
                // bearing.
                SetAnglesInView(RowDirection, _HoleData);
                var Dist = 0d;
                do
                {
                    var Hole = new SPHole(this._Point1, _HoleData);
                    // Each hole takes the current next ID, and the counter then advances by one.
                    Hole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
                    BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);
                    // With advanced drilling enabled, the collar height comes from the dialog RL
                    // instead of the clicked point.
                    if (SPFeatures.AdvDrilling)
                        Hole.Coords.Z = _HoleData.RL;
                    Hole.Layer = _Manager.EntityOwner.LayerManager.LayerByID(2);
                    _Manager.EntityOwner.AddEntity(Hole, false);
                    Hole.DrillHole();
                    Hole.Invalidate(UndoOperation.UndoOperationType.Add);
                    _Manager.EntityOwner.UndoManager.MarkForAddUndo(Hole);
                    Hole.MakeSnapshot(HoleUpdateSource.User, null, null, null);
                    _Point1.AddVector(RowDirection);
                    Dist += _HoleData.Spacing;
                }
                while (Dist < RowLength);
            }
            catch
            {
                // The transaction is aborted before the exception is rethrown, so the later commit
                // check finds no open transaction.
                _Manager.EntityOwner.UndoManager.AbortTransaction();
                throw;
            }
            finally
            {
                _HoleData.Angle = DialogAngle;
                // Commits only when the catch has not already aborted.
                if (_Manager.EntityOwner.UndoManager.InTransaction())
                    _Manager.EntityOwner.UndoManager.CommitTransaction();
            }
            _Started = false;
            _Manager.EditView.SetMouseRefPoint(coords);
            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            _Manager.EntityOwner.RefreshViews(false);
        }

        /// <summary>
        /// Turns the dialog angle, a tilt across the row measured from the screen normal, into
        /// world Angle and Bearing. zero is the row direction made normal to the screen normal, and
        /// perp is the in-screen direction across the row. The hole direction rot is
        /// sin(angle)·perp − cos(angle)·screenNormal, so angle 0 points along the negative screen
        /// normal. The stored Angle is π minus rot's VertAngle.
        /// </summary>
        private void SetAnglesInView(T3DVector rowDirection, HoleDesignData holeData)
        {
            var rot = new T3DVector();
            var perp = new T3DVector();
            var zero = new T3DVector();
            rowDirection.NormalTo(_Manager.EditView.ScreenNormal, zero);
            zero.Normalize();
            perp = (_Manager.EditView.ScreenNormal).CrossProduct(zero);
            perp.Normalize();
            rot.AssignData(perp);
            rot.Scale(Math.Sin(holeData.Angle));
            perp.AssignData(_Manager.EditView.ScreenNormal);
            perp.Normalize();
            perp.Scale(-Math.Cos(holeData.Angle));
            rot.AddVector(perp);
            holeData.Angle = Math.PI - rot.VertAngle();
            // For a near-zero Angle the horizontal angle of rot is ill-defined, so the bearing
            // comes from the across-row direction instead.
            if (Math.Abs(holeData.Angle) < 0.0001)
            {
                perp = _Manager.EditView.ScreenNormal.CrossProduct(zero);
                holeData.Bearing = perp.HorzAngle() + Math.PI;
            }
            else
                holeData.Bearing = rot.HorzAngle() + Math.PI;

            // Wraps the bearing into 0..2π; for example −0.5 becomes 2π − 0.5.
            if (holeData.Bearing < 0)
                holeData.Bearing = Math.PI * 2 + holeData.Bearing;
            if (holeData.Bearing > Math.PI * 2)
                holeData.Bearing = -Math.PI * 2 + holeData.Bearing;
        }


        public override bool ToolBusy()
        {
            // Busy only between the first and second click.
            return this._Started;
        }
    }
}
