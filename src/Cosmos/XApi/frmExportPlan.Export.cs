/*
 * Checks the blast's hole types, reads the export options and the target site and plan from the
 * form, then exports the blast to a Cosmos plan through background workers while a wait form is
 * shown. Export runs in stages: a preparation worker, user prompts about the plan name and
 * duplicate collars, the plan export worker, and an optional deck-actuals worker. After each stage
 * it reads form fields such as _ExportException, _DuplicateCollars and _ExportSuccessful. On
 * success it writes the site and plan into the blast's Cosmos settings, saves the file and closes
 * the form with OK. The getters use Invoke, so they can be called from any thread.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;

using RestSharp;

using C5;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;

using Newtonsoft.Json.Linq;

using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;

using Cosmos.Authentication;
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Cosmos.PlanLob.Contracts.Get;
using Cosmos.Products.Contracts.Get;
using SPCosmos.Classes;

using Calnoza.Utils;
using Calnoza.WinForms;

using Galmevo.SPCommon.Properties;
using Galmevo.WinForms;
using Galmevo.WinForms.Classes;


namespace Cosmos.XApi
{
  public partial class frmExportPlan : XtraForm, IFormTranslationCheck
  {
    #region Private Methods

    /// <summary>
    /// Runs the whole export on the UI thread. Each background worker is started and then waited on
    /// through the wait form before any of its result fields are read. Every failed check or "No"
    /// answer returns with the form still open.
    /// </summary>
    private void Export()
    {
      if (Blast == null)
        return;

      // ********* preconditions *********

      if (Blast.SPDesignData.HoleDefaults.HoleTypes.Any(x => string.IsNullOrWhiteSpace(x.Name)))
      {
        // Hole types with blank names are refused before any work starts, because names are
        // grouped by value in the next check.
        XtraMessageBox.Show(GetXtraMessageBoxArgsError(StrResources.stBlankHoleTypeNamesNotSupported, MessageBoxButtons.OK));
        return;
      }

      // Two hole types named "Bench" form one group of count 2, which blocks the export. Names are
      // compared exactly, so "Bench" and "bench" both pass.
      if (Blast.SPDesignData.HoleDefaults.HoleTypes.GroupBy(x => x.Name).Any(g => g.Count() > 1))
      {
        XtraMessageBox.Show(GetXtraMessageBoxArgsError(StrResources.stDuplicateHoleTypeNamesNotSupported, MessageBoxButtons.OK));
        return;
      }

      var siteID = GetSiteID();
      var siteName = GetSiteName();
      var planName = GetPlanName();

      // The option flags are copied into fields here so the workers read fixed values instead of
      // touching the controls.
      _ExportRules = GetExportLoadingRulesSetting();
      _ExportTolerances = GetExportTolerancesSetting();
      // Surface tie-up and deck actuals are exported only when the form allows them
      // (_IncludeSurfaceInitiators, _IncludeDeckActuals) and the matching checkbox is ticked.
      _ExportSurfaceTieUp = _IncludeSurfaceInitiators && GetExportSurfaceTieUpSetting();
      _ExportDeckActuals = _IncludeDeckActuals && GetExportDeckActualsSetting();
      // Strata are exported when the active rule set has strata: the GUI strata rules when
      // UseGUIRules is set, otherwise any rule whose loading contains strata. Any hole with active
      // intercepts also turns strata export on. The non-short-circuit | evaluates both sides.
      _ExportStrata = (Blast.LoadingRules.UseGUIRules
        ? Blast.LoadingRules.LoadingRules.StrataRules.Count > 0
        : Blast.LoadingRules.Rules.Any(x => x.Loading.ContainsStrata()))
      | Blast.Nodes.OfType<SPHole>().Any(x => x.HasActiveIntercepts());

      // GetSiteID returns Guid.Empty when no site is picked, so an empty site or a blank plan name
      // ends the export quietly.
      if (siteID == Guid.Empty || string.IsNullOrWhiteSpace(planName))
        return;

      // ********* get blast export plan name and site name *********

      splashScreenManager.ShowWaitForm();
      splashScreenManager.SetWaitFormDescription(StrResources.stCosmosPreparingForExport);

      _SelectedSiteID = siteID;
      _SelectedSiteName = siteName;
      _SelectedPlanName = planName;

      // These flags are reset before the preparation worker runs, so values left from an earlier
      // attempt cannot block this one.
      _DuplicatePlanName = false;
      _DeletedPlan = false;

      // If the file was last linked to plan "A" and the user now targets "B", every hole's stored
      // Cosmos measurements are cleared. A file with no stored plan name keeps its measurements.
      if (Blast.BlastHeader?.CosmosSettings?.PlanName != null && Blast.BlastHeader.CosmosSettings.PlanName != _SelectedPlanName)
        foreach (var h in Blast.Nodes.OfType<SPHole>())
          h.CosmosMeasurements.HoleMeasurements.Clear();

      // RunWorkerAsync returns at once; WaitForSplashFormClose below holds Export until the wait
      // form closes.
      backgroundWorkerPlanPreparation.RunWorkerAsync();

      splashScreenManager.WaitForSplashFormClose();

      // ********* check export plan name auto generated duplicates *********

      if (_DeletedPlan)
      {
        DisplayMessage(this, StrResources.stCosmosExportDeletedPlan);
        return;
      }

      if (_DuplicatePlanName)
      {
        DisplayMessage(this, StrResources.stCosmosExportPlanNameAlreadyExists);
        return;
      }

      // ********* validate export plan name duplicates and last design update id *********

      if (!_IsNewPlan)
      {
        // The file counts as having a last design update id only when the stored value is neither
        // null nor the empty Guid.
        var lastDesignUpdateIdFile = (Blast.BlastHeader.CosmosSettings.LastDesignUpdateId == null || Blast.BlastHeader.CosmosSettings.LastDesignUpdateId == default(Guid)) == false;
        var lastDesignUpdateIdPlan = _LastDesignUpdateId != null;

        var lastDesignUpdateIdMismatch =
          (lastDesignUpdateIdFile && !lastDesignUpdateIdPlan)
          || (!lastDesignUpdateIdFile && lastDesignUpdateIdPlan)
          || (lastDesignUpdateIdFile && lastDesignUpdateIdPlan && _LastDesignUpdateId != Blast.BlastHeader.CosmosSettings.LastDesignUpdateId);

        lastDesignUpdateIdMismatch = false;

        if (lastDesignUpdateIdMismatch && XtraMessageBox.Show(GetXtraMessageBoxArgsConfirmation(StrResources.stCosmosExportLastDesignUpdateIdWarning, MessageBoxButtons.YesNo)) == DialogResult.No)
          return;
      }

      // Each pair links an existing plan hole (Item1, shown by Name) to a blast hole (Item2, shown
      // by HoleID). The user may cancel the export here.
      if (_DuplicateShotplusCollars != null && _DuplicateShotplusCollars.Count > 0)
      {
        // Up to nine pairs are listed in full. With 12 pairs, only the first ten are listed,
        // followed by "...".
        if (_DuplicateShotplusCollars.Count < 10)
        {
          if (XtraMessageBox.Show(
              GetXtraMessageBoxArgsWarning(
                StrResources.stCosmosPlanDuplicateShotplusHolesCollars
                + Environment.NewLine
                + string.Join(", ",
                  _DuplicateShotplusCollars.Select(x =>
                    (x.Item1._Payload as Hole).Name + " > " + (x.Item2._Payload as SPHole).HoleID)),
              MessageBoxButtons.YesNo)) == DialogResult.No)
            return;
        }
        else
        {
          if (XtraMessageBox.Show(
            GetXtraMessageBoxArgsWarning(
              StrResources.stCosmosPlanDuplicateShotplusHolesCollars
              + Environment.NewLine + StrResources.stShowingFirstTen
              + Environment.NewLine
              + string.Join(", ",
                _DuplicateShotplusCollars.Take(10).Select(x =>
                  (x.Item1._Payload as Hole).Name + " > " + (x.Item2._Payload as SPHole).HoleID))
              + "...",
              MessageBoxButtons.YesNo)) == DialogResult.No)
            return;
        }
      }

      // ********* export holes to plan *********

      splashScreenManager.ShowWaitForm();
      splashScreenManager.SetWaitFormDescription(StrResources.stExportingDesign);

      // Exports the holes to the chosen plan. The checks below read the results this worker leaves
      // in the form fields.
      backgroundWorkerPlans.RunWorkerAsync();

      splashScreenManager.WaitForSplashFormClose();

      // ********* handle errors and feedback *********

      if (_ExportException != null)
      {
        // An export error is reported with the site and plan context and stops the export, before
        // any collar warnings.
        HandleException(_ExportException, true, this, _SelectedSiteID, _SelectedSiteName, _SelectedPlanName);
        return;
      }

      // Duplicate collars here are only reported, with OK as the only button. Unlike the earlier
      // prompt, the export is not cancelled.
      if (_DuplicateCollars != null && _DuplicateCollars.Count > 0)
      {
        if (_DuplicateCollars.Count < 10)
          XtraMessageBox.Show(
            GetXtraMessageBoxArgsWarning(
              StrResources.stCosmosPlanDuplicateHolesCollars
              + Environment.NewLine
              + string.Join(", ",
                _DuplicateCollars.Select(x =>
                  (x.Item1._Payload as Hole).Name + " > " + (x.Item2._Payload as Hole).Name)),
            MessageBoxButtons.OK));
        else
          XtraMessageBox.Show(
          GetXtraMessageBoxArgsWarning(
            StrResources.stCosmosPlanDuplicateHolesCollars 
            + Environment.NewLine + StrResources.stShowingFirstTen 
            + Environment.NewLine 
            + string.Join(", ", 
              _DuplicateCollars.Take(10).Select(x => 
                (x.Item1._Payload as Hole).Name + " > " + (x.Item2._Payload as Hole).Name))
          + "...",
          MessageBoxButtons.OK));
      }

      // When the export is flagged as not ready, the user is told, and the deck actuals, save and
      // close steps are skipped.
      if (_ExportNotReady)
      {
        DisplayMessage(this, StrResources.stExportingNotReady);
        return;
      }

      // ******** export deck actuals (nested, once plan has been created)

      if (_ExportDeckActuals)
      {
        // Deck actuals are built only after the plan export has completed. _ExistingDeckActuals
        // feeds the builder, which returns the records it put aside as duplicates.
        var deckActuals = ActualDeckArrayPostDto.FromBlast(Blast, _ExistingDeckActuals, out var duplicateActuals);
        
        // The JSON copies are written only when no test configuration is active.
        if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.None)
        {
          SaveJson("export_deckactuals.json", deckActuals.ToJson());
          SaveJson("export_duplicates.json", ActualDeckArrayPostDto.FromRecords(duplicateActuals).ToJson());
        }
        
        // Only duplicates whose hole name has no entry among the exported deck actuals are
        // reported. If hole "H1" appears in both lists, it is not named.
        var exportDuplicates = duplicateActuals.Where(x => !deckActuals.ActualDecks.Any(y => y.HoleName == x.HoleName)).ToList();
        
        if (exportDuplicates.Count > 0)
          XtraMessageBox.Show(GetXtraMessageBoxArgsInformation(string.Join(Environment.NewLine, 
            StrResources.stCosmosExportDuplicateDeckActuals, string.Join(",", exportDuplicates.Select(x => x.HoleName).Distinct())), MessageBoxButtons.OK));

        // The deck-actuals worker runs only when HasData finds something to post, and it reuses
        // _ExportException to report failure.
        if (ActualDeckArrayPostDto.HasData(deckActuals))
        {
          splashScreenManager.ShowWaitForm();
          splashScreenManager.SetWaitFormDescription(StrResources.stExportingDesign);

          backgroundWorkerDeckActuals.RunWorkerAsync(deckActuals);

          splashScreenManager.WaitForSplashFormClose();

          if (_ExportException != null)
          {
            HandleException(_ExportException, true, this, _SelectedSiteID, _SelectedSiteName, _SelectedPlanName);
            return;
          }
        }
      }

      // The out-of-bounds warning does not stop the export; the success path below still runs.
      if (_ExportCollarsOutOfBounds)
        XtraMessageBox.Show(XtraMessageBoxHelpers.GetXtraMessageBoxArgsWarning(this, StrResources.stCosmosExportCollarsOutOfBounds, StrResources.stWarning, MessageBoxButtons.OK));

      if (_ExportSuccessful)
      {
        XtraMessageBox.Show(XtraMessageBoxHelpers.GetXtraMessageBoxArgsConfirmation(this, StrResources.stCosmosExportSuccessful, StrResources.stSuccess, MessageBoxButtons.OK));

        // Settings are created on first export so the site and plan can be stored in the blast
        // file.
        if (Blast.BlastHeader.CosmosSettings == null)
          Blast.BlastHeader.CosmosSettings = new BlastCosmosSettings();

        Blast.BlastHeader.CosmosSettings.SiteID = siteID;
        Blast.BlastHeader.CosmosSettings.SiteName = siteName;
        Blast.BlastHeader.CosmosSettings.PlanID = Blast.BlastHeader?.CosmosSettings?.PlanID ?? Guid.Empty;
        Blast.BlastHeader.CosmosSettings.PlanName = planName;
        // The blast is marked dirty before saving. The flag is cleared only after SaveFile
        // returns.
        Blast.IsDirty = true;

        try
        {
          splashScreenManager.ShowWaitForm();
          splashScreenManager.SetWaitFormDescription(StrResources.stSavingFile);

          Blast.SaveFile();
          Blast.IsDirty = false;
          
          splashScreenManager.CloseWaitForm();
        }
        catch (Exception exception)
        {
          // A save failure is shown to the user. The form still closes with OK below, because the
          // plan export itself has succeeded.
          DisplayMessage(this, string.Join(Environment.NewLine, StrResources.stExportingFailedToSave, exception.Message));
        }

        DialogResult = DialogResult.OK;
        Close();
      }
    }

    /// <summary>
    /// Each setting getter calls itself through Invoke when used off the UI thread, so the control
    /// is read on the thread that owns it.
    /// </summary>
    private bool GetExportLoadingRulesSetting() => 
      InvokeRequired ? (bool) Invoke(new Func<bool>(GetExportLoadingRulesSetting)) : chkExportLoadingRules.Checked;

    private bool GetExportTolerancesSetting() => 
      InvokeRequired ? (bool) Invoke(new Func<bool>(GetExportTolerancesSetting)) : chkExportTolerances.Checked;

    private bool GetExportSurfaceTieUpSetting() => 
      InvokeRequired ? (bool)Invoke(new Func<bool>(GetExportSurfaceTieUpSetting)) : checkExportSurfaceTieUp.Checked;

    private bool GetExportDeckActualsSetting() =>
      InvokeRequired ? (bool)Invoke(new Func<bool>(GetExportDeckActualsSetting)) : checkExportDeckActuals.Checked;

    /// <summary>
    /// The plan name is trimmed, so a name of only spaces becomes empty and Export refuses it.
    /// </summary>
    private string GetPlanName() => 
      InvokeRequired ? (string) Invoke(new Func<string>(GetPlanName)) : txtPlanName.Text?.Trim();

    private Guid GetSiteID()
    {
      if (InvokeRequired)
        return (Guid) Invoke(new Func<Guid>(GetSiteID));

      // EditValue is unboxed directly as a Guid, so the site lookup is expected to hold Guid
      // values.
      return cmbSite.EditValue == null ? Guid.Empty : (Guid) cmbSite.EditValue;
    }

    private string GetSiteName() => InvokeRequired ? (string) Invoke(new Func<string>(GetSiteName)) : cmbSite.Text;

    /// <summary>
    /// Fills the controls from the blast's user settings and stored Cosmos settings, then runs the
    /// first validation.
    /// </summary>
    private void InitializeForm()
    {
      if (Blast == null)
        return;

      // Tolerances start ticked only when the user setting is on and the design uses backfill
      // tolerance.
      chkExportTolerances.Checked = Blast.UserSettings.ExportTolerances && Blast.SPDesignData.UseBackfillTolerance;
      chkExportLoadingRules.Checked = Blast.UserSettings.ExportLoadingRules;
      checkExportDeckActuals.Checked = Blast.UserSettings.ExportDeckActuals;
      checkExportSurfaceTieUp.Enabled = true;
      checkExportSurfaceTieUp.Checked = Blast.UserSettings.ExportSurfaceTieUp;
      labelHintSurfaceTieup.Visible = true;
      // The stored site ID preselects the site in the list, or Guid.Empty when the blast has none.
      var siteID = Blast.BlastHeader?.CosmosSettings?.SiteID ?? Guid.Empty;
      var planName = Blast.BlastHeader?.CosmosSettings?.PlanName;

      PopulateSites(siteID);

      if (string.IsNullOrEmpty(planName))
      {
        // Without a stored plan name, the default is the file name without its extension, so
        // "Pit3.spd" gives "Pit3". An unsaved blast instead gets the unnamed-blast text with the
        // current time as HHmmss.
        txtPlanName.Text = string.IsNullOrEmpty(Blast.FileName) ? string.Format(StrResources.stUnnamedBlast, DateTime.Now.ToString("HHmmss")) : Path.GetFileNameWithoutExtension(Blast.FileName);
      }
      else
      {
        txtPlanName.Text = planName;
      }

      // Validation runs last, after the site list and plan name are filled.
      InitialValidation();
    }

    #endregion Private Methods
  }
}
