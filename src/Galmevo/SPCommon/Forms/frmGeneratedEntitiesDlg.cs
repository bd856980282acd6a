/*
 * Shows a modal dialog with a layer list and a cut-outside option; Execute builds it from a layer
 * manager and, on OK with a layer chosen, hands both choices back through out parameters.
 */
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the layer that takes the entities a command generates, and whether to cut outside the polygon.</summary>
    public class frmGeneratedEntitiesDlg : SimpleEditDlg
    {
        private readonly ComboBox cboLayer;
        private readonly CheckBox chkCutOutside;

        private frmGeneratedEntitiesDlg(BaseLayerManager layers) : base("Generated Entities")
        {
            cboLayer = AddRow("Layer", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            foreach (var layer in layers.EnumerateLayers())
                cboLayer.Items.Add(new ListItemHelper<ILayer>(layer.Name, layer));
            var preferred = layers.DefaultLayer;
            // Preselects the manager's default layer by matching payloads; if it is not listed,
            // FirstOrDefault gives null and nothing is selected.
            cboLayer.SelectedItem = cboLayer.Items.Cast<ListItemHelper<ILayer>>().FirstOrDefault(i => i.Payload == preferred);
            // Falls back to the first layer; with no layers the list stays empty and Execute
            // returns false even on OK.
            if (cboLayer.SelectedIndex < 0 && cboLayer.Items.Count > 0)
                cboLayer.SelectedIndex = 0;
            chkCutOutside = AddCheck("Cut outside the polygon", false);
            AddOkCancel();
        }

        /// <summary>Shows the choice; on OK the chosen layer and cut option are returned with true.</summary>
        public static bool Execute(IWin32Window owner, BaseLayerManager layers, out ILayer layer, out bool cutOutside)
        {
            // The out values are set first, so a cancel or a missing layer leaves null and false.
            layer = null;
            cutOutside = false;
            using (var frm = new frmGeneratedEntitiesDlg(layers))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK || !(frm.cboLayer.SelectedItem is ListItemHelper<ILayer> item))
                    return false;
                layer = item.Payload;
                cutOutside = frm.chkCutOutside.Checked;
                return true;
            }
        }
    }
}
