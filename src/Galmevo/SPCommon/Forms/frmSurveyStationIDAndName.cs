using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks for the ID and name of a new survey station (or of the two stations at the ends of a
    /// baseline). The IDs offered are the lowest ones no station of the blast or of the new
    /// entities uses yet.
    /// </summary>
    public class frmSurveyStationIDAndName : XtraForm
    {
        private const int MAX_STATION_ID = 99;
        private readonly NumericUpDown editID1 = DialogRows.Number(1, 1, MAX_STATION_ID, 0);
        private readonly TextBox txtName1 = new TextBox();
        private readonly NumericUpDown editID2 = DialogRows.Number(2, 1, MAX_STATION_ID, 0);
        private readonly TextBox txtName2 = new TextBox();

        public frmSurveyStationIDAndName() : this(false) { }

        private frmSurveyStationIDAndName(bool two)
        {
            if (two)
                DialogRows.Build(this, "Survey Stations", ("First station ID", editID1), ("First station name", txtName1),
                                 ("Second station ID", editID2), ("Second station name", txtName2));
            else
                DialogRows.Build(this, "Survey Station", ("Station ID", editID1), ("Station name", txtName1));
        }

        public SPBlast Blast { get; set; }

        public int NewStationID => (int)editID1.Value;

        public string NewStationName => txtName1.Text.Trim();

        private static List<int> FreeIDs(SPBlast blast, List<BaseEntity> newEntities)
        {
            var used = new HashSet<int>(newEntities.OfType<SPSurveyStationClass>().Select(s => s.ID));
            if (blast?.SurveyStations != null)
                used.UnionWith(blast.SurveyStations.Select(s => s.ID));
            return Enumerable.Range(1, MAX_STATION_ID).Where(id => !used.Contains(id)).ToList();
        }

        /// <summary>Offers the first free ID for a station of survey code profile; false when none is left.</summary>
        public bool SetupCode(int profile, List<BaseEntity> newEntities)
        {
            var free = FreeIDs(Blast, newEntities);
            if (free.Count == 0) return false;
            editID1.Value = free[0];
            txtName1.Text = "Station " + free[0];
            return true;
        }

        /// <summary>Asks for the IDs and names of the two stations at the ends of a new baseline.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast, List<BaseEntity> newEntities,
                                   out int id1, out int id2, out string name1, out string name2)
        {
            using (var dlg = new frmSurveyStationIDAndName(true) { Blast = blast })
            {
                var free = FreeIDs(blast, newEntities);
                if (free.Count > 0) dlg.editID1.Value = free[0];
                if (free.Count > 1) dlg.editID2.Value = free[1];
                dlg.txtName1.Text = "Station " + dlg.editID1.Value;
                dlg.txtName2.Text = "Station " + dlg.editID2.Value;
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                id1 = (int)dlg.editID1.Value;
                id2 = (int)dlg.editID2.Value;
                name1 = dlg.txtName1.Text.Trim();
                name2 = dlg.txtName2.Text.Trim();
                return ok;
            }
        }
    }
}
