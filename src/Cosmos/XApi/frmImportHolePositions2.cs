using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cosmos.Authentication;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCosmos.Api;

namespace Cosmos.XApi
{
    /// <summary>
    /// Imports the fired (actual) collar positions of the linked plan's holes from the cloud
    /// service: the window lists each matched hole and its position; OK sets them as the holes'
    /// measured collars.
    /// </summary>
    public class frmImportHolePositions2 : XtraForm
    {
        private readonly ListBox lstHoles = new ListBox { Left = 12, Top = 12, Width = 360, Height = 180 };

        private frmImportHolePositions2()
        {
            Text = "Import Fired Hole Positions";
            ClientSize = new System.Drawing.Size(384, 235);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 216, Top = 200, Width = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 297, Top = 200, Width = 75 };
            Controls.AddRange(new Control[] { lstHoles, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static async Task<bool> ExecuteAsync(IWin32Window owner, SPBlast blast)
        {
            var settings = blast?.BlastHeader?.CosmosSettings;
            if (settings == null || settings.SiteID == Guid.Empty || settings.PlanID == Guid.Empty)
                return false;
            var planApi = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            var holes = await planApi.GetHolesForPlanAsync(settings.SiteID, settings.PlanID);

            var matches = new List<Tuple<SPHole, T3DVector>>();
            foreach (var remote in holes?.Holes ?? new List<Holes.Contracts.Get.Hole>())
            {
                if (remote.Actual?.Collar == null)
                    continue;
                // The cloud identifier first, the hole name only when no hole carries it.
                var hole = blast.FindHoleByCosmosGuid(remote.Id) ?? blast.FindHoleByID(remote.Name ?? "") as SPHole;
                if (hole != null)
                    matches.Add(Tuple.Create(hole, remote.Actual.Collar.ToT3DVector()));
            }

            using (var frm = new frmImportHolePositions2())
            {
                foreach (var m in matches)
                    frm.lstHoles.Items.Add(string.Format("{0}  ({1:0.00}, {2:0.00}, {3:0.00})", m.Item1.HoleID, m.Item2.X, m.Item2.Y, m.Item2.Z));
                if (matches.Count == 0 || frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
            }

            blast.UndoManager.BeginTransaction("Import Fired Hole Positions");
            foreach (var m in matches)
            {
                blast.UndoManager.MarkForEditUndo(m.Item1);
                m.Item1.MeasuredCoords = m.Item2;
            }
            blast.UndoManager.CommitTransaction();
            blast.Invalidate(SPInvalidationSet.INVLD_ALL);
            blast.RefreshViews();
            return true;
        }
    }
}
