/*
 * Handles the main form's File, Edit, Tools and Help menu commands, and saves and restores user
 * preferences and the recently used files list. Most edit and selection handlers do nothing when
 * _Project is null, forward to the project, then refresh its views and the menu enable state.
 * ImportDXF chooses one of two DXF readers and, afterwards, offers to zoom. SaveUserPreferences
 * writes the recent files in reverse order so that LoadUserPreferences, which adds each through
 * AddToMostRecentFiles, rebuilds the original order. _MRUFiles and the recent files menu strings
 * are kept index-aligned, and the recent files click handler relies on that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Calnoza.Utils.IO;
using Calnoza.Utils;
using Calnoza.QuateLio.Plugins;
using Calnoza.WinForms;
using Calnoza.Condor.Conversion.Converters;
using Galmevo.SPUground;
using Galmevo.EVLibrary;
using Galmevo.SPUground.Classes;
using Galmevo.SPUground.Entities;
using Galmevo.SPUground.Detonators.Entities;
using Galmevo.SPUground.Cosmos;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Forms;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Forms;
using Galmevo.SPReporting.Utils;
using Fis.Updater;
using Galmevo.SPUground.Printing;
using Galmevo.SPUground.Forms;
using Galmevo.CommonDesign;
using Galmevo.SHOTPlusUG.Forms;
using Galmevo.SHOTPlusUG.Properties;
using Galmevo.SPUground.Imports;
using Galmevo.SPUground.Imports.DXF;
using Galmevo.SPUground.Cosmos.Forms;
using QuateLio;
using Calnoza.WinForms.TextureBank;
using System.Diagnostics.Eventing;
using Galmevo.SPUground.Emulsify;
using Galmevo.SPUground.Forms.SendToSofm;
using Galmevo.SPUground.Forms.SinglePointInitiation;
using Galmevo.SPUground.Imports.CustomImport;
using SPUGround.Classes;
using SPUGround.Exports;
using System.Drawing.Printing;
using DevExpress.Data;

namespace Galmevo.SHOTPlusUG
{
	/// <summary>
	/// Summary description for SPUGMainForm.
	/// </summary>
	public partial class SPUGMainForm : DevExpress.XtraEditors.XtraForm, ISynchronizeInvoke, INotifyObserver
	{
        /// <summary>
        /// Imports a DXF file into the current project after the user picks options. The project's
        /// item count is taken first so that, if the project was empty, the view zooms to
        /// everything without asking. Cancelling the options dialog returns before the views are
        /// refreshed or any summary is shown.
        /// </summary>
        private void ImportDXF(string fileName)
        {
            var numReadErrors = 0;
            var numImported = 0;
            var numNotImported = 0;
            var preCount = _Project.GetCount();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                _Project.SelectNone();
                if (!frmDXFImportOptions.Execute(this, out var holeOriginMustBeVisible, out var dxfImportMinDist, out var ignoreWhiteShapes, out var ignoreCaseInLayerName))
                {
                    return;
                }

                // Stored on the form before the read starts, so the value is set before the reader
                // calls the ImportDxfPointFilter callback.
                _DxfImportMinDist = dxfImportMinDist;

                if (holeOriginMustBeVisible)
                {
                    SPDxfReader.ReadDXF(fileName, _Project, ignoreWhiteShapes, ignoreCaseInLayerName, dxfImportMinDist == 0.0 ? null : new SPDxfReader.DxfPointFilter(ImportDxfPointFilter), out numImported, out numReadErrors, out numNotImported);
                }
                else
                {
                    SPnetDxfReader.ReadDXF(fileName, _Project, ignoreWhiteShapes, ignoreCaseInLayerName, dxfImportMinDist == 0.0 ? null : new SPDxfReader.DxfPointFilter(ImportDxfPointFilter), out numImported, out numReadErrors, out numNotImported,
                                             out var readerErrorDetails);
                    if (readerErrorDetails != "")
                        XtraMessageBox.Show(readerErrorDetails, strResources.stWarning);
                }

                // Selection is cleared again after a large import of more than 1000 items.
                if (numImported > 1000)
                {
                    _Project.SelectNone();
                }

                // The project is marked modified only when at least one item came in, so an import
                // that adds nothing leaves the saved state alone.
                if (numImported > 0)
                {
                    SetModified();
                }
            }
            catch (Exception exc)
            {
                LogFile.Add(LogLevel.Fatal, "Error reading DXF " + exc.ToString());
                XtraMessageBox.Show(this, string.Join(Environment.NewLine, strResources.stErrorReadDXF, exc.Message), strResources.stError);
            }
            finally
            {
                // The wait cursor is reset here so that it is restored on success, on failure and
                // on cancel alike.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            _Project.RefreshViews();
            // If the project started empty, the summary is shown and the view zooms at once.
            // Otherwise the user chooses between Zoom All (OK) and Keep View (Cancel). After a
            // caught exception the summary still appears.
            if (preCount == 0)
            {
                XtraMessageBox.Show(this, string.Format(Properties.strResources.stDXFImportResult, Path.GetFileName(fileName), numReadErrors.ToString(), numImported.ToString(), numNotImported.ToString()));
                glControl1.ZoomAll();
            }
            else
            {
                int r = MessageBoxEnh.Show(this, string.Format(strResources.stDXFImportResult, Path.GetFileName(fileName), numReadErrors.ToString(), numImported.ToString(), numNotImported.ToString()),
                              strResources.stDXFImportCaption, null, MessageBoxIcon.Warning,
                              new MessageBoxEnhButton(strResources.stZoomAll, (int)DialogResult.OK),
                              new MessageBoxEnhButton(strResources.stKeepView, (int)DialogResult.Cancel, "", true));
                if (r == (int)DialogResult.OK)
                {
                    glControl1.ZoomAll();
                }
            }
        }

        private void MnuFileImportStrFiles_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Views are zoomed only when something was imported, but undo state and the modified
            // flag are updated whenever the dialog returns true.
            if (frmSurpacImportDialog.Execute(this, _Project, out var importedAny))
            {
                if (importedAny)
                    glControl1.ZoomAll();
                UndoStateChanged();
                SetModified();
            }
        }

        private void mnuFileImportSurpacDtm_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ImportSurpacDTM();
        }

        private void mnuFileImportSurpacStrings_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ImportSurpacStr();
        }

		private void MnuFileExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Close();
		}

		private void MnuFileRecentFiles_ListItemClick(object sender, DevExpress.XtraBars.ListItemClickEventArgs e)
		{
			// A positive CheckSave result means the user let the current file be replaced. The
			// index into _MRUFiles works because that list and the menu strings stay in the same
			// order.
			if (CheckSave() > 0)
			{
				_FileName = _MRUFiles[e.Index];
				OpenFile();
			}
		}

		/// <summary>
		/// Saves a snapshot of the GL view to a temporary JPEG for reports, then opens report
		/// selection. The control size is recorded before the null check.
		/// </summary>
		private void MnuFilePrintReports_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            PrintOptions.OpenGlControlSize = glControl1.Size;

            if (_Project == null) return;
            // GetTempFileName makes a unique name, and the extension is switched to jpg for the
            // bitmap.
            string tempBmpFile = Path.ChangeExtension(Path.GetTempFileName(), "jpg");
            try
            {
                SaveScreenBitmapToFile(tempBmpFile);
                AppUtils.LogInfo("Saving screen bitmap: " + tempBmpFile);
            }
            catch (Exception exc)
            {
                AppUtils.LogError("Error saving screen bitmap: " + exc.Message);
                // If the snapshot fails, an empty file name is passed on so the reports run
                // without the image.
                tempBmpFile = "";
            }
            try
            {
                _Project.MainWindowBitmapFilename = tempBmpFile;
                frmSelectReportDlg.Execute(this, _Project);
            }
            finally
            {
                // Deleted once the report dialog's Execute returns, whether or not it threw.
                SafeDelete(tempBmpFile);
            }
		}

		private void MnuFilePrintPlan_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Landscape orientation is read from user data, defaulting to true, and written back
			// after the dialog so the user's choice persists.
			printingSystem1.PageSettings.Landscape = AppUtils.UserData.asBool("PrintPlanLandscape", true);
			// The print manager is created on first use and then reused by later plan and ring
			// printing.
			if (_ProjectPrintManager == null)
				_ProjectPrintManager = new SPUground.Printing.BlastPrintManager(printingSystem1, _Project, glControl1, AfterPrintRender, strResources.stPrintPlanTitle);

			frmScalePrintingDlg.Execute(this, _ProjectPrintManager);
			AppUtils.UserData.SetValue("PrintPlanLandscape", printingSystem1.PageSettings.Landscape);
		}

		private void mnuFilePrintRings_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			printingSystem1.PageSettings.Landscape = AppUtils.UserData.asBool("PrintPlanLandscape", true);
			if (_ProjectPrintManager == null)
				_ProjectPrintManager = new SPUground.Printing.BlastPrintManager(printingSystem1, _Project, glControl1, AfterPrintRender, strResources.stPrintPlanTitle);

			// Ring printing first saves the current viewport into the ring view item when it is a
			// base plane, so the print matches what is on screen.
			if (_RingViewItem is SPUGBasePlane)
				((SPUGBasePlane)_RingViewItem).SaveRingView(glControl1.Viewport, 0); //Force view re-saving.
			frmRingPrinting.Execute(this, printingSystem1, _Project, strResources.stPrintPlanTitle, glControl1.Size);
			AppUtils.UserData.SetValue("PrintPlanLandscape", printingSystem1.PageSettings.Landscape);
		}

		private void MnuEditCut_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.Cut();
				_Project.RefreshViews();
				UpdateEnableState();
			}
		}

		private void MnuEditCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project != null)
			{	
				// Copy does not change the drawing, so only the enable state is updated and the
				// views are not refreshed.
				_Project.Copy();
				UpdateEnableState();
			}
		}

        private void mnuEditCopyImage_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl1.CopyToClipboard();
            SetStatus(strResources.stImageCopiedToClipboard);
        }

        private void MnuEditPaste_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.Paste();
				_Project.RefreshViews();
				UpdateEnableState();
			}
		}

		private void MnuEditEditSelected_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.Edit(_ToolManager);
				_Project.RefreshViews();
			}
		}

		private void MnuEditDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.Delete();
				_Project.RefreshViews();
				UpdateEnableState();
			}
		}

		private void MnuEditProgramSettings_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			EditProgramSettings();
		}

        private void mnuEditTemplates_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            frmTemplateList.Execute(this, "suz");
            AppUtils.LogSession("Completed edit templates");
        }

		private void MnuEditBlastProperties_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{			
			// Only a confirmed edit invalidates everything in the project and broadcasts a
			// preferences notification. Listeners are notified even when no project is open.
			if (AppSettingsMgr.EditDataCaption(strResources.stEditBlastProperties) == DialogResult.OK)
			{
				if (_Project != null)
				{
					_Project.Invalidate(SPInvalidationSet.INVLD_ALL);
					_Project.RefreshViews();
				}
				NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
			}
		}

		private void MnuEditSelectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.SelectAll();
				_Project.RefreshViews();
			}
		}

		private void MnuEditSelectNone_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.SelectNone();
				_Project.RefreshViews();
			}
		}

		private void MnuEditSelectLike_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.SelectLike();
				_Project.RefreshViews();
			}
		}

		private void MnuEditSelectExact_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.SelectExact();
				_Project.RefreshViews();
			}
		}

		private void MnuEditSelectInvert_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.SelectInvert();
				_Project.RefreshViews();
			}
		}

		private void MnuEditResourceAvailability_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{	
			if (_Project == null) return;
			// Detonating products and bulk products are always listed. Pyrotechnics are added only
			// in pyrotechnics-only mode.
			frmProductAvailableDlg.ShowTypes defTypes = frmProductAvailableDlg.ShowTypes.strDP | frmProductAvailableDlg.ShowTypes.strBulkProduct;

			if (QuateLio.SPFeatures.PyrotechnicsOnly)
				defTypes |= frmProductAvailableDlg.ShowTypes.strPyrotechnic;

			// A confirmed dialog posts a product length update and marks the project dirty.
			// SetModified is called either way.
			if (frmProductAvailableDlg.Execute(this, _Project.PickLists, defTypes))
			{
				NotificationMgr.PostNotification(new NotifyProductLengthsUpdate());
				_Project.IsDirty = true;
			}
			SetModified();
		}

        private void MnuEditBlastOutcomes_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            frmBlastOutcomesDlg.Execute(this, _Project);
            _Project.RefreshViews();
            SetModified();
		}

		private void mnuEditResourceCostSchema_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            // A cost schema change affects only quantities, so only that invalidation set is used.
            if (frmEditCostSchema.Execute(this))
            {
                _Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                _Project.RefreshViews();
            }
		}

		private void MnuToolsAutoLoadingEdit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            if (_Project == null) return;
			_Project.EditRules();
			UpdateEnableState();
		}

		private void MnuToolsAutoLoadingApply_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            if (_Project == null) return;
			_Project.ApplyRules();
			UpdateEnableState();
		}

		private void MnuToolsAutoLoadingClear_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            if (_Project == null) return;
            _Project.ClearRules();
			UpdateEnableState();
		}

		private void MnuHelpContents_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Process.Start(helpAddress);
		}

		private void MnuHelpAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// When the About dialog asks the application to close, a close message is posted to
			// other running instances and then this form closes.
			frmAbout.Execute(out var closeApp, this);
            if (closeApp)
            {
                _Project = null;
                CloseOtherInstances();
                Close();
            }
		}

		private void MnuHelpRevisions_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Process.Start(releaseNotesAddress);
		}

		private void mnuHelpManageProductKeys_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			frmProductKeyMgr.Execute(this);
		}

		private void mnuHelpCheckForUpdates_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Updating runs only if CheckSave allows it to continue.
			if (CheckSave(strResources.stWishToSaveBeforeCheckingUpdates) > 0)
            {
                AppUtils.LogDebug("End CheckSave()");
				try
				{
                    // A proxy port is made non-negative before the cast, so -8080 becomes 8080. A
                    // null port stays null.
                    Program.GetProxySettingsForUpdater(out var url, out var port, out var userName, out var password);
					UpdateHelper.RunUpdater(false, false, url, port == null ? (uint?)null : (uint)Math.Abs(port.Value), userName, password);
				}
				catch
				{
				}
            }
		}

		/// <summary>
		/// Open activation dialog
		/// </summary>
		private void MnuHelpActivation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Shows licence status for the SPUG2PRO product, searching only that ID.
			QuateLio.Forms.frmProtectionDlg activationDlg = new QuateLio.Forms.frmProtectionDlg();
			activationDlg.ProductID = "SPUG2PRO";
			activationDlg.SearchIDs = new string[] { "SPUG2PRO" };
			activationDlg.TrialProductID = "";
			activationDlg.ShowStatus();
		}

		private void mnuHelpRequestBlastIqLicence_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The legacy product key flag is cleared only when the licence request succeeds.
			if (CosmosLicenceMgr.RequestLicence())
				CosmosLicenceMgr.UsingLegacyProductKey = false;
		}

		private void MnuHelpLogfileDebug_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Toggles logging between Debug and Info. Any other level also switches to Debug.
			if (LogFile.Instance.DiagnosticLevel == LogLevel.Debug)
				LogFile.Instance.DiagnosticLevel = LogLevel.Info;
			else
				LogFile.Instance.DiagnosticLevel = LogLevel.Debug;
		}

		private void MnuHelpLogfileFind_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            LogFile.Instance.OpenFolder();
		}

		private void MnuHelpLogfileOpen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            LogFile.Instance.OpenFile();
		}

		private void MnuHelpLogfileSessionLog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            LogFile.Instance.OpenSessionFile();
		}

		private void MnuHelpOpenGLTestConsole_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			OpenGLTestConsole.Connect(glControl1);
			OpenGLTestConsole.Show();
		}

		private void MnuHelpRestoreUILayout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Restores bar layout from the defaults held in _LayoutDefaultsRestore and clears
			// remembered form positions, so windows open at their defaults again.
			barManager1.RestoreLayoutFromXml(_LayoutDefaultsRestore);
            AppUtils.LogDebug("Searching for add ins.");
			UserInterfacePrefsMgr.ClearFormPositions();			
			UpdateEnableState();
		}
		
		private void MnuHelpCheckFormsTranslation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            QuateLio.Forms.frmTranslationCheck.Execute(this);
		}

		/// <summary>
		/// Displays an email dialog for support.
		/// </summary>
		private void MnuHelpSendEmailSupport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// Opens the default mail client with a support message. If no handler starts, the
				// failure is reported to the user.
				Process.Start(@"mailto:support@vendor.example?subject=SHOTPlusUG2 question");
			}
			catch (Exception )
			{
				XtraMessageBox.Show(Properties.strResources.stFailedToFindEmailClient);
			}
		}

		private void MnuHelpTestMethod_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            // Always throws, and nothing here catches it, so the exception leaves the menu event
            // handler.
            throw new Exception("Crash");
		}

		private void MnuHelpLogfile_Popup(object sender, EventArgs e)
		{
			// The check mark is set from the live level each time the submenu opens, so it stays
			// right after any change elsewhere.
			mnuHelpLogfileDebug.Checked = (LogFile.Instance.DiagnosticLevel == LogLevel.Debug);
		}

		private void CloseOtherInstances()
		{
			// Finds processes with the same name as this one and skips the entry whose main window
			// is this form.
			Process[] allPs = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
			List<IntPtr> owners = allPs.Where(x => x.MainWindowHandle != this.Handle).Select(x => x.MainWindowHandle).ToList();
			foreach (IntPtr owner in owners)
			{
				// PostMessage queues the force-close message and does not wait for the other
				// instances to react.
				PostMessage(owner, WMAPP_FORCECLOSE, IntPtr.Zero, IntPtr.Zero);
			}
		}

		#region ...Bar Visibility & User Data...

		private void SaveUserPreferences()
		{
			// The default tool is made current before the preferences are written.
			_ToolManager.CurrentTool = _ToolManager.DefaultTool;
            AppUtils.LogSession("Begin SaveUserPreferences()");
            AppUtils.UserData.SetValue("Files/LastFilePath", _LastFilePath);
            // Under a debugger the level is forced to Debug on load, so it is not saved then, and
            // the user's stored level is kept.
            if (!Debugger.IsAttached)
                AppUtils.UserData.SetValue("LogLevel", LogFile.Instance.DiagnosticLevel);
            SaveBarLayout();
            SaveDockLayout();

            // The MRU is stored oldest first. For example, [A, B, C] with A newest is saved as [C,
            // B, A]. On load, each entry is inserted at the front, so the list becomes A, B, C
            // again.
            var mru = new string[_MRUFiles.Count];
            for (var idx = 0; idx < _MRUFiles.Count; idx++)
            {
                mru[(_MRUFiles.Count - 1)-idx] = _MRUFiles[idx];
            }
            AppUtils.UserData.SetValue("Files/MainFileMRU", mru);
            AppUtils.UserData.SetValue("General/EditValueChangedFiringDelay", DevExpress.XtraEditors.Repository.RepositoryItem.EditValueChangedFiringDelay);
            AppUtils.UserData.SetValue("General/ShowGrid", glControl1.ShowGrid);

			// Names and visibilities are written as two parallel arrays with the same index order,
			// and LoadUserPreferences reads them back by that shared index.
			var allBarNames = new string[_BarVisibility.Count];
			var allBarVisbilities = new bool[_BarVisibility.Count];
			var index = 0;
			foreach (var kvp in _BarVisibility)
			{
				allBarNames[index] = kvp.Key.BarName;
				allBarVisbilities[index] = kvp.Value;
				index++;
			}
            AppUtils.UserData.SetValue("BarVisibility/Names", allBarNames);
            AppUtils.UserData.SetValue("BarVisibility/Visible", allBarVisbilities);

            AppUtils.SavePreferences();
		}

		/// <summary>
		/// Loads preferences. With afterEdit true, only the edit firing delay and bar visibility
		/// are reloaded, while the last path, skin, log level and MRU are left as they are, so the
		/// MRU is not rebuilt a second time.
		/// </summary>
		private void LoadUserPreferences(bool afterEdit)
		{		
            AppUtils.LogInfo("Begin LoadUserPreferences(" + afterEdit.ToString() + ")");
            if (!afterEdit)
			{
				_LastFilePath = AppUtils.UserData.asString("Files/LastFilePath", "");
                DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = defaultLookAndFeel1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = defaultLookAndFeel1.LookAndFeel.SkinName = "Office 2016 Colorful";

                if (Debugger.IsAttached)
                    LogFile.Instance.DiagnosticLevel = LogLevel.Debug;
                else
                    LogFile.Instance.DiagnosticLevel = (LogLevel)(AppUtils.UserData.asEnum("LogLevel", typeof(LogLevel), LogLevel.Info));

				// Saved paths whose files no longer exist are dropped while the MRU is rebuilt.
				string[] mruFiles = AppUtils.UserData.asStringArray("Files/MainFileMRU");
                foreach (var filePath in mruFiles)
                {
                    if (File.Exists(filePath))
                        AddToMostRecentFiles(filePath, mnuFileRecentFiles);
                }
			}

            DevExpress.XtraEditors.Repository.RepositoryItem.EditValueChangedFiringDelay = AppUtils.UserData.asInteger("General/EditValueChangedFiringDelay", DevExpress.XtraEditors.Repository.RepositoryItem.EditValueChangedFiringDelay);
 
            var allBarNames = AppUtils.UserData.asStringArray("BarVisibility/Names");
			var allBarVisibilities = (bool[])AppUtils.UserData.asObject("BarVisibility/Visible", typeof(bool[]));
            // Every bar starts visible. Saved entries then override bars found by case-insensitive
            // name, and unknown names are ignored.
            _BarVisibility.Clear();
			foreach (DevExpress.XtraBars.Bar removeBar in barManager1.Bars)
				_BarVisibility.Add(removeBar, true);
			if (allBarNames.Length > 0)
			{
				for (var index = 0; index < allBarNames.Length; index++)
				{
					var thisBar = BarByName(allBarNames[index]);
					if ((thisBar != null) && _BarVisibility.ContainsKey(thisBar))
						_BarVisibility[thisBar] = allBarVisibilities[index];
				}
			}
			else
			{
				// With no saved visibility data, the EBS tools bar is hidden only in
				// pyrotechnics-only mode.
				_BarVisibility[barEBSTools] = !SPFeatures.PyrotechnicsOnly;
			}
		}

		/// <summary>
		/// Returns the first bar whose name matches, ignoring case, or null if none matches.
		/// </summary>
		private DevExpress.XtraBars.Bar BarByName(string name)
		{
			foreach (DevExpress.XtraBars.Bar removeBar in barManager1.Bars)
				if (removeBar.BarName.ToLower().Equals(name.ToLower()))
					return removeBar;
			return null;
		}

		#endregion

		#region ...MRU File list routines..

		/// <summary>
		/// Moves name to the top of both the MRU list and the menu. Earlier entries for the same
		/// path are removed first. When the menu already holds MAX_RECENT_FILES entries, the last
		/// (oldest) is dropped from both lists so they stay aligned.
		/// </summary>
		private void AddToMostRecentFiles(string name, DevExpress.XtraBars.BarListItem list)
		{
			for (int a = 0; a < _MRUFiles.Count; a++)
			{
				if (_MRUFiles[a] == name)
				{
					_MRUFiles.RemoveAt(a);
					list.Strings.RemoveAt(a);
				}
			}

			if (list.Strings.Count >= MAX_RECENT_FILES)
			{
				list.Strings.RemoveAt(list.Strings.Count-1);
				_MRUFiles.RemoveAt(_MRUFiles.Count-1);
			}

			// The menu shows a path shortened to 50 characters, while _MRUFiles keeps the full
			// path for opening.
			list.Strings.Insert(0, name.LimitFilePathToNChars(50));
			_MRUFiles.Insert(0, name);
		}

		#endregion
	}
}
