/*
 * Builds the cut header settings page through ucSettingsPropertyPage, using the same BlastHeader
 * class as the blast page.
 */
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Forms;
using Galmevo.SPTunnels.Classes;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Settings page of the cut header: the cut's ID, mine, location, people and notes.</summary>
    public class ucCutHeader : ucSettingsPropertyPage
    {
        /// <summary>
        /// The key is also BlastHeader, but the header comes from an SPTCutOwner. Shot firer and
        /// order number are not shown here.
        /// </summary>
        public ucCutHeader()
            : base("Cut Header", "BlastHeader", () => new BlastHeader(), c => ((SPTCutOwner)c).BlastHeader,
                   ("Cut ID", nameof(BlastHeader.BlastId)),
                   ("Mine", nameof(BlastHeader.Mine)),
                   ("Location", nameof(BlastHeader.Location)),
                   ("Engineer", nameof(BlastHeader.Engineer)),
                   ("Blast type", nameof(BlastHeader.BlastType)),
                   ("Rock type", nameof(BlastHeader.RockType)),
                   ("Comment", nameof(BlastHeader.Comment)))
        {
        }
    }
}
