/*
 * Lists holes in a read-only grid, one row per hole, showing its length in display units and its
 * loading template name; each row's Tag holds the hole. A double-click or the Edit button calls
 * EditLoading on the current row, which opens the loading dialog inside an undo transaction. The
 * transaction is aborted on cancel. Otherwise the loading is tidied, copied to the hole's
 * template, snapshotted and committed. Afterwards only the edited row's Loading cell is updated,
 * and the other rows are not refilled.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// A table of the blast's holes (the selected ones, else all) with their length and loading; the
    /// chosen hole's design loading is edited in the loading dialog, one undo step a hole.
    /// </summary>
    public class frmHoleLoadingTable : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly DataGridView _Grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        private frmHoleLoadingTable(SPBlast blast)
        {
            _Blast = blast;
            Text = "Hole Loading";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 420);
            _Grid.Columns.Add("HoleID", "Hole");
            _Grid.Columns.Add("Length", "Length");
            _Grid.Columns.Add("Loading", "Loading");
            _Grid.CellDoubleClick += (s, e) => EditLoading();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK };
            var edit = new Button { Text = "Edit Loading..." , Width = 100 };
            edit.Click += (s, e) => EditLoading();
            buttons.Controls.Add(close);
            buttons.Controls.Add(edit);
            Controls.Add(_Grid);
            Controls.Add(buttons);
            AcceptButton = close;
            CancelButton = close;
            FillTable();
        }

        private void FillTable()
        {
            _Grid.Rows.Clear();
            // Selected holes take precedence. Non-hole selections are filtered out first, so a
            // selection holding only other entities also falls back to every hole of the blast.
            var holes = _Blast.Selected().OfType<SPHole>().ToList();
            if (holes.Count == 0)
                holes = _Blast.Holes().OfType<SPHole>().ToList();
            foreach (var hole in holes)
            {
                // A hole without a loading leaves the Loading cell empty.
                int row = _Grid.Rows.Add(hole.HoleID, hole.Length.DisplayStrWithUnits(UnitType.Length, "f2"), hole.Loading?.TemplateName);
                // EditLoading reads the hole back from this Tag, not from the cell texts.
                _Grid.Rows[row].Tag = hole;
            }
        }

        private void EditLoading()
        {
            // With no current row, or a row without a hole, nothing happens and no transaction is
            // opened.
            if (_Grid.CurrentRow?.Tag is not SPHole hole)
                return;
            // The same options the hole dialog gives the loading dialog.
            int mask = 96;
            // Each enabled feature ORs in more option bits. The Horizons bits include the
            // advanced-rules one, so enabling both sets that bit only once.
            if (SPFeatures.AdvLoadingRules)
                mask |= 256;
            if (SPFeatures.UseHorizons)
                mask |= 2 | 128 | 256;
            if (SPFeatures.UseBML)
                mask |= 1024;
            // The hole is snapshotted and marked for undo before the dialog can change it, so the
            // transaction covers its prior state.
            _Blast.UndoManager.BeginTransaction(StrResources.stUndoAddLoading);
            hole.MarkForSnapshot();
            _Blast.UndoManager.MarkForEditUndo(hole);
            if (!frmEditLoadingDlg.Execute(this, hole, false, mask, new List<BaseEntity> { hole }, out bool _,
                    string.Format(StrResources.stLoadingForHole, hole.HoleID), hole))
            {
                // On cancel the transaction is dropped and the grid is left as it was.
                _Blast.UndoManager.AbortTransaction();
                return;
            }
            // Empty decks are removed before the loading is copied into the hole's template, so
            // the template receives the tidied loading.
            hole.Loading.DeleteZeroDecks();
            hole.LoadingTemplate.AssignData(hole.Loading);
            hole.Invalidate(UndoOperation.UndoOperationType.Edit);
            hole.AddUserSnapShot(StrResources.stUndoAddLoading);
            _Blast.UndoManager.CommitTransaction();
            // Cells[2] is the Loading column. Only this row changes, because the edit touched only
            // this hole.
            _Grid.CurrentRow.Cells[2].Value = hole.Loading.TemplateName;
            _Blast.RefreshViews(false);
        }

        /// <summary>Shows the blast's hole loading table until it is closed.</summary>
        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            using (var frm = new frmHoleLoadingTable(blast))
                frm.ShowDialog(owner);
        }
    }
}
