/*
 * Handles the main form's menu, toolbar and keyboard commands, working on the shared _Project and
 * redrawing its views through RefreshViews or glControl1. Every toolbar button click is first sent
 * to analytics and the session log, and buttons tagged "Tool" also go into a most-recent-first
 * list of five entries. File commands import IKN timing plans and export holes to a .map file,
 * handling each failure with its own message box. Most Cosmos handlers follow the same order: warn
 * when the blast's stored environment differs from the configured one, call
 * CheckLicenceNotRevoked, disable the Cosmos menu group, await a dialog's ExecuteAsync, pass UI
 * follow-ups to BeginInvoke, and re-enable the group in a finally block.
 */
using Calnoza.WinForms;
using Cosmos.Authentication;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Fis.Updater;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using SHOTPlus.Services;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.IkonDigital;
using Galmevo.SPCosmos.Classes;
using QuateLio;
using QuateLio;
using System;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Task = System.Threading.Tasks.Task;
using Galmevo.SPCommon.Cosmos.XApi;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

using frmAllOrSelectedDlg = Galmevo.SPCommon.Forms.frmAllOrSelectedDlg;
using frmHoleTableView = Galmevo.SPTunnels.Forms.frmHoleTableView;
namespace Galmevo.ShotPlus
{
    public partial class SPMainForm : DevExpress.XtraEditors.XtraForm, System.ComponentModel.ISynchronizeInvoke, INotifyObserver, IProgressStatusControl, IHasToolManager
    {
        #region Event handlers

        /// <summary>
        /// Only items whose runtime type is exactly BarButtonItem and that have a name are tracked,
        /// so subclasses of BarButtonItem and unnamed items are skipped. The item name is the key
        /// for both the analytics event and the session log.
        /// </summary>
        private void barManager1_ItemClick(object sender, ItemClickEventArgs e)
        {
            //Track Item Click
            if (e.Item.GetType() == typeof(DevExpress.XtraBars.BarButtonItem) && !string.IsNullOrEmpty(e.Item.Name))
            {
                AnalyticsService.Instance.TrackItemClick(this, e.Item.Name, typeof(BarButtonItem));

                AppUtils.LogSession(e.Item.Name);

                // Only buttons tagged "Tool" feed the recent-tools list. Other buttons are tracked
                // but not remembered.
                if ((string)e.Item.Tag == "Tool")
                {
                    AddRecentTools((DevExpress.XtraBars.BarButtonItem)e.Item);
                }
            }
        }

        private void mnuEditBlastOutcomes_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The dialog edits the project in place, so the views are refreshed and the form is
            // marked modified afterwards, whatever the user chose.
            frmBlastOutcomesDlg.Execute(this, _Project);
            _Project.RefreshViews(false);
            SetModified();
        }

        /// <summary>
        /// Keeps _RecentTools ordered from most to least recent and no longer than five. Example:
        /// with [A,B,C,D,E], clicking F gives [F,A,B,C,D]. With [A,B,C], clicking C gives [C,A,B].
        /// Clicking A when it is already first changes nothing, so the menu is not rebuilt.
        /// </summary>
        private void AddRecentTools(DevExpress.XtraBars.BarButtonItem item)
        {
            bool isModified = false;

            if (!_RecentTools.Contains(item))
            {
                _RecentTools.Insert(0, item);
                // The new item has just gone in at index 0, so removing the last entry drops the
                // least recently used tool and keeps the count at five.
                if (_RecentTools.Count > 5)
                    _RecentTools.RemoveAt(_RecentTools.Count - 1);
                isModified = true;
            }
            else
            {
                // Move to top of recents list.
                int index = _RecentTools.IndexOf(item);
                // Index 0 means the item is already first, so there is nothing to move and
                // isModified stays false.
                if (index > 0)
                {
                    _RecentTools.RemoveAt(index);
                    _RecentTools.Insert(0, item);
                    isModified = true;
                }
            }

            if (isModified)
            {
                // The right-click menu is built from the recent tools only while the select tool
                // is active. Under any other tool it is left as it is.
                var currentTool = _ToolManager.CurrentTool; //if we are in select mode then repopulate the right click menu
                if (currentTool == _SelectTool)
                {
                    _ToolManager.RepopulateMenu();
                }
            }

        }

       
        #region File > ImportIKN

