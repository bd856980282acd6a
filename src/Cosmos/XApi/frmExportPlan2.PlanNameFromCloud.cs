/*
 * Fills in the plan name from the cloud and checks each edited plan name against the cloud plan
 * list, updating the text box's error text and hint. Background tasks send their results back
 * through InvokeOnUiThread. A version counter makes sure only the most recent name check can set
 * the error state.
 */
using System;
using System.Drawing;

using Calnoza.WinForms;

using DevExpress.Utils;
using DevExpress.XtraEditors;

using Galmevo.SPCommon.Properties;

using SHOTPlus.Services;

namespace Cosmos.XApi {
    public partial class frmExportPlan2 : XtraForm, IFormTranslationCheck {
        /// <summary>
        /// Each edit increments this counter, and each check keeps its own copy. If check 1
        /// finishes after edit 2 has started check 2, then 1 != 2 and check 1's result is dropped.
        /// </summary>
        private int _planNameCheckVersion;

        private void SetPlanNameFromCloud(string planName) {
            void SetPlanName(string value) {
                txtPlanName.EditValue = value;
            }

            // On success the name comes from the cloud plan. On failure the name passed in is used
            // instead, and the exception is reported.
            planApi.GetPlanAsync(GetSiteID(), Blast.BlastHeader.CosmosSettings.PlanID, false).ContinueWith(t => {
                var exception = GetException(t);

                if (exception == null) {
                    InvokeOnUiThread(() => SetPlanName(t.Result.Name));
                    return;
                }

                InvokeOnUiThread(() => {
                    SetPlanName(planName);

                    HandleException(exception, true, null, null, null, null, false, null, true);
                });
            });
        }

        private void txtPlanName_EditValueChanged(object sender, EventArgs e) {
            var planId = Blast?.BlastHeader.CosmosSettings?.PlanID;
            var planName = txtPlanName.Text;
            var checkVersion = ++_planNameCheckVersion;

            void SetValidationErrors(string validationError = null) {
                // Ignore the result of a check that a later edit has replaced.
                if (checkVersion != _planNameCheckVersion) {
                    return;
                }
                // A null error stays null. "Name taken. " becomes "Name taken".
                txtPlanName.ErrorText = validationError?.Trim()?.TrimEnd('.');

                if (!string.IsNullOrEmpty(txtPlanName.ErrorText)) {
                    if (IsActive) {
                        // The hint is only shown while the form is active. It sits 10 px inside
                        // the text box's right edge, level with its vertical middle.
                        toolTipController1.ShowHint(new ToolTipControllerShowEventArgs {
                            ToolTip = txtPlanName.ErrorText,
                            IconType = ToolTipIconType.Asterisk,
                            SelectedControl = txtPlanName
                        }, PointToScreen(new Point(txtPlanName.Location.X + txtPlanName.Size.Width - 10, txtPlanName.Location.Y + txtPlanName.Size.Height / 2)));
                    }
                }
                else if (toolTipController1.Active) {
                    toolTipController1.HideHint();
                }

                // This runs for every check that is not stale, whether or not an error was found.
                UpdateEnabled();
            }

            void LogPlanNameCheckError(Exception exception) {
                AppUtils.LogError($@"The Cosmos plan exporter encountered an error whilst checking if the plan name ""{planName}"" is valid and available for use.");
                AppUtils.LogError(exception.ToString());
                AnalyticsService.Instance.TrackException(exception);

                SetValidationErrors(StrResources.stCosmosPlanNameCheckError);
            }

            //When there is no plan name, set the error but don't call into the API
            if (string.IsNullOrWhiteSpace(planName)) {
                InvokeOnUiThread(() => SetValidationErrors(StrResources.stCosmosExportPlanNameRequired));
                return;
            }

            // Clear any old error while the remote check is running.
            InvokeOnUiThread(() => SetValidationErrors());

            //Check if the plan name is unique
            ValiditePlanNameAsync(planName, planId).ContinueWith(t => {
                var exception = GetException(t);

                if (exception != null) {
                    // Localized messages are shown as they are and are not logged. Any other
                    // exception is logged, tracked and shown as a generic error.
                    if (exception is LocalizedException localizedException) {
                        InvokeOnUiThread(() => SetValidationErrors(localizedException.LocalizedMessage));
                        return;
                    }

                    InvokeOnUiThread(() => LogPlanNameCheckError(exception));
                    return;
                }

                // A match on the current plan's own ID is accepted, so re-exporting under the
                // plan's existing name is not flagged.
                if (t.Result.HasValue && t.Result != planId) {
                    InvokeOnUiThread(() => SetValidationErrors(StrResources.stCosmosExportPlanNameAlreadyExists));
                    return;
                }

                InvokeOnUiThread(() => SetValidationErrors());
            });
        }
    }
}
