/*
 * Fills the hole grid from the blast's holes sorted by hole ID. It keeps _Holes in the same order
 * as the grid rows so that a row index maps straight to a hole. Selection changes show the chosen
 * hole in the loading editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using QuateLio;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// The hole table: one row a hole of the blast, and the loading of the selected row beside it.
    /// </summary>
    public partial class frmHoleTableView
    {
        /// <summary>
        /// Entry i is always the hole shown in grid row i. SelectedHole relies on this.
        /// </summary>
        private List<BaseHole> _Holes = new List<BaseHole>();

        private void UpdateData()
        {
            // The selected hole is taken before the rows are cleared, because clearing loses the
            // selection.
            BaseHole current = SelectedHole();
            _Holes = Blast == null ? new List<BaseHole>() : Blast.Holes().ToList();
            // The sort fixes the row order, and the reselection below looks the hole up in this
            // sorted list.
            _Holes.Sort(BaseHole.BaseHoleIDComparison);

            gridHoles.SuspendLayout();
            gridHoles.Rows.Clear();
            // Columns are created only on the first fill; later fills reuse them.
            if (gridHoles.Columns.Count == 0)
            {
                gridHoles.Columns.Add("HoleID", "Hole ID");
                gridHoles.Columns.Add("Length", "Length");
                gridHoles.Columns.Add("Diameter", "Diameter");
                gridHoles.Columns.Add("Angle", "Angle");
                gridHoles.Columns.Add("Bearing", "Bearing");
            }
            foreach (BaseHole hole in _Holes)
                gridHoles.Rows.Add(hole.HoleID,
                    UnitsMgr.DisplayStrWithUnits(hole.Length, UnitType.Length, "f2"),
                    hole.Diameter.ToString("f0"),
                    UnitsMgr.DisplayStrWithUnits(hole.Angle, UnitType.Angle, "f1"),
                    UnitsMgr.DisplayStrWithUnits(hole.Bearing, UnitType.Bearing, "f1"));
            gridHoles.ResumeLayout();

            // Reselects the same hole if it is still in the blast. If it was removed, or nothing
            // was selected, no row is selected.
            int index = current == null ? -1 : _Holes.IndexOf(current);
            if (index >= 0)
                gridHoles.Rows[index].Selected = true;
        }

        private BaseHole SelectedHole()
        {
            int index = gridHoles.SelectedRows.Count > 0 ? gridHoles.SelectedRows[0].Index : -1;
            // The bounds check covers a selection that is out of step with _Holes and returns
            // null.
            return index >= 0 && index < _Holes.Count ? _Holes[index] : null;
        }

        private void UpdateLoadingEditor()
        {
            // The editor needs a hole; with no row selected it is hidden.
            IBlastHoleData hole = SelectedHole() as IBlastHoleData;
            ucLoadingEditor1.Visible = hole != null;
            if (hole != null)
                ucLoadingEditor1.SetBlasthole(hole);
        }

        private void gridHoles_SelectionChanged(object sender, EventArgs e)
        {
            UpdateLoadingEditor();
        }
    }
}
