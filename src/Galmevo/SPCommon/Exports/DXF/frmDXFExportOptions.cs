/*
 * Shows a modal dialog with one drop-down list for each of the three choices that control a DXF
 * export: the items, the DXF version and the surface mode. The choices are returned through
 * Execute, which is the only way to create the form, because its constructor is private.
 */
using System;
using System.Windows.Forms;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Exports.DXF
{
    /// <summary>Asks which items go into a DXF export, the DXF version and how surfaces are written.</summary>
    public class frmDXFExportOptions : SimpleEditDlg
    {
        private readonly ComboBox cboItems, cboFormat, cboSurface;

        /// <summary>
        /// Each row starts on the same default that Execute assigns, so pressing OK without changes
        /// returns those defaults.
        /// </summary>
        private frmDXFExportOptions() : base("DXF Export")
        {
            cboItems = AddRow("Items", Combo(typeof(ItemSelection), ItemSelection.All));
            cboFormat = AddRow("DXF version", Combo(typeof(SPDxfWriter.DxfExportFormat), SPDxfWriter.DxfExportFormat.AutoCad2013));
            cboSurface = AddRow("Surfaces as", Combo(typeof(SPDxfWriter.SurfaceExportMode), SPDxfWriter.SurfaceExportMode.PolyfaceMesh));
            AddOkCancel();
        }

        private static ComboBox Combo(Type enumType, object value)
        {
            // DropDownList prevents typed text, so SelectedItem is always one of the enum values
            // added here and the casts in Execute hold.
            var cbo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (var v in Enum.GetValues(enumType))
                cbo.Items.Add(v);
            cbo.SelectedItem = value;
            return cbo;
        }

        /// <summary>Shows the options; on OK the chosen items, version and surface mode are returned with true.</summary>
        public static bool Execute(IWin32Window owner, out ItemSelection itemSelection, out SPDxfWriter.DxfExportFormat format, out SPDxfWriter.SurfaceExportMode surfaceExport)
        {
            // The outputs are set before the dialog opens, so a cancel still leaves defined values
            // alongside the false result.
            itemSelection = ItemSelection.All;
            format = SPDxfWriter.DxfExportFormat.AutoCad2013;
            surfaceExport = SPDxfWriter.SurfaceExportMode.PolyfaceMesh;
            using (var frm = new frmDXFExportOptions())
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                itemSelection = (ItemSelection)frm.cboItems.SelectedItem;
                format = (SPDxfWriter.DxfExportFormat)frm.cboFormat.SelectedItem;
                surfaceExport = (SPDxfWriter.SurfaceExportMode)frm.cboSurface.SelectedItem;
                return true;
            }
        }
    }
}
