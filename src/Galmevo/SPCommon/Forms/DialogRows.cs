/*
 * Static layout helpers for code-built dialogs and settings pages. Rows stack from y = 10, each
 * label 150 wide at the left with its control beside it, while a row with no label gives its
 * control the full width. Build also styles the form, adds OK and Cancel and sizes it, whereas
 * BuildPage stacks rows on a page without buttons. Number and LayerCombo make row controls with a
 * clamped value or a preselected layer.
 */
using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Lays out the small value dialogs written in code: one labelled control a row, top down,
    /// then OK and Cancel at the bottom right (AcceptButton/CancelButton).
    /// </summary>
    internal static class DialogRows
    {
        public static NumericUpDown Number(double value, double min, double max, int decimals)
        {
            var n = new NumericUpDown { Minimum = (decimal)min, Maximum = (decimal)max, DecimalPlaces = decimals };
            // Any positive decimal count steps by 0.1; whole numbers step by 1.
            n.Increment = decimals > 0 ? 0.1m : 1m;
            // Clamping avoids the Value setter's out-of-range exception, e.g. value 15 with max 10
            // shows 10.
            n.Value = System.Math.Max(n.Minimum, System.Math.Min(n.Maximum, (decimal)value));
            return n;
        }

        /// <summary>A drop-down of every layer of manager (by group order), with current chosen.</summary>
        public static ComboBox LayerCombo(Galmevo.EVLibrary.ILayerManager manager, Galmevo.EVLibrary.ILayer current)
        {
            var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
            foreach (Galmevo.EVLibrary.ILayerGroup group in manager.Groups)
                foreach (var layer in group.Layers)
                    combo.Items.Add(layer);
            // Falls back to the first layer when current is null or not listed; with no layers at
            // all, nothing is selected.
            if (current != null && combo.Items.Contains(current)) combo.SelectedItem = current;
            else if (combo.Items.Count > 0) combo.SelectedIndex = 0;
            return combo;
        }

        /// <summary>Lays the rows out on a settings page (no buttons; the settings window has them).</summary>
        public static void BuildPage(UserControl page, params (string Label, Control Control)[] rows)
        {
            int y = 10;
            foreach (var row in rows)
            {
                // Controls taller than 28 keep their height; all others are set to 21.
                int height = row.Control.Height > 28 ? row.Control.Height : 21;
                if (row.Label == null)
                    row.Control.SetBounds(8, y, 354, height);
                else
                {
                    var label = new Label { Text = row.Label, AutoEllipsis = true };
                    label.SetBounds(8, y + 3, 150, 18);
                    page.Controls.Add(label);
                    row.Control.SetBounds(162, y, 200, height);
                }
                page.Controls.Add(row.Control);
                // Advances at least 28, and more for tall controls: a 100-high list moves the next
                // row down by 107.
                y += System.Math.Max(28, row.Control.Height + 7);
            }
            // The page ends 10 below the last row's step.
            page.Size = new System.Drawing.Size(380, y + 10);
        }

        /// <summary>Builds the dialog; a row with a null label gives the control the whole width.</summary>
        public static void Build(Form form, string caption, params (string Label, Control Control)[] rows)
        {
            const int labelWidth = 150, controlWidth = 200, rowHeight = 28;
            form.Text = caption;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            int y = 10;
            foreach (var row in rows)
            {
                if (row.Label == null)
                    row.Control.SetBounds(8, y, labelWidth + controlWidth + 4, row.Control.Height > rowHeight ? row.Control.Height : 21);
                else
                {
                    var label = new Label { Text = row.Label, AutoEllipsis = true };
                    label.SetBounds(8, y + 3, labelWidth, 18);
                    form.Controls.Add(label);
                    // Labelled controls start at x = 162, which is 12 + 150, leaving 4 pixels
                    // after the label's right edge at 158.
                    row.Control.SetBounds(12 + labelWidth, y, controlWidth, row.Control.Height > rowHeight ? row.Control.Height : 21);
                }
                form.Controls.Add(row.Control);
                y += System.Math.Max(rowHeight, row.Control.Height + 7);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // The width is 370 (20 + 150 + 200); Cancel ends at x = 362, and OK sits 8 pixels to
            // its left.
            int width = 20 + labelWidth + controlWidth;
            ok.SetBounds(width - 166, y + 6, 75, 25);
            cancel.SetBounds(width - 83, y + 6, 75, 25);
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            // Buttons run from y + 6 to y + 31, so the extra 40 leaves a 9-pixel bottom margin.
            form.ClientSize = new System.Drawing.Size(width, y + 40);
        }
    }
}
