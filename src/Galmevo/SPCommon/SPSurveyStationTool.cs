/*
 * Places survey stations in the edit view, one per left click. OnClick prepares the shared
 * _SurveyStationData: it takes the elevation from the first selected BasePoint and, when the owner
 * is an SPBlast, the three target heights from the blast's user settings, then shows the station
 * dialog, which receives that data by reference. Each left MouseDown turns the screen position
 * into a snapped world point and hands it to MarkPoint, which builds a station from the shared
 * data. The tool keeps no state between clicks, so a click is never half-entered.
 */
using System.IO;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Places one survey station per left click, using the settings chosen in the station dialog.
    /// </summary>
    public class SPSurveyStationTool : BaseTool
    {
        /// <summary>
        /// One data object serves every click of an activation and outlives it, so dialog values
        /// carry over; OnClick overwrites only the elevation and, for a blast, the target heights.
        /// </summary>
        private SPSurveyStationDesignData _SurveyStationData = new SPSurveyStationDesignData();

        public SPSurveyStationTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stSurveyPointTool;
            _ToolHint = StrResources.stSurveyPointToolHint;
        }

        public SPSurveyStationTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stSurveyPointTool;
            _ToolHint = StrResources.stSurveyPointToolHint;
        }

        public override System.Windows.Forms.Cursor Cursor
        {
            get
            {
                var _ = new System.IO.MemoryStream(global::Galmevo.SPCommon.Properties.Resources.SurveyStationTool);
                return new System.Windows.Forms.Cursor(_);
            }
        }

        /// <summary>
        /// The menu has no Cancel Entry item, because each click places its station at once.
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
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(item);
        }

        public override void BeforePopup(PopupMenu menu)
        {
            // The check item is created unchecked, so it is synced here on each opening to show
            // the manager's current coordinate setting.
            _mnuCoords.Checked = _Manager.ShowCoordinates;
        }

        public override void MouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                var coords = new T3DVector();
                // The screen point goes to world coordinates first, and SnapToTarget may then
                // adjust them before the station is placed.
                _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, coords);
                SnapToTarget(e.Location, coords);
                MarkPoint(coords);
            }
        }

        public override void MouseStill(System.Windows.Forms.MouseEventArgs e)
        {
            // Hover events can arrive while the manager, its view or its owner is unset; they are
            // ignored then.
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;
            base.MouseStill(e);
            SnapToTarget(e.Location);
        }

        public override void MouseMove(System.Windows.Forms.MouseEventArgs e)
        {
        }

        public override void MouseUp(System.Windows.Forms.MouseEventArgs e)
        {
        }

        public override void MouseClick(System.Windows.Forms.MouseEventArgs e)
        {
        }

        public override void OnClick()
        {
            //Check if the user has selected an entity that provides the Z value for the new survey point        
            foreach (BaseEntity entity in _Manager.EntityOwner.Selected())
            {
                // Only BasePoint entities carry the Coords.Z used here; other selected entities
                // are skipped.
                if (entity is BasePoint)
                {
                    _SurveyStationData._Elevation = (entity as BasePoint).Coords.Z;
                    break; //only take the first one...
                }
            }

            // set default target height values
            if (_Manager.EntityOwner is SPBlast)
            {
                // Other owner types leave the target heights as they were in the shared data.
                _SurveyStationData._TargetHeight1 = (_Manager.EntityOwner as SPBlast).UserSettings.TargetHeight1;
                _SurveyStationData._TargetHeight2 = (_Manager.EntityOwner as SPBlast).UserSettings.TargetHeight2;
                _SurveyStationData._TargetHeight3 = (_Manager.EntityOwner as SPBlast).UserSettings.TargetHeight3;
            }

            // Cancelling the dialog closes the tool, but the code below still runs.
            if (!frmAddSurveyStation.Execute(AppUtils.MainForm, ref _SurveyStationData))
                _Manager.CloseTool(this);

            // The reference point takes the dialog elevation so that clicks are resolved at that
            // height.
            var p = new T3DVector();
            // The screen origin only supplies a world point; its Z is then replaced by the dialog
            // elevation.
            _Manager.EditView.ScreenToWorld(0, 0, p);
            p.Z = _SurveyStationData._Elevation;
            _Manager.SetMouseRefPoint(p, false);

            // Layer 15 holds survey stations, matching the layer used in MarkPoint.
            EnsureLayerVisible(15, true);
        }

        public override void MarkPoint(T3DVector coords)
        {
            // Every station is its own undo step.
            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stAddSurveyStation);
            // All fields come from the shared data, so every station placed in one activation gets
            // the same Name and ID.
            var SurveyStation = new SPSurveyStationClass(coords, _Manager.EntityOwner.LayerManager.LayerByID(15));
            SurveyStation.Name = _SurveyStationData._Name;
            SurveyStation.ID = _SurveyStationData._ID;
            SurveyStation.InstrumentHeight = _SurveyStationData._InstrumentHeight;
            SurveyStation.TargetHeight1 = _SurveyStationData._TargetHeight1;
            SurveyStation.TargetHeight2 = _SurveyStationData._TargetHeight2;
            SurveyStation.TargetHeight3 = _SurveyStationData._TargetHeight3;
            SurveyStation.Comment = _SurveyStationData._Comment;
            _Manager.EntityOwner.AddEntity(SurveyStation, false);

            // The station is marked for undo inside the open transaction, so undoing removes just
            // this one station.
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(SurveyStation);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            // The reference point moves to the new station, replacing the elevation point set in
            // OnClick.
            _Manager.EditView.SetMouseRefPoint(coords);
            _Manager.EntityOwner.RefreshViews(false);
        }
    }
}
