/*
 * Keeps the main form's ribbon, toolbars and notification popup in step with the open project and
 * the user's preferences. UpdateEnableState derives a few flags from _Project, sets each bar
 * item's Enabled, Visibility or Down state from them, shows or hides whole bars through
 * SetBarVisibility and the stored _BarVisibility choices, and finishes through UndoStateChanged
 * and DoLockBtnCheck. AfterChangeLanguage reapplies localized resources to the form, its bars and
 * its items, then posts a culture-changed notification. ShowNotification creates the shared
 * frmTaskbarNotifier on first use via SetNotificationWindow and records the last title, message
 * and time in form fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;   
using DevExpress.XtraEditors;

using QuateLio;

using Calnoza.WinForms;


using Galmevo.CommonDesign;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon;
using Galmevo.ShotPlus.Properties;

namespace Galmevo.ShotPlus
{
    public partial class SPMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver, IProgressStatusControl, IHasToolManager
    {

        /// <summary>
        /// Safe to call with no project loaded: every access to _Project is behind projOpen, a null
        /// check, or an earlier &amp;&amp; that short-circuits. Where an item is assigned more than
        /// once, the last assignment decides its final state.
        /// </summary>
        private void UpdateEnableState()
        {
            // Read-only projects keep most viewing, printing and some export items enabled, but
            // disable anything that would write to the project.
            var projOpen = _Project != null;
            var hasSaved = projOpen && _FileName.IsNotBlank();
            var hasSelection = projOpen && _Project.SelectionCount > 0;
            var hasHoles = projOpen && _Project.Holes().Count() > 0;

            // Files
            mnuFileNewFromTemplate.Visibility = FromBool(!AppUtils.UserData.asBool("General/ShowNewBlastAssistant", true));
            mnuFileSave.Enabled = projOpen && !_Project.Readonly;
            mnuFileSaveAs.Enabled = projOpen && !_Project.Readonly;
            mnuFileSaveAsTemplate.Enabled = projOpen && !_Project.Readonly;
            mnuFileClose.Enabled = projOpen;
            mnuFileImport.Enabled = projOpen && !_Project.Readonly;
            mnuFilePrintSub.Enabled = projOpen;
            mnuFilePrintReports.Enabled = projOpen;
            mnuFilePrintView.Enabled = projOpen;
            mnuPrintMgrTool.Enabled = projOpen;
            mnuFilePrintBlastReport.Enabled = projOpen;
            mnuToolsSurveyAssessment.Enabled = projOpen;
            mnuFileImportGeoTif.Enabled = projOpen && !_Project.Readonly;
            mnuFileImportIredesPlanFile.Enabled = projOpen && !_Project.Readonly;
            mnuFileImportIredesQuality.Enabled = projOpen && !_Project.Readonly;
            mnuFileImportIredesQualityUpdate.Enabled = projOpen && !_Project.Readonly;
            mnuFileImportMonitoringPoints.Enabled = projOpen && !_Project.Readonly;
            mnuFileImportKml.Enabled = projOpen && !_Project.Readonly;
            mnuFileExport.Enabled = projOpen;
            mnuFileExportDeckTable.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportDXF.Enabled = projOpen;
            mnuFileExportEls.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportFiringDataCosines.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportFiringExtendedCosines.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportIredes.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportLeica.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportLoadSheet.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportMineSight3D.Enabled = projOpen && !_Project.Readonly;
            mnuFileMineSight3D.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportQuantities.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportStrataDepths.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportStrataPositions.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportStrataIntercepts.Enabled = projOpen && !_Project.Readonly;
            barFileExportStrataIntercepts.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportSurpac.Enabled = projOpen && !_Project.Readonly;
            mnuFileExportText.Enabled = projOpen;
            mnuFileExportKml.Enabled = projOpen;

            mnuFileExportProfileLogs.Enabled = projOpen;
            mnuFileMerge.Enabled = projOpen && !_Project.Readonly;

            // Edit
            mnuEditCut.Enabled = projOpen & hasSelection && !_Project.Readonly;
            mnuEditCopy.Enabled = projOpen & hasSelection && !_Project.Readonly;
            mnuEditPaste.Enabled = projOpen && _Project.PasteAvailable() && !_Project.Readonly;
            mnuEditDelete.Enabled = projOpen && hasSelection & !_Project.Readonly;
            mnuEditEdit.Enabled = projOpen && hasSelection & !_Project.Readonly;
            mnuEditBlastOutcomes.Enabled = projOpen && !_Project.Readonly;
            mnuEditCopyImage.Enabled = projOpen;
            // On Edit.
            mnuEditDesignData.Enabled = projOpen && !_Project.Readonly;
            // This second assignment replaces the selection-based value set on mnuEditEdit a few
            // lines above, so Edit depends only on an open, writable project.
            mnuEditEdit.Enabled = projOpen && !_Project.Readonly;
            mnuEditProperties.Enabled = projOpen && !_Project.Readonly;
            // Undo and Redo get a provisional value here; UndoStateChanged near the end of this
            // method overwrites both from the undo list.
            mnuEditRedo.Enabled = projOpen && !_Project.Readonly; ;
            mnuEditResourceAvailability.Enabled = projOpen;
            mnuEditResourceCostScheme.Enabled = projOpen && !_Project.Readonly;
            mnuCalculationsProjectCosts.Enabled = projOpen;
            mnuEditSelect.Enabled = projOpen;
            mnuEditSelectAll.Enabled = projOpen;
            mnuEditSelectInvert.Enabled = projOpen;
            mnuEditSelectExactly.Enabled = projOpen;
            mnuEditSelectLike.Enabled = projOpen;
            mnuEditSelectNone.Enabled = projOpen;
            mnuEditSelectReverseOrder.Enabled = projOpen;
            mnuEditTemplates.Enabled = true;
            mnuEditUndo.Enabled = projOpen && !_Project.Readonly;
            
            //  view
            mnuView.Enabled = projOpen;
            mnuViewRowCheckView.Enabled = projOpen;
            mnuViewFlyThru.Enabled = false;
            mnuViewSectionView.Enabled = projOpen;
            mnuFrontRowTool.Enabled = projOpen;
            mnuViewSetBlastOrientation.Enabled = projOpen;
            mnuViewSummaryBlock.Enabled = projOpen;
            // Down shows the toggle as pressed, so the button reflects the project setting rather
            // than being enabled or disabled.
            mnuViewSummaryBlock.Down = _Project != null && _Project.UserSettings.SummaryBlockPosition != 0; // 0: the summary block is not shown

            // Tools
            mnuCalculations.Enabled = projOpen;
            mnuToolsVibrationAnalysis.Enabled = _Project != null && !_Project.Readonly;
            mnuToolsRockManager.Enabled = _Project != null && !_Project.Readonly;
            mnuToolsAutoLoading.Enabled = projOpen;
            mnuToolsAutoLoadingApply.Enabled = projOpen && !_Project.Readonly;
            mnuToolsAutoloadingClear.Enabled = projOpen && !_Project.Readonly;
            mnuToolsAutoloadingEdit.Enabled = projOpen;
            mnuToolsAutoLoadingInitiationRules.Enabled = projOpen && !_Project.Readonly;
            mnuToolsLoadingReapply.Enabled = projOpen && !_Project.Readonly;
            mnuToolsApplyInitRules.Enabled = projOpen && !_Project.Readonly;
            mnuToolsConvert.Enabled = projOpen && !_Project.Readonly;
            mnuToolsCrossSection.Enabled = projOpen && !_Project.Readonly;
            mnuToolsEBS.Enabled = projOpen && !_Project.Readonly;
            mnuToolsHoles.Enabled = projOpen && !_Project.Readonly;
            mnuToolsProducts.Enabled = projOpen && !_Project.Readonly;
            mnuToolsProducts.Visibility = BarItemVisibility.Always;
            mnuToolsRows.Enabled = projOpen && !_Project.Readonly;
            mnuToolsGeneralFunctions.Enabled = projOpen && !_Project.Readonly;
            mnuToolsSurfaces.Enabled = projOpen && !_Project.Readonly;
            mnuToolsTies.Enabled = projOpen && !_Project.Readonly;
            mnuToolsSurveyStations.Enabled = projOpen && !_Project.Readonly;


            // EBS
            mnuToolsEBSEditIncrements.Enabled = projOpen && !_Project.SPDesignData.EBSUseOffsets;

            // View / Bounds
            mnuToolsGeneralCreateBlastBounds.Enabled = projOpen &&  hasHoles;

            // BlasterIQ
            mnuCalculationsBlis.Enabled = true;
            mnuBlastIQAvm.Enabled = projOpen && !_Project.Readonly;
            mnuCosmosExportDrillPlan.Enabled = projOpen && !_Project.Readonly;
            mnuCosmosImportDrillPlan.Enabled = projOpen && !_Project.Readonly; 
            mnuBlastIqBlastReport.Enabled = projOpen && !_Project.Readonly;
            mnuBlastIQBlastProperties.Enabled = projOpen && !_Project.Readonly;
            mnuBlastIQEditActualLoading.Enabled = projOpen && !_Project.Readonly;
            mnuBlastIQSetSiteAndResources.Enabled = projOpen && !_Project.Readonly;
            mnuBlastiqMoveHoles.Enabled = projOpen && !_Project.Readonly;
            mnuBlastIQExportHoleHistories.Enabled = projOpen && !_Project.Readonly;
            mnuBlastIQExportDeckHistories.Enabled= projOpen && !_Project.Readonly;
            mnuBlastIQImportFiredHolePositions.Enabled = projOpen && !_Project.Readonly;
            // The three Helix items depend on the project's default values, not on read-only
            // state.
            mnuBlastIQSelectHelixSite.Enabled = projOpen && _Project.SPDefaultValues.IsIkonDigital();
            mnuBlastIQDownloadHelixFile.Enabled = projOpen && _Project.SPDefaultValues.IsIkonDigital();
            mnuBlastIQUploadHelixFile.Enabled = projOpen && _Project.SPDefaultValues.IsIkonDigital();
            mnuToolsBlisLogoff.Enabled = true;

            // Holes
            mnuToolsHoleFindHoles.Enabled = projOpen;
            mnuToolsHolesFindHolesByID.Enabled = projOpen;
            mnuToolsHolesFindHolesByEBSInitID.Enabled = projOpen && !SPFeatures.PyrotechnicsOnly;
            mnuToolsHolesFindHolesEmpty.Enabled = projOpen;
            mnuToolsHolesFindHolesMisfires.Enabled = projOpen;
            mnuToolsHolesFindHolesUnprogrammedEBSInits.Enabled = projOpen && !SPFeatures.PyrotechnicsOnly;
            mnuToolsHolesFindHolesNext.Enabled = projOpen;
            mnuToolsHolesDeleteOutsidePolygon.Enabled = projOpen;

            // Every tool is switched on or off together first; the per-tool assignments below then
            // narrow that for individual tools.
            _ToolManager.SetEnableAllTools(projOpen);
            // Tools
            // Hide EBS init tools if project uses Block fire 
            bool showEBSTools = projOpen &&
                (_Project.SPDefaultValues.EBSBlasterModel == CommonDesign.CDDefinitions.EBSBlasterType.Pyrotechnics ||
                BlastContext.Context.SPDefaultValues.EBSBlasterModel == CommonDesign.CDDefinitions.EBSBlasterType.Block);

            // Only hide EBS components
            mnuIkonLoggerTool.Enabled = !SPFeatures.PyrotechnicsOnly && projOpen && !_Project.Readonly && !showEBSTools;
            mnuTieTool.Enabled = projOpen && !_Project.Readonly && !showEBSTools;
            mnuDummyTool.Enabled = projOpen && !_Project.Readonly && !showEBSTools;

            mnuTieTool.Visibility = FromBool(projOpen && !showEBSTools);            
            mnuDummyTool.Visibility = FromBool(projOpen && !_Project.Readonly && !showEBSTools);
            mnuEncodingPathTool.Visibility = FromBool(projOpen && !_Project.Readonly && showEBSTools);

            mnuLeadinTool.Enabled = projOpen && !_Project.Readonly && !showEBSTools;
            mnuLeadinTool.Visibility = FromBool(projOpen && !showEBSTools);
            mnuInHoleDetLoadingTool.Visibility = FromBool(projOpen && !_Project.Readonly && !showEBSTools);

            mnuTableView.Enabled = projOpen;

            // Survey

            mnuUnlockHoles.Enabled = projOpen && SPFeatures.BlastSurvey && !_Project.Readonly;
            mnuLockHolesTool.Enabled = projOpen && SPFeatures.BlastSurvey && !_Project.Readonly;

            // Tools
            barButtonTargetRadius.Enabled = projOpen;

            // Drawing
            mnuVolumeCalculatorMode3.Enabled = projOpen;

            // Drawing tool visibility changes only while a project is open; with no project the
            // tools keep whatever visibility they had, and the drawing bar itself is hidden below.
            if (projOpen)
            {
                // Drawing tools
                mnuPointTool.Visibility = FromBool(!_Project.Readonly);
                mnuTextTool.Visibility = FromBool(!_Project.Readonly);
                mnuArrowTool.Visibility = FromBool(!_Project.Readonly);
                mnuPolyLineTool.Visibility = FromBool(!_Project.Readonly);
                mnuPolyGonTool.Visibility = FromBool(!_Project.Readonly);
                mnuCircleTool.Visibility = FromBool(!_Project.Readonly);
                mnuNorthPointTool.Visibility = FromBool(!_Project.Readonly);
                mnuLoadingTool.Visibility = FromBool(!_Project.Readonly); 
            }

            // _UserSetBarVisibility is false only for the span of these SetBarVisibility calls and
            // is set back to true straight after them.
            _UserSetBarVisibility = false;
            // Set bar visibility
            SetBarVisibility(barDrawingTools, projOpen);
            SetBarVisibility(barViewTools, projOpen);
            SetBarVisibility(barSurveyTools, projOpen && !_Project.Readonly);
            SetBarVisibility(barBlastDesignTools, projOpen && !_Project.Readonly);
            SetBarVisibility(barLoadingTools, projOpen);
            // The EBS bar also needs a build that is not pyrotechnics-only. For example, with an
            // open writable project but PyrotechnicsOnly set, the condition is false and the bar
            // is hidden whatever the stored preference says.
            SetBarVisibility(barEBSTools, projOpen && !_Project.Readonly && !SPFeatures.PyrotechnicsOnly);
            SetBarVisibility(barBlastManagement, projOpen);
            SetBarVisibility(barBlastIqTools, projOpen && !_Project.Readonly);
            _UserSetBarVisibility = true;

            // These later assignments override the values set in the BlastIQ section above, so
            // these items end up depending on projOpen alone, and read-only projects leave them
            // enabled.
            mnuToolsBlisLogoff.Enabled = true;
            mnuCosmosExportDrillPlan.Enabled = projOpen;
            mnuCosmosImportDrillPlan.Enabled = projOpen;

            // CYAN Tools
            mnuBlastiqMoveHoles.Enabled = projOpen;
            
            mnuBlastIQSetSiteAndResources.Enabled = projOpen;
            mnuBlastIQExportHoleHistories.Enabled = projOpen;
            mnuBlastIQExportDeckHistories.Enabled = projOpen;
            mnuBlastIQBlastProperties.Enabled = projOpen;
            mnuBlastIQImportFiredHolePositions.Enabled = projOpen;
            mnuBlastIqBlastReport.Enabled = projOpen;
            // Runs after the earlier Undo and Redo assignments so that the undo manager's state is
            // what remains.
            UndoStateChanged();
            DoLockBtnCheck();
            mnuSnapToObject.Enabled = projOpen && !_Project.Readonly;

            // Turns grid snapping off when the stored snap-to-objects preference is on, so both
            // snap modes are not left active together. The non-short-circuit & evaluates both
            // sides.
            if (AppUtils.UserData.NavigatePath("").asBool("General/SnapObjects") & glControl1.SnapToGrid)
            {
                glControl1.SnapToGrid = false;
            }

            // Manage layer windows
            mnuViewLayerManager.Enabled = projOpen; 
            mnuViewFilterAndSearch.Enabled = projOpen;

            // Syncs the toggle's pressed state with the viewport's current grid display.
            mnuViewGrid.Down = glControl1.ShowGrid;

        }
       
        /// <summary>
        /// A bar is shown only if all three hold: the caller's condition, at least one visible link
        /// on the bar, and the user's saved visibility for that bar in _BarVisibility. The link
        /// check keeps a bar with nothing to show hidden even when both other conditions allow it.
        /// </summary>
        private void SetBarVisibility(Bar bar, bool condition)
        {
            bar.Visible = condition && bar.VisibleLinks.Count > 0
                && _BarVisibility[bar];
        }

        /// <summary>
        /// Both items start disabled so that with no project they stay off. Otherwise Enabled
        /// follows CanUndo and CanRedo, and each hint joins a localized prefix, a space and the
        /// next action's description. SetModified is called only when a project exists.
        /// </summary>
        private void UndoStateChanged()
        {
            // Enable Undo & Redo menus according to the current Undo list.
            mnuEditUndo.Enabled = false;
            mnuEditRedo.Enabled = false;

            if (_Project == null)
                return;

            mnuEditUndo.Enabled = _Project.UndoManager.CanUndo();
            mnuEditUndo.Hint = StrResources.stUndo + " " + _Project.UndoManager.NextUndoDescription();

            mnuEditRedo.Enabled = _Project.UndoManager.CanRedo();
            mnuEditRedo.Hint = StrResources.stRedo + " " + _Project.UndoManager.NextRedoDescription();

            SetModified();
        }

        /// <summary>
        /// Reloads every localized string and property for the current UI culture without
        /// recreating the form.
        /// </summary>
        private void AfterChangeLanguage()
        {
            // UI preferences are saved before the resources are reapplied, and RememberForm(false)
            // is called after, on either side of the reset, because ApplyResources can overwrite
            // layout properties as well as text.
            _UIPrefs.Save();

            // Layout is suspended so the many property changes below cause one layout pass at
            // ResumeLayout instead of one per change.
            SuspendLayout();
            ComponentResourceManager resources = new ComponentResourceManager(this.GetType());
            resources.ApplyResources(this, "$this");

            SetFormCaption();

            QuateLio.LocalizationMgr.RefreshControlResources(resources, this);

            // Bars take their resources under their BarName key and bar items under their Name
            // key.
            foreach (Bar bar in barManager1.Bars)
            {
                resources.ApplyResources(bar, bar.BarName);
            }

            foreach (BarItem barItem in barManager1.Items)
            {
                resources.ApplyResources(barItem, barItem.Name);
            }

            // The error contact address is localized as well, so it is refreshed along with the UI
            // text.
            AppUtils.ErrorEmail = Galmevo.ShotPlus.Properties.StrResources.stErrorEmail;
            ResumeLayout();

            _UIPrefs.RememberForm(false);
            // Posted last, once the form's own resources are updated, so observers react to the
            // new culture.
            NotificationMgr.PostNotification(new NotificationCultureChanged());
        }

        /// <summary>
        /// The notifier is created once and reused. The background image is applied only on that
        /// first creation; later calls with a different image leave the existing window unchanged.
        /// The close-button point and the title and content rectangles are fixed pixel positions.
        /// </summary>
        private void SetNotificationWindow(Bitmap backgroundImage =null)
        {
            if (frmTaskbarNotifier == null)
            {
                frmTaskbarNotifier = new TaskbarNotifier();
                frmTaskbarNotifier.SetBackgroundBitmap(backgroundImage, null);
                frmTaskbarNotifier.SetCloseBitmap(Color.FromArgb(255, 0, 255), new Point(306, 40));
                frmTaskbarNotifier.TitleRectangle = new Rectangle(176, 34, 125, 28);
                frmTaskbarNotifier.ContentRectangle = new Rectangle(120, 63, 183, 50);
                frmTaskbarNotifier.CloseClickable = true;
            }
        }
            
        /// <summary>
        /// If a notification is already showing, the new one is dropped: it is neither displayed
        /// nor recorded in the last-notification fields.
        /// </summary>
        private void ShowNotification(string title, string msg, Bitmap backgroundImage =null)
        {
            SetNotificationWindow( backgroundImage);

            if(!frmTaskbarNotifier.Visible)
            {
                // The popup is anchored at the bottom-right of the form's client area in screen
                // coordinates.
                Point p = this.PointToScreen(new Point(
                    this.ClientRectangle.Right, this.ClientRectangle.Bottom));

                // check for MDI client
                foreach (Control control in this.Controls)
                {
                    // When the form hosts an MDI client, the anchor moves to the first one found,
                    // one pixel above its bottom edge.
                    if (control is MdiClient)
                    {
                        p = control.PointToScreen(new Point(
                            control.ClientRectangle.Right,
                            control.ClientRectangle.Bottom - 1));
                        break;
                    }
                }
                // The last title, message and time are recorded whether the popup or the status
                // bar shows the message.
                _LastTaskbarNotifierCaption = title;
                _LastTaskbarNotifierMessage = msg;
                _LastTaskbatNotifierTime = DateTime.Now; 
                // With the ShowAlerts preference off (default on), only the message goes to the
                // status bar and the title is not shown.
                if (AppUtils.UserData.asBool("General/ShowAlerts", true))
                    frmTaskbarNotifier.Show(title, msg, 100, 30000, 500, p);
                else
                    SetStatus(msg);

                // The notification button and its timer are enabled on both paths.
                barButtonNotification.Enabled = true;
                timerNotificationMsg.Enabled = true;
            }           

        }

    }
}
