/*
 * Edits survey stations with a plain form built by DialogRows. With one station, its ID, name and
 * all three coordinates can be changed. With several, only the elevation is enabled, and only Z is
 * written back to each station. Execute works with or without a blast. With a blast, the edit is
 * one undo transaction, the blast is marked dirty and its views are refreshed. Without one, the
 * stations are still changed and their display invalidated, but there is no undo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Edits the survey stations of a group: ID, name and coordinates of one station, or the
    /// elevation of several at once (their IDs, names and plan positions stay).
    /// </summary>
    public class frmEditSurveyStation : XtraForm
    {
        private readonly NumericUpDown editID = DialogRows.Number(1, 0, 99999, 0);
        private readonly TextBox txtName = new TextBox();
        private readonly NumericUpDown editX = DialogRows.Number(0, -1e9, 1e9, 3);
        private readonly NumericUpDown editY = DialogRows.Number(0, -1e9, 1e9, 3);
        private readonly NumericUpDown editZ = DialogRows.Number(0, -1e9, 1e9, 3);

        private frmEditSurveyStation(SPSurveyStationClass first, bool single)
        {
            // Assigning a NumericUpDown Value outside its Minimum and Maximum throws, so the
            // station's current values must lie in the ranges the controls were built with.
            editID.Value = first.ID;
            txtName.Text = first.Name;
            editX.Value = (decimal)first.Coords.X;
            editY.Value = (decimal)first.Coords.Y;
            editZ.Value = (decimal)first.Coords.Z;
            // Z is left out of this chain, so the elevation stays editable for several stations.
            editID.Enabled = txtName.Enabled = editX.Enabled = editY.Enabled = single;
            DialogRows.Build(this, "Edit Survey Station", ("Station ID", editID), ("Name", txtName),
                             ("Easting", editX), ("Northing", editY), ("Elevation", editZ));
        }

        /// <summary>
        /// The undo calls use null-conditional access because blast may be null. Commit, dirty and
        /// refresh run only when it is present.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPBlast blast, List<BaseEntity> group)
        {
            var stations = group.OfType<SPSurveyStationClass>().ToList();
            if (stations.Count == 0) return false;
            bool single = stations.Count == 1;
            using (var dlg = new frmEditSurveyStation(stations[0], single))
            {
                // Cancel returns false before anything is marked or changed.
                if (dlg.ShowDialog(parent) != DialogResult.OK) return false;
                blast?.UndoManager.BeginTransaction(dlg.Text);
                foreach (var station in stations)
                {
                    blast?.UndoManager.MarkForEditUndo(station);
                    // The ID, name and plan position are written only for a single station, so
                    // several stations never share one ID or position.
                    if (single)
                    {
                        station.ID = (int)dlg.editID.Value;
                        // The name is trimmed, so leading and trailing spaces are never stored.
                        station.Name = dlg.txtName.Text.Trim();
                        station.Coords.X = (double)dlg.editX.Value;
                        station.Coords.Y = (double)dlg.editY.Value;
                    }
                    station.Coords.Z = (double)dlg.editZ.Value;
                    station.InvalidateDisplay();
                }
                if (blast != null)
                {
                    blast.UndoManager.CommitTransaction();
                    blast.IsDirty = true;
                    blast.RefreshViews();
                }
                return true;
            }
        }
    }
}
