/*
 * Shows a blast's fragmentation results in two list views: one row per hole with its X50, XMax and
 * undulation values, and below that one row per point of the summary curve. The constructor only
 * builds the controls. Assigning the Blast property is what fills them, so the lists stay empty
 * until a blast is set and are rebuilt on every assignment.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Fragmentation
{
    /// <summary>
    /// The details window of the fragmentation map: each hole's SWEBREC result (X50, maximum
    /// size, undulation) and the blast's summary curve (size at each percent passing).
    /// </summary>
    public class frmFragmentationResult : XtraForm
    {
        private SPBlast _Blast;
        private readonly ListView lvHoles = new ListView();
        private readonly ListView lvSummary = new ListView();

        public frmFragmentationResult()
        {
            Text = "Fragmentation";
            Width = 520;
            Height = 480;
            StartPosition = FormStartPosition.CenterParent;

            lvHoles.View = View.Details;
            lvHoles.FullRowSelect = true;
            lvHoles.Dock = DockStyle.Fill;
            lvHoles.Columns.Add("Hole", 120);
            lvHoles.Columns.Add("X50", 100);
            lvHoles.Columns.Add("XMax", 100);
            lvHoles.Columns.Add("Undulation", 100);

            lvSummary.View = View.Details;
            lvSummary.FullRowSelect = true;
            lvSummary.Dock = DockStyle.Bottom;
            lvSummary.Height = 160;
            lvSummary.Columns.Add("% passing", 100);
            lvSummary.Columns.Add("Size", 100);

            // lvSummary is added last, so it sits at the back of the z-order and docks to the
            // bottom first, and lvHoles then fills the rest; with the adds reversed the Fill list
            // would take the whole client area under the summary.
            Controls.Add(lvHoles);
            Controls.Add(lvSummary);
        }

        /// <summary>The blast whose results are shown; setting it fills the lists.</summary>
        public SPBlast Blast
        {
            get { return _Blast; }
            set
            {
                // The field is set before FillResults runs because FillResults reads _Blast;
                // assigning null just clears both lists.
                _Blast = value;
                FillResults();
            }
        }

        private void FillResults()
        {
            // Clearing first makes a repeated assignment replace the rows rather than append to
            // them.
            lvHoles.Items.Clear();
            lvSummary.Items.Clear();
            if (_Blast == null)
                return;

            var results = _Blast.FragmentationModelling.Results;
            // Keying holes by Guid lets each result find its hole in one lookup; ToDictionary
            // throws if two holes share a Guid.
            var holes = _Blast.Holes().OfType<SPHole>().ToDictionary(h => h.Guid);
            foreach (var item in results.Results)
            {
                // A result whose hole is not in the blast is listed under its Guid text instead of
                // a hole ID.
                string name = holes.TryGetValue(item.HoleGuid, out var hole) ? hole.HoleID : item.HoleGuid.ToString();
                var row = new ListViewItem(name);
                // Sizes show one decimal and undulation three, in the current culture's number
                // format, so 0.4567 shows as 0.457.
                row.SubItems.Add(item.SwebrecX50.ToString("f1", CultureInfo.CurrentCulture));
                row.SubItems.Add(item.SwebrecXMax.ToString("f1", CultureInfo.CurrentCulture));
                row.SubItems.Add(item.SwebrecUndulation.ToString("f3", CultureInfo.CurrentCulture));
                lvHoles.Items.Add(row);
            }

            foreach (var p in results.SummaryResults)
            {
                // Percent passing is rounded to a whole number, so 49.6 shows as 50.
                var row = new ListViewItem(p.Passing.ToString("f0", CultureInfo.CurrentCulture));
                row.SubItems.Add(p.MeshSize.ToString("f1", CultureInfo.CurrentCulture));
                lvSummary.Items.Add(row);
            }
        }
    }
}
