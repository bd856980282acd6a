/*
 * Lays out a rectangular, optionally staggered block of drill holes from two clicks. OnClick gets
 * the pattern settings through a dialog into _HoleData and closes the tool if the dialog returns
 * false. The first left click fixes the corner, MouseMove turns the cursor into screen offsets for
 * a preview outline that AfterRender draws, and the second click calls MarkPoint and then closes
 * the tool. MarkPoint checks the settings, converts the hole angle for the current view into Angle
 * and Bearing, and creates NRows × NHoles holes on layer 2 inside one undo transaction, taking IDs
 * from the shared design data.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon
{
    // Used for setting up and drilling blocks of holes with a regular spacing and burden, eg. development rounds.
    public class SPSimplePatternTool : BaseTool
    {
        /// <summary>
        /// Pattern settings from the dialog; null until the dialog fills it. MarkPoint overwrites
        /// its Angle and Bearing.
        /// </summary>
        private HoleDesignData _HoleData;
        /// <summary>
        /// True between the first and second click; it gates the preview, MouseMove and the Cancel
        /// Entry item.
        /// </summary>
        private bool _Started;
        /// <summary>
        /// Screen pixel of the first click; the preview corners are stored as offsets from it.
        /// </summary>
        private int _XStart, _YStart;
        /// <summary>
        /// Screen offset from the first click to the far end of the row edge of the preview.
        /// </summary>
        private float _RowX, _RowY;
        /// <summary>
        /// Screen offset from the first click to the far end of the burden edge of the preview.
        /// </summary>
        private float _PerpX, _PerpY;
        /// <summary>
        /// World position of the first click; the first hole of the first row is placed exactly
        /// here.
        /// </summary>
        private readonly T3DVector _Point1 = new T3DVector();
        protected BarButtonItem _mnuCancel;

        public SPSimplePatternTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stSimplePatternTool;
            _ToolHint = StrResources.stSimplePatternToolHint;
        }

        public SPSimplePatternTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stSimplePatternTool;
            _ToolHint = StrResources.stSimplePatternToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                Stream csrStream = new MemoryStream(Properties.Resources.SPPatternTool);
                return new Cursor(csrStream);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
            BarItem menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool); // 0
            menuItem.ItemClick += mnuClose_Click;
            popup.AddItem(menuItem);
            _mnuCoords = new BarCheckItem(_Manager._BarManager, false)
            {
                Caption = StrResources.stCoordsBox
            };
            _mnuCoords.ItemClick += mnuCoords_Click;
            popup.AddItem(_mnuCoords);
            menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stSetPatternProps); // 1
            menuItem.ItemClick += new ItemClickEventHandler(mnuData_Click);
            popup.AddItem(menuItem);
            // Kept in a field so BeforePopup can enable it only while a pattern is started.
            _mnuCancel = new BarButtonItem(_Manager._BarManager, StrResources.stCancelEntry); // 2
            _mnuCancel.ItemClick += new ItemClickEventHandler(mnuCancelEntry_Click);
            popup.AddItem(_mnuCancel);
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
            menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(menuItem);
        }

        public override void BeforePopup(PopupMenu menu)
        {
            _mnuCoords.Checked = _Manager.ShowCoordinates;
            _mnuCancel.Enabled = _Started;
        }

        public override void OnClick()
        {
            // The dialog receives null by ref and fills _HoleData.
            _HoleData = null;
            _Started = false;
            SetProgressStatus(0, StrResources.stSelStartPattern);
            if (!frmAddSimplePatternDlg.Execute(AppUtils.MainForm, ref _HoleData))
            {
                // Dialog returns true to do work, false to close tool
                _Manager.CloseTool(this);
            }

            // Layer 2 is where MarkPoint places the holes.
            EnsureLayerVisible(2, true);
        }

        private void mnuData_Click(object sender, EventArgs e)
        {
            // Lets the settings be changed while the tool is open; the return value is ignored.
            frmAddSimplePatternDlg.Execute(AppUtils.MainForm, ref _HoleData);
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }

        public override void OnCancelEntry(bool esc)
        {
            // Two-stage cancel: an unfinished pattern is dropped first, and only when nothing is
            // started does Escape close the tool.
            if (_Started)
            {
                _Started = false;
                SetProgressStatus(0, "");
                _Manager.EditView.RefreshViewImmediate(null);
            }
            else
            {
                if (esc)
                {
                    _Manager.CloseTool(this);
                    _Manager.EditView.RefreshViewImmediate(null);
                }
            }
        }

        public override void Closing()
        {
            _Started = false;
            SetProgressStatus(0, "");
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var coords = new T3DVector();
                _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, coords);
                // Snapping may shift the world point, but the screen pixel stored below is the raw
                // click.
                SnapToTarget(e.Location, coords);

                if (!_Started)
                {
                    _Started = true;
                    SetProgressStatus(0, StrResources.stSelEndPattern);
                    _Point1.AssignData(coords);
                    _XStart = e.Location.X;
                    _YStart = e.Location.Y;
                }
                else
                {
                    // One pattern per use: after the second click the tool closes even when
                    // MarkPoint rejects the settings.
                    MarkPoint(coords);
                    _Started = false;
                    Close();
                }
            }
        }

        public override void MouseStill(MouseEventArgs e)
        {
            if ((_Manager == null) || (_Manager.EditView == null) || (_Manager.EntityOwner == null)) return;
            base.MouseStill(e);
            SnapToTarget(e.Location);
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (_Started)
            {
                // Full row length and pattern depth. With Spacing 3 and 5 holes the row spans 3 ×
                // 4 = 12; with Burden 2.5 and 3 rows the depth is 2.5 × 2 = 5.
                var rowWidth = _HoleData.Spacing * (_HoleData.NHoles - 1);
                var patternWidth = _HoleData.Burden * (_HoleData.NRows - 1);
                var pvRow = _Manager.EditView.ScreenToWorld(e.Location) - _Point1;
                var pvPerp = new T3DVector();
                // The row edge uses the direction NormalTo derives from the cursor vector and the
                // screen normal. The burden edge is Z × row, so it is horizontal and at right
                // angles to the row.
                pvRow.NormalTo(_Manager.EditView.ScreenNormal, pvPerp);

                pvPerp.Normalize(rowWidth);
                var pvBurden = T3DVector.ZUnitVector.CrossProduct(pvRow);
                pvBurden.Normalize(patternWidth);
                // Offsets are zeroed before the checks, so a row or depth under 1 unit (for
                // example one hole per row), or the cursor on the start point, collapses the
                // outline to the start pixel.
                _RowX = 0;
                _RowY = 0;
                _PerpX = 0;
                _PerpY = 0;

                if ((rowWidth < 1) || (patternWidth < 1) || (pvRow.Magnitude() == 0))
                {
                    return;
                }

                // Each corner is projected to the screen and stored relative to the first-click
                // pixel.
                _Manager.EditView.WorldToScreen(_Point1.Add(pvPerp), out _RowX, out _RowY);
                _RowX -= _XStart;
                _RowY -= _YStart;
                _Manager.EditView.WorldToScreen(_Point1.Add(pvBurden), out _PerpX, out _PerpY);
                _PerpX -= _XStart;
                _PerpY -= _YStart;
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        public override void AfterRender(EVOpenGLControl glcontrol)
        {
            if (!_Started) return;
            {
                // Closed loop: start, end of the row edge, opposite corner, end of the burden
                // edge, back to start.
                var points = new System.Collections.Generic.List<System.Drawing.Point>
                {
                    new System.Drawing.Point(_XStart, _YStart),
                    new System.Drawing.Point(System.Convert.ToInt32(_XStart + _RowX), System.Convert.ToInt32(_YStart + _RowY)),
                    new System.Drawing.Point(System.Convert.ToInt32(_XStart + _RowX + _PerpX), System.Convert.ToInt32(_YStart + _RowY + _PerpY)),
                    new System.Drawing.Point(System.Convert.ToInt32(_XStart + _PerpX), System.Convert.ToInt32(_YStart + _PerpY)),
                    new System.Drawing.Point(_XStart, _YStart)
                };
                _Manager.EditView.DrawPolyline(points, 4);
            }
        }

        public override void MouseUp(MouseEventArgs e)
        {
        }

        public override void MouseClick(MouseEventArgs e)
        {
        }

        public override void MarkPoint(T3DVector coords)
        {

            // Each failed check shows a message and returns before any undo transaction begins, so
            // the model is unchanged.
            if (_HoleData.Spacing < 0.01)
            {
                XtraMessageBox.Show(StrResources.stSpacingTooSmall);
                return;
            }


            if (_HoleData.Burden < 0.01)
            {
                XtraMessageBox.Show(StrResources.stBurdenTooSmall);
                return;
            }


            // A pattern needs at least two holes per row and two rows.
            if ((_HoleData.NHoles < 2) || (_HoleData.NRows < 2))
            {
                XtraMessageBox.Show(StrResources.stNoPattern);
                return;
            }

            if ((coords - _Point1).Magnitude() == 0)
            {
                XtraMessageBox.Show(StrResources.stNoPattern);
                return;
            }


            // All holes go into one transaction; on an exception it is aborted and the exception
            // rethrown.
            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoAddRow);
            try
            {
                var pvRow = coords - _Point1;
                // The row step is scaled to Spacing and the burden step, horizontal and at right
                // angles to the row, to Burden.
                var pvBurden = T3DVector.ZUnitVector.CrossProduct(pvRow);
                pvRow.Normalize(_HoleData.Spacing);
                pvBurden.Normalize(_HoleData.Burden);
                // Runs before the holes are built, because each SPHole is constructed from
                // _HoleData with the converted angles.
                SetAnglesInView(pvRow, _HoleData);
                var holeID = BlastContext.Context.SPDesignData.NextHoleID;
                // Numeric IDs keep counting across rows; other IDs start each row from a row label
                // derived by ChangeHoleIDRow.
                var isNumber = int.TryParse(holeID, out var _);
                for (var r = 0; r < _HoleData.NRows; r++)
                {
                    // Each row starts numbering from holeID.
                    BlastContext.Context.SPDesignData.NextHoleID = holeID;
                    for (var h = 0; h < _HoleData.NHoles; h++)
                    {
                        // Calculate coords for this hole
                        var coord = new T3DVector(_Point1);
                        // Odd rows of a staggered pattern shift half a spacing along the row: with
                        // Spacing 3, the holes of rows 1, 3, … sit at 1.5, 4.5, 7.5 from the row
                        // start.
                        if (_HoleData.Staggered && r % 2 == 1)
                        {
                            coord.AddVector((h + 0.5) * pvRow);
                        }
                        else
                        {
                            coord.AddVector(h * pvRow);
                        }

                        // Hole (h, r) lands at start + h × row step + r × burden step.
                        coord.AddVector(r * pvBurden);
                        var hole = new SPHole(coord, _HoleData)
                        {
                            HoleID = BlastContext.Context.SPDesignData.NextHoleID
                        };
                        BlastContext.Context.SPDesignData.NextHoleID =
                            BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);
                        if (SPFeatures.AdvDrilling)
                        {
                            // With advanced drilling the hole's Z comes from the RL setting
                            // instead of the clicked point.
                            hole.Coords.Z = _HoleData.RL;
                        }

                        hole.Layer = _Manager.EntityOwner.LayerManager.LayerByID(2);
                        _Manager.EntityOwner.AddEntity(hole, false); // add before drill... ...
                        hole.DrillHole();
                        hole.Invalidate(UndoOperation.UndoOperationType.Add);
                        hole.MakeSnapshot(HoleUpdateSource.User, null, null, null);
                        _Manager.EntityOwner.UndoManager.MarkForAddUndo(hole);
                    }

                    // For numeric IDs the next row continues from the ID after this row's last
                    // hole; otherwise it starts from the label ChangeHoleIDRow derives from this
                    // row's first ID.
                    if (!isNumber)
                    {
                        holeID = BaseHole.ChangeHoleIDRow(holeID, true);
                    }
                    else
                    {
                        holeID = BlastContext.Context.SPDesignData.NextHoleID;
                    }
                }

            }
            catch
            {
                _Manager.EntityOwner.UndoManager.AbortTransaction();
                throw;
            }
            finally
            {
                // Commits only if a transaction is still open; on the normal path this records
                // every hole as one undo step.
                if (_Manager.EntityOwner.UndoManager.InTransaction())
                {
                    _Manager.EntityOwner.UndoManager.CommitTransaction();
                }
            }

            _Started = false;
            _Manager.EditView.SetMouseRefPoint(coords);
            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            _Manager.EntityOwner.RefreshViews(false);
        }

        /// <summary>
        /// Converts the dialog angle, read as a tilt away from the viewing direction, into an
        /// absolute Angle and Bearing written back into holeData.
        /// </summary>
        private void SetAnglesInView(T3DVector rowDirection, HoleDesignData holeData)
        {
            var pvAngle = new T3DVector();
            var pvAngle1 = new T3DVector();
            var pvAngle2 = new T3DVector();

            // pvAngle2 comes from the row direction via NormalTo and the screen normal, and
            // pvAngle1 = normal × pvAngle2 is at right angles to both.
            rowDirection.NormalTo(_Manager.EditView.ScreenNormal, pvAngle2);
            pvAngle2.Normalize();
            pvAngle1 = _Manager.EditView.ScreenNormal.CrossProduct(pvAngle2);
            pvAngle1.Normalize();
            pvAngle.AssignData(pvAngle1);
            // The hole direction is sin(Angle)·pvAngle1 − cos(Angle)·normal. Angle 0 points along
            // the negative screen normal, and larger angles tilt it towards pvAngle1.
            pvAngle.Scale(System.Math.Sin(holeData.Angle));
            pvAngle1.AssignData(_Manager.EditView.ScreenNormal);
            pvAngle1.Normalize();
            pvAngle1.Scale(-System.Math.Cos(holeData.Angle));
            pvAngle.AddVector(pvAngle1);
            holeData.Angle = System.Math.PI - pvAngle.VertAngle();
            // When the new Angle is within 0.0001 of zero, the bearing comes from normal ×
            // pvAngle2 instead of the hole direction; in both cases π is added.
            if (System.Math.Abs(holeData.Angle) < 0.0001)
            {
                pvAngle1 = _Manager.EditView.ScreenNormal.CrossProduct(pvAngle2);
                holeData.Bearing = pvAngle1.HorzAngle() + System.Math.PI;
            }
            else
            {
                holeData.Bearing = pvAngle.HorzAngle() + System.Math.PI;
            }

            // A single wrap into 0..2π; for example, a bearing of −0.5 becomes 2π − 0.5 ≈ 5.78.
            if (holeData.Bearing < 0)
            {
                holeData.Bearing = 2 * System.Math.PI + holeData.Bearing;
            }

            if (holeData.Bearing > 2 * System.Math.PI)
            {
                holeData.Bearing = -2 * System.Math.PI + holeData.Bearing;
            }
        }

        public override bool ToolBusy()
        {
            return _Started;
        }
    }
}
