/*
 * Shows a modal dialog that collects DXF import options. Each of the three static Execute
 * overloads builds the form, hides or disables the controls its caller does not use, and shows it
 * modally. On OK it copies the control values into its out parameters and returns true; otherwise
 * it returns false with fixed defaults. Window position and size go through a UI prefs manager,
 * which is set up on Load and saved on FormClosing.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuateLio;
using Calnoza.WinForms;
using SHOTPlus.Services;

namespace Galmevo.SPTunnels.Imports.DXF
{
    public partial class frmDXFImportOptions : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Created in the constructor so it exists before the Load handler calls RememberForm and
        /// before FormClosing calls Save.
        /// </summary>
        UserInterfacePrefsMgr _UIPrefs;


        /// <summary>
        /// Hides the scale-factor label and spinner, so the user sees only the distance, grouping
        /// and reader choices; cancelling yields 0 and false for everything.
        /// </summary>
        public static bool Execute(IWin32Window parent, out bool legacyReader, out double minDist, 
            out bool groupPoints, out bool groupPolylines)
        {
            using (frmDXFImportOptions form = new frmDXFImportOptions())
            {
                form.labelControl2.Visible = false;
                form.spinScaleFactor.Visible = false;
                if (form.ShowDialog(parent) == DialogResult.OK)
                {
                    minDist = form.MinDist;
                    groupPoints = form.GroupPoints;
                    groupPolylines = form.GroupPolylines;
                    legacyReader = form.LegacyReader;
                    return true;
                }
                else
                {
                    minDist = 0;
                    groupPoints = false;
                    groupPolylines = false;
                    legacyReader = false;
                    return false;
                }
            }
        }

        /// <summary>
        /// Disables, but does not hide, the distance and grouping controls, leaving only the scale
        /// factor and reader type editable; cancelling yields a scale factor of 1.
        /// </summary>
        public static bool Execute(IWin32Window parent, out bool legacyReader, out double scaleFactor)
        {
            using (frmDXFImportOptions form = new frmDXFImportOptions())
            {
                form.labelControl1.Enabled = false;
                form.spinMinDist.Enabled = false;
                form.labelUnitStr.Enabled = false;
                form.checkGroupPoints.Enabled = false;
                form.checkGroupPolylines.Enabled = false;
                if (form.ShowDialog(parent) == DialogResult.OK)
                {
                    // The spinner holds a decimal, which the editor bounds to 0.001 through 1000.
                    scaleFactor = Convert.ToDouble(form.spinScaleFactor.Value);
                    legacyReader = form.LegacyReader;
                    return true;
                }
                else
                {
                    scaleFactor = 1;
                    legacyReader = false;
                    return false;
                }
            }
        }

        /// <summary>
        /// Leaves every control active but does not return the polyline-grouping choice.
        /// </summary>
        public static bool Execute(IWin32Window parent, out bool legacyReader, out double minDist,
            out bool groupPoints, out double scaleFactor)
        {
            using (frmDXFImportOptions form = new frmDXFImportOptions())
            {
                if (form.ShowDialog(parent) == DialogResult.OK)
                {
                    minDist = form.MinDist;
                    groupPoints = form.GroupPoints;
                    scaleFactor = Convert.ToDouble(form.spinScaleFactor.Value);
                    legacyReader = form.LegacyReader;
                    return true;
                }
                else
                {
                    minDist = 0;
                    groupPoints = false;
                    scaleFactor = 1;
                    legacyReader = false;
                    return false;
                }
            }
        }


        public frmDXFImportOptions()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// The spinner value is in the length unit shown by labelUnitStr and is passed through
        /// UnitsMgr.ConvertExternal, so callers get the converted length rather than the raw
        /// spinner number.
        /// </summary>
        double MinDist
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(spinMinDist.Value), UnitType.Length);
            }
        }

        bool GroupPoints
        {
            get
            {
                return checkGroupPoints.Checked;
            }
        }

        bool GroupPolylines
        {
            get
            {
                return checkGroupPolylines.Checked;
            }
        }

        /// <summary>
        /// Only the second radio item (index 1) selects the legacy reader; index 0 or no selection
        /// (-1) gives false.
        /// </summary>
        bool LegacyReader
        {
            get
            {
                return radioReaderType.SelectedIndex == 1;
            }
        }

        /// <summary>
        /// The translation check sees this form as a single view, which ShowTranslationView
        /// displays modelessly.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        private void frmDXFExportOptions_Load(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            labelUnitStr.Text = UnitsMgr.UnitStr(UnitType.Length);
        }

        private void frmDXFImportOptions_Shown(object sender, EventArgs e)
        {
            // Runs on Shown rather than Load, so a view is tracked only once the dialog is
            // actually displayed.
            AnalyticsService.Instance.TrackFormView(this);
        }

        private void frmDXFExportOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            _UIPrefs.Save();
        }
    }
}
