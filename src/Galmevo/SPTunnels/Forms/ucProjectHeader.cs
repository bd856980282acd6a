/*
 * Builds the project header settings page through ucSettingsPropertyPage, taking the header from
 * an SPTProject. It adds advance, drill length and density to the usual header fields.
 */
using Galmevo.SPCommon.Forms;
using Galmevo.SPTunnels.Classes;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Settings page of the tunnel project header: mine, location, rock and the advance wanted of each round.</summary>
    public class ucProjectHeader : ucSettingsPropertyPage
    {
        /// <summary>
        /// The unit labels are fixed text in the captions. A container that is not an SPTProject
        /// makes the selector's cast throw.
        /// </summary>
        public ucProjectHeader()
            : base("Project Header", "ProjectHeader", () => new SPTProjectHeader(), c => ((SPTProject)c).ProjectHeader,
                   ("Mine", nameof(SPTProjectHeader.Mine)),
                   ("Location", nameof(SPTProjectHeader.Location)),
                   ("Shot firer", nameof(SPTProjectHeader.ShotFirer)),
                   ("Blast type", nameof(SPTProjectHeader.BlastType)),
                   ("Rock type", nameof(SPTProjectHeader.RockType)),
                   ("Order number", nameof(SPTProjectHeader.OrderNo)),
                   ("Required advance (m)", nameof(SPTProjectHeader.RequiredAdvance)),
                   ("Max drill length (m)", nameof(SPTProjectHeader.MaxDrillLength)),
                   ("Rock density (t/m3)", nameof(SPTProjectHeader.RockDensity)),
                   ("Comment", nameof(SPTProjectHeader.Comment)))
        {
        }
    }
}
