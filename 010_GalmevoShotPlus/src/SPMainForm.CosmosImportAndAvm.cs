/*
 * Handles the main form's Cosmos and AVM menu actions, the report shown after a Cosmos import,
 * OpenGL view events and a few tool and settings menu items. CosmosImport takes the counts from a
 * finished import. It invalidates and redraws the project, gathers result lines into one message
 * box, and then asks follow-up questions that may reapply loading rules. The AVM handlers share
 * one order: return when no project is open, check the licence, check the Cosmos site identifier
 * on the blast header, then open a dialog and, on a true result, marshal UndoStateChanged back to
 * the UI thread. The message box helpers build information or warning boxes owned by this form,
 * with a default caption when none is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using System.Linq;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraBars.Docking;

using Calnoza.WinForms;

using OpenTK;

using Calnoza.Utils;

using Cosmos.XApi;

using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign;


using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Classes;


using Galmevo.ShotPlus.Forms;
using Galmevo.ShotPlus.Properties;

using Galmevo.WinForms.Classes;
using Galmevo.SPCommon.AVM;
using Cosmos.Authentication;
using Galmevo.SPCosmos.Services;
using Galmevo.SPCosmos;
using Galmevo.SPCommon.Cosmos;
using Cosmos.XApi;
using Galmevo.SPCommon.Cosmos.XApi;
using Cosmos.Security.Contracts;


namespace Galmevo.ShotPlus
{
	partial class SPMainForm : XtraForm, ISynchronizeInvoke , INotifyObserver , IProgressStatusControl , IHasToolManager
	{
		/// <summary>
		/// Either result object may be null, and every test uses a null-conditional comparison with
		/// true, so null is handled the same as a result with no changes.
		/// </summary>
		private void CosmosImport(NotifyHolesImported holeImportResult, NotifyLoadingRulesImported ruleImportResult, int holeTypesModified, bool tolerancesImported, List<string> hasEmptyHoleType, List<string> hasEmptyMaterialType)
		{
			_Project.LayerManager.LayerByID(2).Visible = true;

			// Records whether the strata surface was already invalid before the blanket
			// invalidation, because INVLD_ALL marks it invalid as well.
			bool strataSurvNeedsUpdate = _Project.LayerManager.DataState.IsInvalid(SPInvalidationSet.INVLD_STRATA_SURF);

			_Project.Invalidate(SPInvalidationSet.INVLD_ALL);
			// Clears the strata-surface flag again when it was clear before, so everything but
			// that surface is recalculated. For example, a surface that was valid stays valid
			// after the import.
			if (!strataSurvNeedsUpdate)
			{
				_Project.LayerManager.DataState.Clear(SPInvalidationSet.INVLD_STRATA_SURF);
			}

			// The views are refreshed before the modal result box opens, so the imported data is
			// already drawn behind it.
			_Project.RefreshViews(false);

			// Each entry becomes one line of the result box. showWarning switches the box from
			// information style to warning style.
			List<string> resultMsgs = new List<string>();
			bool showWarning = false;

			// create message to be shown for import result
			if (holeImportResult?.AnyChanges() == true || ruleImportResult?.AnyChanges() == true || holeTypesModified > 0 || tolerancesImported)
			{
				if (holeImportResult?.AnyChanges() == true)
				{
					// Added holes produce two lines: the total added and, through the second
					// format string, the count added with loading.
					if (holeImportResult.HolesAdded > 0)
					{
						resultMsgs.Add(string.Format(StrResources.stCosmosHolesAdded, holeImportResult.HolesAdded));
						resultMsgs.Add(string.Format(StrResources.stCosmosHolesAdded1, holeImportResult.HolesAddedWithLoading));


						// Holes without a collar Z are reported as one total of the three
						// categories, then one line per non-zero category. For example, 2 draped,
						// 0 plane and 1 with no elevation give a total line of 3 and then lines
						// for 2 and 1.
						if (holeImportResult.HolesMissingCollarZDraped > 0 || holeImportResult.HolesMissingCollarZPlane > 0 || holeImportResult.HolesMissingCollarZNoElevation > 0)
						{
							// A single space adds a blank-looking line to the joined text.
							resultMsgs.Add(" ");
							resultMsgs.Add(String.Format("{0} {1}", holeImportResult.HolesMissingCollarZDraped + holeImportResult.HolesMissingCollarZPlane + holeImportResult.HolesMissingCollarZNoElevation, StrResources.stCosmosImportHolesMissingCollarZ0));

							if (holeImportResult.HolesMissingCollarZDraped > 0)
							{
								resultMsgs.Add($"{holeImportResult.HolesMissingCollarZDraped} {StrResources.stCosmosImportHolesMissingCollarZ1}");
							}

							if (holeImportResult.HolesMissingCollarZPlane > 0)
							{
								resultMsgs.Add($"{holeImportResult.HolesMissingCollarZPlane} {StrResources.stCosmosImportHolesMissingCollarZ2}");
							}

							if (holeImportResult.HolesMissingCollarZNoElevation > 0)
							{
								resultMsgs.Add($"{holeImportResult.HolesMissingCollarZNoElevation} {StrResources.stCosmosImportHolesMissingCollarZ3}");
							}

							// A closing line follows the per-category lines.
							resultMsgs.Add(StrResources.stCosmosImportHolesMissingCollarZ4);
						}

					}
					if (holeImportResult.HolesRemoved > 0)
					{
						resultMsgs.Add(string.Format(StrResources.stCosmosHolesRemoved, holeImportResult.HolesRemoved));
					}
					if (holeImportResult.HolesModified > 0)
					{
						resultMsgs.Add(string.Format(StrResources.stCosmosHolesModified, holeImportResult.HolesModified));
					}
					// Only holes given invalid property values raise the box to a warning. All
					// other changes stay informational.
					if (holeImportResult.HolesGivenInvalidPropertyValues > 0)
					{
						showWarning = true;
						resultMsgs.Add(string.Format(StrResources.stCosmosHolesGivenInvalidPropertyValues, holeImportResult.HolesGivenInvalidPropertyValues));
					}
				}
				// Hole type changes are reported even when neither result object has changes,
				// because the outer test also includes holeTypesModified.
				if (holeTypesModified > 0)
				{
					resultMsgs.Add(string.Format(StrResources.stHoleTypesModified, holeTypesModified));
				}
				if (ruleImportResult?.AnyChanges() == true)
				{
					if (ruleImportResult.RulesAdded > 0)
					{
						resultMsgs.Add(string.Format(StrResources.stLoadingRulesAdded, ruleImportResult.RulesAdded));
					}
					if (ruleImportResult.RulesRemoved > 0)
					{
						resultMsgs.Add(string.Format(StrResources.stLoadingRulesRemoved, ruleImportResult.RulesRemoved));
					}
					if (ruleImportResult.RulesModified > 0)
					{
						resultMsgs.Add(string.Format(StrResources.stLoadingRulesModified, ruleImportResult.RulesModified));
					}
				}
				if (tolerancesImported)
				{
					resultMsgs.Add(StrResources.stTolerancesModified);
				}
			}
			else
			{
				// Reached when both results are null or unchanged, no hole types changed and no
				// tolerances were imported.
				resultMsgs.Add(StrResources.stNoChanges);
			}

			// Zooms to all only when every hole in the project came from this import, for example
			// 40 added with HoleCount 40. If the project already held other holes, the current
			// view is kept.
			if (holeImportResult?.AnyChanges() == true && holeImportResult.HolesAdded > 0 && _Project.HoleCount == holeImportResult.HolesAdded)
			{
				// if it's the only project loaded, then do a zoom to all
				glControl1.ZoomAll();
			}

			if (showWarning)
			{
				// Lines are joined with Environment.NewLine into one box captioned with the
				// import-results string.
				XtraMessageBox.Show(GetXtraMessageBoxArgsWarning(String.Join(Environment.NewLine, resultMsgs), StrResources.stImportResults, MessageBoxButtons.OK));
			}
			else
			{
				XtraMessageBox.Show(GetXtraMessageBoxArgsInformation(String.Join(Environment.NewLine, resultMsgs), StrResources.stImportResults, MessageBoxButtons.OK));
			}



			// The import prompts below run only after the results box is closed. The measurement and
			// disabled-rules prompts need ReapplyRule set; the manually-loaded notice shows only when
			// it is not. A null or unchanged hole result skips them all.
			if (holeImportResult?.AnyChanges() == true && _Project.SPDesignData.ReapplyRule == true)
			{
				// Holes that received measurements take priority. The no-new-measurements notice
				// appears only when that list is empty.
				if (holeImportResult.HolesReceiveMeasurement.Count > 0)
				{
					if (XtraMessageBox.Show(GetXtraMessageBoxArgsInformation(StrResources.stCosmosImportHolesNewMeasurements, MessageBoxButtons.YesNo)) == DialogResult.Yes)
					{
						// Answering Yes passes the whole import result to the project to reapply
						// rules for the measured holes.
						_Project.ReapplyRulesCosmosNewMeasurements(holeImportResult);
					}
				}
				else
				{
					if (holeImportResult.HolesNotReceiveMeasurement.Count > 0)
					{
						XtraMessageBox.Show(GetXtraMessageBoxArgsInformation(StrResources.stCosmosImportHolesNoNewMeasurements, MessageBoxButtons.OK));
					}
				}
			}
			else if (holeImportResult?.AnyChanges() == true && _Project.SPDesignData.ReapplyRule != true)
			{
				if (holeImportResult.HolesExportedAsManuallyLoaded > 0)
				{
					XtraMessageBox.Show(GetXtraMessageBoxArgsInformation(StrResources.stCosmosImportHolesWithManuallyLoadedTrue, MessageBoxButtons.OK));
				}
			}

			// This test is separate from the one above, so with ReapplyRule set, the
			// disabled-rules prompt can follow the measurement prompt in the same import.
			if (holeImportResult?.AnyChanges() == true && _Project.SPDesignData.ReapplyRule == true)
			{
				if (holeImportResult.HolesWithDisableRulesTrue > 0)
				{
					if (XtraMessageBox.Show(GetXtraMessageBoxArgsInformation(StrResources.stCosmosImportHolesWithDisableRulesTrue, MessageBoxButtons.YesNo)) == DialogResult.Yes)
					{
						_Project.ReapplyRulesCosmosDisableRules(holeImportResult);
					}
				}
			}

			// Redraws again because either reapply call may have changed hole loading.
			_Project.RefreshViews(false);
		}

		// Filter Selected
		private void btnFilterSelected_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			// Returns without posting while _ManualSet is true. Otherwise, the button's current
			// Down state is broadcast through NotificationMgr.
			if (_ManualSet) return;
			NotificationMgr.PostNotification(new NotificationFilterSelected(btnFilterSelected.Down));
		}

		private async void mnuBlastIQAvmSelectDomain_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project == null)
			{
				return;
			}

			CheckLicenceNotRevoked();

			// The continuation may run off the UI thread, so UndoStateChanged is queued with
			// BeginInvoke. t.Result is read only when the task has no exception, and a false
			// result leaves the undo state alone.
			await frmCosmosAvmSelectDomain.ExecuteAsync(this, _Project)
				.ContinueWith(
					t =>
					{
						if (t.Exception == null)
						{
							if (t.Result)
							{
								BeginInvoke(new Action(UndoStateChanged));
							}
						}
					});
		}

		private async void mnuBlastIQAvmSubmitJob_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project == null)
			{
				return;
			}

			// The environment mismatch box only warns. The handler carries on once it is closed.
			if (!string.IsNullOrEmpty(_Project.BlastHeader.CosmosSettings?.Environment))
			{
				if (_Project.BlastHeader.CosmosSettings.Environment != CosmosConfiguration.Environment.ToString())
				{
					XtraMessageBox.Show(this, String.Format(StrResources.stEnvironmentMismatch, _Project.BlastHeader.CosmosSettings.Environment), StrResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			CheckLicenceNotRevoked();

			// Submitting needs a site ID. A null settings object or an empty Guid ends the handler
			// after the message.
			if (_Project.BlastHeader.CosmosSettings == null || _Project.BlastHeader.CosmosSettings.SiteID == Guid.Empty)
			{
				XtraMessageBox.Show(StrResources.stBlastIQAvmMissingIdentifiers);
				return;
			}

			// Same continuation pattern as the domain handler: undo state is refreshed on the UI
			// thread only for a successful true result.
			await frmCosmosAvmSubmitJob.ExecuteAsync(this, _Project)
				.ContinueWith(
					t =>
					{
						if (t.Exception == null)
						{
							if (t.Result)
							{
								BeginInvoke(new Action(UndoStateChanged));
							}
						}
					});
		}

		private async void mnuBlastIQAvmJobQueue_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project == null)
			{
				return;
			}

			// Same environment warning as the submit handler. It does not stop the job queue from
			// opening.
			if (!string.IsNullOrEmpty(_Project.BlastHeader.CosmosSettings?.Environment))
			{
				if (_Project.BlastHeader.CosmosSettings.Environment != CosmosConfiguration.Environment.ToString())
				{
					XtraMessageBox.Show(this, String.Format(StrResources.stEnvironmentMismatch, _Project.BlastHeader.CosmosSettings.Environment), StrResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			CheckLicenceNotRevoked();

			// The job queue needs the same site identifier as submitting.
			if (_Project.BlastHeader.CosmosSettings == null || _Project.BlastHeader.CosmosSettings.SiteID == Guid.Empty)
			{
				XtraMessageBox.Show(StrResources.stBlastIQAvmMissingIdentifiers);
				return;
			}

			// A true result from the job status dialog refreshes the undo state through
			// BeginInvoke.
			await frmCosmosAvmJobStatus.ExecuteAsync(this, _Project)
				.ContinueWith(
					t =>
					{
						if (t.Exception == null)
						{
							if (t.Result)
							{
								BeginInvoke(new Action(UndoStateChanged));
							}
						}
					});
		}

		private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
		{
			// Painting is skipped until the GL control's Load has set _FormLoaded, and again once
			// the form is closing.
			if (!_FormLoaded || _FormClosing)
			{
				return;
			}
			// The legend offset is reset to 50 on every paint, before drawing.
			_LeftTopLegendOffset = 50;
			glControl1.DoPaint();
		}

		private void evOpenGLControl1_Resize(object sender, EventArgs e)
		{
			if (!_FormLoaded || _FormClosing)
			{
				return;
			}
			// Resizes the viewport first, then invalidates so the next Paint draws at the new
			// size.
			glControl1.ResizeWindow();
			glControl1.Invalidate();
		}

		private void evOpenGLControl1_Load(object sender, EventArgs e)
		{
			// Setting _FormLoaded here opens the gate checked by Paint and Resize. The viewport is
			// set up with the starting projection before the OpenGL details are output.
			_FormLoaded = true;
			glControl1.Perspective = START_IN_PERSPECTIVE;
			glControl1.SetupViewport();
			OutputOpenGLDetails();
		}

		private void dockEncodingPath_ClosedPanel(object sender, DockPanelEventArgs e)
		{
			if (_Project != null && _EncodingPathTool != null)
			{
				// Closing the dock panel also closes the encoding path tool, but only when both a
				// project and the tool exist.
				_EncodingPathTool.Close();
			}
		}

		private void dockEncodingPath_DockChanged(object sender, EventArgs e)
		{

		}


		private void dockEncodingPath_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
		{

		}

		private void mnuHelpTestIkonTiming_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project == null)
			{
				return;
			}

			// Extreme locations
			var points = new List<T3DVector>
			{
				new T3DVector(294424.17,6426070.78, 150),
				new T3DVector(295354.67,6427110, 150),
				new T3DVector(296646.80,6428584.16, 150),
				 new T3DVector(294128.31, 6.42903794e+6, 150),
		  new T3DVector(293675.12, 6.42627683e+6, 150),
		  new T3DVector(293547.29, 6.42619908e+6, 150),
		  new T3DVector(292972.53, 6.42572277e+6, 150),
		  new T3DVector(293049.62, 6.42547023e+6, 150),
		  new T3DVector(293820.53, 6.42554467e+6, 150),
		  new T3DVector(293892.31, 6.42573474e+6, 150),
		  new T3DVector(294050.48, 6.42581183e+6, 150),
		  new T3DVector(294186.16, 6.42578288e+6, 150),
			};
			T3DVector object2 = new T3DVector(294322.62, 6.42627684e+6, 117.9);
			// Tests whether the fixed point lies inside the fixed polygon in 2D, with a tolerance
			// of 0.00001.
			var what = EVGeometricAlgor.Is2DPtInside(points, object2, 0.00001);
		}

		private async void mnuBlastIQEditActualLoading_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project == null)
			{
				return;
			}

			CheckLicenceNotRevoked();

			LoginResult lr;
			try
			{
				// A login is required before editing. The licence activation is renewed silently
				// only when the login succeeds.
				lr = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(this);
				if (lr.Status == LoginResultStatus.Success)
				{
					CosmosLicenceMgr.SilentRenewActivation();
				}
			}
			catch (Exception ex)
			{
				// Any exception during login is passed to CosmosHandleException, with site and
				// plan names when settings exist. The handler then stops after an error box.
				CosmosHandleException.HandleException(ex, true, "EditActualLoading", this, null, _Project.BlastHeader.CosmosSettings?.SiteName, null, _Project.BlastHeader.CosmosSettings?.PlanName);

				XtraMessageBox.Show(this, StrResources.stUnableToLogin, StrResources.stBlastIQEditLoading, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Only Success continues. Error shows the returned message, and any other status, such
			// as Cancelled, returns without a message.
			switch (lr.Status)
			{
				case LoginResultStatus.Error:
					XtraMessageBox.Show(this, lr.Error, StrResources.stBlastIQEditLoading, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				case LoginResultStatus.Success:
					break;
				default:
					return;
			}


			// Editing needs both a site ID and a plan ID. The AVM handlers check only the site.
			if (_Project.BlastHeader.CosmosSettings == null || _Project.BlastHeader.CosmosSettings.SiteID == Guid.Empty || _Project.BlastHeader.CosmosSettings.PlanID == Guid.Empty)
			{
				XtraMessageBox.Show(this, StrResources.stBlastIQMissingIdentifiers, StrResources.stBlastIQEditLoading, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			XtraMessageBox.Show(this, StrResources.stBlastIQEditLoadingWarning, StrResources.stBlastIQEditLoading, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			// Products for the site are fetched and saved, with the site name and current country
			// code, before any hole is checked.
			var products = await ProductService.GetProducts(_Project.BlastHeader.CosmosSettings.SiteID);
			CosmosProductMgr.SaveProducts(_Project.BlastHeader.CosmosSettings.SiteID, _Project.BlastHeader.CosmosSettings.SiteName, products, SPCommon.CountryResources.CountrySupport.CountryCode);

			var badHoleIDs = new List<string>();
			var badResources = new Dictionary<string, string>();

			// Each hole in a snapshot array is scanned once. Invalid explosives are keyed by GRID,
			// so a product used in many decks is listed once. Holes without a Cosmos Guid are
			// collected by HoleID.
			foreach (SPHole hole in _Project.Holes().OfType<SPHole>().ToArray())
			{
				foreach (var deck in hole.Loading.Decks)
				{
					if (!deck.Explosive.IsValidCosmos && !badResources.ContainsKey(deck.Explosive.GetGRID()))
					{
						badResources.Add(deck.Explosive.GetGRID(), deck.Explosive.Name);
					}
				}

				if (!hole.CosmosGuid.HasValue)
				{
					badHoleIDs.Add(hole.HoleID);
				}
			}

			// Invalid products are reported first and end the handler, so hole ID problems show
			// only once every product is valid.
			if (badResources.Count > 0)
			{
				var Message = StrResources.stDesignProductProblem1 + Environment.NewLine;

				foreach (var resource in badResources)
				{
					Message += Environment.NewLine + resource.Value;
				}

				Message += Environment.NewLine + Environment.NewLine + StrResources.stDesignProductProblem2;

				XtraMessageBox.Show(this, Message, StrResources.stBlastIQEditLoading, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			// Holes never exported to Cosmos also block editing. Their IDs are listed together on
			// one line.
			if (badHoleIDs.Count > 0)
			{
				var Message = StrResources.stHoleNotExported1 + Environment.NewLine;

				foreach (var id in badHoleIDs)
				{
					Message += id + ", ";
				}

				Message += Environment.NewLine + Environment.NewLine + StrResources.stHoleNotExported2;

				XtraMessageBox.Show(this, Message, StrResources.stBlastIQEditLoading, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			// After the table returns, quantities are invalidated so edited loading is
			// recalculated on the refresh.
			frmHoleLoadingTable.Execute(this, _Project);
			_Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
			_Project.RefreshViews(false);
		}

		private void mnuHelpSelectVisualStyle_ItemClick(object sender, ItemClickEventArgs e)
		{
			frmSelectStyle.Execute(this, defaultLookAndFeel1);
		}

		private void mnuViewSummaryBlock_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project == null)
			{
				return;
			}

			// Position 0 means hidden. Hiding stores the current position and showing restores it,
			// or uses 1 when nothing was saved. For example, position 3 hidden and then shown
			// returns to 3.
			if (mnuViewSummaryBlock.Down)
			{

				if (_SavedSummaryBlockPosition == 0)
				{
					_Project.UserSettings.SummaryBlockPosition = 1;
				}
				else
				{
					_Project.UserSettings.SummaryBlockPosition = _SavedSummaryBlockPosition;
				}
			}
			else
			{
				_SavedSummaryBlockPosition = _Project.UserSettings.SummaryBlockPosition;
				_Project.UserSettings.SummaryBlockPosition = 0;
			}

			// Only the GL view is redrawn, because the block is drawn there.
			glControl1.Invalidate();
		}

		/// <summary>
		/// The overloads without a caption use the localised Information string. Every overload
		/// makes this form the owner of the box.
		/// </summary>
		private XtraMessageBoxArgs GetXtraMessageBoxArgsInformation(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
		{
			return XtraMessageBoxHelpers.GetXtraMessageBoxArgsInformation(this, text, StrResources.stInformation, buttons);
		}

		private XtraMessageBoxArgs GetXtraMessageBoxArgsInformation(string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
		{
			return XtraMessageBoxHelpers.GetXtraMessageBoxArgsInformation(this, text, caption, buttons);
		}

		/// <summary>
		/// The warning overloads mirror the information ones, with the localised Warning string as
		/// the default caption.
		/// </summary>
		private XtraMessageBoxArgs GetXtraMessageBoxArgsWarning(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
		{
			return XtraMessageBoxHelpers.GetXtraMessageBoxArgsWarning(this, text, StrResources.stWarning, buttons);
		}

		private XtraMessageBoxArgs GetXtraMessageBoxArgsWarning(string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
		{
			return XtraMessageBoxHelpers.GetXtraMessageBoxArgsWarning(this, text, caption, buttons);
		}

		private void mnuToolsClearActuals_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project == null)
			{
				return;
			}

			// The dialog is created once and reused. It is shown modeless only when not already
			// visible, so repeated clicks do not open copies.
			if (_ClearActualsDlg == null)
			{
				_ClearActualsDlg = new frmClearActualOptionsDlg(this, _Project);
			}

			if (!_ClearActualsDlg.Visible)
				_ClearActualsDlg.Show(this);
		}

		private void mnuCalculations_Popup(object sender, EventArgs e)
		{
			// only enable if the field report is not wireless and is not Dragon Det
			mnuCalculationsFieldReport.Enabled = !BlastContext.Context.SPDefaultValues.IsWireless() && !BlastContext.Context.SPDefaultValues.IsDragonDet();
		}

		private void mnuVolumeCalculatorMode3_ItemClick(object sender, ItemClickEventArgs e)
		{

		}

		private void radioVolumeCalculatorMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_Project == null)
			{
				return;
			}

			// The selected mode is stored on the volume calculator and, as an int, in user
			// settings, then preference listeners are notified.
			_Project.VolumeCalc.VolumeCalculationDepth = GetVolumeCalculatorMode();
			_Project.UserSettings.VolumesCalculationMode = (int)_Project.VolumeCalc.VolumeCalculationDepth;

			NotificationMgr.PostNotification(new NotifyPreferencesUpdated());

			// Only volume calculations are invalidated, and the GL view is redrawn at once instead
			// of waiting for the next paint.
			_Project.Invalidate(SPInvalidationSet.INVLD_VOLUME_CALC);
			_Project.RefreshViews(false);
			glControl1.RefreshViewImmediate();
		}


		/// <summary>
		/// Returns true once login has completed, the site ID is present and the product list has
		/// been fetched. Login exceptions, Error, Cancelled or a missing site ID return false.
		/// </summary>
		private async Task<bool> TestCreateResMgr()
		{
			LoginResult lr;
			try
			{
				lr = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(this);
				// Unlike the edit-loading handler, this renews the activation whatever login
				// status comes back.
				CosmosLicenceMgr.SilentRenewActivation();
			}
			catch (Exception ex)
			{
				CosmosHandleException.HandleException(ex, true, "EditActualLoading", this, null, _Project.BlastHeader.CosmosSettings?.SiteName, null, _Project.BlastHeader.CosmosSettings?.PlanName);

				XtraMessageBox.Show(this, StrResources.stUnableToLogin, StrResources.stBlastIQEditLoading, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// Statuses other than Error and Cancelled fall through and continue.
			switch (lr.Status)
			{
				case LoginResultStatus.Error:
					XtraMessageBox.Show(this, lr.Error, "Test Cosmos Resource Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				case LoginResultStatus.Cancelled:
					return false;
				default:
					break;
			}

			if (_Project.BlastHeader.CosmosSettings == null || _Project.BlastHeader.CosmosSettings.SiteID == Guid.Empty)
			{
				XtraMessageBox.Show(this, StrResources.stBlastIQMissingIdentifiers, "Test Cosmos Resource Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			var products = await ProductService.GetProducts(_Project.BlastHeader.CosmosSettings.SiteID);
			return true;
		}

		private async void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project == null)
			{
				return;
			}
			// The test's true or false result is awaited here, and the handler does nothing more
			// with it.
			bool result = await TestCreateResMgr();
		}

		private void barManager1_CreateCustomizationForm(object sender, DevExpress.XtraBars.CreateCustomizationFormEventArgs e)
		{
			var manager = (sender as DevExpress.XtraBars.BarManager);
			// Replaces the default customisation form with QuateLio.frmBarCustomisationForm, built
			// from a clone of the customisation control and the manager's active look and feel.
			e.CustomizationForm = new QuateLio.frmBarCustomisationForm(e.CustomizationControl.Clone(), manager.GetController().LookAndFeel.ActiveLookAndFeel);
		}

		private void mnuToolsGeneralOffsetPolyline_ItemClick(object sender, ItemClickEventArgs e)
		{

		}

		private void mnuToolsGeneralCurvedReference_ItemClick(object sender, ItemClickEventArgs e)
		{

		}

		private void mnuSwapProducts_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project == null)
			{
				return;
			}

			// The swap is left entirely to the project.
			_Project.SwapProducts();
		}

		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, not from a finaliser,
			// before the base form disposes itself.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
