/*
 * Edits a survey station's ID, name, coordinates and instrument height in a dialog laid out by
 * DialogRows.Build. The combo lists the blast's other stations, and choosing one copies its ID,
 * name and coordinates into the editors but not its instrument height. Nothing is written to the
 * station until Execute sees OK. Then every editor's value is copied back, so a cancel leaves the
 * station as it was.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Confirms where the laser stood for a manual set-up: the station's ID, name, coordinates and
    /// instrument height, which the user may take from a survey station already in the blast.
    /// </summary>
    public class frmMDLSurveyStationDetails : XtraForm
    {
        /// <summary>
        /// DisplayMember shows each station in the combo by its Name property.
        /// </summary>
        private readonly ComboBox cbxKnown = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
        private readonly NumericUpDown editID = DialogRows.Number(0, 0, 99999, 0);
        private readonly TextBox txtName = new TextBox();
        private readonly NumericUpDown editX = DialogRows.Number(0, -1e9, 1e9, 3);
        private readonly NumericUpDown editY = DialogRows.Number(0, -1e9, 1e9, 3);
        private readonly NumericUpDown editZ = DialogRows.Number(0, -1e9, 1e9, 3);
        private readonly NumericUpDown editInstrumentHeight = DialogRows.Number(0, -100, 100, 3);

        private frmMDLSurveyStationDetails(SPBlast blast, SPSurveyStationClass station, string caption)
        {
            if (blast?.SurveyStations != null)
                cbxKnown.Items.AddRange(blast.SurveyStations.Where(s => s != station).Cast<object>().ToArray());
            cbxKnown.SelectedIndexChanged += (s, e) =>
            {
                if (cbxKnown.SelectedItem is SPSurveyStationClass known) ShowStation(known);
            };
            // The editors start with the station's own values. The combo starts with no pick, so
            // these values stay until the user chooses another station.
            ShowStation(station);
            // The instrument height is set only here, so taking values from another station keeps
            // the height already entered.
            editInstrumentHeight.Value = (decimal)station.InstrumentHeight;
            DialogRows.Build(this, caption, ("Take from station", cbxKnown), ("Station ID", editID), ("Name", txtName),
                             ("Easting", editX), ("Northing", editY), ("Elevation", editZ), ("Instrument height (m)", editInstrumentHeight));
        }

        private void ShowStation(SPSurveyStationClass station)
        {
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside the
            // editor's minimum and maximum, so a station whose ID or coordinate lies outside those
            // ranges fails here.
            editID.Value = station.ID;
            txtName.Text = station.Name;
            editX.Value = (decimal)station.Coords.X;
            editY.Value = (decimal)station.Coords.Y;
            editZ.Value = (decimal)station.Coords.Z;
        }

        /// <summary>Stores the confirmed details on the station; false when the user cancelled.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast, SPSurveyStationClass station, string caption)
        {
            using (var dlg = new frmMDLSurveyStationDetails(blast, station, caption))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK) return false;
                // The (int) cast on a decimal truncates toward zero.
                station.ID = (int)dlg.editID.Value;
                // The name is stored trimmed.
                station.Name = dlg.txtName.Text.Trim();
                station.Coords.X = (double)dlg.editX.Value;
                station.Coords.Y = (double)dlg.editY.Value;
                station.Coords.Z = (double)dlg.editZ.Value;
                station.InstrumentHeight = (double)dlg.editInstrumentHeight.Value;
                return true;
            }
        }
    }
}
