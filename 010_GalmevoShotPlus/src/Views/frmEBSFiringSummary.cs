using System.Linq;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window summarising how the blast fires: its holes in firing order with their first
    /// and last programmed electronic times.
    /// </summary>
    public class frmEBSFiringSummary : FloatingDataForm
    {
        /// <summary>Set once the summary has been shown for the blast (the main window sets it after relabelling duplicates).</summary>
        public bool _ShownOnce;

        public frmEBSFiringSummary() : base("EBS Firing Summary", "Hole", "First Firing (ms)", "Last EBS Time (ms)")
        {
        }

        protected override void FillRows()
        {
            if (!(DataOwner is SPBlast blast))
                return;
            foreach (var hole in blast.Holes().OrderBy(h => h.FirstFiringTime))
                AddRow(hole.HoleID, hole.FirstFiringTime.ToString("0.#"), hole.GetLastEBSTime().ToString("0.#"));
        }
    }
}
