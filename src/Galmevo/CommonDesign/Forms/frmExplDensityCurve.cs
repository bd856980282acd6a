/*
 * Shows, read-only, how an explosive's density varies with depth. The deck depth and an optional
 * message appear above and below the list. A compressible explosive lists one line per compression
 * record, with depth and average density in display units. Any other explosive lists just its
 * single density. The form has one button that closes it, and window preferences are saved however
 * it closes.
 */
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Properties;
using Galmevo.RMLibrary;
using QuateLio;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Shows the compression table of an explosive (average density by depth) with the depth of
    /// the deck it is loaded in, and the loading's verification message when there is one.
    /// </summary>
    public class frmExplDensityCurve : XtraForm
    {
        private UserInterfacePrefsMgr _UIPrefs;
        private LabelControl labelDepth;
        private LabelControl labelMessage;
        private ListBoxControl listCurve;
        private SimpleButton btnClose;

        public frmExplDensityCurve()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        public static void Execute(IWin32Window parent, ExplResource explosive, double depth, string message)
        {
            using (var dlg = new frmExplDensityCurve())
            {
                dlg.Text = explosive.ToString();
                // The depth is shown with two decimals and its length unit.
                dlg.labelDepth.Text = StrResources.stDepth + " " + UnitsMgr.DisplayStrWithUnits(depth, UnitType.Length, "f2");
                // A null message shows as an empty label.
                dlg.labelMessage.Text = message ?? string.Empty;
                if (explosive.IsCompressible())
                {
                    // Records are listed in the order CompressData yields them, each as depth then
                    // average density to three decimals.
                    foreach (var rec in explosive.CompressData)
                    {
                        dlg.listCurve.Items.Add(UnitsMgr.DisplayStrWithUnits(rec.Depth, UnitType.Length, "f2") + "   " +
                                                UnitsMgr.DisplayStrWithUnits(rec.AvDensity, UnitType.Density, "f3"));
                    }
                }
                else
                {
                    // An explosive that is not compressible has one fixed density, so it gets a
                    // single line.
                    dlg.listCurve.Items.Add(UnitsMgr.DisplayStrWithUnits(explosive.Density, UnitType.Density, "f3"));
                }
                dlg.ShowDialog(parent);
                // The window preferences are saved after the dialog closes, whether by OK or
                // Escape.
                dlg._UIPrefs.Save();
            }
        }

        private void InitializeComponent()
        {
            labelDepth = new LabelControl();
            labelMessage = new LabelControl();
            listCurve = new ListBoxControl();
            btnClose = new SimpleButton();
            SuspendLayout();

            labelDepth.Location = new System.Drawing.Point(12, 12);
            listCurve.Location = new System.Drawing.Point(12, 34);
            listCurve.Size = new System.Drawing.Size(300, 160);
            labelMessage.Location = new System.Drawing.Point(12, 202);
            btnClose.Location = new System.Drawing.Point(237, 226);
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.Text = "OK";
            btnClose.DialogResult = DialogResult.OK;

            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(324, 261);
            Controls.AddRange(new Control[] { labelDepth, listCurve, labelMessage, btnClose });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmExplDensityCurve";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
