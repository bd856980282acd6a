using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks for the point spacing a surface is decimated to, the layer the new surface goes on and
    /// whether the original surface is deleted.
    /// </summary>
    public class frmDecimateSurfaceOptions : SimpleEditDlg
    {
        private readonly ComboBox cboLayer;
        private readonly NumericUpDown nudSpacing;
        private readonly CheckBox chkDelete;

        private frmDecimateSurfaceOptions(ILayerManager layers, ILayer defaultLayer) : base("Decimate Surface")
        {
            cboLayer = AddRow("Layer", Choice(defaultLayer, layers.Groups.OfType<ILayerGroup>().SelectMany(g => g.Layers)));
            nudSpacing = AddRow("Point spacing", Num(5, 2, 0.01, 100000));
            chkDelete = AddCheck("Delete the original surface", false);
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the layer, spacing and delete choice are returned with true.</summary>
        public static bool Execute(IWin32Window owner, ILayerManager layers, ILayer defaultLayer, out ILayer newLayer, out double spacing, out bool deleteOrig)
        {
            newLayer = defaultLayer;
            spacing = 0;
            deleteOrig = false;
            using (var frm = new frmDecimateSurfaceOptions(layers, defaultLayer))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                newLayer = frm.cboLayer.SelectedItem as ILayer ?? defaultLayer;
                spacing = (double)frm.nudSpacing.Value;
                deleteOrig = frm.chkDelete.Checked;
                return true;
            }
        }
    }
}
