/*
 * Lets the user pick one layer and applies it to every composite polyline of a selection. Execute
 * filters the group, shows the dialog filled from the first line, and on OK records each line for
 * undo, sets its layer and invalidates it inside one transaction, then refreshes the views.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuateLio;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>Edits the layer of the selected composite polylines, as one undo step.</summary>
    public class frmEditCompositePolylineClassDlg : XtraForm
    {
        private readonly ComboBox cboLayer = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 12), Width = 180 };

        private frmEditCompositePolylineClassDlg(IEntityOwner owner, CompositePolyline first)
        {
            Text = "Edit Composite Polyline";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(312, 82);
            // Every layer of every group is offered, in group order.
            foreach (ILayerGroup group in owner.LayerManager.Groups)
                foreach (ILayer layer in group.Layers)
                    cboLayer.Items.Add(layer);
            // The first line's layer starts selected, whatever layers the other lines hold.
            cboLayer.SelectedItem = first.Layer;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(144, 48) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(225, 48) };
            Controls.AddRange(new Control[] { new Label { Text = "Layer", Location = new Point(12, 15), AutoSize = true }, cboLayer, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Shows the dialog for the composite polylines of the group; on OK they take the values and true is returned.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var lines = group.OfType<CompositePolyline>().ToList();
            // Other entity types in the group are ignored; with no composite polylines no dialog
            // is shown.
            if (lines.Count == 0)
                return false;
            using (var dlg = new frmEditCompositePolylineClassDlg(owner, lines[0]))
            {
                if (dlg.ShowDialog(parent) != DialogResult.OK)
                    return false;
                owner.UndoManager.BeginTransaction(dlg.Text);
                foreach (CompositePolyline line in lines)
                {
                    // Marking before the change lets undo restore the line's previous layer.
                    owner.UndoManager.MarkForEditUndo(line);
                    // With no layer chosen the lines keep their layers but are still marked and
                    // invalidated.
                    if (dlg.cboLayer.SelectedItem is ILayer layer)
                        line.Layer = layer;
                    line.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
                // The commit closes the single undo step, named after the dialog title, opened
                // above.
                owner.UndoManager.CommitTransaction();
                owner.RefreshViews();
                return true;
            }
        }
    }
}
