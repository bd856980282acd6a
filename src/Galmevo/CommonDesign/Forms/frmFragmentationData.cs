/*
 * Lets the user enter calibration pairs of mesh size and percent passing for a base case, then
 * fits a curve to them before accepting. Execute loads any existing pairs into the grid and shows
 * the dialog. On OK the closing handler collects the numeric rows sorted by mesh size and passes
 * them to RMSabFragCalculator.RunCurveFit. A failed fit shows the returned message and keeps the
 * dialog open. A successful fit replaces the base case's pairs and stores three of the fitted
 * values. The base case reference is kept in a field from Execute until the form closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Properties;
using Galmevo.RMLibrary;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Edits the calibration pairs of a base case (mesh size, percent passing) and fits the
    /// Swebrec curve to them. On OK the pairs and the fitted undulation, X50 and Xmax are stored
    /// in the base case; a fit that fails keeps the dialog open with the fit's message.
    /// </summary>
    public class frmFragmentationData : XtraForm
    {
        /// <summary>
        /// Written only when the fit succeeds.
        /// </summary>
        private SwebrecBaseCase _BaseCase;
        private UserInterfacePrefsMgr _UIPrefs;
        private DataGridView gridPairs;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        public frmFragmentationData()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        public static bool Execute(IWin32Window parent, SwebrecBaseCase baseCase)
        {
            using (var dlg = new frmFragmentationData())
            {
                dlg._BaseCase = baseCase;
                // A base case with no data opens an empty grid.
                if (baseCase.CalFragmentationData != null)
                {
                    foreach (FragmentationPair pair in baseCase.CalFragmentationData)
                    {
                        dlg.gridPairs.Rows.Add(pair.MeshSize, pair.PercentPassing);
                    }
                }
                return dlg.ShowDialog(parent) == DialogResult.OK;
            }
        }

        /// <summary>
        /// The pairs of the filled rows; a row with a cell that is not a number is left out.
        /// </summary>
        private List<FragmentationPair> GetPairs()
        {
            var pairs = new List<FragmentationPair>();
            foreach (DataGridViewRow row in gridPairs.Rows)
            {
                // The grid's blank entry row is never a pair.
                if (row.IsNewRow)
                    continue;
                // A null cell converts to an empty string, which fails to parse, so half-filled
                // rows are dropped silently. Parsing uses the current culture's number format.
                if (double.TryParse(System.Convert.ToString(row.Cells[0].Value), out double mesh) &&
                    double.TryParse(System.Convert.ToString(row.Cells[1].Value), out double passing))
                {
                    pairs.Add(new FragmentationPair(mesh, passing));
                }
            }
            // Sorts ascending by mesh size. For example, rows (10, 50) and (2, 20) become (2, 20),
            // (10, 50).
            return pairs.OrderBy(p => p.MeshSize).ToList();
        }

        private void frmFragmentationData_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }
            // The same sorted list that is fitted is the one that gets stored, so the stored pairs
            // always match the fitted values.
            List<FragmentationPair> pairs = GetPairs();
            // Only the undulation, X50 and maximum are kept; the sum of squares and the residual
            // standard deviation are not stored.
            if (!RMSabFragCalculator.RunCurveFit(pairs, out double swB, out double swX50, out double swFitMax,
                                                 out double sumOfSquares, out double residStdDev, out string errorMsg))
            {
                XtraMessageBox.Show(errorMsg, StrResources.stInvalidData, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            // Existing pairs are replaced wholesale, including by an empty list if the fit
            // accepted one.
            _BaseCase.CalFragmentationData = pairs;
            _BaseCase.SwebrecUndulation = swB;
            _BaseCase.SwebrecX50 = swX50;
            _BaseCase.SwebrecXMax = swFitMax;
            _UIPrefs.Save();
        }

        private void InitializeComponent()
        {
            gridPairs = new DataGridView();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            gridPairs.Location = new System.Drawing.Point(12, 12);
            gridPairs.Size = new System.Drawing.Size(300, 220);
            gridPairs.Columns.Add("colMesh", "Mesh size (mm)");
            gridPairs.Columns.Add("colPassing", "% passing");

            btnOk.Location = new System.Drawing.Point(156, 242);
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.Location = new System.Drawing.Point(237, 242);
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.Text = StrResources.stCancel;
            btnCancel.DialogResult = DialogResult.Cancel;

            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(324, 277);
            Controls.AddRange(new Control[] { gridPairs, btnOk, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmFragmentationData";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Fragmentation Data";
            FormClosing += frmFragmentationData_FormClosing;
            ResumeLayout(false);
        }
    }
}