        /// <summary>
        /// Returns true only when the importer reports success. A null or whitespace-only name
        /// returns false without touching the cursor or showing a message.
        /// </summary>
        private bool ImportIKN(string filename)
        {
            filename = filename?.Trim();
            if (!string.IsNullOrEmpty(filename))
            {
                // Every error box below uses this title, formatted with an empty argument.
                var title = string.Format(Properties.StrResources.stImportFailed, string.Empty);
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // On success, scannable and blasted holes are made visible before the views
                    // are redrawn, so the imported data can be seen right away.
                    if (Galmevo.SPCommon.Imports.ikonTimingPlanFileV1Importer.ImportFromIKNFile(this, filename))
                    {
                        //set scan surface visible & holes fired to visible, 3D zoom to site
                        _Project.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.Scannable, true);
                        _Project.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.Blasted, true);
                        _Project.RefreshViews(false);

                        return true;
                    }

                    return false;
                }
                catch (System.IO.FileNotFoundException)
                {
                    // Each catch below matches one importer failure to its own message. The
                    // specific exception types have to stay before the general Exception catch, or
                    // they would never be reached.
                    XtraMessageBox.Show(this,
                        string.Format(Properties.StrResources.stFileNotFound, filename),
                        title, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
                catch (InvalidOperationException ex)
                {
                    AppUtils.LogInfo($"Unable to import IKN file: {ex}");
                    AnalyticsService.Instance.TrackException(ex);

                    var contactSupportText = ".";

                    XtraMessageBox.Show(this,
                        string.Format(Properties.StrResources.stInvalidIKNFile, contactSupportText),
                        title, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
                catch (Galmevo.SPCommon.Imports.MissingResourceException ex)
                {
                    // The names of the missing resources are joined with commas and shown in the
                    // message.
                    XtraMessageBox.Show(this,
                        string.Format(Properties.StrResources.stImportFailedDueToMissingResources, string.Join(", ", ex.ResourceNames)),
                        title, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
                catch (Galmevo.SPCommon.Imports.InsufficientLoggersSupportedByBlasterTypeException)
                {
                    XtraMessageBox.Show(this,
                        Properties.StrResources.stImportFailedDueToBlasterType,
                        title, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
                catch (Exception ex)
                {
                    // Any other failure is logged and sent to analytics before the generic message
                    // is shown. Only this catch and the InvalidOperationException catch record the
                    // exception.
                    AppUtils.LogInfo($"Unable to import IKN file: {ex}");
                    AnalyticsService.Instance.TrackException(ex);

                    var prohibitedDetonatorsHelpText = ".";

                    XtraMessageBox.Show(this,
                        string.Format(Properties.StrResources.stImportFailed, prohibitedDetonatorsHelpText),
                        title, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
                finally
                {
                    // Runs on every return path, including the returns inside the try block and
                    // the catch blocks, so the wait cursor set above is always restored.
                    Cursor.Current = Cursors.Default;
                }

                
            }
            return false;
        }

        private void mnuFileImportIKN_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (var fileDialog = new OpenFileDialog())
            {
                fileDialog.DefaultExt = "IKN";
                var filter = Utilities.BuildFilter(Properties.StrResources.stIKNFiles, "*.IKN");
                fileDialog.Filter = filter;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The Boolean result is ignored here, because ImportIKN already shows its own
                    // error messages.
                    ImportIKN(fileDialog.FileName);
                }
            }
        }

        #endregion

        private void ExportLeica()
        {
            // The dialog sets exportAll, which chooses between all of the project's holes and only
            // the selected ones. Items that are not SPHole are filtered out in both cases.
            frmAllOrSelectedDlg.Execute(this, out var exportAll,
                string.Format(Properties.StrResources.stAllOrSelected, Properties.StrResources.stExportAsAction,
                    Properties.StrResources.stHolesWithPlural), Properties.StrResources.stHoles, true);

            // holesToExport is a lazy query. Any() runs it once to check for an empty set, and the
            // exporter runs it again.
            var holesToExport = exportAll ? _Project.Holes().OfType<SPHole>() : _Project.Selected().OfType<SPHole>();
            if (holesToExport.Any())
            {
                try
                {
                    using (var fileDialog = new SaveFileDialog())
                    {
                        fileDialog.DefaultExt = "map";
                        // The suggested file name is the project's file name without its
                        // extension.
                        fileDialog.FileName = System.IO.Path.GetFileNameWithoutExtension(_Project.FileName);
                        fileDialog.Filter = Utilities.BuildFilter(Properties.StrResources.stLeicaFiles, "*.map");

                        if (fileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Holes
                            var count = Galmevo.SPCommon.Exports.SPLeicaExporter.ExportToCsv(fileDialog.FileName,
                                holesToExport);

                            // The count shown comes back from the exporter, so it is the number of
                            // holes actually written.
                            var str = string.Format(Properties.StrResources.stHolesExported, count);

                            XtraMessageBox.Show(this, str, Properties.StrResources.stExportResults, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the save dialog or from the exporter end up here and are
                    // shown with their message, not rethrown.
                    var msg = string.Format(Properties.StrResources.stExportFailedWithMessageCheckTheLogForMoreInformation, ex.Message);
                    XtraMessageBox.Show(this, msg, Properties.StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                XtraMessageBox.Show(this, Properties.StrResources.stNoItemsSelected, Properties.StrResources.stExportResults, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void mnuFileExportLeica_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExportLeica();
        }

        #region Direct BlastIQ Integration

        /// <summary>
        /// Enables or disables the Cosmos menu commands as a group, so that no second remote
        /// operation can be started from these items while one is running.
        /// </summary>
        private void SetBlastIQUIAccess(bool enabled)
        {
            mnuCosmosExportDrillPlan.Enabled = enabled;
            mnuCosmosImportDrillPlan.Enabled = enabled;
            mnuBlastIQSetSiteAndResources.Enabled = enabled;
            mnuBlastIQBlastProperties.Enabled = enabled;
            mnuBlastiqMoveHoles.Enabled = enabled;
            mnuBlastIQExportDeckHistories.Enabled = enabled;
            mnuBlastIQExportHoleHistories.Enabled = enabled;
        }

        private async void mnuCosmosExportDrillPlan_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Every check below reads _Project, so without a project the handler does nothing.
            if (_Project == null) return;

            SetBlastIQUIAccess(false);

            try
            {

                // A mismatch between the environment stored in the blast and the configured one
                // only produces a warning. The export still goes on.
                if (_Project.BlastHeader.CosmosSettings != null &&
                    !string.IsNullOrEmpty(_Project.BlastHeader.CosmosSettings.Environment)
                   )
                {
                    if (_Project.BlastHeader.CosmosSettings.Environment != CosmosConfiguration.Environment.ToString())
                    {
                        XtraMessageBox.Show(this, string.Format(Properties.StrResources.stEnvironmentMismatch, _Project.BlastHeader.CosmosSettings.Environment), Properties.StrResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                CheckLicenceNotRevoked();

                // An empty _FileName means the project has never been saved, and the export
                // requires that it has been.
                if (string.IsNullOrWhiteSpace(_FileName))
                {
                    XtraMessageBox.Show(Properties.StrResources.stCosmosExportMustSave, Properties.StrResources.stWarning);
                    return;
                }

                // All holes must have an ID before the plan is created, so one hole with an empty
                // or whitespace ID stops the export here.
                if (_Project.Holes().Any(x => string.IsNullOrWhiteSpace(x.HoleID)))
                {
                    //this is a blocker since it would be a hard when we go create the plan, possibly after a long delay
                    XtraMessageBox.Show(Properties.StrResources.stCosmosExportHolesWithNoId, Properties.StrResources.stWarning);
                    return;
                }

                // The export dialog opens only when CheckSave returns 2 or more.
                if (CheckSave() >= 2)
                {
                        await Cosmos.XApi.frmExportPlan2.ExecuteAsync(this, _Project)
                            .ContinueWith(t =>
                            {
                                // A ContinueWith without a scheduler may run off the UI thread, so
                                // menu state is changed through BeginInvoke.
                                BeginInvoke(new MethodInvoker(() =>
                                {
                                    SetBlastIQUIAccess(true);
                                }));
                            });
                }
            }
            finally
            {
                // Re-enables the menu group on every exit, including the early returns and
                // exceptions above.
                SetBlastIQUIAccess(true);
            }
        }

        private async void mnuCosmosImportDrillPlan_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null) return;

            SetBlastIQUIAccess(false);

            try
            {

                // The null-conditional means a missing CosmosSettings object is treated like an
                // empty environment, so no warning is shown.
                if (!string.IsNullOrEmpty(_Project.BlastHeader.CosmosSettings?.Environment))
                {
                    if (_Project.BlastHeader.CosmosSettings?.Environment != CosmosConfiguration.Environment.ToString())
                    {
                        XtraMessageBox.Show(this, String.Format(Galmevo.ShotPlus.Properties.StrResources.stEnvironmentMismatch, _Project.BlastHeader.CosmosSettings?.Environment), Properties.StrResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                CheckLicenceNotRevoked();

                await Cosmos.XApi.frmImportPlan2.ExecuteAsync(this, _Project).ContinueWith(t =>
                {
                    // The undo state is refreshed only when the import task finished without an
                    // exception and returned true.
                    if (t.Exception == null && t.Result)
                    {
                        BeginInvoke(new Action(UndoStateChanged));
                        BeginInvoke(new MethodInvoker(() => { SetBlastIQUIAccess(true); }));
                    }
                });
            }
            finally
            {
                SetBlastIQUIAccess(true);
            }
        }

        private async void mnuBlastIQSetSiteAndResources_ItemClick(object sender, ItemClickEventArgs e)
        {
            await BlastIQSetSiteAndResources();
        }

        /// <summary>
        /// Returns false when there is no project. Otherwise it warns on an environment mismatch,
        /// checks the licence, and returns the result of the site selection.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> BlastIQSetSiteAndResources()
        {
            if (_Project == null) return false;

            if (_Project.BlastHeader.CosmosSettings != null &&
                !string.IsNullOrEmpty(_Project.BlastHeader.CosmosSettings.Environment))
            {
                if (_Project.BlastHeader.CosmosSettings.Environment != CosmosConfiguration.Environment.ToString())
                {
                    XtraMessageBox.Show(this,
                        string.Format(Galmevo.ShotPlus.Properties.StrResources.stEnvironmentMismatch,
                            _Project.BlastHeader.CosmosSettings.Environment),
                        Properties.StrResources.stBlastIQInvalidProducts, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
            }

            CheckLicenceNotRevoked();

            return await SetSiteAndResourcesInternal();
        }

        private async System.Threading.Tasks.Task<bool> SetSiteAndResourcesInternal()
        {
            // The wait form stays open only for the reachability check and is closed before either
            // site dialog is shown.
            SplashScreenManager.ShowForm(this, typeof(frmWaitDialog), false, false, false);
            SplashScreenManager.Default.SetWaitFormCaption(Properties.StrResources.stIsCosmosReachable);
            var reachable = await CosmosAuthenticator.Instance.CosmosReachable();
            SplashScreenManager.CloseForm();
            if (!reachable)
            {
                // When the service cannot be reached, the site is picked from cached data, and
                // that dialog's result becomes the return value.
                return Cosmos.XApi.frmPickCachedCountrySite.Execute(this, _Project);
            }
            Cosmos.XApi.frmPickCountrySite.Execute(this, _Project);
            // When the service can be reached, the result is true whatever the user did in the
            // country/site dialog.
            return true;
        }

        private async void mnuBlastIQPlanNotes_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Notes are handled only after a site and resources are set. A false result, including
            // when there is no project, leaves everything as it is.
            if (await BlastIQSetSiteAndResources())
            {
                // A blast linked to its plan sends its notes to the plan and lists the plan's
                // notes (ManagePlanNotes); otherwise they are kept in the blast until then.
                if ((_Project.BlastHeader.CosmosSettings?.PlanID ?? Guid.Empty) != Guid.Empty)
                {
                    ManagePlanNotes();
                    return;
                }
                Cosmos.XApi.frmDrillRigNotes.Execute(this, _Project);
                // Notes kept in the blast change the project itself, so it is marked modified.
                _Project.SetModified();
            }
        }

        private async void mnuBlastIQBlastProperties_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            CheckLicenceNotRevoked();

            // Blast properties need a site and a plan. Missing settings, or an empty SiteID or
            // PlanID, stop the command before the menu group is disabled.
            if (_Project.BlastHeader.CosmosSettings == null || _Project.BlastHeader.CosmosSettings.SiteID == Guid.Empty || _Project.BlastHeader.CosmosSettings.PlanID == Guid.Empty)
            {
                XtraMessageBox.Show(Properties.StrResources.stBlastIQMissingIdentifiers);
                return;
            }

            SetBlastIQUIAccess(false);

            try
            {
                await Galmevo.SPCommon.Cosmos.XApi.frmBlastManagement.ExecuteAsync(this, _Project).ContinueWith(t =>
                {
                    if (t.Exception == null && t.Result)
                    {
                        BeginInvoke(new Action(UndoStateChanged));
                        BeginInvoke(new MethodInvoker(() =>
                        {
                            SetBlastIQUIAccess(true);
                        }));
                    }
                });
            }
            finally
            {
                SetBlastIQUIAccess(true);
            }
        }

        private async void mnuBlastiqMoveHoles_ItemClick(object sender, ItemClickEventArgs e)
        {
            CheckLicenceNotRevoked();

            // Moving holes between plans works on the current selection, so at least one selected
            // SPHole is required.
            if (!_Project.Selected().OfType<SPHole>().Any())
            {
                XtraMessageBox.Show(this, Properties.StrResources.stBlastIQMoveHolesNothingSelected,
                    Properties.StrResources.stWarning);
                return;
            }

            SetBlastIQUIAccess(false);

            try
            {
                await Galmevo.SPCommon.Cosmos.XApi.frmMoveHolesBetweenPlansWizard2.ExecuteAsync(this, _Project).ContinueWith(t =>
                {
                    if (t.Exception == null && t.Result)
                    {
                        // A successful move can change the project's data file, so _FileName is
                        // taken from DataFileMgr. The UI updates are then queued with BeginInvoke,
                        // and they run in the order they were queued.
                        _FileName = _Project.DataFileMgr.Filename;
                        BeginInvoke(new Action(UndoStateChanged));
                        BeginInvoke(new Action(SetFormCaption));
                        BeginInvoke(new Action(SetModified));
                        BeginInvoke(new Action(UpdateEnableState));
                    }
                });
            }
            finally
            {
                SetBlastIQUIAccess(true);
            }
        }

        private void mnuBlastIQExportHoleHistories_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Histories can be fetched only for a blast linked to a site and a plan. Otherwise the
            // "history empty" message is shown and nothing is exported.
            if (_Project?.BlastHeader?.CosmosSettings == null ||
                _Project?.BlastHeader?.CosmosSettings.SiteID == Guid.Empty ||
                _Project?.BlastHeader?.CosmosSettings.PlanID == Guid.Empty)
            {
                XtraMessageBox.Show(Properties.StrResources.stCosmosHoleMeasurementHistoryEmpty);
                return;
            }

            // A false result from the fetch dialog shows an error message, but the save dialog
            // below still opens.
            var result = frmImportHoleHistories.Execute(this, _Project);
            if (!result)
            {
                XtraMessageBox.Show(Properties.StrResources.stCosmosHoleMeasurementException);
            }

            using (var savedlg = new SaveFileDialog())
            {
                savedlg.Filter = Utilities.BuildFilter(Properties.StrResources.stCsvFiles, "*.csv");
                savedlg.DefaultExt = "csv";
                if (savedlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The CSV is written from the project's data once the user confirms a file
                    // name. Cancelling the dialog writes nothing.
                    _Project.ExportHoleHistories(savedlg.FileName);
                }
            }
        }

        private void mnuBlastIQExportDeckHistories_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project?.BlastHeader?.CosmosSettings == null ||
                _Project?.BlastHeader?.CosmosSettings.SiteID == Guid.Empty ||
                _Project?.BlastHeader?.CosmosSettings.PlanID == Guid.Empty)
            {
                XtraMessageBox.Show(Properties.StrResources.stCosmosHoleMeasurementHistoryEmpty);
                return;
            }

            // Unlike the hole-history export, this command also warns when the stored environment
            // differs from the configured one. It goes on either way.
            if (!string.IsNullOrEmpty(_Project.BlastHeader.CosmosSettings.Environment))
            {
                if (_Project.BlastHeader.CosmosSettings.Environment != CosmosConfiguration.Environment.ToString())
                {
                    XtraMessageBox.Show(this, String.Format(Properties.StrResources.stEnvironmentMismatch, _Project.BlastHeader.CosmosSettings.Environment), Properties.StrResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            var result = frmImportDeckHistories.Execute(this, _Project);
            if (!result)
            {
                XtraMessageBox.Show(Properties.StrResources.stCosmosHoleMeasurementException);
            }

            using (var savedlg = new SaveFileDialog())
            {
                savedlg.Filter = Utilities.BuildFilter(Properties.StrResources.stCsvFiles, "*.csv");
                savedlg.DefaultExt = "csv";
                if (savedlg.ShowDialog(this) == DialogResult.OK)
                {
                    _Project.ExportDeckHistories(savedlg.FileName);
                }
            }
        }

        private async void mnuBlastIQImportFiredHolePositions_ItemClick(object sender, ItemClickEventArgs e)
        {
            CheckLicenceNotRevoked();

            // After a successful import of hole positions, the 3D view is zoomed to show
            // everything. The zoom runs on the UI thread through BeginInvoke.
            await Cosmos.XApi.frmImportHolePositions2.ExecuteAsync(this, _Project).ContinueWith(t =>
            {
                if (t.Exception == null && t.Result)
                {
                    BeginInvoke(new MethodInvoker(() => { this.glControl1.ZoomAll(); }));
                }
            });
        }

        private async void mnuBlastIQSelectHelixSite_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            SetBlastIQUIAccess(false);

            try
            {
                // The menu group is re-enabled when the site dialog finishes, whatever its
                // outcome, and again in the finally block.
                await frmIkonDigitalSelectSite.ExecuteAsync(this, _Project).ContinueWith(t =>
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        SetBlastIQUIAccess(true);
                    }));
                });
            }
            finally
            {
                SetBlastIQUIAccess(true);
            }
        }

        private async void mnuBlastIQUploadHelixFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            SetBlastIQUIAccess(false);

            try
            {
                await frmIkonDigitalUploadHelix.ExecuteAsync(this, _Project).ContinueWith(t =>
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        SetBlastIQUIAccess(true);
                    }));
                });
            }
            finally
            {
                SetBlastIQUIAccess(true);
            }
        }

        private async void mnuBlastIQDownloadHelixFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            SetBlastIQUIAccess(false);

            try
            {
                // The third argument, true, is passed to the download dialog as it stands.
                await frmIkonDigitalDownloadHelix.ExecuteAsync(this, _Project, true).ContinueWith(t =>
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        SetBlastIQUIAccess(true);
                    }));
                });
            }
            finally
            {
                SetBlastIQUIAccess(true);
            }
        }
        #endregion Direct BlastIQ Integration


        #endregion Event handlers

        private void mnuToolsSurveyStations_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            frmSurveyStationsManager.Execute(this, _Project);
        }


        #region MENU COMMANDS

        private void mnuTextBigger_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl1.IncreaseFontSize();
        }

        
        #endregion

       

        
        /// <summary>
        /// Ctrl+1 to Ctrl+5 switch the 3D view to the saved view with the same index. The number
        /// keys without Ctrl, and all other keys, are ignored.
        /// </summary>
        private void frmMainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch(e.KeyCode)
            {
                case Keys.D1:
                    if (e.Control)
                    {
                        glControl1.SetViewByIndex(1);
                    }
                    break;

                case Keys.D2:
                    if (e.Control)
                    {
                        glControl1.SetViewByIndex(2);
                    }
                    break;

                case Keys.D3:
                    if (e.Control)
                    {
                        glControl1.SetViewByIndex(3);
                    }
                    break;

                case Keys.D4:
                    if (e.Control)
                    {
                        glControl1.SetViewByIndex(4);
                    }
                    break;

                case Keys.D5:
                    if (e.Control)
                    {
                        glControl1.SetViewByIndex(5);
                    }
                    break;
            }
        }  

        //=====================
        // Visibility commands
        //=====================

        private void mnuTableView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The table window is created once, on first use, and reused afterwards. With no
            // project loaded, nothing happens on first use.
            if (_HoleTableViewWindow == null)
            {
                if (_Project != null)
                {
                    _HoleTableViewWindow = new frmHoleTableView();
                    _HoleTableViewWindow.Owner = this;
                    _HoleTableViewWindow.DipView = false;
                    // The table is attached to the project as a view, so it gets the project's
                    // updates like the other views.
                    _Project.AttachView(_HoleTableViewWindow);

                    _HoleTableViewWindow.Show(this);
                    if (_Project.Readonly)
                    {
                        // A read-only project opens the table in read-only mode. This is checked
                        // only when the window is created.
                        _HoleTableViewWindow.SetReadOnlyMode();

                    }

                    // Sending a selection-changed notification makes the table match the current
                    // selection as soon as it is shown.
                    NotificationMgr.SendNotification(new NotificationSelectionChanged());

                    // The window is added to the floating-window manager only at creation, so
                    // reopening it does not add it twice.
                    FloatingWindowManager.AddWindow(_HoleTableViewWindow);
                }
            }
            else
            {
                // DipView is reset to false each time, so the table always opens in its non-dip
                // view.
                _HoleTableViewWindow.DipView = false;
                if (!_HoleTableViewWindow.Visible)
                {
                    _HoleTableViewWindow.Show(this);
                }
                NotificationMgr.SendNotification(new NotificationSelectionChanged());
            }
        }

        private void mnuToolsSurveyCentreGravityPolygons_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The centre of gravity is added only when the dialog returns true. addAll chooses
            // between all polygons and only the selected ones.
            if (frmAllOrSelectedDlg.Execute(this, out bool addAll, Properties.StrResources.stAllOrSelectedPolygons, Properties.StrResources.stPolygons, false))
            {
                _Project.AddCentreOfGravity(addAll);
            }  
        }

        private void mnuToolsSurveyClipPolylineInsidePolygon_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The clip uses the 3D view's current transform, so its result depends on the view
            // direction at the moment of the click.
            _Project.ClipPolylinesToPolygon(glControl1.GetTransform());
        }


    }
}
