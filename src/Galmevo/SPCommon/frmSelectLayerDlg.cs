using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Asks the user for the layer to put new entities on: a layer of the given group (all layers
    /// when the group is null), or, where allowed, a new layer of that group under a typed name.
    /// </summary>
    public class frmSelectLayerDlg : XtraForm
    {
        private readonly ComboBox cbxLayer = new ComboBox();
        private readonly RadioButton rbExisting = new RadioButton();
        private readonly RadioButton rbNew = new RadioButton();
        private readonly TextBox txtNewName = new TextBox();
        private readonly Button btnOK = new Button();

        private frmSelectLayerDlg(string prompt, IEnumerable<ILayer> layers, ILayer current, bool allowNew)
        {
            Text = "Select Layer";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(340, 170);
            var lblPrompt = new Label { Text = prompt ?? "" };
            lblPrompt.SetBounds(8, 8, 324, 32);
            rbExisting.Text = "Existing layer";
            rbExisting.SetBounds(8, 44, 120, 21);
            cbxLayer.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxLayer.DisplayMember = "Name";
            cbxLayer.SetBounds(132, 44, 200, 21);
            cbxLayer.Items.AddRange(layers.Cast<object>().ToArray());
            if (current != null && cbxLayer.Items.Contains(current)) cbxLayer.SelectedItem = current;
            else if (cbxLayer.Items.Count > 0) cbxLayer.SelectedIndex = 0;
            rbNew.Text = "New layer";
            rbNew.SetBounds(8, 76, 120, 21);
            txtNewName.SetBounds(132, 76, 200, 21);
            rbNew.Visible = txtNewName.Visible = allowNew;
            rbExisting.Checked = cbxLayer.Items.Count > 0 || !allowNew;
            rbNew.Checked = !rbExisting.Checked;
            rbExisting.CheckedChanged += (s, e) => UpdateOK();
            cbxLayer.SelectedIndexChanged += (s, e) => { rbExisting.Checked = true; UpdateOK(); };
            txtNewName.TextChanged += (s, e) => { rbNew.Checked = true; UpdateOK(); };
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(176, 136, 75, 25);
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(257, 136, 75, 25);
            Controls.AddRange(new Control[] { lblPrompt, rbExisting, cbxLayer, rbNew, txtNewName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            UpdateOK();
        }

        private void UpdateOK()
        {
            btnOK.Enabled = rbNew.Checked ? txtNewName.Text.Trim().Length > 0 : cbxLayer.SelectedItem != null;
        }

        /// <summary>
        /// Shows the layers of group (every layer of manager when group is null) with current chosen;
        /// true with the chosen layer when the user pressed OK. With allowNew the user may name a new
        /// layer, which is made in group (an existing layer of the same name is taken instead).
        /// </summary>
        public static bool Execute(IWin32Window owner, string prompt, BaseLayerManager manager, ILayerGroup group, ILayer current,
                                   bool allowNew, out ILayer layer)
        {
            layer = null;
            if (manager == null) return false;
            IEnumerable<ILayer> layers = group != null ? group.Layers : manager.EnumerateLayers();
            using (var dlg = new frmSelectLayerDlg(prompt, layers.ToList(), current, allowNew && group != null))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK) return false;
                if (dlg.rbNew.Checked)
                {
                    string name = dlg.txtNewName.Text.Trim();
                    layer = manager.LayerByName(name) ?? group.CreateLayer(0, name);
                }
                else
                    layer = dlg.cbxLayer.SelectedItem as ILayer;
                return layer != null;
            }
        }
    }
}
