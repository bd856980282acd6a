using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.RMLibrary.Classes;
using Galmevo.RMLibrary.Properties;

namespace Galmevo.RMLibrary.Forms
{
    /// <summary>
    /// The cost of each product of a blast's cost scheme, one row a product, edited in place; OK
    /// writes the costs back into the cost manager.
    /// </summary>
    public class frmEditCostSchema : XtraForm
    {
        private readonly DataGridView _Grid = new DataGridView { Location = new Point(12, 12), Size = new Size(420, 260), AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };

        public frmEditCostSchema(RMResourceCostMgr costs)
        {
            Text = StrResources.stResource;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(444, 320);
            _Grid.Columns.Add("Product", StrResources.stResource);
            _Grid.Columns.Add("Cost", "$");
            _Grid.Columns[0].ReadOnly = true;
            _Grid.Columns[0].Width = 300;
            foreach (RMResourceCostRecord record in costs.Records.Values)
                _Grid.Rows[_Grid.Rows.Add(record.ResourceDisplayName, record.Cost)].Tag = record;
            var ok = new Button { Text = "OK", Location = new Point(266, 284), Width = 80, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(352, 284), Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _Grid, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Writes the edited costs to their records; a cell that is not a number keeps the record's cost.</summary>
        private void WriteBack()
        {
            foreach (DataGridViewRow row in _Grid.Rows.Cast<DataGridViewRow>())
            {
                double cost;
                if (double.TryParse(System.Convert.ToString(row.Cells[1].Value), out cost))
                    ((RMResourceCostRecord)row.Tag).Cost = cost;
            }
        }

        /// <summary>Returns true when the user closes the dialog with OK.</summary>
        public static bool Execute(IWin32Window owner, RMResourceCostMgr costs)
        {
            using (var dlg = new frmEditCostSchema(costs))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return false;
                dlg.WriteBack();
                return true;
            }
        }
    }
}
