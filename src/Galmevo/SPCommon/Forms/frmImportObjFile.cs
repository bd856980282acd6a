/*
 * Asks for an OBJ file, the units to read it in, and whether to move the mesh to its origin. It
 * then loads the file through EVObjectMeshLoader and adds the mesh to the blast's default layer as
 * one undo transaction. Execute runs the whole flow. A null blast, a cancelled dialog or an empty
 * path return false before any load. A failed load shows the loader's error message and returns
 * false without touching the blast.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Imports a Wavefront OBJ mesh (with its textures) as a mesh entity of the blast.
    /// </summary>
    public class frmImportObjFile : XtraForm
    {
        private readonly TextBox txtFile = new TextBox { Left = 12, Top = 12, Width = 280 };
        private readonly ComboBox cmbUnits = new ComboBox { Left = 110, Top = 42, Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkOffset = new CheckBox { Text = "Move mesh to its origin (large coordinates)", Checked = true, Left = 12, Top = 72, Width = 300 };

        private frmImportObjFile()
        {
            Text = "Import OBJ File";
            ClientSize = new System.Drawing.Size(384, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Enum.GetNames lists the names in the order of their values. Casting SelectedIndex
            // back in Execute relies on those values running 0, 1, 2 and so on.
            cmbUnits.Items.AddRange(Enum.GetNames(typeof(EVObjectMeshLoader.UnitsToUse)));
            cmbUnits.SelectedIndex = 0;
            var browse = new Button { Text = "...", Left = 300, Top = 11, Width = 72 };
            browse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { Filter = "OBJ (*.obj)|*.obj|All files (*.*)|*.*" })
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        txtFile.Text = dlg.FileName;
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 216, Top = 105, Width = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 297, Top = 105, Width = 75 };
            Controls.AddRange(new Control[] { txtFile, browse, new Label { Text = "Units", Left = 12, Top = 45 }, cmbUnits, chkOffset, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static bool Execute(IWin32Window owner, SPBlast blast)
        {
            using (var frm = new frmImportObjFile())
            {
                // A null blast returns false before the dialog is even shown. An empty path is
                // treated like a cancel.
                if (blast == null || frm.ShowDialog(owner) != DialogResult.OK || frm.txtFile.Text == "")
                    return false;
                var units = (EVObjectMeshLoader.UnitsToUse)frm.cmbUnits.SelectedIndex;
                var mesh = EVObjectMeshLoader.Load(frm.txtFile.Text, frm.chkOffset.Checked, units, out string error);
                // On failure the loader's out error text is shown as it is.
                if (mesh == null)
                {
                    XtraMessageBox.Show(owner, error);
                    return false;
                }
                // The dialog title also serves as the name of the undo step.
                blast.UndoManager.BeginTransaction(frm.Text);
                blast.AddEntity(new EVObjectMeshClass(mesh, blast.LayerManager.DefaultLayer), false);
                blast.UndoManager.CommitTransaction();
                blast.RefreshViews();
                return true;
            }
        }
    }
}
