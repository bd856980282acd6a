using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The workbox of the row tool without a baseline: the burden, spacing and hole offset each
    /// drawn row is laid out with (in the display length unit), and the row ID the next row takes.
    /// </summary>
    public class frmAddIndRowDlg : XtraForm
    {
        private readonly IEntityOwner _Owner;
        private readonly SPRowTool _Tool;
        private readonly Label lblRowId = new Label { AutoSize = true };
        private readonly NumericUpDown spnBurden = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000, Increment = 0.1M };
        private readonly NumericUpDown spnSpacing = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000, Increment = 0.1M };
        private readonly NumericUpDown spnHoleOfs = new NumericUpDown { DecimalPlaces = 2, Minimum = -1000, Maximum = 1000, Increment = 0.1M };

        public frmAddIndRowDlg(IEntityOwner owner, SPRowTool tool, ref HoleDesignData data)
        {
            _Owner = owner;
            _Tool = tool;
            Text = "Row";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Size = new Size(240, 190);
            var design = data ?? (owner as SPBlast)?.SPDesignData.HoleDefaults.PrimaryDesignData();
            if (design != null)
            {
                spnBurden.Value = System.Math.Min(spnBurden.Maximum, System.Math.Max(0, (decimal)QuateLio.UnitsMgr.Convert(design.Burden, QuateLio.UnitType.Length)));
                spnSpacing.Value = System.Math.Min(spnSpacing.Maximum, System.Math.Max(0, (decimal)QuateLio.UnitsMgr.Convert(design.Spacing, QuateLio.UnitType.Length)));
                spnHoleOfs.Value = System.Math.Min(spnHoleOfs.Maximum, System.Math.Max(spnHoleOfs.Minimum, (decimal)QuateLio.UnitsMgr.Convert(design.HoleOffset, QuateLio.UnitType.Length)));
            }
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.Controls.Add(new Label { Text = "Row ID", AutoSize = true });
            table.Controls.Add(lblRowId);
            table.Controls.Add(new Label { Text = "Burden", AutoSize = true });
            table.Controls.Add(spnBurden);
            table.Controls.Add(new Label { Text = "Spacing", AutoSize = true });
            table.Controls.Add(spnSpacing);
            table.Controls.Add(new Label { Text = "Hole offset", AutoSize = true });
            table.Controls.Add(spnHoleOfs);
            Controls.Add(table);
            UpdateRowId();
            FormClosing += (s, e) =>
            {
                // Closing by the user only hides the workbox; the tool closes it for good (Close
                // gives UserClosing too, so the tool's own close is told apart by its closing flag).
                if (e.CloseReason == CloseReason.UserClosing && !_Tool.IsClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        /// <summary>True when the entered spacing can lay out a row.</summary>
        public bool SettingsValid
        {
            get { return spnSpacing.Value >= 0.01M; }
        }

        /// <summary>Writes the entered layout to the data (made when null); false when it makes no row.</summary>
        public bool GetHoleData(ref HoleDesignData data)
        {
            if (!SettingsValid)
                return false;
            if (data == null)
                data = new HoleDesignData();
            data.Burden = QuateLio.UnitsMgr.ConvertExternal((double)spnBurden.Value, QuateLio.UnitType.Length);
            data.Spacing = QuateLio.UnitsMgr.ConvertExternal((double)spnSpacing.Value, QuateLio.UnitType.Length);
            data.HoleOffset = QuateLio.UnitsMgr.ConvertExternal((double)spnHoleOfs.Value, QuateLio.UnitType.Length);
            return true;
        }

        /// <summary>Shows the row part of the blast's next hole ID, the ID the next row gets.</summary>
        public void UpdateRowId()
        {
            var blast = _Owner as SPBlast;
            if (blast == null)
                return;
            string rowId, holeId, subHoleId;
            BaseHole.SplitHoleID(blast.SPDesignData.NextHoleID, out rowId, out holeId, out subHoleId);
            lblRowId.Text = rowId;
        }
    }
}
