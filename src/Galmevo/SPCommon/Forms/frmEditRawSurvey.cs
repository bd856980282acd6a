using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Shows a survey station's raw readings (profile, bearing, vertical angle, distance, target
    /// height) and, where editing is allowed, lets the user correct them; OK writes them back.
    /// </summary>
    public class frmEditRawSurvey : XtraForm
    {
        /// <summary>
        /// Which of the station's three target heights (1 to 3; 0 none) a reading of each profile
        /// code (0 to 99) takes by default. The sources hold no per-profile table, so every
        /// profile code but the blank 0 takes target height 1.
        /// </summary>
        public static readonly int[] CODE_TARGETHEIGHT_MAP = Enumerable.Range(0, 100).Select(p => p == 0 ? 0 : 1).ToArray();

        private readonly DataGridView _Grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        private frmEditRawSurvey(SPSurveyStationClass station, bool allowEdit)
        {
            Text = "Raw Survey - " + station.Name;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 400);
            foreach (var caption in new[] { "Profile", "Bearing", "Vertical angle", "Distance", "Target height" })
                _Grid.Columns.Add(caption, caption);
            _Grid.ReadOnly = !allowEdit;
            foreach (SurveyReading r in station.RawData)
                _Grid.Rows.Add(r.Profile, UnitsMgr.Convert(r.HorzAngle(), UnitType.Angle), UnitsMgr.Convert(r.VertAngle(), UnitType.Angle),
                    UnitsMgr.Convert(r.Length, UnitType.Length), UnitsMgr.Convert(r.TargetHeight, UnitType.Length));
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = allowEdit };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_Grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static double Cell(DataGridViewRow row, int column)
        {
            return double.TryParse(System.Convert.ToString(row.Cells[column].Value), out double v) ? v : 0.0;
        }

        /// <summary>Shows the station's readings; on OK the edited readings are stored (one undo step) and true is returned.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast, SPSurveyStationClass station, bool allowEdit)
        {
            if (station == null)
                return false;
            using (var frm = new frmEditRawSurvey(station, allowEdit))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK || !allowEdit)
                    return false;
                bool inBlast = blast != null && station.Owner == blast;
                if (inBlast)
                {
                    blast.UndoManager.BeginTransaction(frm.Text);
                    blast.UndoManager.MarkForEditUndo(station);
                }
                for (int i = 0; i < station.RawData.Count && i < frm._Grid.Rows.Count; i++)
                {
                    var row = frm._Grid.Rows[i];
                    var reading = station.RawData[i];
                    reading.Profile = (int)Cell(row, 0);
                    reading.Length = UnitsMgr.ConvertExternal(Cell(row, 3), UnitType.Length);
                    reading.SetHorzAngle(UnitsMgr.ConvertExternal(Cell(row, 1), UnitType.Angle));
                    reading.SetVertAngle(UnitsMgr.ConvertExternal(Cell(row, 2), UnitType.Angle));
                    reading.TargetHeight = UnitsMgr.ConvertExternal(Cell(row, 4), UnitType.Length);
                }
                if (inBlast)
                {
                    station.Invalidate(UndoOperation.UndoOperationType.Edit);
                    blast.UndoManager.CommitTransaction();
                    blast.IsDirty = true;
                    blast.RefreshViews(false);
                }
                return true;
            }
        }
    }
}
