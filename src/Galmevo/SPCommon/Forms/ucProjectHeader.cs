/*
 * Declares the blast header settings page through the base page's constructor alone, naming a
 * BlastHeader property for each caption with nameof. The selector casts the data container to
 * SPBlast and takes its BlastHeader, so a container of another type would throw
 * InvalidCastException. The factory supplies a new BlastHeader.
 */
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Settings page of the blast header: the blast's ID, mine, location, people and notes.</summary>
    public class ucProjectHeader : ucSettingsPropertyPage
    {
        public ucProjectHeader()
            : base("Project Header", "BlastHeader", () => new BlastHeader(), c => ((SPBlast)c).BlastHeader,
                   ("Blast ID", nameof(BlastHeader.BlastId)),
                   ("Mine", nameof(BlastHeader.Mine)),
                   ("Location", nameof(BlastHeader.Location)),
                   ("Customer", nameof(BlastHeader.Customer)),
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
