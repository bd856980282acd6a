/*
 * Restores the main form's dock layout, merges another blast file into the open project, saves the
 * project, and stores and reloads user preferences. SaveUserPreferences and LoadUserPreferences
 * are paired through AppUtils.UserData keys, so each key string and value shape written by one
 * must match what the other reads. MergeFile reads a second SPBlast, merges it inside one undo
 * transaction, then refreshes the views and opens the relabel dialog. SaveFile copies view state
 * into the project before writing and clears the dirty flag afterwards. Bar visibility lives in
 * _BarVisibility, rebuilt from barManager1.Bars on load and written as two parallel arrays on
 * save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Calnoza.WinForms;
using Calnoza.Utils.IO;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Forms;
using QuateLio;
using SHOTPlus.Services;
using File = System.IO.File;

namespace Galmevo.ShotPlus
{
    #region SPMainForm

    public partial class SPMainForm : DevExpress.XtraEditors.XtraForm
    {


        #region private properties

        #endregion

        #region CommonMethods
        #region Layout Related Methods
        /// <summary>
        /// Hides the hole view, sets panel sizes, pulls floating panels back on screen, and
        /// re-attaches the encoding path panel if it has lost its dock manager.
        /// </summary>
        private void RestoreDockLayout()
        {
            if (this.dockEBSHoleView.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible)
            {
                this.dockEBSHoleView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            }

            this.dockEBSControls.FloatSize = new System.Drawing.Size(798, 100);

            // Size and FloatSize get the same value, so the palette has the same size docked and
            // floating: its needed width plus 5, and its needed height plus the panel header
            // height.
            this.dockISPalette.Size =
                    this.dockISPalette.FloatSize = new Size(this.ucISPalette1.NecessaryWidth() + 5,
                                                            this.ucISPalette1.NecessaryHeight() + DOCK_PANEL_HEADER_HEIGHT);

            // Ensure that floating windows don't appear off screen

            foreach (DevExpress.XtraBars.Docking.DockPanel panel in this.dockManager1.Panels)
            {
                if (panel.Dock == DevExpress.XtraBars.Docking.DockingStyle.Float)
                {
                    CalnozaWinUtils.MakeFullyVisible(panel);
                }
            }

            // Look for an open document for encoding
            if (this.dockEncodingPath.DockManager == null)
            {
                // A detached encoding path panel is added back at the top and then hidden, so it
                // exists again without being shown.
                this.dockManager1.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Top, this.dockEncodingPath);
                this.dockEncodingPath.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            }
        }

        #endregion
        private void MergeFile(string fileName)
        {
            AppUtils.LogInfo("Begin MergeFile() file name: " + fileName);
            AppUtils.LogSession("Begin MergeFile() file name: " + fileName);

            // The merge source is a separate project, so a failed read leaves _Project untouched.
            SPBlast mergeProject = new SPBlast(false);
            mergeProject.DataFileMgr.Filename = fileName;
            try
            {
                mergeProject.ReadFile(false, false);
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                // Builds one message from every loader exception, adding the fusion log for
                // missing assemblies. It logs this in full, shows the user a fixed message and
                // returns before anything is merged.
                StringBuilder sb = new StringBuilder();
                foreach (Exception inner in ex.LoaderExceptions)
                {
                    sb.AppendLine(inner.Message);
                    System.IO.FileNotFoundException fileNotFoundException = inner as System.IO.FileNotFoundException;
                    if (fileNotFoundException != null && !String.IsNullOrEmpty(fileNotFoundException.FusionLog))
                    {
                        sb.AppendLine("Fusion Log:");
                        sb.AppendLine(fileNotFoundException.FusionLog);
                    }
                    sb.AppendLine();
                }
                AppUtils.LogError(sb.ToString());
                MessageBox.Show(Galmevo.ShotPlus.Properties.StrResources.stLoaderExceptionErrorMergeFile);
                return;
            }

            //For issue #5604, build a list of holes so we can rename coincident holes if needed after merge as we
            //do currently with subscripts
            List<SPHole> holes1 = _Project.Nodes.OfType<SPHole>().ToList();
            // Both hole lists are taken before Merge, so the relabel dialog can tell holes that
            // were already in the project from those that came in.
            List<SPHole> holes2 = mergeProject.Nodes.OfType<SPHole>().ToList();

            // Wrapping Merge in one transaction lets a single undo remove the whole merge.
            _Project.UndoManager.BeginTransaction(Galmevo.ShotPlus.Properties.StrResources.stMergeFile);
            _Project.Merge(mergeProject);
            _Project.UndoManager.CommitTransaction();
            AppUtils.LogInfo(string.Format("Merged project Guid: {0} Author: {1} Title: {2}", mergeProject.BlastHeader.Guid.ToString(), mergeProject.FileHeader.Author, mergeProject.FileHeader.Title));

            // Update the controls.
            glControl1.ZoomAll();
            PopulateLayerCombo();
            PopulateHorizonCombo();
            _Project.RefreshViews(false);
            // Resets the target radius spinner to the default auto-connect distance, converted
            // into the current display length unit.
            spinTargetRadius.Value = (decimal)UnitsMgr.Convert(BlastContext.Context.SPDefaultValues.AutoConnectDist, UnitType.Length);
            frmRelabelSpecificDuplicatesDlg.Execute(this, _Project, holes1, holes2);

            // Views are refreshed again after the dialog, which is given the project and may
            // change hole labels.
            _Project.RefreshViews(false);
        }

        #region Open & Save
        private void SaveFile()
        {
            AppUtils.LogInfo("Begin SaveFile() file name: " + _FileName);
            AppUtils.LogSession("Begin SaveFile() file name: " + _FileName);
            // Set the properties to whatever.
            _Project.DataFileMgr.Filename = _FileName;

            _LeftTopLegendOffset = 50;
            // The thumbnail and view settings are copied into the project before SaveFile so they
            // are written with it.
            _Project.DataFileMgr.Thumbnail = glControl1.GetThumbnail();

            _Project.UIDefaults.MainWindowState = glControl1.Viewport;
            _Project.UIDefaults.HoleVisibility = _Project.HoleVisibilityMgr;

            Cursor.Current = Cursors.WaitCursor;
            // The finally block restores the cursor even if saving throws. The exception still
            // propagates, so on failure IsDirty stays set and no status, log or analytics call is
            // made.
            try
            {
                _Project.SaveFile();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // We've no chance of being dirty now.
            _Project.IsDirty = false;

            this.SetModified();


            SetStatus(Galmevo.ShotPlus.Properties.StrResources.stFileSaved);

            UpdateEnableState();

            AppUtils.LogInfo("End SaveFile() file name: " + _FileName);
            AppUtils.LogSession("End SaveFile() file name: " + _FileName);

            AnalyticsService.Instance.TrackEvent("FileSaved", GetFileInfoForAnalytics(_FileName));
            // If there is no licence or no licence details, the null-conditional chain passes null
            // as the site id.
            AnalyticsService.Instance.TrackResourceUsage(CosmosLicenceMgr.GetCurrentLicence()?.LicenseDetails?.SiteId.ToString() , _Project.ResourceUsage());
        }

        #endregion //Open & Save
        #region save
        private void SaveUserPreferences()
        {
            // The active tool is reset to the default before the preferences are written.
            this._ToolManager.CurrentTool = _ToolManager.DefaultTool;

            AppUtils.LogSession("Begin SaveUserPreferences()");

            // The last folder is only stored here. LoadUserPreferences reads it back only when
            // afterEdit is false.
            AppUtils.UserData.SetValue("Files/LastFilePath", _LastFilePath);
            // Skipped under a debugger so the forced Debug level is not persisted as the user's
            // preference.
            if (!Debugger.IsAttached)
            {
                AppUtils.UserData.SetValue("LogLevel", LogFile.Instance.DiagnosticLevel);
            }

            SaveBarLayout();

            // The MRU list is stored in reverse order. With three entries A, B, C, the array
            // becomes [C, B, A], so loading and calling AddToMostRecentFiles in array order
            // rebuilds the original order.
            string[] arrayTemp = new string[mnuFileRecentFiles.Strings.Count];
            for (int lv_Index = 0; lv_Index < _MRUFiles.Count; lv_Index++)
            {
                arrayTemp[mnuFileRecentFiles.Strings.Count - 1 - lv_Index] = _MRUFiles[lv_Index];
            }
            AppUtils.UserData.SetValue("Files/MainFileMRU", arrayTemp);
            AppUtils.UserData.SetValue("General/EditValueChangedFiringDelay",
                                    RepositoryItem.EditValueChangedFiringDelay);

            // Names and flags share indexes, and LoadUserPreferences pairs them back by index.
            string[] names = new string[_BarVisibility.Count];
            bool[] visibility = new bool[_BarVisibility.Count];
            int i = 0;
            foreach (var key in _BarVisibility)
            {
                names[i] = key.Key.BarName;
                visibility[i] = key.Value;
                i++;
            }
            AppUtils.UserData.SetValue("BarVisibility/Names", names);
            AppUtils.UserData.SetValue("BarVisibility/Visible", visibility);

            // remember ucFilterAndSearch's layout, see its class
            AppUtils.UserData.SetValue("ucFilterAndSearch/Layout",
                ucFilterAndSearch1.GetLayoutString());

            // remember ucViewCustomData's layout, for next time
            AppUtils.UserData.SetValue("ucViewCustomData/Layout",
                ucViewCustomData2.GetLayoutString());

            // Writes everything set above in one step, so it must stay last.
            AppUtils.SavePreferences();
        }
        #endregion

        #region load
        /// <summary>
        /// When afterEdit is true, the last path, skin, log level and MRU list are left alone. Only
        /// the firing delay, bar visibility and control layouts are reloaded.
        /// </summary>
        private void LoadUserPreferences(bool afterEdit)
        {
            AppUtils.LogInfo("Begin LoadUserPreferences(" + afterEdit.ToString() + ")");

            if (!afterEdit)
            {
                _LastFilePath = AppUtils.UserData.asString("Files/LastFilePath", "");

                UserLookAndFeel.Default.Style =
                    this.defaultLookAndFeel1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
                UserLookAndFeel.Default.SkinName = this.defaultLookAndFeel1.LookAndFeel.SkinName = "Office 2016 Colorful";
                // Under a debugger logging is forced to Debug, and the matching save path skips
                // storing the level, so a debug session never overwrites the user's chosen level.
                if (Debugger.IsAttached)
                {
                    LogFile.Instance.DiagnosticLevel = LogLevel.Debug;
                }
                else
                {
                    // A stored level that is missing falls back to Information.
                    LogFile.Instance.DiagnosticLevel = (LogLevel)AppUtils.UserData.asEnum("LogLevel", typeof(LogLevel), LogLevel.Information);
                }

                string[] mruFiles = AppUtils.UserData.asStringArray("Files/MainFileMRU");
                foreach (string mru in mruFiles)
                {
                    // Entries that are null or whose file no longer exists are dropped rather than
                    // shown in the menu.
                    if (mru != null && File.Exists(mru))
                    {
                        AddToMostRecentFiles(mru);
                    }
                }
            }

            // The current delay is the fallback, so a missing key leaves it unchanged.
            RepositoryItem.EditValueChangedFiringDelay = AppUtils.UserData.asInteger("General/EditValueChangedFiringDelay", RepositoryItem.EditValueChangedFiringDelay);

            string[] barName = AppUtils.UserData.asStringArray("BarVisibility/Names");
            bool[] barVisible = (bool[])AppUtils.UserData.asObject("BarVisibility/Visible", typeof(bool[]));
            // Every current bar starts visible. Stored entries then override by name, so bars with
            // no stored entry stay visible.
            _BarVisibility.Clear();
            foreach (DevExpress.XtraBars.Bar b in barManager1.Bars)
            {
                _BarVisibility.Add(b,true);
            }
            // An empty name array means no stored bar data. In that case only barEBSTools is set,
            // visible unless the build is pyrotechnics-only.
            if (barName.Length>0)
            {
                for (int i = 0; i < barName.Length; i++)
                {
                    // A stored name with no matching bar, or one not in the dictionary, is
                    // skipped. Its flag is read from the same index of barVisible.
                    var bar = BarByName(barName[i]);
                    if(bar != null && _BarVisibility.ContainsKey(bar))
                    {
                        _BarVisibility[bar] = barVisible[i];
                    }
                }
            }
            else
            {
                // overcome legacy condition, when the sub bar is missing - make it visible to normal shotplus' users
                _BarVisibility[barEBSTools] = !SPFeatures.PyrotechnicsOnly;
            }

            // restore ucFilterAndSearch's layout, see its class
            this.ucFilterAndSearch1.SetLayoutString(
                AppUtils.UserData.asString("ucFilterAndSearch/Layout", ""));

            // restore ucViewCustomData's layout
            this.ucViewCustomData2.SetLayoutString(
                AppUtils.UserData.asString("ucViewCustomData/Layout", ""));
        }

        /// <summary>
        /// Scans the bars in order and returns the first whose name matches ignoring case, or null
        /// if none matches.
        /// </summary>
        private DevExpress.XtraBars.Bar BarByName(string name)
        {
            foreach (var item in barManager1.Bars.Cast<DevExpress.XtraBars.Bar>())
            {
                if (item.BarName.ToLower().Equals(name.ToLower()))
                {
                    return item;
                }
            }
            return null;
        }
        #endregion
        #endregion

        #region Member variables
        


        #endregion

    }
    #endregion //SPMainForm
}
