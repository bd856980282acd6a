/*
 * Lists the blast's survey stations and lets the user edit or delete the selected one. Each list
 * row carries its station in Tag, and Chosen reads it back for the Edit and Delete handlers. After
 * a change the blast views are refreshed and the whole list is rebuilt from _Blast.SurveyStations.
 * That way the rows show the current stations and coordinates.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Lists the blast's survey stations with their positions; the chosen one is edited in the
    /// survey station dialog or deleted (one undo step each).
    /// </summary>
    public class frmSurveyStationsManager : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly ListView lvStations = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };

        private frmSurveyStationsManager(SPBlast blast)
        {
            _Blast = blast;
            Text = "Survey Stations";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 320);
            lvStations.Columns.Add("Name", 140);
            lvStations.Columns.Add("X", 100);
            lvStations.Columns.Add("Y", 100);
            lvStations.Columns.Add("Z", 100);
            lvStations.DoubleClick += (s, e) => EditStation();
            // A right-to-left flow puts the first added button at the right edge, so from left to
            // right the buttons read Edit, Delete, Close.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK };
            var delete = new Button { Text = "Delete" };
            var edit = new Button { Text = "Edit..." };
            delete.Click += (s, e) => DeleteStation();
            edit.Click += (s, e) => EditStation();
            buttons.Controls.Add(close);
            buttons.Controls.Add(delete);
            buttons.Controls.Add(edit);
            Controls.Add(lvStations);
            Controls.Add(buttons);
            // Close is both the accept and the cancel button, so Enter and Escape both close the
            // window; Execute ignores the resulting dialog result.
            AcceptButton = close;
            CancelButton = close;
            FillList();
        }

        private void FillList()
        {
            // Clearing first keeps rows from doubling up when the list is rebuilt after an edit or
            // delete.
            lvStations.Items.Clear();
            foreach (var station in _Blast.SurveyStations)
            {
                var c = station.Coords;
                // Coordinates are shown with three decimals; for example, 1234.5 becomes 1234.500.
                lvStations.Items.Add(new ListViewItem(new[] { station.Name, c.RealX.ToString("f3"), c.RealY.ToString("f3"), c.RealZ.ToString("f3") }) { Tag = station });
            }
        }

        /// <summary>
        /// Null when nothing is selected or when the Tag does not hold a survey station.
        /// </summary>
        private SPSurveyStationClass Chosen => lvStations.SelectedItems.Count > 0 ? lvStations.SelectedItems[0].Tag as SPSurveyStationClass : null;

        private void EditStation()
        {
            var station = Chosen;
            if (station == null)
                return;
            // The edit dialog takes a list, here holding only the chosen station. Views and list
            // are refreshed only when the dialog returns true.
            if (frmEditSurveyStation.Execute(this, _Blast, new List<BaseEntity> { station }))
            {
                _Blast.RefreshViews(false);
                FillList();
            }
        }

        private void DeleteStation()
        {
            var station = Chosen;
            if (station == null)
                return;
            // The delete runs inside one undo transaction, so a single undo restores the station.
            _Blast.UndoManager.BeginTransaction("Delete survey station");
            station.Delete(true, false);
            _Blast.UndoManager.CommitTransaction();
            _Blast.RefreshViews(false);
            FillList();
        }

        /// <summary>Shows the blast's survey stations until the window is closed.</summary>
        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            // Without a blast the window is not shown.
            if (blast == null)
                return;
            using (var frm = new frmSurveyStationsManager(blast))
                frm.ShowDialog(owner);
        }
    }
}
