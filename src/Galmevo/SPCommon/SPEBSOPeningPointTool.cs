/*
 * Lets the user place EBS opening points on the plan by clicking in the view. Activating the tool
 * through OnClick shows a dialog that edits the settings held in the tool's fields. OK keeps the
 * tool open with the EBS and hole layers shown, and Cancel closes the tool. Each left click
 * converts the screen position to world coordinates, and MarkPoint creates one opening point from
 * those settings plus the blast's EBS design data, inside a single undo transaction. The Data menu
 * item reopens the dialog so the settings can be changed between clicks.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.SPCommon.Properties;
using Calnoza.WinForms;
using DevExpress.XtraBars;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Insert an EBS opening point on the plan
    /// </summary>
    public class SPEBSOpeningPointTool : BaseTool
    {
        /// <summary>
        /// These settings are copied into every opening point that MarkPoint creates. They last
        /// across clicks and change only through the dialog.
        /// </summary>
        private double _Bearing;
        private int _Horizon;

        private bool _ApplyManual;
        private bool _OpenHere  = true;
        /// <summary>
        /// Starting value that the dialog shows as the first time; it is passed on as the opening
        /// point's Offset.
        /// </summary>
        private double _Offset = 1000;

        
        public SPEBSOpeningPointTool() : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSOpeningPointTool;
            _ToolHint = StrResources.stEBSOpeningPointToolHint;
        }   

        public SPEBSOpeningPointTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSOpeningPointTool;
            _ToolHint = StrResources.stEBSOpeningPointToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                // A new Cursor is built from the embedded resource bytes each time this property
                // is read.
                MemoryStream ms = new MemoryStream(Resources.SPEBSOpeningPointTool);
                return new Cursor(ms);
            }
        }

        /// <summary>
        /// Rebuilds the right-click menu from scratch, and ClearLinks stops repeated popups from
        /// piling up items. The coordinates item is kept in _mnuCoords so that BeforePopup can sync
        /// its check state.
        /// </summary>
        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem item;

            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            item.ItemClick += mnuClose_Click;
            popup.AddItem(item);

            _mnuCoords = new BarCheckItem(_Manager._BarManager, false);
            _mnuCoords.Caption = StrResources.stCoordsBox;
            _mnuCoords.ItemClick += mnuCoords_Click;
            popup.AddItem(_mnuCoords);

            item = new BarButtonItem(_Manager._BarManager, StrResources.stEBSOpeningPointData);
            item.ItemClick += new ItemClickEventHandler(PopupData);
            popup.AddItem(item);

            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(item);
        }

        public override void BeforePopup(PopupMenu menu)
        {
            // Syncs the check mark with the manager's current coordinates setting each time the
            // menu opens.
            _mnuCoords.Checked = _Manager.ShowCoordinates;
        }

        public override void OnClick()
        {
            using (frmEditEBSOpeningPointDlg dlg = new frmEditEBSOpeningPointDlg())
            { 

                dlg.OpenHere = _OpenHere;
                dlg.FirstTime = _Offset;
                dlg.Bearing = _Bearing;

              

                // The horizon follows the active horizon only when the StrataBlasting feature and
                // EBS strata timing are both on; otherwise 0 is used.
                if (SPFeatures.StrataBlasting && BlastContext.Context.SPDesignData.EBSStrataTiming)
                {
                    _Horizon = BlastContext.Context.ActiveHorizon;
                }
                else
                {
                    _Horizon = 0;
                }
                dlg.Horizon = _Horizon;

                // On OK the settings are stored, and the EBS layer, the hole layer and the in-hole
                // nominal display are switched on. Returning here leaves the tool active for
                // clicking.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _OpenHere = dlg.OpenHere;
                    _Offset = dlg.FirstTime;
                    _Bearing = dlg.Bearing;
                    _Horizon = dlg.Horizon;
                    _ApplyManual = dlg.ApplyToManaual;

                    EnsureLayerVisible((int)SPLayerType.EBS, false);
                    EnsureLayerVisible((int)SPLayerType.Holes, true);
                    (_Manager.EntityOwner as SPBlast).HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.InholeNominal, true);
                    return;
                }

                // Cancelling the first dialog closes the tool, so the tool does not stay active
                // without confirmed settings.
                _Manager.CloseTool(this);
            }
        }

        public override void MouseDown(MouseEventArgs e)
        {
           
            if (e.Button == MouseButtons.Left)
            {
                T3DVector pt = new T3DVector();
                // ScreenToWorld fills pt in place; other mouse buttons do nothing in this tool.
                _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, pt);
                
                MarkPoint(pt);
            }
        }


        public override void MarkPoint(T3DVector coords)
        {
            // Creating the point, adding the entity and marking the add for undo all happen in one
            // transaction, so a single undo removes the point.
            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stEBSAddOpeningPoint);

            SPEBSOpeningPoint opening = new SPEBSOpeningPoint(coords, _Manager.EntityOwner.LayerManager.LayerByID((int)(SPLayerType.EBS)));
            opening.Burden = BlastContext.Context.SPDesignData.EBSHoleBurden;
            opening.Spacing = BlastContext.Context.SPDesignData.EBSHoleSpacing;
            opening.BurdenDelay = BlastContext.Context.SPDesignData.EBSBurdenDelay;
            opening.SpacingDelay = BlastContext.Context.SPDesignData.EBSSpacingDelay;
            opening.Bearing = _Bearing;
            opening.OpenHere = _OpenHere;
            opening.Offset = _Offset;
            opening.Horizon = _Horizon;
            // The flag marks the point for timing recalculation, and the blast-level timing
            // invalidation below prompts that work.
            opening.RequiresReCalc = true;
            opening.ApplyToManuallyTimed = _ApplyManual;

            _Manager.EntityOwner.AddEntity(opening, false);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(opening);
            _Manager.EntityOwner.UndoManager.CommitTransaction();

            SPBlast blast = BlastContext.Context as SPBlast;
            blast.Invalidate(SPInvalidationSet.INVLD_TIMING);
            _Manager.EntityOwner.RefreshViews(false);
        }


        /// <summary>
        /// Edits the stored settings from the popup menu. Unlike OnClick, it shows the last stored
        /// horizon rather than taking it from the active horizon, and cancelling leaves the tool
        /// open.
        /// </summary>
        private void PopupData(object sender, EventArgs e)
        {
            using (frmEditEBSOpeningPointDlg dlg = new frmEditEBSOpeningPointDlg())
            {
                dlg.OpenHere = _OpenHere;
                dlg.FirstTime = _Offset;
                dlg.Bearing = _Bearing;
                dlg.Horizon = _Horizon;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _OpenHere = dlg.OpenHere;
                    _Offset = dlg.FirstTime;
                    _Bearing = dlg.Bearing;
                    _Horizon = dlg.Horizon;
                }
            }
        }
    }
}
