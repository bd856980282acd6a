/*
 * Looks up the selected plan by name on the selected site and sorts it as new, deleted, clashing
 * with the blast's linked plan, or existing. Only an existing plan gets a duplicate-hole check,
 * and results land in form fields rather than a return value.
 */
using Calnoza.WinForms;
using Cosmos.Authentication;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.SPCosmos.Api;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Cosmos.XApi
{
    // ReSharper disable once InconsistentNaming
    public partial class frmExportPlan : XtraForm, IFormTranslationCheck
    {
        private async Task RefreshSelectedPlanStatusAsync()
        {
            this.Blast.BlastHeader.BlastId = _SelectedPlanName;
            // Created when absent so the PlanID comparison below cannot hit null.
            if (this.Blast.BlastHeader.CosmosSettings == null)
            {
                this.Blast.BlastHeader.CosmosSettings = new BlastCosmosSettings();
            }

            PlanApi planApi = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            Cosmos.Holes.Contracts.Get.PlanList planList = await planApi.GetPlanListAsync(_SelectedSiteID, null, _SelectedPlanName, true, true, null, default(CancellationToken));
            // Exact name match ignoring case, e.g. "Bench 4" equals "BENCH 4".
            Cosmos.Holes.Contracts.Get.PlanListItem plan = planList?.Plans?
                .Where(x => x.Name.Equals(_SelectedPlanName, StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();

            _IsNewPlan = plan == null;
            // Cleared before any early return so no stale id survives.
            _LastDesignUpdateId = null;
            if (_IsNewPlan)
            {
                return;
            }

            _SelectedPlanID = plan.Id;
            if (plan.IsDeleted)
            {
                _DeletedPlan = true;
                return;
            }

            // An empty stored PlanID skips this check; a different id means the name belongs to
            // another plan.
            if (this.Blast.BlastHeader.CosmosSettings.PlanID != Guid.Empty && _SelectedPlanID != this.Blast.BlastHeader.CosmosSettings.PlanID)
            {
                _DuplicatePlanName = true;
                return;
            }

            _LastDesignUpdateId = plan.LastDesignUpdateId;
            // Reached only by an existing, undeleted plan that matches the blast.
            await FindAndReportDuplicateHolesCosmosAndShotplus();
        }
    }
}
