using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Cosmos.Authentication;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using Calnoza.WinForms;

namespace Cosmos.XApi
{
    public partial class frmExportPlan2 : XtraForm, IFormTranslationCheck
    {
        // Collars closer than this (metres, on each axis) count as the same place.
        private const double DUPLICATE_COLLAR_TOL = 0.01;

        /// <summary>True while this window is the active one.</summary>
        private bool IsActive => ActiveForm == this;

        /// <summary>
        /// The id of the plan on the selected site that already bears planName, or null when none
        /// does (404). A name the platform rejects (400) gives a LocalizedException.
        /// </summary>
        private async Task<Guid?> ValiditePlanNameAsync(string planName, Guid? planId)
        {
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            try
            {
                return (await planApi.GetPlanIdAsync(GetSiteID(), planName))?.Id;
            }
            catch (ApiException ex) when (ex.ErrorCode == 404)
            {
                return null;
            }
            catch (ApiException ex) when (ex.ErrorCode == 400)
            {
                throw new LocalizedException(StrResources.ResourceManager.GetString("stCosmosExportInvalidPlanName", CultureInfo.InvariantCulture), StrResources.stCosmosExportInvalidPlanName);
            }
        }

        /// <summary>Reports the error a background export step left in _ExportException.</summary>
        private void HandleExportException()
        {
            HandleException(_ExportException, true, this, _SelectedSiteID, _SelectedSiteName, _SelectedPlanName);
        }

        /// <summary>
        /// Once the initial plan name is shown, a change of site looks the plan up again (the
        /// handler was taken off while the form was set up).
        /// </summary>
        private void OnInitialPlanNameSet()
        {
            InvokeOnUiThread(() =>
            {
                cmbSite.EditValueChanged -= field_EditValueChanged;
                cmbSite.EditValueChanged += field_EditValueChanged;
                UpdateEnabled();
            });
        }

        /// <summary>
        /// Holes renamed here since the last export keep their platform id: the platform's holes
        /// are renamed to the local names before the plan is updated, so they are not taken for
        /// new holes.
        /// </summary>
        private async Task RenameHolesIfRequired()
        {
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            var holeList = await planApi.GetHoleListAsync(_SelectedSiteID, _SelectedPlanID);
            var renames = new Dictionary<string, string>();
            foreach (var hole in Blast.Holes().OfType<SPHole>().Where(x => x.CosmosGuid.HasValue))
            {
                var remote = holeList?.Holes?.FirstOrDefault(x => x.Id == hole.CosmosGuid.Value && !x.IsDeleted);
                if (remote != null && remote.Name != hole.HoleID && !renames.ContainsKey(remote.Name))
                    renames.Add(remote.Name, hole.HoleID);
            }
            if (renames.Count == 0)
                return;

            var renameApi = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            renameApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            await renameApi.RenameHolesAsync(_SelectedSiteID, _SelectedPlanID, new RenameHolesPost { HoleRenames = renames });
        }

        /// <summary>
        /// Pairs of the plan's holes on the platform that share a collar (after the update).
        /// </summary>
        private async Task FindAndReportDuplicateHolesCosmos()
        {
            var remote = await GetRemoteCollars();
            var duplicates = new List<Tuple<Tagged3DVectorPayload, Tagged3DVectorPayload>>();
            for (int i = 0; i < remote.Count; i++)
                for (int j = i + 1; j < remote.Count; j++)
                    if (SameCollar(remote[i], remote[j]))
                        duplicates.Add(Tuple.Create(remote[i], remote[j]));
            _DuplicateCollars = duplicates;
        }

        /// <summary>
        /// Holes of the plan on the platform that share a collar with a local hole of another
        /// name: exporting would leave both.
        /// </summary>
        private async Task FindAndReportDuplicateHolesCosmosAndShotplus()
        {
            var remote = await GetRemoteCollars();
            var local = Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x))
                .Select(x => new Tagged3DVectorPayload(x.Coords, x)).ToList();
            _DuplicateShotplusCollars = (from r in remote
                                         from l in local
                                         where ((Hole)r._Payload).Name != ((SPHole)l._Payload).HoleID && SameCollar(r, l)
                                         select Tuple.Create(r, l)).ToList();
        }

        private async Task<List<Tagged3DVectorPayload>> GetRemoteCollars()
        {
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            var holes = await planApi.GetHolesForPlanAsync(_SelectedSiteID, _SelectedPlanID);
            return (holes?.Holes ?? new List<Hole>())
                .Where(x => x.Design?.Collar != null)
                .Select(x => new Tagged3DVectorPayload(x.Design.Collar.ToT3DVector(), x)).ToList();
        }

        private static bool SameCollar(Tagged3DVectorPayload a, Tagged3DVectorPayload b)
        {
            return Math.Abs(a.X - b.X) < DUPLICATE_COLLAR_TOL && Math.Abs(a.Y - b.Y) < DUPLICATE_COLLAR_TOL && Math.Abs(a.Z - b.Z) < DUPLICATE_COLLAR_TOL;
        }
    }
}
