using System.Linq;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window for the field: each hole of the blast by ID with its programmed electronic
    /// time, in hole order.
    /// </summary>
    public class frmEBSFieldReport : FloatingDataForm
    {
        public frmEBSFieldReport() : base("EBS Field Report", "Hole", "EBS Time (ms)")
        {
        }

        protected override void FillRows()
        {
            if (!(DataOwner is SPBlast blast))
                return;
            foreach (var hole in blast.Holes().OrderBy(h => h.HoleID))
                AddRow(hole.HoleID, hole.GetLastEBSTime().ToString("0.#"));
        }
    }
}
