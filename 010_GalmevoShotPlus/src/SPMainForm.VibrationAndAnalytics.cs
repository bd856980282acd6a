/*
 * Handles the main form's menu and toolbar commands for BLIS overlay and point-of-interest export,
 * tool windows, vibration model dialogs, ELS export, the fragmentation map, Cosmos environment
 * switching and moving legacy templates, and builds the key/value dictionaries sent as analytics.
 * Many handlers return at once when no project is open. Handlers that change the project call
 * Invalidate with a matching invalidation set and then RefreshViews, so attached views recompute
 * before they redraw. Floating windows are created on first use, attached to the project as views
 * and registered with FloatingWindowManager; later clicks only show them again if they are hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using Calnoza.WinForms;

using Cosmos.Authentication;

using QuateLio;
using Galmevo.CommonDesign.Controls;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Forms;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Exports;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Fragmentation;
using Galmevo.SPCommon.MSW;
using Galmevo.SPCommon.MSWSiteLawCalc;

namespace Galmevo.ShotPlus
{
	
	public partial class SPMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver, IProgressStatusControl, IHasToolManager
	{
		#region BLIS events

		/// <summary>
		/// Exports the selection as a BLIS overlay; only polylines, points, text and circles are
		/// exportable. Having none selected stops the export, but other selected entities only
		/// raise a warning, and the save dialog still follows.
		/// </summary>
		private void mnuBlisExportOverlay_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			
			// Despite its name, this counts the exportable entities (polylines, points, text,
			// circles), not the rejected ones.
			int numNotOverlays = 0;
			int numOtherSelected = 0;
			BaseEntity firstNotOverlay = null;
			
			foreach (BaseEntity entity in _Project.Selected())
			{
				if ((entity is PolylineClass) || (entity is PointClass) ||
				    (entity is TextClass) || (entity is CircleClass))
					numNotOverlays++;
				else
				{
					++numOtherSelected;
					// Overwritten on each non-exportable entity, so after the loop it holds the
					// last one found; the warning text names that entity through GetStatusString.
					firstNotOverlay = entity;
				}
			}
			
			if (numNotOverlays == 0)
			{
				XtraMessageBox.Show(this, Galmevo.ShotPlus.Properties.StrResources.stOverlayNoneSelected,
									Galmevo.ShotPlus.Properties.StrResources.stOverlayExport,
				                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// No return here: the user is told some entities will be left out, and the export goes
			// on with the save dialog.
			if (numOtherSelected != 0)
			{
				XtraMessageBox.Show(this, string.Format(Galmevo.ShotPlus.Properties.StrResources.stOverlayBadExport, firstNotOverlay.GetStatusString()),
									Galmevo.ShotPlus.Properties.StrResources.stOverlayExport,
				                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			
			if (saveBLISOverlayDialog.ShowDialog(this) == DialogResult.OK)
				_Project.ExportBlisOverlay(saveBLISOverlayDialog.FileName);
		}
		
		/// <summary>
		/// Exports monitor points, plain points and survey stations as BLIS points of interest.
		/// Unlike the overlay export, any other selected entity aborts the export after the
		/// warning.
		/// </summary>
		private void mnuBlisExportPOI_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			
			int numPois = 0;
			int numOtherSelected = 0;
			
			foreach (BaseEntity entity in _Project.Selected())
			{
				if ((entity is SPMonitorPointClass) ||
				    (entity is PointClass) ||
				    (entity is SPSurveyStationClass))
					++numPois;
				else
					++numOtherSelected;
			}

			// Checked before numOtherSelected, so an empty or all-invalid selection shows the
			// "none selected" message rather than the bad-export one.
			if (numPois == 0)
			{
				XtraMessageBox.Show(this, Galmevo.ShotPlus.Properties.StrResources.stPOINoneSelected,
				                    Galmevo.ShotPlus.Properties.StrResources.stPOIExport,
				                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			else if (numOtherSelected != 0)
			{
				XtraMessageBox.Show(this, Galmevo.ShotPlus.Properties.StrResources.stPOIBadExport,
				                    Galmevo.ShotPlus.Properties.StrResources.stPOIExport,
				                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			if (saveBLISPOIDialog.ShowDialog(this) == DialogResult.OK)
				_Project.ExportBlisPOI(saveBLISPOIDialog.FileName);
		}

		#endregion
		
		#region Main Tool bar

		/// <summary>
		/// Records a toolbar's visibility into _BarVisibility, so it can be restored later. Changes
		/// made while _UserSetBarVisibility is false are not stored, and bars that are not already
		/// keys in the dictionary are ignored, so no new entries are added here.
		/// </summary>
		private void barStandardButtons_VisibleChanged(object sender, EventArgs e)
		{
			if (!_UserSetBarVisibility)
				return;
			
			Bar bar = sender as Bar;
			if (bar == null)
				return;			
			if (_BarVisibility.ContainsKey(bar))
				_BarVisibility[bar] = bar.Visible;
		}

		/// <summary>
		/// Relabels duplicate holes directly and refreshes the views, but only when
		/// _RelabelDuplTool is null; when that field is set, the click does nothing.
		/// </summary>
		private void mnuToolRelabelDupl_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			
			if (_RelabelDuplTool == null)
			{
				_Project.RelabelHoles();
				_Project.RefreshViews();
			}
		}
		
		/// <summary>
		/// Opens the vibration trace window. The first call builds it, parents it to the GL view,
		/// registers it as a floating window and attaches its DataViewer so project changes reach
		/// it. Later calls reuse the same instance and only show it if it was hidden.
		/// </summary>
		private void mnuToolsVibrationAnalysis_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;

			if (_VibrationTraceWindow == null)
			{
				_VibrationTraceWindow = new frmVibrationTraceSwift { Owner = this };
				_VibrationTraceWindow._ParentWindow = glControl1;
				_VibrationTraceWindow.Show(this);
				
				FloatingWindowManager.AddWindow(_VibrationTraceWindow);
				
				// The viewer must be attached before the timing invalidation and refresh below;
				// otherwise the new window would miss the rebuild it depends on.
				_Project.AttachView(_VibrationTraceWindow.DataViewer);
				_VibrationTraceWindow.DataOwner = _Project;
				_Project.Invalidate(SPInvalidationSet.INVLD_TIMING);	// Force the model to rebuild for s-dist right now.
				_Project.RefreshViews();
			}
			else if (!_VibrationTraceWindow.Visible)
				_VibrationTraceWindow.Show(this);
		}

		/// <summary>
		/// Edits the resource cost scheme in a modal dialog. Only when Execute reports a change
		/// (true) are quantities invalidated and recomputed; on cancel, nothing is recalculated.
		/// </summary>
		private void mnuEditResourceCostScheme_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;

			if (frmEditCostSchema.Execute(this, _Project.ResourceCostMgr))
			{
				_Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
				_Project.RefreshViews();
			}
		}

		/// <summary>
		/// Same create-once pattern as the vibration window, but for project costs, and it forces a
		/// quantities recalculation so the new window opens with current figures.
		/// </summary>
		private void mnuCalculationsProjectCosts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;

			if (_ProjectCostsWindow == null)
			{
				_ProjectCostsWindow = new frmProjectCosts { Owner = this , DataOwner = _Project};
				_ProjectCostsWindow.Show(this);
				FloatingWindowManager.AddWindow(_ProjectCostsWindow);				
				_Project.AttachView(_ProjectCostsWindow.DataViewer);
				_Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);		// Force it to recalc right now
				_Project.RefreshViews();
			}
			else if (!_ProjectCostsWindow.Visible)
				_ProjectCostsWindow.Show(this);
		}

		private void mnuToolsGeneralMarkClearanceZone_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;

			// Activates the flyrock calculator tool through the tool manager, as if its button
			// were clicked, before switching that tool into add-zone mode with the notification
			// below.
			_ToolManager.ClickButton(this, new DevExpress.XtraBars.ItemClickEventArgs(mnuFlyrockCalculatorTool, null));
			// Must use PostNotification here otherwise the mouse move does not enable the draw mode.
			NotificationMgr.PostNotification(new NotificationExclusionZoneMode(NotificationExclusionZoneMode.ZONEMODE_ADDINGZONE));
		}
		
		/// <summary>
		/// Creates the blast-bounds tool once, bound to the project open at that moment, and
		/// afterwards only shows it again when it is hidden.
		/// </summary>
		private void mnuToolsGeneralCreateBlastBounds_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			if (_BlastBoundsTool == null)
				_BlastBoundsTool = new frmMakeBlastBounds(_Project);
			if (!_BlastBoundsTool.Visible)
				_BlastBoundsTool.Show(this);
		}

		#endregion
		
		#region Vibration models

		/// <summary>
		/// Default snapshot: the GL view scaled to 1000 pixels wide, JPEG-encoded.
		/// </summary>
		private byte[] GetScreenSnapShot()
		{
			return GetScreenSnapShot(1000, 600);
		}

		/// <summary>
		/// Renders the GL view's screen bitmap into a new bitmap of the given width, keeping the
		/// control's aspect ratio, and returns it as JPEG bytes. For example, width 1000 on an
		/// 800x400 control gives 1000 * 400 / 800 = 500 pixels high. A zero-width control would
		/// divide by zero, so the form's height is used instead.
		/// </summary>
		private byte[] GetScreenSnapShot(int width, int defaultHeight)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (Bitmap source = glControl1.GetScreenBitmap())
				{
					int newWidth = width;
					int newHeight = (glControl1.Width == 0 ? this.Height : Convert.ToInt32(width * (double)glControl1.Height / glControl1.Width));
					using (Bitmap bmpImage = new Bitmap(newWidth, newHeight))
					{
						using (Graphics grp = Graphics.FromImage(bmpImage))
						{
							// DrawImage stretches the whole source rectangle into the whole
							// target, so the scaling happens in this one call.
							grp.DrawImage(source, new RectangleF(0, 0, bmpImage.Width, bmpImage.Height), new RectangleF(0, 0, source.Width, source.Height), GraphicsUnit.Pixel);
							bmpImage.Save(ms, ImageFormat.Jpeg);
						}
					}
				}
				// ToArray copies the buffer while the stream is still open; the bitmaps are
				// already disposed, but the encoded bytes live in the stream.
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Same 1000-pixel-wide, aspect-preserving scaling as GetScreenSnapShot, but written
		/// straight to the given file as an uncompressed BMP instead of JPEG bytes.
		/// </summary>
		private void SaveScreenBitmapToFile(string filename)
		{
			int width = 1000;
			
			using (Bitmap bmpSrc = glControl1.GetScreenBitmap())
			{
				int newWidth = width;
				int newHeight = (glControl1.Width == 0 ? this.Height : Convert.ToInt32(width * (double)glControl1.Height / glControl1.Width));
				using (Bitmap bmpImage = new Bitmap(newWidth, newHeight))
				{
					using (Graphics grp = Graphics.FromImage(bmpImage))
					{
						grp.DrawImage(bmpSrc, new RectangleF(0, 0, bmpImage.Width, bmpImage.Height), new RectangleF(0, 0, bmpSrc.Width, bmpSrc.Height), GraphicsUnit.Pixel);
						bmpImage.Save(filename, ImageFormat.Bmp);
					}
				}
			}
		}

		/// <summary>
		/// Opens the MSW vibration calculator. The form is stored on the project, so it is built
		/// only once per project. On first use it also creates the MSW model if missing, copies the
		/// current monitor points, and passes the file name and blast. Later calls reshow the same
		/// form without copying monitors again.
		/// </summary>
		private void mnuCalculationsMSWVibrationModel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;

			SPBlast pRef = _Project;
			
			if (pRef.frmMSWCalc != null)
			{
				pRef.frmMSWCalc.ShowDialog(this);
			}
			else
			{
				pRef.frmMSWCalc = new frmMSWCalc();

				if (pRef.MSWModel == null)
					pRef.MSWModel = new SPMSWModel();
					
				pRef.frmMSWCalc._MSW = pRef.MSWModel;

				foreach (SPMonitorPointClass monitor in pRef.MonitorPoints)
				{
					pRef.frmMSWCalc._Monitors.Add(monitor);
				}

				pRef.frmMSWCalc._Filename = pRef.FileName;

				pRef.frmMSWCalc._Blast = pRef;

				pRef.frmMSWCalc.ShowDialog(this);
				
				// Marks the project itself modified only on this first-open path; both paths then
				// mark the main form modified below.
				pRef.SetModified();
			}

			// Reached on both paths, so the form is flagged modified and menu states are
			// recalculated even if the dialog was closed without changes.
			SetModified();
			UpdateEnableState();
		}

		/// <summary>
		/// Runs the automatic MSW calculation on the open project, then always marks the form
		/// modified and updates menu states, whatever the dialog's outcome.
		/// </summary>
		private void mnuCalculationsMSWAutoVibrationModel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;

			frmMSWAutoCalc.Execute(this, _Project);
			SetModified();
			UpdateEnableState();
		}

		/// <summary>
		/// The scale-law calculator receives only the owner window, not the project, yet the form
		/// is still flagged modified afterwards.
		/// </summary>
		private void mnuCalculationsMSWScaleLawCalculator_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;

			frmMSWMainForm.Execute(this);
			SetModified();
			UpdateEnableState();
		}
		
		#endregion
	
		#region File menus

		/// <summary>
		/// Exports holes to an ELS text file and reports the file name and the count that
		/// SPExportELSFile returns through numExported. Unlike most handlers here, it does not
		/// check for an open project first.
		/// </summary>
		private void mnuFileExportEls_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.DefaultExt = "TXT";
				dlg.Filter = Utilities.BuildFilterAllFiles(Galmevo.ShotPlus.Properties.StrResources.stElsFilesFilter, "*.TXT");
				dlg.FileName = "";
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					int numExported;
					SPExportELSFile.Export(dlg.FileName, _Project, out numExported);
					XtraMessageBox.Show(this, string.Format(Galmevo.ShotPlus.Properties.StrResources.stElsExportResult, Path.GetFileName(dlg.FileName), numExported));
				}
			}
		}

		#endregion

		#region Fragmentation
		
		/// <summary>
		/// Opens the fragmentation map modally. It clears the selection before and after, so the
		/// dialog neither starts nor leaves the project working on a selection, then invalidates
		/// everything because the map may change rock types.
		/// </summary>
		private void mnuFragmentationMap_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (_Project == null)
				return;
			
			_Project.SelectNone();
			frmFragmentationMap.Execute(this, _Project, _RockClassMgr);
			// Clears selection again in case it annexed rocktypes from blocks -> which selects the block
			// Ensure we are not working on selection anymore.
			_Project.SelectNone();
			_Project.Invalidate(SPInvalidationSet.INVLD_ALL);
			_Project.RefreshViews();
		}

		#endregion
		
		#region EBS

		/// <summary>
		/// Keeps the EBS tool's hole-view flag in step with the dock panel when the user closes
		/// that panel.
		/// </summary>
		private void dockEBSHoleView_ClosedPanel(object sender, DevExpress.XtraBars.Docking.DockPanelEventArgs e)
		{
			ucEBSTool1.DisplayHoleView = false;
		}

		#endregion

		#region Explosives

		/// <summary>
		/// Opens the rock resource manager modally with the form's shared rock class manager; it
		/// does not need an open project.
		/// </summary>
		private void mnuToolsRockManager_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			frmRockResourceMgr.Execute(this, false, _RockClassMgr);
		}
		#endregion

		/// <summary>
		/// Moves templates from the older application's data folder into the current one. Both
		/// paths come from GetAppDataSubfolder, which depends on AppUtils.ApplicationName. The name
		/// is therefore switched to "ShotPlus5" only long enough to resolve the old folder, and
		/// restored before the new folder is resolved.
		/// </summary>
		private void CopyLegacyTemplates()
		{
			string currentApp = AppUtils.ApplicationName;
			AppUtils.ApplicationName = "ShotPlus5";
			string oldTemplatesPath = AppUtils.GetAppDataSubfolder("Templates");
			AppUtils.ApplicationName = currentApp;
			string templatesPath = AppUtils.GetAppDataSubfolder("Templates");

			// The listing is outside the try, so an error listing the old folder reaches the
			// caller; only the per-file moves are guarded.
			foreach (var file in Directory.GetFiles(oldTemplatesPath))
			{
				try
				{
					string destination = Path.Combine(templatesPath, Path.GetFileName(file));
					// Files whose name already exists in the new folder are left where they are,
					// so current templates are never overwritten. Errors are swallowed per file,
					// so one failed move does not stop the others.
					if (!File.Exists(destination))
					{
						File.Move(file, destination);
					}
				}
				catch (Exception)
				{
				}
			}
		}
		/// <summary>
		/// Switches the GL view to plan orientation and redraws at once instead of waiting for a
		/// later refresh.
		/// </summary>
		private void mnuViewPlanView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			glControl1.SetViewPlanSkew();
			glControl1.RefreshViewImmediate(null);
		}

		/// <summary>
		/// Switches the Cosmos environment. Any open project is closed first and its file name
		/// remembered. The environment is then set from the first checked menu item, in order:
		/// development, local, test, production. Finally the same file is reopened.
		/// </summary>
		private void mnuCosmosEnvironment_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			string currenctFileName = "";
			// Close.
			if (_Project != null)
			{
				currenctFileName = _FileName;
				CloseFile(true);
			}
			
			try
			{
				if (mnuCheckCosmosDevelopmentEnvironment.Checked)
					CosmosConfiguration.ChangeEnvironmentSetting(CosmosEnvironment.Development);
				else if (mnuCheckCosmosLocalEnvironment.Checked)
					CosmosConfiguration.ChangeEnvironmentSetting(CosmosEnvironment.Development);
				else if (mnuCheckCosmosTestEnvironment.Checked)
					CosmosConfiguration.ChangeEnvironmentSetting(CosmosEnvironment.Test);
				else if (mnuCheckCosmosProductionEnvironment.Checked)
					CosmosConfiguration.ChangeEnvironmentSetting(CosmosEnvironment.Production);
			}
			catch (Exception ex)
			{
				// The exception text is shown with the error message, but execution continues, so
				// the file is still reopened.
				XtraMessageBox.Show(this, string.Format("{0} {1}", Galmevo.ShotPlus.Properties.StrResources.stAnErrorHasOccured, ex), Galmevo.ShotPlus.Properties.StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			// Restore.
			if (!string.IsNullOrEmpty(currenctFileName))
			{
				_FileName = currenctFileName;
				OpenFile();
			}
		}

		#region Analytics data

		/// <summary>
		/// Builds the analytics for the open project: the file's extension and size when a path is
		/// given, then the creating application version and assorted counts and settings. With no
		/// project open, nothing is added and the result is the builder's empty dictionary.
		/// </summary>
		private IDictionary<string, string> GetFileInfoForAnalytics(string filePath = null)
		{
			SHOTPlus.Utils.AnalyticsDataBuilder analyticsDataBuilder = new SHOTPlus.Utils.AnalyticsDataBuilder();

			if (this._Project != null)
			{
				// Trims the path in place; null stays null and a whitespace-only path becomes
				// empty, so both skip the file lookup.
				if ((filePath = filePath?.Trim()) != null && !string.IsNullOrEmpty(filePath))
				{
					// FileInfo can throw for a malformed path or denied access; such failures only
					// drop the two file fields and do not stop the rest.
					try
					{
						var fileInfo = new FileInfo(filePath);
						if (fileInfo.Exists)
						{
							// The extension is upper-cased, so ".txt" is reported as ".TXT".
							analyticsDataBuilder.Add("FileExtension", fileInfo.Extension?.ToUpper());
							analyticsDataBuilder.AddAmountOfBytes("FileSize", fileInfo.Length);
						}
					}
					catch
					{
						// ignored
					}
				}

				// A header that is not a FileHeader gives a null version, as do collections
				// that are null for the counts below.
				analyticsDataBuilder.Add("FileCreatedWithApplicationVersion", (this._Project.FileHeader as FileHeader)?.ApplicationVersion);
				analyticsDataBuilder.Add("ActiveHorizon", this._Project.ActiveHorizon);
				analyticsDataBuilder.Add("AverageDiameter", this._Project.AverageDiameter);
				analyticsDataBuilder.Add("Baselines", this._Project.Baselines?.Count);
				analyticsDataBuilder.Add("BlastBearing", this._Project.BlastBearing);
				analyticsDataBuilder.Add("ExceptionCollarAccuracyAtDepth", this._Project.ExceptionCollarAccuracyAtDepth);
				analyticsDataBuilder.Add("Groups", this._Project.Groups?.Count);
				analyticsDataBuilder.Add("LinkListHorizon", this._Project.LinkListHorizon);
				analyticsDataBuilder.Add("MSWModelRuns", this._Project.MSWModel?.NumRuns);
				analyticsDataBuilder.Add("MonitorPoints", this._Project.MonitorPoints?.Count);
				analyticsDataBuilder.Add("Rows", this._Project.Rows?.Count);
				analyticsDataBuilder.Add("Surfaces", this._Project.Surfaces?.Count);
				analyticsDataBuilder.Add("SurveyStations", this._Project.SurveyStations?.Count);
				analyticsDataBuilder.Add("UseBlastBearing", this._Project.UseBlastBearing);
			}

			return analyticsDataBuilder.ToDictionary();
		}

		/// <summary>
		/// Builds settings analytics: language and measurement system, then preferences grouped by
		/// node name (General, LoadingChart, Recovery, DefaultValues, SPDesignData and the resource
		/// and user settings nodes). The typed Add method chosen for each key decides how its value
		/// is added. It is filled only while a project is open.
		/// </summary>
		private IDictionary<string, string> GetSettingsInfoForAnalytics()
		{
			SettingsAnalyticsDataBuilder analyticsDataBuilder = new SettingsAnalyticsDataBuilder();

			if (this._Project != null)
			{
				analyticsDataBuilder.Add("Language", LocalizationMgr.CurrentCultureDisplayName);
				// UnitsMgr.IsMetric picks "Metric"; any other state is reported as "Imperial".
				analyticsDataBuilder.Add("MeasurementSystem", UnitsMgr.IsMetric ? "Metric" : "Imperial");

				// general bool data
				analyticsDataBuilder.AddUserDataBool("General", "AdvancedSound");
				analyticsDataBuilder.AddUserDataBool("General", "BlackBackground");
				analyticsDataBuilder.AddUserDataBool("General", "ComPortFullList");
				analyticsDataBuilder.AddUserDataBool("General", "Full3DRotate");
				analyticsDataBuilder.AddUserDataBool("General", "FullDXFBlocks");
				analyticsDataBuilder.AddUserDataBool("General", "MouseWheelZoom");
				analyticsDataBuilder.AddUserDataBool("General", "ShowAlerts");
				analyticsDataBuilder.AddUserDataBool("General", "ShowHints");
				analyticsDataBuilder.AddUserDataBool("General", "ShowProgramStartup");
				analyticsDataBuilder.AddUserDataBool("General", "SnapObjects");
				analyticsDataBuilder.AddUserDataBool("General", "SnapSelectedOnly");
				analyticsDataBuilder.AddUserDataBool("General", "UseLayerColors");
				analyticsDataBuilder.AddUserDataBool("General", "UseSound");

				// loading chart
				analyticsDataBuilder.AddEnum<LoadDiaShowPosition>("LoadingChart", "ExplPosition");
				analyticsDataBuilder.AddEnum<LoadDiaShowPosition>("LoadingChart", "InitSysPosition");
				analyticsDataBuilder.AddEnum<LoadDiaShowPosition>("LoadingChart", "InterceptPosition");
				analyticsDataBuilder.AddEnum<LoadDiaShowPosition>("LoadingChart", "RLPosition");
				analyticsDataBuilder.AddUserDataBool("LoadingChart", "ShowDiameter");
				analyticsDataBuilder.AddUserDataBool("LoadingChart", "ShowGrade");
				analyticsDataBuilder.AddUserDataBool("LoadingChart", "ShowHoleID");
				analyticsDataBuilder.AddUserDataBool("LoadingChart", "ShowPowderFactor");
				analyticsDataBuilder.AddUserDataBool("LoadingChart", "ShowWater");

				// recovery
				analyticsDataBuilder.AddUserDataBool("Recovery", "AutoRecovery");
				analyticsDataBuilder.AddUserDataInteger("Recovery", "MaxBackupCopies");
				analyticsDataBuilder.AddUserDataInteger("Recovery", "Interval");

				// default values
				analyticsDataBuilder.AddUserDataBool("DefaultValues", "AutoTieConnect");
				analyticsDataBuilder.AddUserDataBool("DefaultValues", "AutoFlipTies");
				analyticsDataBuilder.AddUserDataBool("DefaultValues", "UseColorTies");
				analyticsDataBuilder.AddUserDataInteger("DefaultValues", "EBSModel");
				analyticsDataBuilder.AddUserDataBool("DefaultValues", "EBSUseNotionalCoords");
				analyticsDataBuilder.AddUserDataBool("DefaultValues", "AllowMultiTieConnect");
				analyticsDataBuilder.AddUserDataBool("DefaultValues", "VisualizeAtCollar");

				// SPDesignData
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "EBSApplyIDsAndDelaysFromUploads");
				analyticsDataBuilder.AddUserDataDouble("SPDesignData", "EBSInterDeckDelay");
				analyticsDataBuilder.AddUserDataDouble("SPDesignData", "EBSIntraDeckDelay");
				analyticsDataBuilder.AddUserDataDouble("SPDesignData", "EBSMaxFiringTime");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "EBSSupportIkon2Dets");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "EBSSupportReload");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "EBSMarkManualTimes");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "EBSStrataTiming");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "PREF_EBSSUBMSTIMES");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "LockDesign");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "PackagedPrimers");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "ShowFirstTimeOnly");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "UseBackfillTolerance");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "UseNomTimesOnly");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "EBSUseOffsets");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", "UsePrimerWeight");
				analyticsDataBuilder.AddUserDataBool("SPDesignData", RMSelectorMgr.PREF_USEPILLOWDECKS);

				// SPDesignData.ResConfig
				analyticsDataBuilder.AddUserDataDouble(RMResourceMgr.PREF_NODENAME, RMSelectorMgr.PREF_INHOLEWASTE);
				analyticsDataBuilder.AddUserDataDouble(RMResourceMgr.PREF_NODENAME, RMSelectorMgr.PREF_MAXPRIMERSTANDOFF);
				analyticsDataBuilder.AddUserDataDouble(RMResourceMgr.PREF_NODENAME, RMSelectorMgr.PREF_SURFACEMINTAIL);
				analyticsDataBuilder.AddUserDataDouble(RMResourceMgr.PREF_NODENAME, RMSelectorMgr.PREF_SURFACEWASTE);

				// SPDesignData.UserConfig
				analyticsDataBuilder.AddUserDataBool(SPUserSettings.PREF_NODENAME2, SPUserSettings.PREF_BMLDisableReleased);
				analyticsDataBuilder.AddUserDataBool(SPUserSettings.PREF_NODENAME2, SPUserSettings.PREF_BMLReleaseUnDipped);
				analyticsDataBuilder.AddUserDataBool(SPUserSettings.PREF_NODENAME2, SPUserSettings.PREF_CollarCode);
				analyticsDataBuilder.AddUserDataInteger(SPUserSettings.PREF_NODENAME2, SPUserSettings.PREF_DipExportAllHoles);
				analyticsDataBuilder.AddUserDataBool(SPUserSettings.PREF_NODENAME2, SPUserSettings.PREF_DipImportHoleComment);
				analyticsDataBuilder.AddUserDataInteger(SPUserSettings.PREF_NODENAME2, SPUserSettings.PREF_DipResourceExportOption);
				analyticsDataBuilder.AddUserDataInteger(SPUserSettings.PREF_NODENAME2, SPUserSettings.PREF_ReleaseDipped);
				analyticsDataBuilder.AddUserDataDouble(SPUserSettings.PREF_NODENAME2, SPUserSettings.PREF_TemperatureExtreme);
				analyticsDataBuilder.AddUserDataDouble(SPUserSettings.PREF_NODENAME2, SPUserSettings.PREF_TemperatureHot);
				analyticsDataBuilder.AddUserDataDouble(SPUserSettings.PREF_NODENAME2, SPUserSettings.PREF_TemperatureWarm);

				// SPDesignData.UserSettings
				analyticsDataBuilder.AddUserDataDouble(SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionLoadingTolerance);
				analyticsDataBuilder.AddUserDataBool(SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionRechargeInDays);
				analyticsDataBuilder.AddUserDataDouble(SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionRechargeMax);
				analyticsDataBuilder.AddUserDataDouble(SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionRechargeMin);
				analyticsDataBuilder.AddUserDataDouble(SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionPowderFactorMax);
				analyticsDataBuilder.AddUserDataDouble(SPUserSettings.PREF_NODENAME3, SPUserSettings.PREF_ExceptionPowderFactorMin);
			}

			return analyticsDataBuilder.ToDictionary();
		}

		#endregion
	}
}
