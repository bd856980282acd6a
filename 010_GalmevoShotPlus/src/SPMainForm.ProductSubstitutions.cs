/*
 * Extends the main form with product substitution, Cosmos submission and plan-note actions, all
 * working on the shared _Project. ApplyProductSubstitutions gets a substitution mapping from the
 * project and first makes sure a product list is available, from the country cache, a picked
 * country or site, or a silent fetch for the project's site. It then lets the user edit the
 * mapping in a dialog and applies it. SubmitToAvm and ManagePlanNotes check the blast header's
 * Cosmos identifiers before opening their async dialogs, and they send later UI updates back
 * through BeginInvoke. The nested builders turn stored user preferences into analytics properties
 * keyed by their preference path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Calnoza.Utils.IO;
using Calnoza.WinForms;

using Cosmos.Authentication;
using Cosmos.XApi;

using Galmevo.CommonDesign;
using Galmevo.RMLibrary.Classes;
using Galmevo.RMLibrary.Forms;
using Galmevo.ShotPlus.Properties;
using Galmevo.SPCommon;
using Galmevo.SPCommon.AVM;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.CountryResources;

using SHOTPlus.Utils;
using frmEditProductSubstitutionsDlg = Galmevo.SPTunnels.Forms.frmEditProductSubstitutionsDlg;

namespace Galmevo.ShotPlus
{
    public partial class SPMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver, IProgressStatusControl, IHasToolManager
    {
        /// <summary>
        /// Looks up a hole by its ID in the currently loaded project.
        /// </summary>
        private BaseHole getBHID(string id) => _Project.FindHoleByID(id);

        #region Blast Review
        internal static string WhereReviewClause() => "";
        #endregion

        #region Holes

        /// <summary>
        /// Closes the generic base over System.Enum, so the inherited AddEnum only accepts enum
        /// types, since TEnum must be both a struct and an Enum. It also adds typed readers for
        /// bool, double and integer preferences.
        /// </summary>
        private class SettingsAnalyticsDataBuilder : SettingsAnalyticsDataBuilderBase<System.Enum>
        {
            public SettingsAnalyticsDataBuilder()
            {
            }

            /// <summary>
            /// The path segments are joined with '/' into one preference key; for example ("a",
            /// "b") becomes "a/b" and is stored under "UserData/a/b". An empty path joins to an
            /// empty key and adds nothing, as does a key missing from UserData. The value is the
            /// bool's ToString text.
            /// </summary>
            public void AddUserDataBool(params string[] path)
            {
                var key = string.Join("/", path);
                if (!string.IsNullOrEmpty(key) && PreferenceMgr.UserData.DoesPathExist(key))
                {
                    var value = PreferenceMgr.UserData.asBool(key).ToString();
                    Properties.Add("UserData/" + key, value);
                }
            }

            /// <summary>
            /// Same key rule as AddUserDataBool, but the value is read as a double and stored as
            /// its ToString text under the current culture.
            /// </summary>
            public void AddUserDataDouble(params string[] path)
            {
                var key = string.Join("/", path);
                if (!string.IsNullOrEmpty(key) && PreferenceMgr.UserData.DoesPathExist(key))
                {
                    var value = PreferenceMgr.UserData.asDouble(key).ToString();
                    Properties.Add("UserData/" + key, value);
                }
            }

            /// <summary>
            /// Same key rule as AddUserDataBool, with the value read as an integer.
            /// </summary>
            public void AddUserDataInteger(params string[] path)
            {
                var key = string.Join("/", path);
                if (!string.IsNullOrEmpty(key) && PreferenceMgr.UserData.DoesPathExist(key))
                {
                    var value = PreferenceMgr.UserData.asInteger(key).ToString();
                    Properties.Add("UserData/" + key, value);
                }
            }
        }

        /// <summary>
        /// Generic base that lets AddEnum constrain TEnum through TClass; the derived builder
        /// supplies System.Enum for TClass.
        /// </summary>
        private abstract class SettingsAnalyticsDataBuilderBase<TClass> : AnalyticsDataBuilder
        where TClass : class
        {
            protected SettingsAnalyticsDataBuilderBase()
            {
            }

            public void AddEnum<TEnum>(params string[] path)
                where TEnum : struct, TClass
            {
                var key = string.Join("/", path);
                if (!string.IsNullOrEmpty(key) && PreferenceMgr.UserData.DoesPathExist(key))
                {
                    var t = typeof(TEnum);
                    // The value is prefixed with the enum type's simple name. For example, a
                    // stored value B of an enum type named E is recorded as "E.B".
                    var value = $"{t.Name}." + PreferenceMgr.UserData.asEnum(key, t);
                    Properties.Add("UserData/" + key, value);
                }
            }
        }
        #endregion

        #region Substitutions

        /// <summary>
        /// Because this is async void, callers cannot await it, and an exception thrown after an
        /// await surfaces on the UI synchronisation context. When silent is true and no
        /// substitutions are found, it returns without a message. When showQuestion is false, the
        /// product source is chosen without asking the user.
        /// </summary>
        private async void ApplyProductSubstitutions(bool silent, bool showQuestion)
        {
            RMProductSubstitutions mapping;

            AppUtils.LogInfo("Checking for product sustitutions");

            mapping = _Project.CheckForBMSProductSubstitution();

            // A null or empty mapping means nothing needs substituting, so the product source is
            // never touched.
            if (mapping == null || mapping.Count <= 0)
            {
                AppUtils.LogInfo("No product substitutions found");

                if (!silent)
                {
                    XtraMessageBox.Show(StrResources.stBlastIQNoProductSubstitutionRequired, StrResources.stNoActionRequired, MessageBoxButtons.OK, MessageBoxIcon.Question);
                }
                return;
            }

            AppUtils.LogInfo($"{mapping.Count} product substitutions found");

            mapping.DebugDump();

            // Branch codes: 1 uses country products, 2 opens the country/site picker, 3 is cancel
            // from the question box, and 4 is a silent fetch for the project's Cosmos site. Any
            // other value falls through to the final else and returns.
            int result = 1;
            string errorShow = "";
            bool errorIsError = false;

            if (showQuestion)
            {
                result = MessageBoxEnh.Show(StrResources.stUpdateProducts, StrResources.stBlastIQInvalidProducts, icon: MessageBoxIcon.Question, buttons: null,
                    customButtons: new[]
                    {
                        new MessageBoxEnhButton($"{string.Format(StrResources.stCountryListProducts, CountrySupport.CountryCode)}", 1, StrResources.stUseCachedCountryData, preferred: true),
                        new MessageBoxEnhButton(StrResources.stSelectBlastIQSite, 2, StrResources.stSelectBlastIQSiteTip),
                        new MessageBoxEnhButton(StrResources.stCancel, 3, StrResources.stCancelTip, cancel: true),
                    }
                    );

                if (result == 3)
                {
                    XtraMessageBox.Show(this, StrResources.stUpdateProducts2, StrResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                // Without a question, an existing country-resources setting wins. Otherwise the
                // silent site fetch is used only when Cosmos settings and a site ID are both
                // present. Failing both, the picker is shown.
                if (_Project.Resources.UseCountryResources)
                    result = 1;
                else if (Galmevo.CommonDesign.BlastContext.Context.BlastHeader.CosmosSettings != null && _Project.SiteCosmosId != null)
                    result = 4; // silent
                else
                    result = 2;
            }

            if (result == 1) // country
            {
                // The country flag is set before loading, so it stays set even when the cache is
                // missing and the picker below is cancelled.
                _Project.Resources.UseCountryResources = true;

                // Cached country data is loaded offline. Problems found while mapping are listed
                // first, then a summary shows the imported count and the error count.
                if (CountrySupport.CachedDataExists())
                {
                    var errors = new List<string>();
                    int count = 0;
                    string env = "";
                    CosmosProductMgr.LoadCountryProductsFromCache(CountrySupport.CountryCode, _Project.Resources, errors, ref count, out env);
                    if (errors.Count > 0)
                    {
                        frmListMappingProblems.Execute(this, errors);
                        XtraMessageBox.Show(this, string.Format(StrResources.stCosmosProductImported3, count, errors.Count, CountrySupport.CountryCodeToName(CountrySupport.CountryCode)), StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        XtraMessageBox.Show(this, string.Format(StrResources.stCosmosProductImported4, count, errors.Count, CountrySupport.CountryCodeToName(CountrySupport.CountryCode)), StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // With no cache, the picker is shown only when Cosmos can be reached;
                    // otherwise an error message is queued for the end of the method.
                    if (await CosmosAuthenticator.Instance.CosmosReachable())
                    {
                        if (frmPickCountrySite.Execute(this, _Project))
                        {
                        }
                        else
                        {
                            errorIsError = true;
                            errorShow = StrResources.stUpdateProducts5;
                        }
                    }
                    else
                    {
                        errorIsError = true;
                        errorShow = StrResources.stUpdateProducts6;
                    }
                }
            }
            else if (result == 2) // select country/site
            {
                if (frmPickCountrySite.Execute(this, _Project))
                {

                }
                else
                {
                    errorIsError = true;
                    errorShow = StrResources.stUpdateProducts8;
                }
            }
            else if (result == 4) // silent
            {
                // If the site's product fetch returns null, the code falls back to the
                // country/site picker instead of stopping.
                var products = await Galmevo.SPCosmos.Services.ProductService.GetProducts(_Project.SiteCosmosId);
                if (products != null)
                {
                    int count = 0;
                    var errors = new List<string>();
                    // Refreshes the product list for the project's site, adding to count and
                    // errors the same way as the country cache load.
                    CosmosProductMgr.RefreshProducts(_Project.BlastHeader.CosmosSettings.SiteID, _Project.BlastHeader.CosmosSettings.Site.Name, CountrySupport.CountryCode,
                        products, errors, ref count);
                    if (errors.Count > 0)
                    {
                        frmListMappingProblems.Execute(this, errors);
                        XtraMessageBox.Show(this, string.Format(StrResources.stCosmosProductImported, count, errors.Count, _Project.BlastHeader.CosmosSettings.SiteName), StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        XtraMessageBox.Show(this, string.Format(StrResources.stCosmosProductImported2, count, errors.Count, _Project.BlastHeader.CosmosSettings.SiteName), StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    if (frmPickCountrySite.Execute(this, _Project))
                    {
                    }
                    else
                    {
                        errorIsError = true;
                        errorShow = StrResources.stUpdateProducts8;
                    }
                }
            }
            else // cancel
            {
                return;
            }

            // Any queued message ends the method before the substitution dialog, so the mapping is
            // never applied without a product list.
            if (errorShow != "")
            {
                if (errorIsError)
                    XtraMessageBox.Show(this, errorShow, StrResources.stBlastIQInvalidProducts, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                else
                    XtraMessageBox.Show(this, errorShow, StrResources.stBlastIQInvalidProducts, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                return;
            }

            // The mapping is edited in place by the dialog and then applied only if the user
            // confirms.
            bool ok = frmEditProductSubstitutionsDlg.Execute(this, _Project, mapping);
            if (ok)
            {
                _Project.ApplyProductSubstitutions(mapping);
                // After the substitution is applied, the undo history is cleared, so earlier steps
                // can no longer be undone across it, and the project is marked dirty.
                _Project.UndoManager.Clear();
                _Project.IsDirty = true;

                _Project.RefreshViews();
                // Entries left unresolved after editing get the same message as a cancelled
                // dialog.
                if (mapping.HasUnResolved())
                    XtraMessageBox.Show(this, StrResources.stUpdateProducts4, StrResources.stBlastIQInvalidProducts, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                else
                    XtraMessageBox.Show(this, StrResources.stUpdateProducts7, StrResources.stBlastIQInvalidProducts, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
                XtraMessageBox.Show(this, StrResources.stUpdateProducts4, StrResources.stBlastIQInvalidProducts, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }
        #endregion

        #region API Calls
        /// <summary>
        /// Runs several checks before submitting the project to AVM: a Cosmos environment mismatch
        /// only shows a warning and the submission goes on, a licence check follows, and then
        /// missing identifiers or a failed validity check end the method.
        /// </summary>
        private async void SubmitToAvm()
        {
            if (_Project != null)
            {
                if (!string.IsNullOrEmpty(_Project.BlastHeader.CosmosSettings?.Environment) && _Project.BlastHeader.CosmosSettings.Environment != CosmosConfiguration.Environment.ToString())
                {
                    XtraMessageBox.Show(this, string.Format(StrResources.stEnvironmentMismatch, _Project.BlastHeader.CosmosSettings.Environment), StrResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                CheckLicenceNotRevoked();

                // A site ID and an AVM domain ID are both needed; without Cosmos settings the
                // check stops before either is read.
                if (_Project.BlastHeader.CosmosSettings == null || _Project.BlastHeader.CosmosSettings.SiteID == Guid.Empty || _Project.BlastHeader.CosmosSettings.AvmDomainID == null)
                {
                    XtraMessageBox.Show(StrResources.stBlastIQAvmMissingIdentifiers);
                    return;
                }

                string reason;
                // CheckAvmValidity reports why the project fails through reason, which is shown
                // as-is in the warning.
                if (!_Project.CheckAvmValidity(out reason))
                {
                    XtraMessageBox.Show(String.Join(Environment.NewLine, new String[] { reason }), StrResources.stBlastIqAvmFailedValidityCheck, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
#pragma warning disable CS4014
                // The screenshot and the short save-file value are taken before the dialog opens.
                // The continuation runs only after the job dialog's task finishes and acts only
                // when it succeeded and returned true.
                await frmCosmosAvmSubmitJob.ExecuteAsync(this, _Project, GetScreenSnapShot(), _Project.SaveFileShort()).ContinueWith(t =>
                {
                    if (t.Exception == null && t.Result)
                    {
                        // BeginInvoke sends the undo-state refresh back onto the form's thread,
                        // since the continuation may run elsewhere.
                        BeginInvoke((MethodInvoker)(() =>
                        {
                            if (t.Result)
                            {
                                UndoStateChanged();
                            }
                        }));
                    }
                });
#pragma warning restore CS4014
            }
        }

        /// <summary>
        /// Opens the plan-notes dialog for the project's Cosmos plan. BlastIQ UI access is turned
        /// off while the dialog runs and turned back on afterwards.
        /// </summary>
        private async void ManagePlanNotes()
        {
            if (_Project != null)
            {
                CheckLicenceNotRevoked();

                // A site ID and a plan ID are both needed; an empty Guid for either counts as
                // missing.
                if (_Project.BlastHeader.CosmosSettings == null || _Project.BlastHeader.CosmosSettings.SiteID == Guid.Empty || _Project.BlastHeader.CosmosSettings?.PlanID == Guid.Empty)
                {
                    XtraMessageBox.Show(StrResources.stBlastIQMissingIdentifiers);
                    return;
                }

                // This is disabled before the try, so the finally block below is what re-enables
                // it on every exit path.
                SetBlastIQUIAccess(false);

                try
                {
#pragma warning disable CS4014
                    // On a true result, the continuation refreshes the undo state and re-enables
                    // access on the UI thread through BeginInvoke.
                    await frmManageCosmosPlanNotes.ExecuteAsync(this, _Project).ContinueWith(t =>
                    {
                        if (t.Exception == null && t.Result)
                        {
                            BeginInvoke((MethodInvoker)(() =>
                            {
                                UndoStateChanged();
                                SetBlastIQUIAccess(true);
                            }));
                        }
                    });
#pragma warning restore CS4014
                }
                finally
                {
                    // Runs even if the dialog task throws, so the BlastIQ controls are never left
                    // disabled.
                    SetBlastIQUIAccess(true);
                }
            }
        }

        #endregion
    }
}
