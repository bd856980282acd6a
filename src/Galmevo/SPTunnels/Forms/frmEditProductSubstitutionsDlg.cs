/*
 * Shows one row per product substitution, grouped by resource type, each with a drop-down of that
 * type's pick list items. The constructor builds the rows and pre-selects the item whose XRID
 * matches the substitution's current new product. Execute shows the dialog modally and, only on
 * OK, copies each row's chosen item back into the substitution held in the row's Tag. Rows whose
 * type has no pick list get an empty drop-down and keep their old values.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Lists the products of a tunnel project that must be replaced, each with a choice of the
    /// site's products of its kind (those that match are chosen at the start); on OK each
    /// substitution takes the product chosen for it.
    /// </summary>
    public class frmEditProductSubstitutionsDlg : XtraForm
    {
        /// <summary>
        /// Rows are never added or deleted by the user, so row order and the Tag on each row stay
        /// as the constructor set them until Execute reads them back.
        /// </summary>
        private readonly DataGridView _Grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        private frmEditProductSubstitutionsDlg(RMPickListMgr pickLists, RMProductSubstitutions substitutions)
        {
            Text = "Product Substitutions";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 360);
            _Grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Product", ReadOnly = true });
            _Grid.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Replace with", DisplayMember = "Name" });
            // Distinct gives each resource type once, so each type's pick list is fetched once and
            // all its substitutions are added as one block of rows.
            foreach (var type in substitutions.GetAllSubstitutions().Select(s => s.ResourceType).Distinct().ToList())
            {
                var picks = pickLists.GetCosmosPickList(type);
                var subs = substitutions.GetSubstitutions(type);
                // With no pick list for the type, AttemptToResolve is skipped and the type's rows
                // get no items to choose from.
                if (picks != null)
                    substitutions.AttemptToResolve(subs, picks, type);
                foreach (var sub in subs)
                {
                    int row = _Grid.Rows.Add(sub.OldProductName);
                    // The Tag is how Execute finds the substitution that belongs to a row after
                    // the dialog closes.
                    _Grid.Rows[row].Tag = sub;
                    // Column 1 is the combo column added above; items go into each cell because
                    // rows of different resource types offer different lists.
                    var cell = (DataGridViewComboBoxCell)_Grid.Rows[row].Cells[1];
                    cell.DisplayMember = "Name";
                    if (picks != null)
                        foreach (var item in picks.Items)
                            cell.Items.Add(item);
                    // Matches on XRID against the substitution's NewProductGRID. If nothing
                    // matches, or there is no pick list, the value is null and the cell starts
                    // empty.
                    cell.Value = picks?.Items.FirstOrDefault(i => i.XRID == sub.NewProductGRID);
                }
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            // With RightToLeft flow the first control added sits at the right, so Cancel is
            // rightmost and OK is to its left.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_Grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The same choice for an open-pit blast, from the blast's pick lists.</summary>
        public static bool Execute(IWin32Window owner, Galmevo.SPCommon.SPBaseBlast blast, RMProductSubstitutions substitutions)
        {
            // Delegates to the general overload, using the pick lists that belong to the blast.
            return Execute(owner, blast.PickLists, null, substitutions);
        }

        /// <summary>Shows the dialog; on OK the substitutions take the chosen products and true is returned.</summary>
        public static bool Execute(IWin32Window owner, RMPickListMgr pickLists, SPTProject project, RMProductSubstitutions substitutions)
        {
            using (var frm = new frmEditProductSubstitutionsDlg(pickLists, substitutions))
            {
                // On Cancel the substitutions are left exactly as they were.
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                foreach (DataGridViewRow row in frm._Grid.Rows)
                {
                    // A row whose cell is still empty fails the PickListItem pattern, so its
                    // substitution keeps its previous product GRID and name.
                    if (row.Tag is RMProductSubstitution sub && row.Cells[1].Value is PickListItem item)
                    {
                        sub.NewProductGRID = item.XRID;
                        sub.NewProductName = item.Name;
                    }
                }
                return true;
            }
        }
    }
}
