/*
 * Builds a two-column grid with one row per substitution the map set returns: the old product
 * name, read-only, and a drop-down of candidate names plus an empty entry. SetSilentMode and Apply
 * both walk GetAllSubstitutions by index alongside the grid rows, so that list must keep its order
 * and length while the form is open. OK writes each chosen name and GRID back into its
 * substitution; Cancel leaves them untouched.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.Classes.Maps;

namespace Galmevo.SPCommon.Forms.Maps
{
    /// <summary>
    /// Lists the blast's products that need a substitute, each with a choice of the valid products;
    /// on OK the chosen products are written into the map set's substitutions.
    /// </summary>
    public class frmProductSubstitutions : XtraForm
    {
        private readonly MapSet _Map;
        private readonly DataGridView _Grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly Label _Question = new Label { Dock = DockStyle.Top, Height = 36, Text = "These products are not valid products. Choose the product to use in place of each." };
        private bool _Silent;

        public frmProductSubstitutions(SPBlast blast, MapSet map)
        {
            _Map = map;
            Text = "Product Substitutions";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 360);
            _Grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Product", ReadOnly = true });
            var choice = new DataGridViewComboBoxColumn { HeaderText = "Substitute" };
            // The empty entry lets a row hold no substitute, which Apply turns into null.
            choice.Items.Add("");
            // Candidates sharing a name appear once; Apply later resolves that name to the first
            // of them.
            choice.Items.AddRange(map.Candidates.Select(c => c.Name).Distinct().ToArray());
            _Grid.Columns.Add(choice);
            foreach (var sub in map.Substitutions.GetAllSubstitutions())
                _Grid.Rows.Add(sub.OldProductName, sub.NewProductName ?? "");
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            // OK has no DialogResult of its own, so Apply runs before setting the form's result
            // closes it.
            ok.Click += (s, e) => { Apply(); DialogResult = DialogResult.OK; };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_Grid);
            Controls.Add(_Question);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// In silent mode the products that have exactly one valid product of the same name are
        /// mapped to it before the form shows; showQuestion keeps the explaining text on top.
        /// </summary>
        public void SetSilentMode(bool silent, bool showQuestion)
        {
            _Silent = silent;
            _Question.Visible = showQuestion;
            if (!_Silent)
                return;
            var subs = _Map.Substitutions.GetAllSubstitutions();
            for (int i = 0; i < subs.Count; i++)
            {
                // Case-insensitive match, e.g. old name "ABC" against candidates "abc" and "XYZ"
                // finds one and fills in "abc"; zero or two matches leave the row unchanged.
                var same = _Map.Candidates.Where(c => string.Equals(c.Name, subs[i].OldProductName, StringComparison.OrdinalIgnoreCase)).ToList();
                if (same.Count == 1)
                    _Grid.Rows[i].Cells[1].Value = same[0].Name;
            }
        }

        private void Apply()
        {
            var subs = _Map.Substitutions.GetAllSubstitutions();
            for (int i = 0; i < subs.Count; i++)
            {
                string name = _Grid.Rows[i].Cells[1].Value as string;
                // Resolves the text back to the first candidate with exactly that name,
                // case-sensitive; an empty cell or no match gives null.
                BaseResource chosen = string.IsNullOrEmpty(name) ? null : _Map.Candidates.FirstOrDefault(c => c.Name == name);
                // Both fields are overwritten, so a row set to empty clears an earlier substitute.
                subs[i].NewProductName = chosen?.Name;
                subs[i].NewProductGRID = chosen?.GetGRID();
            }
        }
    }
}
