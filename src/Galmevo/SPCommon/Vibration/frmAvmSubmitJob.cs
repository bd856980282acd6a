/*
 * Collects a job description and two sets of a domain's points of interest, one for ground
 * vibration and one for air blast, and hands them back to the caller. The private constructor
 * builds the rows and fills both lists with every point of the domain, all ticked. Execute shows
 * the dialog and, only on OK, reads the text and the GUID strings of the ticked items of each
 * list.
 */
using System.Linq;
using System.Windows.Forms;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Vibration
{
    /// <summary>
    /// Asks for the description of a vibration job and the domain's points of interest it
    /// predicts ground vibration and air blast at.
    /// </summary>
    public class frmAvmSubmitJob : SimpleEditDlg
    {
        private readonly TextBox txtDescription;
        private readonly CheckedListBox lstGround, lstAir;

        private frmAvmSubmitJob(SPAvmDomain domain) : base("Submit Vibration Job")
        {
            // With a null domain, the description starts empty and both lists stay empty.
            txtDescription = AddRow("Description", new TextBox { Text = domain?.Description });
            lstGround = AddRow("Ground vibration at", new CheckedListBox { Height = 100, CheckOnClick = true });
            lstAir = AddRow("Air blast at", new CheckedListBox { Height = 100, CheckOnClick = true });
            if (domain?.POIData != null)
            {
                foreach (var poi in domain.POIData)
                {
                    // Both lists get their own wrapper for the same point, and every point starts
                    // ticked in both.
                    lstGround.Items.Add(new PoiItem(poi), true);
                    lstAir.Items.Add(new PoiItem(poi), true);
                }
            }
            AddOkCancel();
        }

        /// <summary>
        /// Wraps a point so that the list shows "ID - Description", or only the ID when the
        /// description is empty. It also keeps the point so its GUID can be read back.
        /// </summary>
        private sealed class PoiItem
        {
            public readonly SPVibPointOfInterest Poi;
            public PoiItem(SPVibPointOfInterest poi) { Poi = poi; }
            public override string ToString() { return string.IsNullOrEmpty(Poi.Description) ? Poi.ID : Poi.ID + " - " + Poi.Description; }
        }

        /// <summary>Shows the dialog; on OK the description and the chosen points' GUIDs are returned with true.</summary>
        public static bool Execute(IWin32Window owner, SPAvmDomain domain, out string description, out string[] groundPois, out string[] airPois)
        {
            // The outputs stay null when the dialog is cancelled. On OK they are set, and an array
            // is empty when nothing in that list was ticked.
            description = null;
            groundPois = null;
            airPois = null;
            using (var frm = new frmAvmSubmitJob(domain))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                description = frm.txtDescription.Text;
                // CheckedItems keeps list order, so the GUIDs come out in the domain's point
                // order, skipping unticked points.
                groundPois = frm.lstGround.CheckedItems.Cast<PoiItem>().Select(p => p.Poi.GUID.ToString()).ToArray();
                airPois = frm.lstAir.CheckedItems.Cast<PoiItem>().Select(p => p.Poi.GUID.ToString()).ToArray();
                return true;
            }
        }
    }
}
