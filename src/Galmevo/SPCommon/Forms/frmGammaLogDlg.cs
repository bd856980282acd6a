using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The gamma log window of a hole: lists the hole's intercept depths (the horizons its gamma
    /// log was read into), lets the user edit them and writes them back to the hole.
    /// </summary>
    public class frmGammaLogDlg : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly BaseTool _Tool;
        private SPHole _SelectedHole;
        private readonly DataGridView grdIntercepts = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
        };
        private readonly Label lblLog = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
        private readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public frmGammaLogDlg(SPBlast blast, BaseTool tool)
        {
            _Blast = blast;
            _Tool = tool;
            Text = "Gamma log";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 300;
            Height = 400;
            grdIntercepts.Columns.Add("colHorizon", "Horizon");
            grdIntercepts.Columns.Add("colDepth", "Depth");
            grdIntercepts.Columns[0].ReadOnly = true;
            grdIntercepts.CellDoubleClick += grdIntercepts_CellDoubleClick;
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            // As a tool's workbox the window stays open: OK saves the hole shown.
            pnlButtons.Visible = tool == null;
            Controls.Add(grdIntercepts);
            Controls.Add(lblLog);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormClosing += frmGammaLogDlg_FormClosing;
        }

        public static DialogResult Execute(IWin32Window owner, SPBlast blast, SPHole hole, bool autoClose)
        {
            using (var frm = new frmGammaLogDlg(blast, null) { SelectedHole = hole, AutoClose = autoClose })
            {
                return frm.ShowDialog(owner);
            }
        }

        /// <summary>True when the window closes itself after one hole (on a double click or OK).</summary>
        public bool AutoClose { get; set; }

        /// <summary>The hole whose intercepts are shown; as a workbox, the hole left is saved first.</summary>
        public SPHole SelectedHole
        {
            get { return _SelectedHole; }
            set
            {
                if (_Tool != null && _SelectedHole != null && _SelectedHole != value)
                    SaveResults();
                _SelectedHole = value;
                LoadIntercepts();
            }
        }

        private void LoadIntercepts()
        {
            grdIntercepts.Rows.Clear();
            if (_SelectedHole == null)
            {
                lblLog.Text = string.Empty;
                return;
            }
            lblLog.Text = _SelectedHole.HoleID + (_SelectedHole.SPGammaLog == null ? string.Empty : " (" + _SelectedHole.SPGammaLog.LogData.Count + " logs)");
            for (int i = 1; i <= _SelectedHole.NumIntercepts; i++)
            {
                double depth = _SelectedHole.GetIntercept(i);
                bool set = depth > SPHole.MIN_INTERCEPT && depth < SPHole.MAX_INTERCEPT;
                grdIntercepts.Rows.Add(i, set ? depth.ToString("f2") : string.Empty);
            }
        }

        /// <summary>
        /// Writes the depths entered to the hole shown (a blank cell clears that horizon). The
        /// main window's command wraps the dialog in its own undo step; as a workbox each save is one.
        /// </summary>
        public void SaveResults()
        {
            if (_SelectedHole == null)
                return;
            grdIntercepts.EndEdit();
            double[] intercepts = _SelectedHole.Intercepts;
            var values = new double[intercepts.Length];
            bool changed = false;
            for (int i = 0; i < intercepts.Length; i++)
            {
                values[i] = intercepts[i];
                if (i >= grdIntercepts.Rows.Count)
                    continue;
                string text = Convert.ToString(grdIntercepts.Rows[i].Cells[1].Value);
                double depth;
                if (string.IsNullOrWhiteSpace(text))
                    depth = intercepts[i] <= SPHole.MIN_INTERCEPT ? intercepts[i] : SPHole.MAX_INTERCEPT;
                else if (!double.TryParse(text, out depth))
                    continue;
                values[i] = depth;
                changed |= depth != intercepts[i];
            }
            if (!changed)
                return;
            IEntityOwner owner = _Blast;
            if (_Tool != null)
            {
                owner.UndoManager.BeginTransaction(Text);
                owner.UndoManager.MarkForEditUndo(_SelectedHole);
            }
            for (int i = 0; i < values.Length; i++)
            {
                intercepts[i] = values[i];
                _SelectedHole.ActualIntercepts[i] = values[i] > SPHole.MIN_INTERCEPT && values[i] < SPHole.MAX_INTERCEPT;
            }
            _SelectedHole.UseManualIntercepts = true;
            _SelectedHole.CheckIntercepts();
            _SelectedHole.InvalidateDisplay();
            if (_Tool != null)
            {
                owner.UndoManager.CommitTransaction();
                owner.IsDirty = true;
                owner.RefreshViews(false);
            }
        }

        private void grdIntercepts_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on a horizon takes the hole as done: with AutoClose the window closes.
            if (e.ColumnIndex != 0 || !AutoClose)
                return;
            SaveResults();
            DialogResult = DialogResult.OK;
            if (!Modal)
                Close();
        }

        private void frmGammaLogDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Modal && DialogResult == DialogResult.OK)
                SaveResults();
        }
    }
}
