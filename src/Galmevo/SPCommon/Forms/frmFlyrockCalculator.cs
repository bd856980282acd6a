/*
 * Runs the blast's flyrock calculator from a tool window. On Load, the calculator's stored inputs
 * fill the editors and a first calculation runs. Every Calculate or Add click first writes the
 * editors back into the blast's calculator, so the calculator always holds what the window shows.
 * Calculate runs a clone of the calculator once for each exclusion safety factor and fills the
 * results grid and Results. The hole grid is filled only from the first factor's run. The Add
 * buttons build polyline or surface entities on the blast's default layer inside one undo
 * transaction. A user close of the window is handed to the owning tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The flyrock calculator window: the inputs of the blast's flyrock calculator (its K factors,
    /// dispersion angle, front row hole type, throw direction, safety factors), the flyrock ranges it
    /// calculates for the selected holes (all charged holes when none is selected) by face burst,
    /// cratering and stemming ejection, hole by hole and as the maxima with each safety factor of the
    /// exclusion area settings, and the exclusion zone it gives as a polygon or surface added to the
    /// blast.
    /// </summary>
    public class frmFlyrockCalculator : XtraForm
    {
        private readonly SPBlast _Blast;
        /// <summary>
        /// The tool that owns this window, used only to hand a user close over to it.
        /// </summary>
        private readonly BaseTool _Tool;
        /// <summary>
        /// The view repainted after entities are added. It may be null.
        /// </summary>
        private readonly EVOpenGLControl _View;

        private readonly SpinEdit spinKBurden = new SpinEdit();
        private readonly SpinEdit spinKEjection = new SpinEdit();
        private readonly SpinEdit spinKCratering = new SpinEdit();
        private readonly SpinEdit spinDispersion = new SpinEdit();
        private readonly ComboBoxEdit cbFrontRow = new ComboBoxEdit();
        private readonly ComboBoxEdit cbDirection = new ComboBoxEdit();
        private readonly SpinEdit spinBlastDirection = new SpinEdit();
        private readonly CheckEdit checkActualCharge = new CheckEdit { Properties = { Caption = "Use actuals" } };
        private readonly ComboBoxEdit cbBasis = new ComboBoxEdit();
        private readonly SpinEdit spinSafetyPolygon = new SpinEdit();
        private readonly SpinEdit spinSafetySurface = new SpinEdit();
        private readonly CheckEdit checkHiRes = new CheckEdit { Properties = { Caption = "High resolution surface" } };
        private readonly DataGridView gridResults = new DataGridView();
        private readonly DataGridView gridHoles = new DataGridView();
        private readonly SimpleButton btnCalculate = new SimpleButton { Text = "Calculate" };
        private readonly SimpleButton btnAddPolygon = new SimpleButton { Text = "Add polygon" };
        private readonly SimpleButton btnAddSurface = new SimpleButton { Text = "Add surface" };
        private readonly SimpleButton btnClose = new SimpleButton { Text = "Close" };

        /// <summary>
        /// The order matches the items of cbBasis, so its SelectedIndex can index this array
        /// directly.
        /// </summary>
        private static readonly FlyrockCalculator.CalculationBasis[] Bases =
        {
            FlyrockCalculator.CalculationBasis.All, FlyrockCalculator.CalculationBasis.FaceBurst,
            FlyrockCalculator.CalculationBasis.Cratering, FlyrockCalculator.CalculationBasis.StemmingEjection
        };

        public frmFlyrockCalculator(SPBlast blast, BaseTool tool, EVOpenGLControl view)
        {
            _Blast = blast;
            _Tool = tool;
            _View = view;
            Text = "Flyrock";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(680, 560);

            // There are four columns so that each row holds two label/editor pairs. The labels get
            // fixed 150 px columns, and the editors share the rest equally.
            var inputs = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, AutoSize = true, Padding = new Padding(6) };
            inputs.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            inputs.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            inputs.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            inputs.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            AddRow(inputs, "K factor burden", spinKBurden, "K factor ejection", spinKEjection);
            AddRow(inputs, "K factor cratering", spinKCratering, "Dispersion angle (deg)", spinDispersion);
            AddRow(inputs, "Front row hole type", cbFrontRow, "Calculation basis", cbBasis);
            AddRow(inputs, "Direction of throw", cbDirection, "Throw bearing (deg)", spinBlastDirection);
            AddRow(inputs, "Safety factor (polygon)", spinSafetyPolygon, "Safety factor (surface)", spinSafetySurface);
            AddRow(inputs, "Charge", checkActualCharge, "Surface", checkHiRes);

            // With RightToLeft flow, the first button added sits rightmost, so Close is on the
            // right and Calculate on the left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            buttons.Controls.AddRange(new Control[] { btnClose, btnAddSurface, btnAddPolygon, btnCalculate });
            foreach (Control b in buttons.Controls) b.AutoSize = true;

            foreach (var grid in new[] { gridResults, gridHoles })
            {
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.RowHeadersVisible = false;
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            // The unit string is read once when the window is built, so the headers show the unit
            // current at that time.
            string len = " (" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            gridResults.Columns.Add("SafetyFactor", "Safety factor");
            gridResults.Columns.Add("FaceBurst", "Face burst" + len);
            gridResults.Columns.Add("Cratering", "Cratering" + len);
            gridResults.Columns.Add("Ejection", "Stemming ejection" + len);
            gridResults.Columns.Add("MaxHorizontal", "Max horizontal" + len);
            gridResults.Columns.Add("MaxVertical", "Max vertical" + len);
            gridHoles.Columns.Add("HoleID", "Hole");
            gridHoles.Columns.Add("Burden", "Burden" + len);
            gridHoles.Columns.Add("Stemming", "Stemming" + len);
            gridHoles.Columns.Add("BurdenRange", "Face burst" + len);
            gridHoles.Columns.Add("CrateringRange", "Cratering" + len);
            gridHoles.Columns.Add("EjectionRange", "Stemming ejection" + len);
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(gridResults);
            split.Panel2.Controls.Add(gridHoles);

            // The Fill split is added first, so the Top inputs and Bottom buttons claim their
            // edges in docking before the split takes the space left between them.
            Controls.Add(split);
            Controls.Add(buttons);
            Controls.Add(inputs);

            cbDirection.Properties.Items.AddRange(new object[] { "Hole slice direction", "Hole bearing", "Manual bearing" });
            cbBasis.Properties.Items.AddRange(new object[] { "All", "Face burst", "Cratering", "Stemming ejection" });
            // "(none)" at index 0 shifts every hole type name one place down. SetControlValues
            // adds 1 to the stored type, and GetControlValues subtracts 1, so "(none)" stores −1.
            cbFrontRow.Properties.Items.Add("(none)");
            cbFrontRow.Properties.Items.AddRange(_Blast?.HoleTypeNames ?? new string[0]);
            // The bearing editor is enabled only for "Manual bearing", index 2.
            cbDirection.SelectedIndexChanged += (s, e) => spinBlastDirection.Enabled = cbDirection.SelectedIndex == 2;

            btnCalculate.Click += (s, e) => Calculate();
            btnAddPolygon.Click += btnAddPolygon_Click;
            btnAddSurface.Click += btnAddSurface_Click;
            btnClose.Click += (s, e) => Close();
            // The values must be loaded before the calculation, because Calculate first writes the
            // editors into the calculator. Calculating before SetControlValues would overwrite the
            // stored inputs with the editors' blank values.
            Load += (s, e) => { SetControlValues(); Calculate(); };
            // A user close closes the tool instead (once this close is over), whose Closing closes and
            // drops this window.
            FormClosing += (s, e) =>
            {
                // The checks let the close go ahead when it is not a user close, when there is no
                // tool, or when the tool is not the current one. They also let it through when the
                // tool is already closing, which happens when the tool's own Closing closes this
                // window. Without that check, the two would keep cancelling each other.
                if (e.CloseReason != CloseReason.UserClosing || _Tool == null || _Tool.IsClosing || _Tool.Manager?.CurrentTool != _Tool) return;
                e.Cancel = true;
                BeginInvoke(new Action(_Tool.Close));
            };
        }

        /// <summary>
        /// Adds one table row holding two label/editor pairs. Each row is 28 px high, and the
        /// editors fill their cells.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string label1, Control control1, string label2, Control control2)
        {
            // RowCount++ returns the count before the increment, so it is the index of the new
            // row.
            int row = table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            table.Controls.Add(new Label { Text = label1, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(control1, 1, row);
            table.Controls.Add(new Label { Text = label2, AutoSize = true, Anchor = AnchorStyles.Left }, 2, row);
            table.Controls.Add(control2, 3, row);
            control1.Dock = control2.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The calculator is read from the blast on every access, so edits go straight to the
        /// blast's own calculator, not to a copy.
        /// </summary>
        private FlyrockCalculator Calculator => _Blast.FlyrockCalculator;

        /// <summary>The maxima of the last calculation, one for each safety factor of the exclusion area settings.</summary>
        public List<FlyrockCalculator.ResultClass> Results { get; } = new List<FlyrockCalculator.ResultClass>();

        /// <summary>
        /// A SelectedIndex of −1 (nothing selected) is clamped to 0, which means All.
        /// </summary>
        private FlyrockCalculator.CalculationBasis Basis => Bases[Math.Max(0, cbBasis.SelectedIndex)];

        private void SetControlValues()
        {
            var c = Calculator;
            spinKBurden.Value = Convert.ToDecimal(c.KFactor_Burden);
            spinKEjection.Value = Convert.ToDecimal(c.KFactor_Ejection);
            spinKCratering.Value = Convert.ToDecimal(c.KFactor_Cratering);
            // Angles are stored in radians and shown in degrees. For example, π/4 shows as 45.
            spinDispersion.Value = Convert.ToDecimal(c.DispersionAngle * 180.0 / Math.PI);
            spinBlastDirection.Value = Convert.ToDecimal(c.BlastDirection * 180.0 / Math.PI);
            // A stored type outside the list shows as "(none)". For example, with three type names
            // the combo has four items, so types 0–2 map to indexes 1–3, and 3 or −1 maps to 0.
            cbFrontRow.SelectedIndex = c.FrontRowHoleType >= 0 && c.FrontRowHoleType < cbFrontRow.Properties.Items.Count - 1 ? c.FrontRowHoleType + 1 : 0;
            // Slice is the default: any source other than Bearing or Manual shows as index 0.
            cbDirection.SelectedIndex = c.HoleDirectionSource == FlyrockCalculator.HoleDirectionType.Bearing ? 1
                : c.HoleDirectionSource == FlyrockCalculator.HoleDirectionType.Manual ? 2 : 0;
            spinBlastDirection.Enabled = cbDirection.SelectedIndex == 2;
            spinSafetyPolygon.Value = Convert.ToDecimal(c.SafetyFactorPolygon);
            spinSafetySurface.Value = Convert.ToDecimal(c.SafetyFactorSurface);
            // An unset choice shows unchecked, and the next GetControlValues stores false in its
            // place.
            checkActualCharge.Checked = c.UseActualChargeWeight.GetValueOrDefault();
            checkHiRes.Checked = c.HiResolution;
            // The basis is not stored on the calculator, so it resets to All every time the window
            // loads.
            cbBasis.SelectedIndex = 0;
        }

        /// <summary>The inputs go to the blast's calculator, which the blast saves with itself.</summary>
        private void GetControlValues()
        {
            var c = Calculator;
            c.KFactor_Burden = Convert.ToDouble(spinKBurden.Value);
            c.KFactor_Ejection = Convert.ToDouble(spinKEjection.Value);
            c.KFactor_Cratering = Convert.ToDouble(spinKCratering.Value);
            c.DispersionAngle = Convert.ToDouble(spinDispersion.Value) * Math.PI / 180.0;
            c.BlastDirection = Convert.ToDouble(spinBlastDirection.Value) * Math.PI / 180.0;
            // Index 0, "(none)", becomes −1. Index k becomes hole type k−1.
            c.FrontRowHoleType = cbFrontRow.SelectedIndex - 1;
            c.HoleDirectionSource = cbDirection.SelectedIndex == 1 ? FlyrockCalculator.HoleDirectionType.Bearing
                : cbDirection.SelectedIndex == 2 ? FlyrockCalculator.HoleDirectionType.Manual : FlyrockCalculator.HoleDirectionType.Slice;
            c.SafetyFactorPolygon = Convert.ToDouble(spinSafetyPolygon.Value);
            c.SafetyFactorSurface = Convert.ToDouble(spinSafetySurface.Value);
            c.UseActualChargeWeight = checkActualCharge.Checked;
            c.HiResolution = checkHiRes.Checked;
        }

        /// <summary>The selected holes, or every active hole when none is selected.</summary>
        private List<BaseHole> GetHoles()
        {
            var holes = _Blast.GetActiveHoleList(true);
            if (holes.Count == 0)
                holes = _Blast.GetActiveHoleList(false);
            return holes.Cast<BaseHole>().ToList();
        }

        /// <summary>
        /// Calculates the ranges of the holes: a row of maxima for each safety factor of the exclusion
        /// area settings (the polygon's factor when none is set), and each hole's ranges.
        /// </summary>
        public void Calculate()
        {
            // The inputs are written first, so the calculation uses the editors' current values.
            GetControlValues();
            // The results and both grids are cleared before the hole check, so a blast with no
            // holes ends with empty grids and empty Results.
            Results.Clear();
            gridResults.Rows.Clear();
            gridHoles.Rows.Clear();
            var holes = GetHoles();
            if (holes.Count == 0) return;

            var settings = _Blast.UserSettings.ExclusionZoneSettings;
            // Factors of 0 or less count as unset and are dropped. For example, settings of 1.5, 0
            // and 3 give two result rows, for 1.5 and 3.
            var factors = new[] { settings.ExclusionSafetyFactor, settings.ExclusionSafetyFactor2, settings.ExclusionSafetyFactor3 }
                .Where(x => x > 0).ToList();
            if (factors.Count == 0)
                factors.Add(Calculator.SafetyFactorPolygon);
            foreach (var factor in factors)
            {
                // Each run uses a clone, so setting this factor as the polygon factor leaves the
                // blast's calculator, and the polygon factor the user entered, as they were.
                var calc = (FlyrockCalculator)Calculator.Clone();
                calc.SafetyFactorPolygon = factor;
                calc.GetExclusionZone(holes, Basis,
                    out double burden, out double stemming, out double cratering,
                    out double burdenV, out double stemmingV, out double crateringV,
                    out double maxHorizontal, out double maxVertical);
                Results.Add(new FlyrockCalculator.ResultClass
                {
                    SafetyFactor = factor,
                    MaxBurdenControlled = burden,
                    MaxStemmingControlled = stemming,
                    MaxCrateringControlled = cratering,
                    MaxBurdenControlledVertical = burdenV,
                    MaxStemmingControlledVertical = stemmingV,
                    MaxCrateringControlledVertical = crateringV,
                    MaxPolygonHorizontalRange = maxHorizontal,
                    MaxPolygonVerticalHeight = maxVertical,
                });
                // The out values arrive as burden, stemming, cratering, but the grid's columns are
                // face burst, cratering, stemming ejection. That is why cratering is passed before
                // stemming here.
                gridResults.Rows.Add(factor.ToString("f1"), Len(burden), Len(cratering), Len(stemming), Len(maxHorizontal), Len(maxVertical));
                // Per-hole metrics come from the first factor's run only, so the hole grid is
                // filled once and not repeated for each factor.
                if (factor == factors[0])
                {
                    foreach (var m in calc.Metrics)
                        gridHoles.Rows.Add(m.HoleID, Len(m.Burden), Len(m.Stemming), Len(m.BurdenRange), Len(m.CrateringRange), Len(m.EjectionRange));
                }
            }
        }

        /// <summary>
        /// Formats a length in the current display units with one decimal.
        /// </summary>
        private static string Len(double value)
        {
            return UnitsMgr.DisplayStr(value, UnitType.Length, "f1");
        }

        /// <summary>Adds the exclusion zone outline of the holes, with the polygon's safety factor, to the blast.</summary>
        private void btnAddPolygon_Click(object sender, EventArgs e)
        {
            GetControlValues();
            // This uses the blast's calculator, not a clone, so the zone is built with the polygon
            // safety factor from the editor, not the exclusion settings' factors. Each entry of
            // the result becomes one polyline.
            var zone = Calculator.GetExclusionZone(GetHoles(), Basis, out _, out _, out _, out _, out _, out _, out _, out _);
            if (zone == null || zone.Count == 0)
            {
                XtraMessageBox.Show("No charged holes give an exclusion zone.");
                return;
            }
            AddEntities("Add flyrock exclusion polygon",
                zone.Select(x => (BaseEntity)new PolylineClass(_Blast.LayerManager.DefaultLayer, x)));
        }

        /// <summary>Adds the exclusion surface of the holes, with the surface's safety factor, to the blast.</summary>
        private void btnAddSurface_Click(object sender, EventArgs e)
        {
            GetControlValues();
            // A null result means no exclusion surface could be built from these holes, so nothing
            // is added.
            var delaunay = Calculator.GetExclusionSurface(GetHoles(), Basis);
            if (delaunay == null)
            {
                XtraMessageBox.Show("No charged holes give an exclusion surface.");
                return;
            }
            var surface = new SPSurfaceClass(_Blast.LayerManager.DefaultLayer) { Delaunay = delaunay };
            AddEntities("Add flyrock exclusion surface", new BaseEntity[] { surface });
        }

        /// <summary>
        /// Adds all the entities as one undo step. If anything throws, the transaction is aborted
        /// and the exception rethrown, so no half-added set stays open. The default layer is made
        /// visible, so the new entities can be seen.
        /// </summary>
        private void AddEntities(string undoText, IEnumerable<BaseEntity> entities)
        {
            _Blast.UndoManager.BeginTransaction(undoText);
            try
            {
                foreach (var entity in entities)
                {
                    _Blast.AddEntity(entity, false);
                    // Each entity is marked for add undo right after it is added, so undo removes
                    // every entity added in this transaction.
                    _Blast.UndoManager.MarkForAddUndo(entity);
                }
                _Blast.LayerManager.DefaultLayer.Visible = true;
                _Blast.IsDirty = true;
                _Blast.UndoManager.CommitTransaction();
            }
            catch (Exception) { _Blast.UndoManager.AbortTransaction(); throw; }
            // The refresh runs only after a successful commit, since the catch rethrows before
            // reaching it.
            _Blast.RefreshViews();
            _View?.Invalidate();
        }
    }
}
