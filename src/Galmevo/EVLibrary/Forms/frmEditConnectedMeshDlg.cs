/*
 * Lets the user pick one layer and one display mode and applies both to every connected mesh of a
 * selection. Execute filters the group, fills the dialog from the first mesh, and on OK records
 * each mesh for undo, applies the chosen values and invalidates it inside one transaction, then
 * refreshes the views.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary.Classes;
using QuateLio;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>Edits the layer and display mode of the selected connected meshes, as one undo step.</summary>
    public class frmEditConnectedMeshDlg : XtraForm
    {
        private readonly ComboBox cboLayer = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 12), Width = 180 };
        private readonly ComboBox cboMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 40), Width = 180 };

        private frmEditConnectedMeshDlg(IEntityOwner owner, EVConnectedMesh first)
        {
            Text = "Edit Mesh";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(312, 110);
            // Every layer of every group is offered, in group order, and the first mesh's layer
            // and mode start selected whatever the other meshes hold.
            foreach (ILayerGroup group in owner.LayerManager.Groups)
                foreach (ILayer layer in group.Layers)
                    cboLayer.Items.Add(layer);
            cboLayer.SelectedItem = first.Layer;
            // Every MeshDisplayMode value is listed boxed, so SelectedItem can be cast straight
            // back to the enum below.
            foreach (EVConnectedMesh.MeshDisplayMode mode in System.Enum.GetValues(typeof(EVConnectedMesh.MeshDisplayMode)))
                cboMode.Items.Add(mode);
            cboMode.SelectedItem = first.DisplayMode;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(144, 76) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(225, 76) };
            Controls.AddRange(new Control[] { new Label { Text = "Layer", Location = new Point(12, 15), AutoSize = true }, cboLayer,
                new Label { Text = "Display", Location = new Point(12, 43), AutoSize = true }, cboMode, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Shows the dialog for the meshes of the group; on OK they take the values and true is returned.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var meshes = group.OfType<EVConnectedMesh>().ToList();
            // Entities of other types are ignored; with no meshes no dialog is shown.
            if (meshes.Count == 0)
                return false;
            using (var dlg = new frmEditConnectedMeshDlg(owner, meshes[0]))
            {
                if (dlg.ShowDialog(parent) != DialogResult.OK)
                    return false;
                owner.UndoManager.BeginTransaction(dlg.Text);
                foreach (EVConnectedMesh mesh in meshes)
                {
                    // Marking before the changes lets undo restore both the layer and the mode.
                    owner.UndoManager.MarkForEditUndo(mesh);
                    // An empty choice leaves that property as it was, though the mesh is still
                    // marked and invalidated.
                    if (dlg.cboLayer.SelectedItem is ILayer layer)
                        mesh.Layer = layer;
                    if (dlg.cboMode.SelectedItem != null)
                        mesh.DisplayMode = (EVConnectedMesh.MeshDisplayMode)dlg.cboMode.SelectedItem;
                    mesh.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
                // All meshes go into one undo step named after the dialog title.
                owner.UndoManager.CommitTransaction();
                owner.RefreshViews();
                return true;
            }
        }
    }
}
