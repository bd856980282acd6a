/*
 * Adds a baseline to the blast with two left clicks in the edit view. The first click snaps the
 * point to a target and the grid, stores it in _Point1 and starts a rubber-band line. MouseMove
 * then redraws the view so AfterRender draws that line from the first click's screen position to
 * the cursor. The second click goes to MarkPoint, which builds the baseline on layer 12 as one
 * undo step, posts a notification and ends the entry. Clicking the tool, closing it or cancelling
 * clears the pending first point, and ToolBusy reports whether one is pending.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Two-click tool that adds a baseline of the blast from a start point to an end point on the
    /// baseline layer (12); the first baseline takes the main name, later ones the secondary name.
    /// </summary>
    public class SPBaselineTool : BaseTool
    {
        private bool _Started;
        private Point _Start;
        private Point _Current;
        /// <summary>
        /// Reused for every baseline; the first click copies its coordinates in with AssignData.
        /// </summary>
        private readonly T3DVector _Point1 = new T3DVector();

        public SPBaselineTool(BarItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stBaselineTool;
            _ToolHint = StrResources.stBaselineToolHint;
        }

        public override Cursor Cursor
        {
            get { return new Cursor(new System.IO.MemoryStream(Properties.Resources.SPBaselineTool)); }
        }

        public override void OnClick()
        {
            _Started = false;
            // Layer 12 is the layer MarkPoint puts new baselines on.
            EnsureLayerVisible(12, true);
        }

        public override void Closing()
        {
            _Started = false;
        }

        public override void OnCancelEntry(bool esc = false)
        {
            if (!_Started)
                return;
            _Started = false;
            // Only redraws when a line was in progress, so the rubber band disappears.
            _Manager.EditView.RefreshViewImmediate(null);
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            var coords = new T3DVector();
            // Both clicks go through the same target and grid snapping, so start and end points
            // are treated alike.
            SnapToTarget(e.Location, coords);
            _Manager.EditView.SnapPointToGrid(coords);
            if (!_Started)
            {
                _Started = true;
                _Point1.AssignData(coords);
                // Setting _Current to the start makes the rubber band zero length until the mouse
                // moves.
                _Start = _Current = e.Location;
            }
            else
            {
                MarkPoint(coords);
            }
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (!_Started)
                return;
            _Current = e.Location;
            _Manager.EditView.RefreshViewImmediate(null);
        }

        public override void AfterRender(EVOpenGLControl control)
        {
            if (_Started)
                _Manager.EditView.DrawPolyline(new List<Point> { _Start, _Current }, 1);
        }

        public override void MarkPoint(T3DVector coords)
        {
            var blast = _Manager.EntityOwner as SPBlast;
            var data = new BaselineDesignData();
            // The first baseline keeps the name BaselineDesignData starts with; any later one gets
            // the secondary name.
            if (blast.Baselines.Count > 0)
                data.Name = StrResources.stSecondaryBaselineName;
            data.LeftMarkerName = blast.SPDefaultValues.LeftMarkerID;
            data.RightMarkerName = blast.SPDefaultValues.RightMarkerID;

            // Creating, layering, adding and marking the baseline between these calls makes them a
            // single undo step.
            blast.UndoManager.BeginTransaction(StrResources.stUndoAddBaseline);
            var baseline = new SPBaseline(_Point1, coords, data);
            baseline.Layer = blast.LayerManager.LayerByID(12);
            blast.AddEntity(baseline, false);
            baseline.Invalidate(UndoOperation.UndoOperationType.Add);
            blast.UndoManager.MarkForAddUndo(baseline);
            blast.UndoManager.CommitTransaction();
            NotificationMgr.PostNotification(new NotificationAddDeleteEntity(baseline));

            // Clearing the flag means the next click starts a new baseline; the end point becomes
            // the mouse reference point.
            _Started = false;
            _Manager.EditView.SetMouseRefPoint(coords);
            blast.RefreshViews();
        }

        public override bool ToolBusy()
        {
            return _Started;
        }
    }
}
