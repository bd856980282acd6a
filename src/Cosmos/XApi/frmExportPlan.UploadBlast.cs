/*
 * Exports the loaded blast as a remote plan through asynchronous API calls started from background
 * workers. On load, the form checks design and drill data and lets the user repair, ignore or
 * cancel before it is set up. The site list and plan upload run in DoWork handlers that only start
 * a task; continuations then close the splash form and record results in shared fields such as
 * _ExportSuccessful and _ExportException. UploadBlast creates or updates the plan, then optionally
 * sends drill data, surface tie-up, hole measurements and deck actuals. Before each stage it polls
 * WaitForPlanIsReady, and if the plan never becomes ready it sets _ExportNotReady and stops.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Galmevo.SPCommon;
using Galmevo.RMLibrary;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using SHOTPlus.Services;
using System.Windows.Forms;
using SPCosmos.Classes;
using Cosmos.Authentication;
using Cosmos.Contracts.Api;
using Cosmos.Holes.Contracts.Post;
using System.Linq;
using System.Collections.Generic;
using RestSharp;
using Cosmos.Holes.Contracts.Get;
using Cosmos.ExternalApi.Contracts.Get;
using System.Threading.Tasks;
using System.Text;
using Cosmos.SiteConfig.Contracts.Get;
using System;
using Properties = Galmevo.SPCommon.Properties;

namespace Cosmos.XApi {
  /// <summary>Form used to export a SHOTPlus Blast to Cosmos.</summary>
  ///
  public partial class frmExportPlan : XtraForm, IFormTranslationCheck {
    #region Private Methods

    /// <summary>
    /// The export button stays disabled until UpdateEnabled runs at the end; a cancel from either
    /// dialog closes the form before InitializeForm is reached.
    /// </summary>
    private void frmExportPlan_Load(object sender, EventArgs e) {
      btnExport.Enabled = false;

      if (!ValidateDesignData()) {
        // Lists the IDs of holes that fail the send check, joined with ", ", for display in the
        // warning.
        string holeIds = string.Join(", ", Blast.Holes().OfType<SPHole>().Where(x => !HolePostDto.IsValidToSend(x)).Select(x => x.HoleID));
        int result = MessageBoxEnh.Show(this,
          string.Join(Environment.NewLine, 
          Properties.StrResources.stCosmosExportInvalidDesignData1, 
          string.Join(Environment.NewLine, holeIds),
          Properties.StrResources.stCosmosExportInvalidDesignData2), 
          Properties.StrResources.stWarning, 
          icon: MessageBoxIcon.Warning,
          buttons: new MessageBoxEnhButton[]
          {
            new MessageBoxEnhButton(
              Properties.StrResources.stCosmosExportDesignOption1, 1, 
              Properties.StrResources.stCosmosExportDesignOption1Hint, 
              isDefaultButton: true),
            new MessageBoxEnhButton(
              Properties.StrResources.stCosmosExportDesignOption2, 2, 
              Properties.StrResources.stCosmosExportDesignOption2Hint),
            new MessageBoxEnhButton(
              Properties.StrResources.stCosmosExportDesignOption3, 3, 
              Properties.StrResources.stCosmosExportDesignOption3Hint, 
              isCancelButton: true)
          });
        // The result is the ID of the chosen button (1, 2 or 3); any value with no matching case
        // falls through to the drill data check, just like option 2.
        switch (result) {
          case 1: // Make invalid holes valid
            // Only holes that fail the design check are changed, and IsDirty records that the
            // blast now differs from its saved state.
            foreach (var hole in Blast.Holes().OfType<SPHole>().Where(x => !HoleDesignPostDto.IsValidToSend(x))) {
              HoleDesignPostDto.MakeValidToSend(hole);
            }
            Blast.IsDirty = true;
            break;
          case 2:  // Do nothing
            break;
          case 3:  // Cancel export
            DialogResult = DialogResult.Cancel;
            Close();
            return;
        }
      }

      // Checks drill data the same way, but offers only continue or cancel, with no repair option.
      if (!ValidateIncompleteDrillData()) {
        int result = MessageBoxEnh.Show(this, Properties.StrResources.stCosmosExportIncompleteDrillData, Properties.StrResources.stWarning, icon: MessageBoxIcon.Warning,
          buttons: new MessageBoxEnhButton[] {
            new MessageBoxEnhButton(Properties.StrResources.stContinue, 1, Properties.StrResources.stCosmosExportDrillOption1Hint, isDefaultButton: true),
            new MessageBoxEnhButton(Properties.StrResources.stCancel, 2, Properties.StrResources.stCosmosExportDrillOption2Hint)
          });
        switch (result) {
          case 1:  // Continue
            break;
          case 2:  // Cancel export
            DialogResult = DialogResult.Cancel;
            Close();
            return;
        }
      }

      InitializeForm();

      UpdateEnabled();
    }

    private void frmExportPlan_Shown(object sender, EventArgs e) {
      AnalyticsService.Instance.TrackFormView(this);
    }

    private void txtPlanName_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
      // Update form when plan name is changed.
      UpdateEnabled();
    }

    #region Populate Site List

    /// <summary>
    /// DoWork only starts the request and returns at once; the continuation, not the worker,
    /// reports the outcome later.
    /// </summary>
    private void backgroundWorkerSites_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
      var siteApi = new ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri) {
        Configuration = { AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken }
      };

      siteApi
        .GetSiteListAsync()
        .ContinueWith(t => {
          Exception exception = t.Exception;
          // A cancelled task has a null Exception, so a TaskCanceledException is created so that
          // cancellation is reported like any other failure.
          if (exception == null && t.IsCanceled) exception = new TaskCanceledException();
          if (splashScreenManager.IsSplashFormVisible) splashScreenManager.CloseWaitForm();
          // Result is read only when there is no exception, because reading Result from a faulted
          // task would throw again.
          if (exception == null) SetSites(t.Result, _SelectedSiteID);
          if (exception != null) HandleException(exception, true, this, _SelectedSiteID, null, null, true);
        });
    }

    #endregion

    #region Update Plan to Cosmos

    private void backgroundWorkerPlans_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
      // Clears the results of any earlier run so the continuation below starts from a clean state.
      _ExportSuccessful = false;
      _ExportCollarsOutOfBounds = false;
      _ExportException = null;
      // Drill data is exported only when the option is 0 or 2; for example, option 1 skips that
      // stage.
      UploadBlast(_ExportRules, _ExportTolerances, _ExportStrata, (_DrillDataExportOption == 0 || _DrillDataExportOption == 2), _ExportSurfaceTieUp, _ExportDeckActuals)
        .ContinueWith(t => {
        Exception exception = t.Exception;
        if (exception == null && t.IsCanceled) exception = new TaskCanceledException();
        // Success needs both a task with no exception and no duplicate plan name flagged during
        // the upload.
        if (exception == null && !_DuplicatePlanName)
          _ExportSuccessful = true;
        _ExportException = exception;
        if (splashScreenManager.IsSplashFormVisible) splashScreenManager.CloseWaitForm();
      });
    }

    /// <summary>
    /// Strips nested AggregateException wrappers, then returns true only for an ApiException that
    /// has error content and code 402.
    /// </summary>
    private bool Is402Exception(Exception exception) {
      while (exception is AggregateException && exception.InnerException != null) exception = exception.InnerException;
      if (exception is ApiException exceptionFromMethod && exceptionFromMethod.ErrorContent != null)
        return exceptionFromMethod.ErrorCode == 402;

      return false;
    }

    private async Task UploadBlast(bool exportRules, bool exportTolerances, bool exportStrata, bool exportDrillData, bool exportSurfaceTieUp, bool exportDeckActuals) {
      // Resets the per-run state that the stages below fill in or set.
      _ExportNotReady = false;
      _ExistingDrillData = null;
      _ExistingDeckActuals = null;
      _DuplicateCollars = null;
      _DuplicateShotplusCollars = null;

      var api = new ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri)
      {
        Configuration = { AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken }
      };
      
      // The site's blast control config is applied to the blast before PlanPostDto.FromBlast reads
      // the blast to build the payload.
      _BlastControlSiteConfig = await api.GetBlastControlConfigAsync(_SelectedSiteID);
      if (_BlastControlSiteConfig != null)
      {
        Blast.SetBlastControlConfig(_BlastControlSiteConfig);
      }
      
      // Stays null when the design has no backfill resource ID; otherwise it takes the CosmosID of
      // that resource.
      Guid? bckFillID = null;

      // Obtain the correct backfill ID to send to Cosmos.
      if (!string.IsNullOrEmpty(Galmevo.CommonDesign.BlastContext.Context.BaseDesignData.BackfillRID))
      {
        bckFillID = (((RMResourceMgr)Galmevo.CommonDesign.BlastContext.Context.Resources).GetResource(Galmevo.CommonDesign.BlastContext.Context.BaseDesignData.BackfillRID) as ExplResource).CosmosID;
      }
      
      PlanPost plan = PlanPostDto.FromBlast(Blast, bckFillID, exportRules, exportTolerances, exportStrata, _IncludeInitiators);
      
      // A JSON copy of each payload is saved only under the Normal test configuration.
      if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Normal)
      {
        SaveJson("export_plan.json", ApiHelperClasses.ToJson(plan));
      }

      var plansApi = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri)
      {
        Configuration = { AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken }
      };

      PlanCreated planCreated = null;
      PlanUpdated planUpdated = null;

      // For a new plan, the returned ID is stored in the blast settings and in _SelectedPlanID,
      // which every later readiness poll and upload uses.
      if( _IsNewPlan )
      {
        // Create plan.
        planCreated = await plansApi.CreatePlanAsync( _SelectedSiteID, plan );
        Blast.BlastHeader.CosmosSettings.PlanID = planCreated.Id;
        Blast.BlastHeader.CosmosSettings.LastDesignUpdateId = planCreated?.DesignUpdateId;
        _SelectedPlanID = planCreated.Id;
        _ExportCollarsOutOfBounds = planCreated.HasDesignCollarsOutOfBounds || planCreated.HasBestAvailableCollarsOutOfBounds;
      }
      else
      {
        // For an existing plan, measurements are downloaded, holes renamed and the plan updated,
        // with a readiness wait before each step that changes it; a failed wait sets
        // _ExportNotReady and skips all later stages.
        await DownloadHoleMeasurements( _SelectedPlanID );

        // Wait for plan to be ready.
        bool planReady = await WaitForPlanIsReady( plansApi );

        // Rename Holes if required
        if( planReady )
        {
          await RenameHolesIfRequired();
        }

        else
        {
          _ExportNotReady = true;
          return;
        }

        // Update plan.
        Blast.BlastHeader.CosmosSettings.PlanID = _SelectedPlanID;

        // Wait for plan to be ready.
        bool morePreCheck = await WaitForPlanIsReady( plansApi );

        if( morePreCheck )
        {
          // Update plan.
          planUpdated = await plansApi.UpdatePlanAsync( _SelectedSiteID, Blast.BlastHeader.CosmosSettings.PlanID, plan );
          Blast.BlastHeader.CosmosSettings.LastDesignUpdateId = planUpdated?.DesignUpdateId;
          _ExportCollarsOutOfBounds = planUpdated.HasDesignCollarsOutOfBounds || planUpdated.HasBestAvailableCollarsOutOfBounds;

          // Report duplicate collars once the plan is ready.
          if( planUpdated.HasDuplicateCollars )
          {
            // Duplicates are reported only after another successful readiness wait; if that wait
            // fails, the report is skipped without setting _ExportNotReady.
            bool postStage1Ready = await WaitForPlanIsReady( plansApi );
            if( postStage1Ready )
            {
              await FindAndReportDuplicateHolesCosmos();
            }
          }
        }

        else
        {
          _ExportNotReady = true;
          return;
        }
      }
      
      // Export drill data, if requested.
      if (exportDrillData)
      {
        // Existing drill data is downloaded only for existing plans so UploadDrillingDataPlan can
        // pass it to the payload builder; for a new plan it stays null from the reset above.
        if (!_IsNewPlan)
        {
          await DownloadDrillData(_SelectedPlanID);
        }

        // Wait for plan to be ready.
        bool planReady = await WaitForPlanIsReady(plansApi);

        // Upload drill data.
        if (planReady)
        {
          await UploadDrillingDataPlan();
        }
        else
        {
          _ExportNotReady = true;
          return;
        }
      }

      if (exportSurfaceTieUp)
      {
        // Wait for plan to be ready.
        bool saveReady = await WaitForPlanIsReady(plansApi);

        if (saveReady)
        {
          await UploadSurfaceTieUp();
        }
        else
        {
          _ExportNotReady = true;
          return;
        }
      }

      {
        // Wait for plan to be ready.
        bool planReady = await WaitForPlanIsReady(plansApi);

        // Upload hole measurements.
        if (planReady)
        {
          // Hole measurements are uploaded on every run, for new and existing plans; the bare
          // block only limits the scope of this planReady variable.
          await UploadHoleMeasurements(plansApi);
        }
        else
        {
          _ExportNotReady = true;
          return;
        }
      }
        
      // Deck actuals are downloaded only for existing plans; because this is the last stage, a
      // failed wait just sets the flag.
      if (exportDeckActuals && !_IsNewPlan)
      {
        // Wait for plan to be ready.
        bool planReady = await WaitForPlanIsReady(plansApi);

        // Download deck actuals.
        if (planReady)
        {
          await DownloadDeckActuals(_SelectedPlanID);
        }
        else
        {
          _ExportNotReady = true;
        }
      }
    }

    /// <summary>
    /// Polls once a second for up to 150 seconds. A null status counts as not ready, and a 404 is
    /// treated as not ready yet; any other ApiException propagates. The time is checked before each
    /// poll, so one last call can start just before the limit. Returns false on timeout.
    /// </summary>
    private async Task<bool> WaitForPlanIsReady(PlanApi plansApi) {
      // Setup splash screen.
      if (splashScreenManager.IsSplashFormVisible) {
        splashScreenManager.SetWaitFormDescription(Properties.StrResources.stCosmosExporting1);
        splashScreenManager.Invalidate();
      }

      bool isReady = false;
      DateTime startTime = DateTime.Now;
      while ( !isReady && DateTime.Now.Subtract( startTime ).TotalSeconds < 150 )
      {
        try {
          PlanReadyStatus status = await plansApi.IsReadyAsync( _SelectedSiteID, _SelectedPlanID );
          isReady = status?.IsReady ?? false;
          Console.WriteLine( $"PlanReadyStatus: {isReady}" );
        } catch( ApiException apiException ) {
          if( apiException.ErrorCode != 404 ) {
            throw;
          }
        }

        if( !isReady ) {
          await Task.Delay( 1000 );
        }
      }
      return isReady;
    }

    /// <summary>
    /// A faulted download is not rethrown; it leaves _ExistingDrillData as it was, so the upload
    /// continues without merging existing data.
    /// </summary>
    private async Task DownloadDrillData(Guid planId)
    {
      var api = new DrillDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri) {
        Configuration = { AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken }
      };

      await api
        .GetDrillDataForPlanAsync(_SelectedSiteID, planId)
        .ContinueWith(t => {
          if (t.Exception == null) {
            _ExistingDrillData = t.Result;
            if (_ExistingDrillData != null && AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Normal)
            {
              SaveJson("import_drilldata.json", ApiHelperClasses.ToJson(_ExistingDrillData));
            }
          }
        });
    }

    private async Task UploadDrillingDataPlan()
    {
      // Builds the payload from the blast and any downloaded drill data; the JSON copy is saved
      // even when the payload turns out to be empty.
      DrillDataPostArray drillPlan = DrillDataPostArrayDto.FromBlast(Blast, _ExistingDrillData);

      if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Normal)
      {
        SaveJson("export_drilldata.json", ApiHelperClasses.ToJson(drillPlan));
      }

      // An empty payload returns before the splash text changes and before any upload.
      if (drillPlan.DrillData.Count == 0) return;

      splashScreenManager.SetWaitFormDescription(Properties.StrResources.stCosmosExporting2);
      splashScreenManager.Invalidate();

      // The ContinueWith handler reports faults other than a 503 itself and completes normally; a
      // 503 is rethrown so this catch handles it.
      try
      {
        await UploadDrillDataBatches(drillPlan.DrillData)
          .ContinueWith(t => {
            Exception exception = t.Exception;
            if (exception == null && t.IsCanceled) exception = new TaskCanceledException();
            if (exception != null)
            {
              var inner = exception;
              while (inner is AggregateException && inner.InnerException != null) inner = inner.InnerException;
              if (inner is ApiException unavailable && unavailable.ErrorCode == 503) throw unavailable;
              // For faults other than 503, the splash form is closed before the error is shown, so
              // the dialog is not hidden behind it.
              splashScreenManager.CloseWaitForm();
              HandleException(exception, true, this, _SelectedSiteID, _SelectedSiteName, _SelectedPlanName, false);
            }
          });
      }
      catch (Exception ex)
      {
        while (ex is AggregateException && ex.InnerException != null) ex = ex.InnerException;
        // A 503 marks the export as not ready and logs a warning built from the error body's code,
        // its message and the message of each entry in its errors object, read through the Value
        // of each property.
        if (ex is ApiException apiException && apiException.ErrorCode == 503)
        {
          _ExportNotReady = true;
          var message = new StringBuilder();
          dynamic error = JsonConvert.DeserializeObject(apiException.ErrorContent);
          message.AppendLine($"Error code: {error.code}");
          message.AppendLine($"Error message: {error.message}");
          foreach (var item in error.errors)
          {
            message.AppendLine(item.Value.message);
          }
          AppUtils.LogWarning(message.ToString(), null);
          return;
        }
        // throw; rethrows the exception as it was caught, not the unwrapped inner one.
        throw;
      }
    }

    /// <summary>
    /// Sends drill data in batches of 1000 and waits for readiness before every batch, including
    /// the final empty check. For example, 2500 records send 1000, 1000 and 500, then a fourth wait
    /// finds nothing left and the loop ends.
    /// </summary>
    private async Task UploadDrillDataBatches(IEnumerable<DrillDataPost> drillData)
    {
      var plansApi = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri)
      {
        Configuration = { AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken }
      };

      var drillDataApi = new DrillDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri)
      {
        Configuration = { AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken }
      };
      var skip = 0;
      const int batchSize = 1000;
      while (true)
      {
        var planReady = await WaitForPlanIsReady(plansApi);
        if (!planReady)
        {
          _ExportNotReady = true;
          return;
        }

        // Skip and Take enumerate drillData again from the start on each pass, so the sequence
        // must give the same items every time it is enumerated.
        var drillDataToUpload = drillData.Skip(skip).Take(batchSize);
        if (!drillDataToUpload.Any()) break;

        await UploadDrillData(drillDataApi, drillDataToUpload);
        skip += batchSize;
      }
    }

    #endregion

    #endregion

  }
}
