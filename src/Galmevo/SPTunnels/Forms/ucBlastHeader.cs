/*
 * Builds the blast header settings page entirely through ucSettingsPropertyPage: a caption, a key,
 * a factory for an empty header, a selector from the data container, and label and property name
 * pairs.
 */
using Galmevo.CommonDesign;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Settings page of the tunnel blast (round) header: its ID, mine, location, people and notes.</summary>
    public class ucBlastHeader : ucSettingsPropertyPage
    {
        /// <summary>
        /// The selector casts the container to SPBaseBlast, so any other container type throws
        /// InvalidCastException. nameof keeps the property names in step with BlastHeader.
        /// </summary>
        public ucBlastHeader()
            : base("Blast Header", "BlastHeader", () => new BlastHeader(), c => ((SPBaseBlast)c).BlastHeader,
                   ("Round ID", nameof(BlastHeader.BlastId)),
                   ("Mine", nameof(BlastHeader.Mine)),
                   ("Location", nameof(BlastHeader.Location)),
                   ("Engineer", nameof(BlastHeader.Engineer)),
                   ("Shot firer", nameof(BlastHeader.ShotFirer)),
                   ("Blast type", nameof(BlastHeader.BlastType)),
                   ("Rock type", nameof(BlastHeader.RockType)),
                   ("Order number", nameof(BlastHeader.OrderNo)),
                   ("Comment", nameof(BlastHeader.Comment)))
        {
        }
    }
}
