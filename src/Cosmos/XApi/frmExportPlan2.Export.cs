using DevExpress.XtraEditors;
using Galmevo.SPCommon;
using SPCosmos.Classes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Cosmos.XApi
{
	public partial class frmExportPlan2 : XtraForm, Calnoza.WinForms.IFormTranslationCheck
	{
		/// <summary>
		/// Wraps exception handling in a standard format for logging and analytics reporting, followed by a user-friendly message
		/// box (optional).
		/// </summary>
		/// <param name="exception">The exception to handle.</param>
		/// <param name="isServerError">Indicates if this exception was a direct result of some unexpected server error.</param>
		/// <param name="parent">The window that owns the message dialog</param>
		/// <param name="siteID">The site ID to include in logging and analytics.</param>
		/// <param name="siteName">The site name to include in logging and analytics.</param>
		/// <param name="planName">The plan name to include in logging and analytics.</param>
		/// <param name="closeDialogAfterDisplayingError">True to close the specified dialog immediately after displaying an error, set to false otherwise (default).</param>
		/// <param name="additionalLogging">Optional delegate that allows the caller to add additional data to be logged.</param>
		/// <param name="logOnly">True to log only and suppress the user-friendly message.</param>
		private static void HandleException(Exception exception, bool isServerError, IWin32Window parent = null, Guid? siteID = null, string siteName = null, string planName = null, bool closeDialogAfterDisplayingError = false, Action<StringBuilder, Dictionary<string, string>> additionalLogging = null, bool logOnly = false)
		{
			// The log opening line tells a server error apart from a client-side one, so the two
			// can be separated in the logs.
			var logMessage = new StringBuilder(isServerError ? "The Cosmos plan exporter encountered a server error." : "An error occurred in the Cosmos plan exporter.");
			var analyticsData = new Dictionary<string, string>();

			// The site name takes priority; the site ID is added in brackets only next to a name,
			// or on its own line when no name is given.
			if ( !string.IsNullOrEmpty(siteName) )
			{
				logMessage.Append($"{Environment.NewLine}\tSite: {siteName}");
				analyticsData["SiteName"] = siteName;
				if ( siteID != null )
				{
					logMessage.Append($" ({siteID})");
					analyticsData["SiteID"] = siteID.Value.ToString();
				}
			}
			else if ( siteID != null )
			{
				logMessage.Append($"{Environment.NewLine}\tSite ID: {siteID}");
				analyticsData["SiteID"] = siteID.Value.ToString();
			}

			if ( !string.IsNullOrEmpty(planName) )
			{
				logMessage.Append($"{Environment.NewLine}\tPlan: {planName}");
				analyticsData["PlanName"] = planName;
			}

			// Runs after the site and plan details are added, so the caller can append to the log
			// and to the analytics data before both are written.
			additionalLogging?.Invoke(logMessage, analyticsData);

			// Do not include the API endpoint, query string, or request ID from the exception message!
			Calnoza.WinForms.AppUtils.LogError(logMessage.ToString());
			// The full exception is logged and tracked before any dialog is shown, so it is
			// recorded even when logOnly suppresses the message.
			Calnoza.WinForms.AppUtils.LogError(exception.ToString());
			SHOTPlus.Services.AnalyticsService.Instance.TrackException(exception, analyticsData, null);

			if ( logOnly )
			{
				return;
			}

			// parent is cast with "as", so a window that is not a Form is passed on as null.
			DisplayException(parent as Form, exception, isServerError, closeDialogAfterDisplayingError);
		}

		private async void Export()
		{
			if ( Blast == null )
			{
				return;
			}

			// check for blank hole type name
			if ( Blast.SPDesignData.HoleDefaults.HoleTypes.Any(x => string.IsNullOrWhiteSpace(x.Name)) )
			{
				DevExpress.XtraEditors.XtraMessageBox.Show(GetXtraMessageBoxArgsError(
					Galmevo.SPCommon.Properties.StrResources.stBlankHoleTypeNamesNotSupported, MessageBoxButtons.OK));
				return;
			}
			// check for duplicate hole type names
			if ( Blast.SPDesignData.HoleDefaults.HoleTypes.GroupBy(x => x.Name).Any(g => g.Count() > 1) )
			{
				DevExpress.XtraEditors.XtraMessageBox.Show(GetXtraMessageBoxArgsError(
					Galmevo.SPCommon.Properties.StrResources.stDuplicateHoleTypeNamesNotSupported, MessageBoxButtons.OK));
				return;
			}

			var siteID = GetSiteID();
			var siteName = GetSiteName();
			var planName = GetPlanName();
			var api = new Galmevo.SPCosmos.Api.ReferenceDataApi(Cosmos.Authentication.CosmosConfiguration.ExternalApiUri().AbsoluteUri);
			api.Configuration.AccessToken = Cosmos.Authentication.CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
			_SelectedSiteID = siteID;
			_SelectedSiteName = siteName;
			_SelectedPlanName = planName;
			// cache the site data for later
			_Site = await api.GetSiteAsync(_SelectedSiteID);
			_SiteLicenseType = await Galmevo.SPCosmos.Services.SecurityService.GetSiteLicenseType(_SelectedSiteID);
			_ExportRules = GetExportLoadingRulesSetting();
			_ExportTolerances = GetExportTolerancesSetting();
			// Surface tie-up and deck actuals are exported only when the form allows them and the
			// user's checkbox is ticked; either being false turns the export off.
			_ExportSurfaceTieUp = _IncludeSurfaceInitiators && GetExportSurfaceTieUpSetting();
			_ExportDeckActuals = _IncludeDeckActuals && GetExportDeckActualsSetting();

			// GUI rules count strata rules directly, while scripted rules must be scanned for any
			// loading that contains strata; both paths give one flag.
			if ( Blast.LoadingRules.UseGUIRules )
			{
				_ExportStrata = Blast.LoadingRules.LoadingRules.StrataRules.Count > 0;
			}
			else
			{
				_ExportStrata = Blast.LoadingRules.Rules.Any(x => x.Loading.ContainsStrata());
			}

			// If there are holes that have intercepts (either default or detected), we also want to enable the export of strata data.
			_ExportStrata = _ExportStrata | Blast.Nodes.OfType<SPHole>().Any(x => x.HasActiveIntercepts());

			// Site and plan are validated only after the site data, licence type and export
			// settings have been cached, so an empty site or blank plan name ends the export with
			// those fields already updated and nothing sent.
			if ( siteID == Guid.Empty || string.IsNullOrWhiteSpace(planName) )
			{
				return;
			}

			splashScreenManager.ShowWaitForm();
			splashScreenManager.SetWaitFormDescription(Galmevo.SPCommon.Properties.StrResources.stCosmosPreparingForExport);
			_DuplicatePlanName = false;
			_DeletedPlan = false;

			// need to remove the existing drilled measurements if its a different plan
			if ( Blast.BlastHeader?.CosmosSettings?.PlanName != null && Blast.BlastHeader.CosmosSettings.PlanName != _SelectedPlanName )
			{
				foreach ( var hole in Blast.Nodes.OfType<SPHole>() )
				{
					hole.CosmosMeasurements.HoleMeasurements.Clear();
				}
			}

			// The preparation worker sets _DeletedPlan, _DuplicatePlanName and
			// _DuplicateShotplusCollars, and these are read once the wait form closes, so both
			// flags must be reset before this call.
			backgroundWorkerPlanPreparation.RunWorkerAsync();

			// Wait ...

			splashScreenManager.WaitForSplashFormClose();

			if ( _DeletedPlan )
			{
				DisplayMessage(this, Galmevo.SPCommon.Properties.StrResources.stCosmosExportDeletedPlan);
				return;
			}

			if ( _DuplicatePlanName )
			{
				DisplayMessage(this, Galmevo.SPCommon.Properties.StrResources.stCosmosExportPlanNameAlreadyExists);
				return;
			}

			// Check the last design update Id, so the user can be warned before their design is written over something changed on Cosmos.

			if ( !_IsNewPlan )
			{
				var hasLastDesignUpdateId = Blast.BlastHeader.CosmosSettings.LastDesignUpdateId != null && Blast.BlastHeader.CosmosSettings.LastDesignUpdateId != Guid.Empty;
				var conflictedDesignUpdateId = hasLastDesignUpdateId && _LastDesignUpdateId != null && _LastDesignUpdateId != Blast.BlastHeader.CosmosSettings.LastDesignUpdateId;
				conflictedDesignUpdateId = false;

				if ( conflictedDesignUpdateId && DevExpress.XtraEditors.XtraMessageBox.Show(GetXtraMessageBoxArgsConfirmation(
						Galmevo.SPCommon.Properties.StrResources.stCosmosExportLastDesignUpdateIdWarning, MessageBoxButtons.YesNo)) == DialogResult.No )
				{
					return;
				}
			}

			// Check for shotplus holes with duplicate collars - if found, present a warning to the user first, noting that they may be a result of a faulty plan
			// and may need to be fixed!

			if ( _DuplicateShotplusCollars != null && _DuplicateShotplusCollars.Count > 0 )
			{
				// Up to 9 duplicate pairs are listed in full; at 10 or more only the first ten are
				// listed, followed by "...". Answering No cancels the export before anything is
				// uploaded.
				if ( _DuplicateShotplusCollars.Count < 10 )
				{
					if ( DevExpress.XtraEditors.XtraMessageBox.Show(GetXtraMessageBoxArgsWarning(
							Galmevo.SPCommon.Properties.StrResources.stCosmosPlanDuplicateShotplusHolesCollars + Environment.NewLine
							+ string.Join(", ", _DuplicateShotplusCollars.Select(x => (x.Item1._Payload as Cosmos.Holes.Contracts.Get.Hole).Name + " > " + (x.Item2._Payload as Galmevo.SPCommon.SPHole).HoleID)), MessageBoxButtons.YesNo))
						== DialogResult.No )
					{
						return;
					}
				}
				else
				{
					if ( DevExpress.XtraEditors.XtraMessageBox.Show(GetXtraMessageBoxArgsWarning(
							Galmevo.SPCommon.Properties.StrResources.stCosmosPlanDuplicateShotplusHolesCollars + Environment.NewLine + Galmevo.SPCommon.Properties.StrResources.stShowingFirstTen + Environment.NewLine
							+ string.Join(", ", _DuplicateShotplusCollars.Take(10).Select(x => (x.Item1._Payload as Cosmos.Holes.Contracts.Get.Hole).Name + " > " + (x.Item2._Payload as Galmevo.SPCommon.SPHole).HoleID)) + "...", MessageBoxButtons.YesNo))
						== DialogResult.No )
					{
						return;
					}
				}
			}

			// Export ...

			splashScreenManager.ShowWaitForm();
			splashScreenManager.SetWaitFormDescription(Galmevo.SPCommon.Properties.StrResources.stExportingDesign);
			// The plan worker reports failure through _ExportException instead of throwing, so it
			// is checked as soon as the wait form closes and ends the export.
			backgroundWorkerPlans.RunWorkerAsync();
			splashScreenManager.WaitForSplashFormClose();
			if ( _ExportException != null )
			{
				HandleExportException();
				return;
			}

			// Duplicate collars found on the server side are only a warning with an OK button; the
			// export has already happened and carries on.
			if ( _DuplicateCollars != null && _DuplicateCollars.Count > 0 )
			{
				if ( _DuplicateCollars.Count < 10 )
				{
					DevExpress.XtraEditors.XtraMessageBox.Show(GetXtraMessageBoxArgsWarning(
						Galmevo.SPCommon.Properties.StrResources.stCosmosPlanDuplicateHolesCollars + Environment.NewLine
						+ string.Join(", ", _DuplicateCollars.Select(x => (x.Item1._Payload as Cosmos.Holes.Contracts.Get.Hole).Name + " > " + (x.Item2._Payload as Cosmos.Holes.Contracts.Get.Hole).Name)), MessageBoxButtons.OK));
				}
				else
				{
					DevExpress.XtraEditors.XtraMessageBox.Show(GetXtraMessageBoxArgsWarning(
						Galmevo.SPCommon.Properties.StrResources.stCosmosPlanDuplicateHolesCollars + Environment.NewLine + Galmevo.SPCommon.Properties.StrResources.stShowingFirstTen + Environment.NewLine
						+ string.Join(", ", _DuplicateCollars.Take(10).Select(x => (x.Item1._Payload as Cosmos.Holes.Contracts.Get.Hole).Name + " > " + (x.Item2._Payload as Cosmos.Holes.Contracts.Get.Hole).Name)) + "...", MessageBoxButtons.OK));
				}
			}

			// A plan reported as not ready stops here, before deck actuals are uploaded and before
			// the site and plan are stored on the file.
			if ( _ExportNotReady )
			{
				DisplayMessage(this, Galmevo.SPCommon.Properties.StrResources.stExportingNotReady);
				return;
			}

			if ( _ExportDeckActuals )
			{
				var deckActuals = ActualDeckArrayPostDto.FromBlast(Blast, _ExistingDeckActuals, out var allDeckActualRecords);

				// Under the CI test configuration both the payload and the full record list are
				// written to JSON for inspection.
				if ( Calnoza.WinForms.AppUtils.AppTestConfiguration == Calnoza.WinForms.AppUtils.TestConfiguration.Ci )
				{
					SaveJson($@"export_deckactuals.json", deckActuals.ToJson());
					SaveJson($@"export_duplicates.json", ActualDeckArrayPostDto.FromRecords(allDeckActualRecords).ToJson());
				}

				// A record counts as a duplicate when its hole name is absent from the built
				// payload, so each hole name is listed once even when several records were dropped
				// for it.
				var duplicates = allDeckActualRecords.Where(x => !deckActuals.ActualDecks.Any(y => y.HoleName == x.HoleName)).ToList();
				if ( duplicates.Count > 0 )
				{
					DevExpress.XtraEditors.XtraMessageBox.Show(GetXtraMessageBoxArgsInformation(
						string.Join(Environment.NewLine, new[]
						{
							Galmevo.SPCommon.Properties.StrResources.stCosmosExportDuplicateDeckActuals,
							string.Join(",", duplicates.Select(x => x.HoleName).Distinct()),
						}), MessageBoxButtons.OK));
				}

				// The deck actuals worker runs only when the payload holds data, and shares
				// _ExportException with the plan worker.
				if ( ActualDeckArrayPostDto.HasData(deckActuals) )
				{
					splashScreenManager.ShowWaitForm();
					splashScreenManager.SetWaitFormDescription(Galmevo.SPCommon.Properties.StrResources.stExportingDesign);
					backgroundWorkerDeckActuals.RunWorkerAsync(deckActuals);
					splashScreenManager.WaitForSplashFormClose();
					if ( _ExportException != null )
					{
						HandleExportException();
						return;
					}
				}
			}

			if ( _ExportCollarsOutOfBounds )
			{
				DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.WinForms.Classes.XtraMessageBoxHelpers.GetXtraMessageBoxArgsWarning(this,
					Galmevo.SPCommon.Properties.StrResources.stCosmosExportCollarsOutOfBounds, Galmevo.SPCommon.Properties.StrResources.stWarning, MessageBoxButtons.OK));
			}

			if ( _HolesWithExcessiveComments.Count > 0 )
			{
				var holeIDs = string.Join(",", _HolesWithExcessiveComments.Select(x => Blast.FindHoleByCosmosGuid(x)).Where(y => y != null).Select(x => x.HoleID));
				DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.WinForms.Classes.XtraMessageBoxHelpers.GetXtraMessageBoxArgsWarning(this,
					Galmevo.SPCommon.Properties.StrResources.stCosmosExportHolesWithExcessiveComments, Galmevo.SPCommon.Properties.StrResources.stWarning, MessageBoxButtons.OK));
			}

			if ( _ExportSuccessful )
			{
				DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.WinForms.Classes.XtraMessageBoxHelpers.GetXtraMessageBoxArgsConfirmation(this,
					Galmevo.SPCommon.Properties.StrResources.stCosmosExportSuccessful, Galmevo.SPCommon.Properties.StrResources.stSuccess, MessageBoxButtons.OK));

				// store the cloud ids for later
				if ( Blast.BlastHeader.CosmosSettings == null )
				{
					Blast.BlastHeader.CosmosSettings = new Galmevo.CommonDesign.BlastCosmosSettings();
				}
				Blast.BlastHeader.CosmosSettings.SiteID = siteID;
				Blast.BlastHeader.CosmosSettings.SiteName = siteName;
				Blast.BlastHeader.CosmosSettings.CountryCode = _Site.CountryCode;
				Blast.BlastHeader.CosmosSettings.PlanID = Blast.BlastHeader?.CosmosSettings?.PlanID ?? Guid.Empty;
				Blast.BlastHeader.CosmosSettings.PlanName = planName;
				Blast.IsDirty = true;

				// only save here when the export was successful
				// save the file for the plan and now site id which has just been added
				try
				{
					splashScreenManager.ShowWaitForm();
					splashScreenManager.SetWaitFormDescription(Galmevo.SPCommon.Properties.StrResources.stSavingFile);

					Blast.SaveFile();
					// IsDirty is cleared only once SaveFile returns; if saving throws, the blast
					// stays dirty and the error is shown, yet the dialog still closes with OK
					// because the upload already succeeded.
					Blast.IsDirty = false;

					splashScreenManager.CloseWaitForm();
				}
				catch ( Exception ex )
				{
					DisplayMessage(this, String.Join(Environment.NewLine, new[]
					{
						Galmevo.SPCommon.Properties.StrResources.stExportingFailedToSave,
						ex.Message,
					}));
				}

				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private bool GetExportLoadingRulesSetting()
		{
			// Each getter re-invokes itself on the UI thread when called from a worker, so
			// background workers can read control values without touching controls across threads.
			if ( InvokeRequired )
			{
				return (bool)this.Invoke(new Func<bool>(GetExportLoadingRulesSetting));
			}
			return chkExportLoadingRules.Checked;
		}

		private bool GetExportTolerancesSetting()
		{
			if ( InvokeRequired )
			{
				return (bool)this.Invoke(new Func<bool>(GetExportTolerancesSetting));
			}
			return chkExportTolerances.Checked;
		}

		private bool GetExportSurfaceTieUpSetting()
		{
			if ( InvokeRequired )
			{
				return (bool)this.Invoke(new Func<bool>(GetExportSurfaceTieUpSetting));
			}
			return checkExportSurfaceTieUp.Checked;
		}

		private bool GetExportDeckActualsSetting()
		{
			if ( InvokeRequired )
			{
				return (bool)this.Invoke(new Func<bool>(GetExportDeckActualsSetting));
			}
			return checkExportDeckActuals.Checked;
		}

		private string GetPlanName()
		{
			if ( InvokeRequired )
			{
				return (string)this.Invoke(new Func<string>(GetPlanName));
			}
			// Trimmed so that surrounding spaces are neither sent as part of the plan name nor
			// compared with the stored one.
			return txtPlanName.Text?.Trim();
		}

		private Guid GetSiteID()
		{
			if ( InvokeRequired )
			{
				return (Guid)this.Invoke(new Func<Guid>(GetSiteID));
			}
			// An empty selection becomes Guid.Empty, which Export treats as no site chosen.
			return cmbSite.EditValue == null ? Guid.Empty : (Guid)cmbSite.EditValue;
		}

		private string GetSiteName()
		{
			if ( InvokeRequired )
			{
				return (string)this.Invoke(new Func<string>(GetSiteName));
			}
			return cmbSite.Text;
		}

		private void InitializeForm()
		{
			if ( Blast == null )
			{
				// Null blast can be passed to overloaded constructor, no need to inform the user in this case.
				return;
			}

			// load the checkboxes from the user settings first
			chkExportTolerances.Checked = Blast.UserSettings.ExportTolerances && Blast.SPDesignData.UseBackfillTolerance;
			chkExportLoadingRules.Checked = Blast.UserSettings.ExportLoadingRules;
			checkExportDeckActuals.Checked = Blast.UserSettings.ExportDeckActuals;
			checkExportSurfaceTieUp.Enabled = true;
			checkExportSurfaceTieUp.Checked = Blast.UserSettings.ExportSurfaceTieUp;
			labelHintSurfaceTieup.Visible = true;

			// To set the initial site selection we need to loads this blasts associated site in the drop down... however we should not
			// perform plan look up on this value change

			// ref:NO_PLAN_REQ_ON_INIT
			cmbSite.EditValueChanged -= field_EditValueChanged;
			SetInitialPlanName(Blast.BlastHeader?.CosmosSettings?.SiteID, Blast.BlastHeader?.CosmosSettings?.PlanID, GetInitialPlanName()).ContinueWith(t =>
			{
				OnInitialPlanNameSet();
				return;
			}).ConfigureAwait(continueOnCapturedContext: false);

			// Picks the stored plan name first, then the file name without extension, and as a
			// last resort the unnamed-blast text stamped with the current time, e.g. 14:05:09
			// gives "140509".
			string GetInitialPlanName()
			{
				if ( !string.IsNullOrEmpty(Blast.BlastHeader?.CosmosSettings?.PlanName) )
				{
					return Blast.BlastHeader?.CosmosSettings?.PlanName;
				}
				else if ( !string.IsNullOrEmpty(Blast.FileName) )
				{
					return Path.GetFileNameWithoutExtension(Blast.FileName);
				}
				else
				{
					return string.Format(Galmevo.SPCommon.Properties.StrResources.stUnnamedBlast, DateTime.Now.ToString("HHmmss"));
				}
			}

			// Only populate sites on init and not when the site changes ref: NO_ADDITIONAL_SITE_DIALOG
			PopulateSites(Blast.BlastHeader?.CosmosSettings?.SiteID ?? Guid.Empty);
			InitialValidation();
		}

	}
}
