/*
 * Lets the main form react to application notifications, report progress and status, and run its
 * two-stage startup. Notification picks its action by the runtime type of each message and updates
 * the 3D view, docks, combos or the open project (_Project). SetProgress and SetStatus move calls
 * from other threads onto the UI thread. frmMainForm_Load does quick setup before the form
 * appears: sounds, the background worker, observer registration and the render overlay hooks.
 * frmMain_Shown runs afterwards and covers tools and layout, the EULA, analytics, optional licence
 * renewal, the country check, crash recovery, and opening a file from the command line or the
 * startup dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using Cosmos.Authentication;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Forms;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.ShotPlus.Properties;
using NotificationDisplayPolygon = Galmevo.SPCommon.NotificationDisplayPolygon;
using NotificationDisplaySurface = Galmevo.SPCommon.NotificationDisplaySurface;
using NotificationDisplayEntity = Galmevo.SPCommon.NotificationDisplayEntity;

namespace Galmevo.ShotPlus
{
	public partial class SPMainForm : DevExpress.XtraEditors.XtraForm, System.ComponentModel.ISynchronizeInvoke, INotifyObserver, IProgressStatusControl, IHasToolManager
	{
		/// <summary>
		/// Each message is checked against the type tests in turn and only the first match runs; a
		/// message of any other type is ignored. Most branches check _Project for null, because
		/// many messages can arrive while no project is open.
		/// </summary>
		public void Notification(NotificationMessage anObject)
		{
			// Mouse positions in world coordinates go to the status bar through SetCoordinates,
			// which formats them and pumps messages so the label keeps up with the cursor.
			if (anObject is NotifyMouseRealCoords)
				SetCoordinates((anObject as NotifyMouseRealCoords).X,
					(anObject as NotifyMouseRealCoords).Y,
					(anObject as NotifyMouseRealCoords).Z);

			else if (anObject is NotificationInformError)
				ShowNotification(StrResources.stError, (anObject as NotificationInformError).InformMessage, null);

			else if (anObject is NotificationInformWarning)
				ShowNotification(StrResources.stWarning, (anObject as NotificationInformWarning).InformMessage, null);

			else if (anObject is NotificationInformDave)
				ShowNotification(@"Dave", (anObject as NotificationInformDave).InformMessage,
					ShotPlus.Properties.Resources.WorkerSkinDave);

			else if (anObject is NotificationFloatingWindow)
				ucFloatingWindowManager1.DataUpdated();

			else if (anObject is NotifyLayersUpdated)
				PopulateLayerCombo();

			else if (anObject is NotifyHorizonsUpdated)
				PopulateHorizonCombo();

			else if (anObject is NotifyOwnerRefreshed)
				UpdateEnableState();

			else if (anObject is NotificationFileSaved)
				SetFormCaption();

			else if (anObject is NotifyPreferencesUpdated)
			{
				// Preferences are reread from the project's data file only when a project is open,
				// and the loading chart then takes its options from those values.
				if (_Project != null)
				{
					_Project.DataFileMgr.ReadPreferences();
					loadingChart1.SetOptions(_Project.SPDefaultValues.LoadingChartPrefs);
				}

				glControl1.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
				glControl1.GridObject.GridDimension = glControl1.GridObject.GridDimension; // rounds dimensions
				// AutoConnectDist is turned into display length units by UnitsMgr before it fills
				// the target radius spinner, so the spinner follows the user's chosen units.
				if (BlastContext.Context != null)
					spinTargetRadius.Value = (decimal) UnitsMgr.Convert(BlastContext.Context.SPDefaultValues.AutoConnectDist, UnitType.Length);
				Application.DoEvents(); // Need this to sort refreshing issue
				glControl1.Invalidate();
				glControl1.Refresh();
				// If the preference is missing, the current repository delay is passed back as the
				// default, so the delay stays as it was.
				RepositoryItem.EditValueChangedFiringDelay = AppUtils.UserData.asInteger("General/EditValueChangedFiringDelay", RepositoryItem.EditValueChangedFiringDelay);

				// Grid snapping is switched off when object snapping is enabled; when it is
				// disabled, SnapToGrid keeps its current state.
				if (AppUtils.UserData.asBool("General/SnapObjects"))
					glControl1.SnapToGrid = false;

				if (_Project != null)
					SetVolumeCalculatorMode((SPVolumeInstance.VolumeCalculationDepthType)_Project.UserSettings.VolumesCalculationMode);
			}
			else if (anObject is NotifyImmediateRefreshGLControl)
			{
				// Only a message with no target control refreshes the main view here; a message
				// that names a control does nothing in this handler.
				if ((anObject as NotifyImmediateRefreshGLControl)._glControl == null)
					glControl1.RefreshViewImmediate(null);
			}
			else if (anObject is NotifyMouseOverHole)
			{
				// The chart reloads only while the EBS hole dock is visible and the hovered hole
				// differs from the one already loaded, so moving over the same hole does not
				// reload it.
				if (dockEBSHoleView.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible &&
					loadingChart1.GetHoleData() != (anObject as NotifyMouseOverHole)._Hole)
				{
					loadingChart1.Loading = (anObject as NotifyMouseOverHole)._Hole;

					// This is a bit hack-like, but calling the UpdateHorizonState constantly is just not going to cut it.
					loadingChart1.SelectedHorizon = 0;
					// The horizon is reset to 0 first, then moved to the project's active horizon
					// only when strata blasting is licensed and EBS strata timing is on; otherwise
					// the chart shows horizon 0.
					if (SPFeatures.StrataBlasting && _Project != null && _Project.SPDesignData.EBSStrataTiming)
					{
						loadingChart1.SelectedHorizon = _Project.ActiveHorizon;
					}
					loadingChart1.Refresh();
				}
			}
			else if (anObject is NotifyEBSToolState)
			{
				// The flag in the message decides the dock's visibility: true shows the EBS hole
				// view, false hides it.
				if ((anObject as NotifyEBSToolState)._State)
				{
					dockEBSHoleView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
				}
				else
				{
					dockEBSHoleView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
				}
			}
			else if (anObject is NotificationStatusProgress)
			{
				// One message can update either part: a null status leaves the label alone, and a
				// negative progress value leaves the bar alone.
				if ((anObject as NotificationStatusProgress)._Status != null)
				{
					SetStatus((anObject as NotificationStatusProgress)._Status);
				}

				if ((anObject as NotificationStatusProgress)._Progess >= 0.0)
				{
					SetProgress((anObject as NotificationStatusProgress)._Progess);
				}
			}
			else if (anObject is NotifyShowSection)
			{
				// When the section view is missing or hidden, the menu handler opens it, and
				// ViewSection then runs on _SectionView.
				if (_SectionView == null || !_SectionView.Visible)
				{
					mnuViewSectionView_ItemClick(null, null);
				}

				_SectionView.ViewSection((anObject as NotifyShowSection)._Section);
			}
			else if (anObject is NotifyProjectRefreshViews)
			{
				if (_Project != null)
				{
					_Project.RefreshViews(false);
				}
			}
			else if (anObject is NotificationSnapToGrid)
			{
				glControl1.SnapToGrid = (anObject as NotificationSnapToGrid)._NewState;
			}
			else if (anObject is NotifyCosmosImport)
			{
				CosmosImport(anObject as NotifyCosmosImport);
			}
			else if (anObject is NotifyHolesImported)
			{
				CosmosImport(anObject as NotifyHolesImported);
			}
			else if (anObject is NotificationCreateEntity)
			{
				// Entities from this message are added only while a debugger is attached. The
				// layer is looked up from the given number before the entity is added, and the
				// views are then redrawn.
				if (Debugger.IsAttached && _Project != null)
				{
					(anObject as NotificationCreateEntity)._Entity.Layer =
						_Project.LayerManager.LayerByID((anObject as NotificationCreateEntity)._LayerNum);
					_Project.AddEntity((anObject as NotificationCreateEntity)._Entity, false);
					_Project.RefreshViews(false);
				}
			}
			else if (anObject is NotificationProjectChanged)
			{
				SetModified();
				UpdateEnableState();
			}
			else if (anObject is NotificationSelectHoles)
			{
				// Hole IDs that FindHoleByID cannot resolve are dropped. The selection, the redraw
				// and the SelectionChanged message happen only if at least one ID matches.
				var holeIDs = (anObject as NotificationSelectHoles)?.HoleIDs;

				if (holeIDs != null && holeIDs.Any())
				{
					var holes = holeIDs.Select(x => _Project.FindHoleByID(x)).Where(x => x != null).ToList();

					if (holes.Any())
					{
						_Project.SelectRange(holes);
						glControl1.Refresh();
						NotificationMgr.PostNotification(new NotificationSelectionChanged());
					}
				}
			}
			else if (anObject is NotificationFindHolesRequest)
			{
				FindHoles((anObject as NotificationFindHolesRequest)._Type,
					(anObject as NotificationFindHolesRequest)._Argument);
				NotificationMgr.PostNotification(new NotificationSelectionChanged());
			}
			else if (anObject is NotificationSelectTool)
			{
				// The tool manager gives back its tool instance for the requested tool type, and
				// that becomes the current tool.
				_ToolManager.CurrentTool = _ToolManager.ToolFromType(
					(anObject as NotificationSelectTool)._Tool);
			}
			else if (anObject is NotificationFilterSelected)
			{
				// _ManualSet is true only while the filter button's Down state is set from this
				// message, so code that checks _ManualSet during that change can tell the update
				// came from here.
				_ManualSet = true;
				btnFilterSelected.Down = (anObject as NotificationFilterSelected)._Filtered;
				_ManualSet = false;

				if (_Project != null)
				{
					foreach (BaseHole bh in _Project.Holes())
					{
						// Isolation follows the project's HoleVisibilityMgr.FilterSelected
						// setting, not the flag in the message: when filtering is on each hole is
						// isolated exactly when it is selected, and when it is off every hole is
						// un-isolated.
						bh.Isolated = _Project.HoleVisibilityMgr.FilterSelected ? bh.Selected : false;
					}

					glControl1.InvalidateView();
					glControl1.Refresh();
				}
			}
			else if (anObject is NotificationInvertSelected)
			{
				if (_Project != null)
				{
					// Only visible holes flip their selection; hidden holes are always deselected.
					// Example: three visible holes with one selected, plus one hidden selected
					// hole, end with the other two visible holes selected and the hidden one
					// cleared.
					foreach (BaseHole bh in _Project.Holes())
					{
						if (bh.IsVisible())
							bh.Selected = !bh.Selected;
						else
							bh.Selected = false;
					}

					// The layers' selection cache is invalidated before the views refresh, so the
					// redraw uses the new selection.
					_Project.LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);
					_Project.RefreshViews(false);
					NotificationMgr.PostNotification(new NotificationSelectionChanged());
				}
			}
			else if (anObject is NotificationTolerancesUpdated)
			{
				if (_Project != null)
				{
					_Project.TolerancesUpdated();
					_Project.RefreshViews(false);
				}
			}
			else if (anObject is NotificationDisplayPolygon)
			{
				// The polygon and its colour are stored for AfterRender_DisplayPolygon, which
				// frmMainForm_Load hooked in; the immediate refresh draws them straight away. The
				// surface and entity branches below work the same way.
				_DisplayPolygon = (anObject as NotificationDisplayPolygon).Polygon;
				_DisplayPolygonColor = (anObject as NotificationDisplayPolygon)._Color;
				glControl1.RefreshViewImmediate(null);
			}
			else if (anObject is NotificationDisplaySurface)
			{
				_DisplaySurface = (anObject as NotificationDisplaySurface).Surface;
				_DisplaySurfaceColor = (anObject as NotificationDisplaySurface)._Color;
				glControl1.RefreshViewImmediate(null);
			}
			else if (anObject is NotificationDisplayEntity)
			{
				_DisplayExtraEntity = (anObject as NotificationDisplayEntity)._Entity;
				glControl1.RefreshViewImmediate(null);
			}
			else if (anObject is NotifyAddToRecentFiles)
			{
				AddToMostRecentFiles((anObject as NotifyAddToRecentFiles).Filename);
			}
			else if (anObject is NotificationLicenceChanged)
			{
				HideUnwantedOptions(); // then set windows form title.
				SetFormCaption();
			}
		}

		#region Implement IProgressStatusControl

		/// <summary>
		/// When called off the UI thread, the call is queued with BeginInvoke and the method
		/// returns at once, so the caller does not wait for the bar to change.
		/// </summary>
		public void SetProgress(double progress)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker) delegate { SetProgress(progress); });
				return;
			}

			barProgressBar.EditValue = progress;
		}

		/// <summary>
		/// After setting the label, messages are pumped so the new text paints even while the UI
		/// thread is busy with long work.
		/// </summary>
		public void SetStatus(string status)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker) delegate { SetStatus(status); });
				return;
			}

			barStatusLabel.Caption = status;
			Application.DoEvents();
		}

		/// <summary>
		/// On the UI thread this sets the label without pumping messages, unlike SetStatus.
		/// </summary>
		public void SetStatusSimple(string status)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker) delegate { SetStatus(status); });
				return;
			}

			barStatusLabel.Caption = status;
		}

		public string GetStatus()
		{
			return barStatusLabel.Caption;
		}

		public void SetCoordinates(double x, double y, double z)
		{
			barLocationLabel.Caption = UIEditControlsMgr.ShowCoords(null, x, y, z);
			Application.DoEvents();
		}

		#endregion

		/// <summary>
		/// Counts the running processes whose names contain this process's name, including this
		/// one, so a result of 1 means no other instance is running. The match is a substring test,
		/// so a process whose name merely contains this one is counted too.
		/// </summary>
		private static int CountProcesses()
		{
			int count = 0;
			string process = Process.GetCurrentProcess().ProcessName;
			foreach (Process proc in Process.GetProcesses())
			{
				// Mono reads a process's name when asked: one that has ended meanwhile is not counted.
				try { if (proc.ProcessName.Contains(process)) count += 1; }
				catch (InvalidOperationException) { }
			}
			return count;
		}

		/// <summary>
		/// This is an async void event handler. At each await the message loop keeps running, and
		/// the steps after authentication and the country check run only once those finish.
		/// </summary>
		private async void frmMain_Shown(object sender, EventArgs e)
		{
			/* Do task queueing from here not OnLoad or constructor */
			/* Allow Login forms to Show and situate themselves on secondary monitors */
			/* They may call BringToFront or SetForegroundWindow via Win32 */
			/* After logging in this form will load automatically */

			AppUtils.LogSession("SPMainForm showing..");

			if (DesignMode)
				return;

			/* Splash screen gone, re-show this form ... */
			AppUtils.HideSplashFormImmediate();

			AppUtils.LogSession("Tool manager and layout start..");

			/* Just to be safe */
			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize); // Fix for Max3 Form Flickering

			/* Init stuff that needs the main form shown.. */
			glControl1.TextureProvider = new SPHoleBitmaps(glControl1);
			glControl1.UniqueID = "MAIN_WINDOW";

			// handled becomes true when a recovery file is opened, which skips both the
			// command-line file and the startup dialog.
			bool handled = false;

			var switches = new List<string>();
			var cmds = new List<string>();
			// An argument longer than one character that starts with '/' or '-' becomes a switch
			// with its prefix removed, for example "-x" becomes "x". Every other non-empty
			// argument, including a lone "/", is a command.
			foreach (var arg in AppUtils.CmdLineParams)
			{
				if (arg.Length > 1)
				{
					if (arg[0] == '/' || arg[0] == '-')
					{
						switches.Add(arg.Substring(1));
						continue;
					}
				}

				if (!string.IsNullOrEmpty(arg))
					cmds.Add(arg);
			}

			SetAllTools();
			_ToolManager.SetStates();

			// The managers are initialised before any layout is restored. The bar layout is saved
			// to this temp file after HideUnwantedOptions and the dock restore but before the
			// user's bar layout is restored, so the file holds the default bar layout for this
			// licence.
			_LayoutDefaultsRestore = Path.GetTempFileName();
			barManager1.ForceInitialize();
			dockManager1.ForceInitialize();
			HideUnwantedOptions();

			RestoreDockLayout();
			barManager1.SaveLayoutToXml(_LayoutDefaultsRestore);
			RestoreBarLayout();

			AppUtils.LogSession(".. layout done");
			AppUtils.LogSession("Beta and CEIP agreement starting..");

			// If the EULA is declined, the form closes and startup stops here.
			if (!Forms.frmEULA.Execute(this))
			{
				this.Close();
				return;
			}

			SHOTPlus.Services.AnalyticsService.Instance.Enabled = true;
			SHOTPlus.Services.AnalyticsService.Instance.UserID = Program.GetApplicationInsightsUserId();

			AppUtils.LogInfo("Begin Application Insights Session: " + SHOTPlus.Services.AnalyticsService.Instance.SessionID + ", User: " + SHOTPlus.Services.AnalyticsService.Instance.UserID);
			AppUtils.LogSession("Begin Application Insights Session: " + SHOTPlus.Services.AnalyticsService.Instance.SessionID + ", User: " + SHOTPlus.Services.AnalyticsService.Instance.UserID);
			SHOTPlus.Services.AnalyticsService.Instance.TrackSystemInfo();


			// The previous run's details are read before Set overwrites them with this run's
			// variant and version; swapping the two steps would make the later comparisons always
			// match.
			var lastRun = DetailsOfLastRun.Get();
			var currentVersion = new Version(Application.ProductVersion);
			var variantName = SPFeatures.Variant.ToString();

			// Save updated details of this run (for the next run)
			DetailsOfLastRun.Set(variantName, currentVersion);

			// The Cosmos environment is switched to Development only for this login. The finally
			// block puts it back even if authentication throws.
			if (AppUtils.UserData.asBool("WasUpdateSuccessful", false))
			{
				AppUtils.LogSession("Attempt to do licence renewual...");

				var saved = CosmosConfiguration.Environment;
				CosmosConfiguration.Environment = CosmosEnvironment.Development;
				LoginResult result;
				try
				{
					result = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(this, false);

					AppUtils.LogSession(".. " + result);

					if (result.Status == LoginResultStatus.Success)
						CosmosLicenceMgr.SilentRenewActivation(true); // Just in case
				}
				finally
				{
					CosmosConfiguration.Environment = saved;
				}
			}

			AppUtils.LogSession("Check for country data..");

			// A null country result closes the main form and ends startup.
			var newCountry = await SPCommon.CountryResources.CountrySupport.CheckForDefaultCountry(this);

			if (newCountry == null)
			{
				Close();
				return;
			}

			AppUtils.LogSession("..Done");

			// lastRun is null on a first run, so TrackUpdates then gets a null previous version.
			TrackUpdates(lastRun?.Version, currentVersion);

			AppUtils.LogSession("TrackUpdates..Done");

			// Only restore bar layout, if the License edition was the same
			if (string.Equals(lastRun?.LicenseType, variantName, StringComparison.OrdinalIgnoreCase))
				RestoreBarLayout();

			/* If we have not got any processes we need to check for recovery files */
			if (CountProcesses() == 1)
			{
				AppUtils.LogSession("Checking for recovery files..");

				// Recovery files are offered one at a time. Yes opens the first one and ends the
				// loop. No deletes it and moves on to the next. Cancel, or closing the box, stops
				// and leaves the remaining files. Example: with two files, answering No then Yes
				// deletes the first and opens the second.
				var recoverfiles = DataFileMgr.CheckForRecovery();
				while (recoverfiles.Count > 0)
				{
					AppUtils.LogSession("Found " + recoverfiles.Count);

					var response = XtraMessageBox.Show(this,
							string.Format(StrResources.stRecoverFile, Path.GetFileName(recoverfiles[0])),
							StrResources.stRecoverCaption,
							MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

					if (response == DialogResult.Yes)
					{
						// OpenFile reads _FileName, so the recovery path is set only for that
						// call. It is then cleared, and the project is marked dirty, so the
						// recovered project is not tied to the recovery file's path.
						_FileName = recoverfiles[0];
						OpenFile();
						_FileName = "";
						_Project.DataFileMgr.Filename = "";
						_Project.IsDirty = true;
						SetModified();
						DataFileMgr.RemoveRecoveryFile(recoverfiles[0]);
						handled = true;
						break;
					}

					if (response != DialogResult.No)
						break;

					DataFileMgr.RemoveRecoveryFile(recoverfiles[0]);
					recoverfiles.RemoveAt(0);
				}
			}

			if (!handled)
			{
				/* Pick up create from command line */
				if (cmds.Count == 0 || cmds[0] == "%1")
				{
					// The startup dialog appears unless the ShowProgramStartup preference is
					// false; it defaults to true.
					if (AppUtils.UserData.asBool("General/ShowProgramStartup", true))
					{
						AppUtils.LogSession("Calling frmProgramStartup.Execute..");
						_FileName = Forms.frmProgramStartup.ExecuteDialog();
						AppUtils.LogSession("..returns " + _FileName);

						// An empty result opens nothing. A result that starts with "<new>" creates
						// a new file, and whether it contains "ignoreUserOverride" decides
						// NewFile's second argument. Any other result is opened as a path.
						if (_FileName != "")
						{
							if (_FileName?.StartsWith("<new>") == true)
								NewFile(true, _FileName.Contains("ignoreUserOverride"));
							else
								OpenFile();
						}
					}
				}
				else
				{
					// With two or more command arguments the second one is used, otherwise the
					// first. Example: ["a.sp2"] gives a.sp2, and ["x", "b.spf"] gives b.spf.
					_FileName = cmds.Count < 2 ? cmds[0] : cmds[1];
					// The extension is upper-cased, so ".sp2" and ".SP2" both match. An
					// unrecognised extension clears _FileName and nothing is opened.
					switch (Path.GetExtension(_FileName).ToUpper())
					{
						case ".SP2":
						case ".SPF":
							OpenFile();
							break;
						case ".IKN":
							// The path is kept in a local before NewFile, so the import uses the
							// command-line file whatever NewFile does with _FileName. If the
							// import fails, the new file is closed again.
							var file = _FileName;
							NewFile(false, false);
							if (!ImportIKN(file))
							{
								CloseFile(false);
							}

							break;
						default:
							_FileName = string.Empty;
							break;
					}
				}
			}

			/* Hook this after all layout restore operations */
			barManager1.CreateCustomizationForm += barManager1_CreateCustomizationForm;
			// The licence revocation timer starts only after all startup dialogs and file loading
			// are finished.
			timerLicenceRevocation.Start();

			/* Fix for the malfunction of toolbar buttons and other UI issues */
			UpdateEnableState();

			AppUtils.LogSession("..SPMainForm shown");
		}

		/// <summary>
		/// Runs before the form is shown, so it does only quick setup and hands slow startup work
		/// to backgroundWorker1. Each sound is registered from the Sounds folder beside the
		/// executable under its file name.
		/// </summary>
		private void frmMainForm_Load(object sender, EventArgs e)
		{
			/* Need to startup very fast, shouldn't have anything time consuming to show up */
			AppUtils.LogSession("Mainform loading...");

			if (DesignMode)
				return;

			AppUtils.LogSession("Sound manager starting");
			SoundManager.Initialize();
			SoundManager.RegisterSound("Snap.WAV", AppUtils.ExePath() + "Sounds\\Snap.WAV", false);
			SoundManager.RegisterSound("StartTie.WAV", AppUtils.ExePath() + "Sounds\\StartTie.WAV", false);
			SoundManager.RegisterSound("MultiTie.WAV", AppUtils.ExePath() + "Sounds\\MultiTie.WAV", false);
			SoundManager.RegisterSound("EndTie.WAV", AppUtils.ExePath() + "Sounds\\EndTie.WAV", false);
			SoundManager.RegisterSound("DetBang.WAV", AppUtils.ExePath() + "Sounds\\DetBang.WAV", true);
			SoundManager.RegisterSound("HoleBang.WAV", AppUtils.ExePath() + "Sounds\\HoleBang.WAV", true);

			AppUtils.LogSession("Background startup tasks starting");

			/* Start any startup tasks that would lag the main form loading */
			backgroundWorker1.RunWorkerAsync();

			/* Listen to Tool selection changes & interactive change messages */
			NotificationMgr.RegisterObserver(_ToolManager);

			// Setup OpenGL three dimensional graphics control.
			_ToolManager.EditView = glControl1;
			_ToolManager._BarManager = barManager1;
			glControl1.MinimumZoomSize = 50.0F;
			glControl1.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

			// The AfterRender handlers run after each render in the order they are added, so later
			// overlays draw over earlier ones. The last three draw the polygon, surface and entity
			// that Notification stores.
			glControl1.AfterRender += AfterRender_HoleLegend;
			glControl1.AfterRender += AfterRender_TieLegend;
			glControl1.AfterRender += AfterRender_SummaryBlock;
			glControl1.AfterRender += AfterRender_RowCheck;
			glControl1.AfterRender += AfterRender_HoleStateLegend;
			glControl1.AfterRender += AfterRender_HoleFlagLegend;
			glControl1.AfterRender += AfterRender_DisplayPolygon;
			glControl1.AfterRender += AfterRender_DisplaySurface;
			glControl1.AfterRender += AfterRender_DisplayEntity;

			AppUtils.LogSession("SPMainForm load completed");
		}
	}
}
