/*
 * Shows a small fixed progress dialog and, once it is on screen, fetches the linked plan's deck
 * measurements with the signed-in user's access token and hands them to the blast to merge.
 * Execute drives it: the Shown handler stores the outcome in _Result and closes the form, which
 * ends ShowDialog so Execute can return that outcome.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cosmos.Authentication;
using DevExpress.XtraEditors;
using Galmevo.SPCosmos.Api;
using Properties = Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    /// <summary>
    /// Fetches the deck measurement history of the linked plan from the cloud service and merges
    /// it into the blast's holes' decks, showing a small progress window meanwhile.
    /// </summary>
    public class frmImportDeckHistories : XtraForm
    {
        /// <summary>
        /// Stays false unless a fetch completes and the blast reports a merge.
        /// </summary>
        private bool _Result;

        private frmImportDeckHistories()
        {
            Text = Properties.StrResources.stCosmosRetrievingDeckHistory;
            ClientSize = new System.Drawing.Size(320, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Without a title-bar close button, the window is meant to end through the Shown
            // handler's Close.
            ControlBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = Properties.StrResources.stCosmosRetrievingDeckHistory, Left = 12, Top = 20, Width = 296 });
        }

        /// <summary>Returns false when the fetch failed or nothing merged.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast)
        {
            using (var frm = new frmImportDeckHistories())
            {
                // Starting on Shown means the window is visible before the request runs, and the
                // await returns control to the dialog's message loop meanwhile.
                frm.Shown += async (s, e) =>
                {
                    try
                    {
                        var api = new DeckMeasurementApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
                        // Needs an active login; if there is none, the resulting exception lands
                        // in the catch and gives false.
                        api.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
                        var settings = blast.BlastHeader.CosmosSettings;
                        // Awaiting Task.Run resumes on the UI thread, so the result and Close run
                        // where the form lives.
                        var measurements = await Task.Run(() => api.GetDeckMeasurementsForPlanAsync(settings.SiteID, settings.PlanID));
                        frm._Result = measurements != null && blast.ImportDeckMeasurements(measurements);
                    }
                    catch (Exception)
                    {
                        // Any exception, from token lookup, request or merge, becomes false
                        // without a message or log entry.
                        frm._Result = false;
                    }
                    frm.Close();
                };
                frm.ShowDialog(owner);
                return frm._Result;
            }
        }
    }
}
