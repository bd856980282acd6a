/*
 * Modal dialog for editing the deck lengths of one hole loading table item through a grid bound to
 * a DataTable built from that item. Each Execute overload creates the form, sets the item, deck
 * offset, loading and button visibility, shows it modally and then reads its result flags. The
 * Shown handler builds the table, takes the explosive density from the deck at _DeckOfs + 1, and
 * restores the remembered solver inputs. Grid and required-length edits refresh the remaining
 * length, the two-row scaled depth readout and the enable states. Find rewrites the row lengths to
 * meet a target scaled depth. Closing with OK writes the table back through SetFromTable.
 */
using System;
using System.Windows.Forms;

using Calnoza.WinForms;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    ///     Used to edit a holeloading table item stemming and stem type
    /// </summary>
    public class frmLoadingTableItemDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Created per dialog instance. It restores position, size and the three solver spin
        /// values, and FormClosing saves them on every close, including Cancel.
        /// </summary>
        private UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Set by Execute before ShowDialog. When it is null, the Shown handler returns before
        /// building _Data or binding the grid.
        /// </summary>
        private HoleLoadingTableItem _Item = null;
        /// <summary>
        /// Bound to the grid, so cell edits change it directly, and the solver writes its lengths
        /// into the same rows. Its row count picks the behaviour: 2 rows enable the readout and the
        /// two-row solve, and 3 rows enable the ratio spins and the three-row solve.
        /// </summary>
        private System.Data.DataTable _Data = null;
        /// <summary>
        /// Index into _Loading.Decks. Zero is handled as the bottom deck, and _DeckOfs + 1 names
        /// the deck that supplies _ExplDensity.
        /// </summary>
        private int _DeckOfs = 0;
        private int _EditRowIndex = 0;

        /// <summary>
        /// Supplies the deck list and the hole Diameter used by the readout and by every solve.
        /// </summary>
        private HoleLoading _Loading = null;

        /// <summary>
        /// Set only by btnDelete_Click and returned through the deleteItem out parameter.
        /// </summary>
        private bool _ItemShouldBeDeleted = false;

        /// <summary>
        /// Set only by btnAddAnother_Click and returned through the addAnother out parameter.
        /// </summary>
        private bool _AddAnother = false;

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnAddAnother;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;

        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SpinEdit spinRequiredLength;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.LabelControl labelRemainingLength;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelUnitStr2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SpinEdit spinScaledDepthOfBurial;
        private DevExpress.XtraEditors.LabelControl labelUnitStr3;
        private DevExpress.XtraEditors.LabelControl labelUnitStr4;
        private DevExpress.XtraEditors.LabelControl labelScaledDepthOfBurial;
        private DevExpress.XtraEditors.SimpleButton btnFind;
        private DevExpress.XtraEditors.LabelControl labelFindSdobResult;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SpinEdit spinBelowCharge;
        private DevExpress.XtraEditors.SpinEdit spinAboveCharge;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Edit the deck in the given HoleLoading that appears at offset in the given HoleLoading.
        ///     Returns true if the user accepted the edit.
        /// </summary>
        public static bool Execute(IWin32Window parent, HoleLoadingTableItem editItem, int deckOfs, HoleLoading loading, out bool addAnother)
        {
            // Opens the dialog with Add Another shown and Delete hidden. The result is true for OK
            // and for Add Another, since both close with DialogResult.OK.
            using (frmLoadingTableItemDlg ob = new frmLoadingTableItemDlg())
            {
                ob._Item = editItem;
                ob._DeckOfs = deckOfs;
                ob._EditRowIndex = 0;
                ob.btnDelete.Visible = false;
                ob.btnAddAnother.Visible = true;

                ob._Loading = loading;

                // ShowDialog blocks until the form closes, so _AddAnother is read after
                // FormClosing has already written the table back.
                var res = ob.ShowDialog(parent) == DialogResult.OK;

                addAnother = ob._AddAnother;

                return res;
            }
        }

        /// <summary>
        /// Opens the dialog with Delete shown and Add Another hidden. The result is also true when
        /// Delete is pressed, so callers must check deleteItem before using the edited values.
        /// </summary>
        public static bool Execute(IWin32Window parent, HoleLoadingTableItem editItem, int deckOfs, HoleLoading loading, out bool deleteItem, int editRowIndex = 0)
        {
            // By C# overload rules, a call with exactly five arguments binds to the Add Another
            // overload, because it needs no omitted optional parameter. This overload is chosen
            // only when editRowIndex is passed.
            using (frmLoadingTableItemDlg ob = new frmLoadingTableItemDlg())
            {
                ob._Item = editItem;
                ob._DeckOfs = deckOfs;
                ob._EditRowIndex = editRowIndex;
                ob.btnDelete.Visible = true;
                ob.btnAddAnother.Visible = false;

                ob._Loading = loading;

                var res = ob.ShowDialog(parent) == DialogResult.OK;

                // Read after closing and before the using block disposes the form.
                deleteItem = ob._ItemShouldBeDeleted;

                return res;
            }
        }

        /// <summary>
        /// InitializeComponent creates the controls before the prefs manager is attached to the
        /// form.
        /// </summary>
        public frmLoadingTableItemDlg()
        {
            InitializeComponent();
            _UIPrefs = new Calnoza.WinForms.UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Stays at 1.0 when no deck exists at _DeckOfs + 1. It feeds both the readout and every
        /// solve.
        /// </summary>
        private double _ExplDensity = 1.0;

        /// <summary>
        /// All setup waits for Shown because _Item, _DeckOfs and _Loading are assigned after
        /// construction, by Execute.
        /// </summary>
        private void frmLoadingTableItemDlg_Shown(object sender, EventArgs e)
        {
            // The view is recorded before the null check, so it is tracked even when there is no
            // item to edit.
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
            if (_Item == null)
                return;

            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            // The three solver inputs are remembered between openings. On the bottom deck, the
            // restored above ratio is then overwritten with 1 further down.
            _UIPrefs.RememberProperty(spinScaledDepthOfBurial, "Value");
            _UIPrefs.RememberProperty(spinAboveCharge, "Value");
            _UIPrefs.RememberProperty(spinBelowCharge, "Value");


            Galmevo.WinForms.UIEditControlsMgr.SetUIEditors(this);

            // Two labels show length units and two show scaled depth units, matching the spins and
            // readout beside them.
            labelUnitStr1.Text = QuateLio.UnitsMgr.UnitStr(QuateLio.UnitType.Length);
            labelUnitStr2.Text = QuateLio.UnitsMgr.UnitStr(QuateLio.UnitType.Length);
            labelUnitStr3.Text = QuateLio.UnitsMgr.UnitStr(QuateLio.UnitType.ScaledDepthOfBurial);
            labelUnitStr4.Text = QuateLio.UnitsMgr.UnitStr(QuateLio.UnitType.ScaledDepthOfBurial);

            // Each table row is one deck. Column 1 holds its length in display units, which later
            // code converts with ConvertExternal.
            _Data = _Item.MakeDataTable(_Loading, _DeckOfs);
            
            // We need the explosive density from the deck below
            if (_DeckOfs+1 < _Loading.Decks.Count)
            {
                _ExplDensity = _Loading.Decks[_DeckOfs + 1].Explosive.Density;
            }

            // _Data is assigned before the grid binding and before the required length below, so
            // the handlers that read _Data have a table when they run.
            gridControl1.DataSource = _Data;
            // SegmentLength is internal and is converted to display units here. Later code
            // converts it back with ConvertExternal.
            spinRequiredLength.EditValue = QuateLio.UnitsMgr.Convert(_Item.SegmentLength, QuateLio.UnitType.Length);

            // The scaled depth readout is only meaningful for exactly two rows, stem and charge.
            // UpdateScaledDepthOfBurial returns early for other counts.
            if (_Data.Rows.Count != 2)
            {
                // Not for 1-deck or decks with a BottomPad
                labelControl4.Visible = false;
                labelScaledDepthOfBurial.Visible = false;
                labelUnitStr4.Visible = false;
            }

            // Bottom deck
            if (_DeckOfs == 0)
            {
                // Ratio above is fixed at 1
                spinAboveCharge.Value = 1;
                spinAboveCharge.Enabled = false;
            }

            // The readout and enable state are computed here once. After this, they are refreshed
            // only by edits to the grid or the required length.
            UpdateScaledDepthOfBurial();
            // Any leftover solver message is cleared so the dialog opens without a stale result.
            ClearSdobText();
            UpdateEnableState();
        }

        /// <summary>
        /// Runs for OK, Delete, Add Another and Cancel. Only the first three set DialogResult.OK.
        /// </summary>
        private void frmLoadingTableItemDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Delete and Add Another also set DialogResult.OK, so the table is written back to
            // _Item in those cases too.
            if (this.DialogResult == DialogResult.OK)
            {
                // Tell the item to update itself based on the table values
                _Item.SetFromTable(_Data);
            }

            // Saved outside the OK check, so remembered values persist even when the edit is
            // cancelled.
            _UIPrefs.Save();
        }

        /// <summary>
        /// One view is reported, and ShowTranslationView shows the form whatever index is passed.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        /// <summary>
        /// Called after every grid or required-length edit, so the enable state follows the current
        /// row count.
        /// </summary>
        private void UpdateEnableState()
        {
            // The labels for the two ratio spins are dimmed together with the spins.
            labelControl5.Enabled = (_Data.Rows.Count == 3); // 3 decks
            labelControl6.Enabled = (_Data.Rows.Count == 3); // 3 decks
            // The above ratio can only be edited for three rows, and never on the bottom deck.
            spinAboveCharge.Enabled = (_Data.Rows.Count == 3 && _DeckOfs != 0); // 3 decks, not bottom deck
            spinBelowCharge.Enabled = (_Data.Rows.Count == 3); // 3 decks
            // Find needs a target above 0.01 and at least two rows. The spin's own minimum is 0.1.
            btnFind.Enabled = (double)spinScaledDepthOfBurial.Value > 0.01 && _Data.Rows.Count > 1;
        }

        /// <summary>
        /// DialogResult.OK makes FormClosing write the table back before the caller sees
        /// deleteItem.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            _ItemShouldBeDeleted = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// As with Delete, closing with OK writes this item back, and the caller then sees
        /// addAnother as true.
        /// </summary>
        private void btnAddAnother_Click(object sender, EventArgs e)
        {
            _AddAnother = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }


        /// <summary>
        /// Same refresh sequence as a grid cell edit. The solver message is cleared because its
        /// result no longer matches the inputs.
        /// </summary>
        private void spinRequiredLength_EditValueChanged(object sender, EventArgs e)
        {
            UpdateRemainingLength();
            UpdateScaledDepthOfBurial();
            ClearSdobText();
            UpdateEnableState();
        }
        private void ShowSdobError()
        {
            // Both outcomes share one label and differ only in colour and resource text.
            labelFindSdobResult.ForeColor = System.Drawing.Color.DarkRed;
            SetSdobText(Galmevo.CommonDesign.Properties.StrResources.stScaledDepthFailedToSolve);
        }
        private void ShowSdobSuccess()
        {
            labelFindSdobResult.ForeColor = System.Drawing.Color.DarkGreen;
            SetSdobText(Galmevo.CommonDesign.Properties.StrResources.stScaledDepthSolved);
            // The solver rewrites the row lengths, so the remaining length is recomputed here.
            UpdateRemainingLength();
        }

        private void SetSdobText(string s)
        {
            labelFindSdobResult.Text = s;
        }

        private void ClearSdobText()
        {
            labelFindSdobResult.Text = "";
        }

        /// <summary>
        /// Changing any of the three solver inputs clears the previous Find result. No lengths are
        /// recomputed until Find is pressed again.
        /// </summary>
        private void spinScaledDepthOfBurial_EditValueChanged(object sender, EventArgs e)
        {
            ClearSdobText();
        }

        private void spinAboveCharge_EditValueChanged(object sender, EventArgs e)
        {
            ClearSdobText();
        }

        private void spinBelowCharge_EditValueChanged(object sender, EventArgs e)
        {
            ClearSdobText();
        }

        /// <summary>
        /// Remaining length is the required length minus the sum of all row lengths, both in
        /// internal units. For example, 10.0 required with rows of 3.0 and 6.5 leaves 0.5. A
        /// negative result means the decks are over length.
        /// </summary>
        private void UpdateRemainingLength()
        {
            // Internal length
            double enteredLength = QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinRequiredLength.Value), QuateLio.UnitType.Length);
            // Starts at zero, so an empty table leaves the full required length as remaining.
            double valsLength = 0.0;
            foreach (var r in _Data.Rows)
            {
                // Each cell in column 1 must hold a boxed double. The cast unboxes and does not
                // convert other numeric types. Each display value is converted to internal units
                // before summing.
                valsLength += QuateLio.UnitsMgr.ConvertExternal((double)((System.Data.DataRow)r)[1], QuateLio.UnitType.Length);
            }

            // The internal difference is passed back for display with the HOLE_LENGTH tag.
            labelRemainingLength.Text = Galmevo.WinForms.UIEditControlsMgr.DisplayLengthValue(enteredLength - valsLength, "HOLE_LENGTH");
        }

        /// <summary>
        /// Row 0 is read as the stem and row 1 as the charge. Both are converted from display units
        /// before the calculation.
        /// </summary>
        private void UpdateScaledDepthOfBurial()
        {
            if (_Data.Rows.Count != 2) // Only for two rows
                return;

            // Internal lengths
            double stemLength = QuateLio.UnitsMgr.ConvertExternal((double)_Data.Rows[0][1], QuateLio.UnitType.Length);
            double chargeLength = QuateLio.UnitsMgr.ConvertExternal((double)_Data.Rows[1][1], QuateLio.UnitType.Length);
            double holeDiameter = _Loading.Diameter;

            // The charge's explosive density comes from _ExplDensity, not from the edited row.
            var res = HoleLoading.CalcScaledDepthOfBurial(stemLength, chargeLength, holeDiameter, _ExplDensity);

            // The result is displayed with two decimals, matching the F2 format of the target
            // spin.
            labelScaledDepthOfBurial.Text =  QuateLio.UnitsMgr.DisplayStr(res, QuateLio.UnitType.ScaledDepthOfBurial, "F2");
        }

        /// <summary>
        /// Fired after a committed cell edit. It refreshes the same values as a required-length
        /// change.
        /// </summary>
        private void gridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            UpdateRemainingLength();
            UpdateScaledDepthOfBurial();
            ClearSdobText();
            UpdateEnableState();
        }

        // Find sdob
        private void btnFind_Click(object sender, EventArgs e)
        {
            // Fewer than two rows gives nothing to solve. A count above three also falls through
            // to the error message.
            if (_Data.Rows.Count < 2)
            {
                ShowSdobError();
                return;
            }
            else if (_Data.Rows.Count == 2) // 1-deck or 2-deck
            {
                SolveTwoRows();
                // The two-row solve changes stem and charge, so the readout is recomputed. The
                // three-row path has no readout to refresh.
                UpdateScaledDepthOfBurial();
                return;
            }
            else if (_Data.Rows.Count == 3) // 3-deck
            {
                SolveThreeRows();
                return;
            }

            ShowSdobError();
            return;
        }

        /// <summary>
        /// Reads the required length and the target from the spins and converts both to internal
        /// units before solving.
        /// </summary>
        private void SolveTwoRows()
        {
            // Internal lengths
            double totalLength = QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinRequiredLength.Value), QuateLio.UnitType.Length);

            double target = QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinScaledDepthOfBurial.Value), QuateLio.UnitType.ScaledDepthOfBurial);

            SolveTwoRows(totalLength, target);

        }

        /// <summary>
        /// The solver gets the whole required length and returns only the stem. The charge is
        /// derived from it below.
        /// </summary>
        private void SolveTwoRows(double totalLength, double target)
        {
            double stemLength;
            if (SolveScaledDepth(totalLength, target, out stemLength))
            {
                // The charge takes the rest of the required length, so stem plus charge always
                // equals totalLength and the remaining length becomes zero.
                _Data.Rows[0][1] = QuateLio.UnitsMgr.Convert(stemLength, QuateLio.UnitType.Length);
                _Data.Rows[1][1] = QuateLio.UnitsMgr.Convert(totalLength - stemLength, QuateLio.UnitType.Length);
                ShowSdobSuccess();
            }
            else
            {
                // On failure the table is left unchanged, so the previous lengths stay.
                ShowSdobError();
            }
        }

        /// <summary>
        /// Same unit conversion as the two-row path. The ratio spins are applied inside the
        /// overload.
        /// </summary>
        private void SolveThreeRows()
        {
            // Internal lengths
            double totalLength = QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinRequiredLength.Value), QuateLio.UnitType.Length);

            double target = QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinScaledDepthOfBurial.Value), QuateLio.UnitType.ScaledDepthOfBurial);

            SolveThreeRows(totalLength, target);

        }

        private void SolveThreeRows(double totalLength, double target)
        {
            // 3 deck spec is that the GUI has extra spin edits that let the user specify the ratio of chargeAbove
            // and chargeBelow.
            // chargeAbove = target * spinAbove.value
            // chargeBelow = target * spinBelow.value
            // Solve for these ratioed SDOBs, and see if we get a solution
            double chargeAbove = target * Convert.ToDouble(spinAboveCharge.Value);
            double chargeBelow = target * Convert.ToDouble(spinBelowCharge.Value);
            double diameter = _Loading.Diameter;

            double stemAbove;
            double stemBelow;
            double pad;

            // See if we can solve with the specified ratios
            if (SolveScaledDepth(totalLength, chargeAbove, out stemAbove) && SolveScaledDepth(totalLength, chargeBelow, out stemBelow))
            {
                // Each stem is solved against the whole required length, and the pad takes what is
                // left between them.
                pad = totalLength - (stemAbove + stemBelow);

                // The pad must be longer than 10 × Diameter / 1000. For example, a Diameter of 100
                // requires a pad longer than 1.0.
                if (pad > 10.0 * _Loading.Diameter / 1000.0)
                {
                    // Rows are written in the order stem above, pad, stem below, in display units.
                    _Data.Rows[0][1] = QuateLio.UnitsMgr.Convert(stemAbove, QuateLio.UnitType.Length);
                    _Data.Rows[1][1] = QuateLio.UnitsMgr.Convert(pad, QuateLio.UnitType.Length);
                    _Data.Rows[2][1] = QuateLio.UnitsMgr.Convert(stemBelow, QuateLio.UnitType.Length);
                    ShowSdobSuccess();
                    return;
                }
            }
            else
            {
                // Reached when either single solve fails. The table is left unchanged.
                ShowSdobError();
                return;
            }

            // Solve for a pad that gives us a solution
            pad = Math.Pow(totalLength / (chargeAbove + chargeBelow), 3) * 4.0 * 1000.0 / (_ExplDensity * Math.PI * diameter * diameter);

            // The length left after the pad is split between the stems in proportion to their
            // targets. For example, 9 left with targets 1.0 and 0.5 gives stems of 6 and 3.
            stemAbove = totalLength - pad;
            stemAbove = stemAbove * chargeAbove / (chargeAbove + chargeBelow);
            stemBelow = totalLength - pad;
            stemBelow = stemBelow * chargeBelow / (chargeAbove + chargeBelow);

            // Reached when both solves succeed but the pad is too short. The pad from the
            // closed-form expression is written instead, together with the proportionally split
            // stems.
            _Data.Rows[0][1] = QuateLio.UnitsMgr.Convert(stemAbove, QuateLio.UnitType.Length);
            _Data.Rows[1][1] = QuateLio.UnitsMgr.Convert(pad, QuateLio.UnitType.Length);
            _Data.Rows[2][1] = QuateLio.UnitsMgr.Convert(stemBelow, QuateLio.UnitType.Length);
            ShowSdobSuccess();
        }


        /// <summary>
        /// Solves with the loading's diameter and this deck's _ExplDensity, so every solve in this
        /// dialog uses the same density.
        /// </summary>
        private bool SolveScaledDepth(double totalLength, double target, out double stemLength)
        {
            // Wraps the static solver. A false return means no stem length was found and the out
            // value should not be used.
            return HoleLoading.SolveScaledDepth(totalLength, target, _Loading.Diameter, _ExplDensity, out stemLength);
        }


        #region InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires the Shown, FormClosing, cell-change, edit-change and
        /// click handlers. OK and Cancel close through their DialogResult, and these are also the
        /// Accept and Cancel buttons. Ranges: target 0.1 to 10 in steps of 0.1, above ratio 0.5 to
        /// 1.0 and below ratio 0.2 to 0.6 in steps of 0.05, and deck lengths up to 1000 in steps of
        /// 0.5 shown as F1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLoadingTableItemDlg));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.spinRequiredLength = new DevExpress.XtraEditors.SpinEdit();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.labelRemainingLength = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.spinScaledDepthOfBurial = new DevExpress.XtraEditors.SpinEdit();
            this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr4 = new DevExpress.XtraEditors.LabelControl();
            this.labelScaledDepthOfBurial = new DevExpress.XtraEditors.LabelControl();
            this.btnFind = new DevExpress.XtraEditors.SimpleButton();
            this.labelFindSdobResult = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.spinBelowCharge = new DevExpress.XtraEditors.SpinEdit();
            this.spinAboveCharge = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.btnAddAnother = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinRequiredLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinScaledDepthOfBurial.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinBelowCharge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinAboveCharge.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            // 
            // gridColumn1
            // 
            this.gridColumn1.AppearanceCell.BackColor = ((System.Drawing.Color)(resources.GetObject("gridColumn1.AppearanceCell.BackColor")));
            this.gridColumn1.AppearanceCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridColumn1.AppearanceCell.BackColor2")));
            this.gridColumn1.AppearanceCell.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridColumn1.AppearanceCell.GradientMode")));
            this.gridColumn1.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "Deck";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowFocus = false;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.AllowSize = false;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.ColumnEdit = this.repositoryItemSpinEdit1;
            this.gridColumn2.FieldName = "Length";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Tag = "DECK_LENGTH";
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.DisplayFormat.FormatString = "F1";
            this.repositoryItemSpinEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.EditFormat.FormatString = "F1";
            this.repositoryItemSpinEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            this.repositoryItemSpinEdit1.Tag = "DECK_LENGTH";
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // spinRequiredLength
            // 
            resources.ApplyResources(this.spinRequiredLength, "spinRequiredLength");
            this.spinRequiredLength.Name = "spinRequiredLength";
            this.spinRequiredLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinRequiredLength.Properties.Buttons"))))});
            this.spinRequiredLength.Tag = "DECK_LENGTH";
            this.spinRequiredLength.EditValueChanged += new System.EventHandler(this.spinRequiredLength_EditValueChanged);
            // 
            // labelUnitStr1
            // 
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // labelRemainingLength
            // 
            this.labelRemainingLength.Appearance.Options.UseTextOptions = true;
            this.labelRemainingLength.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelRemainingLength, "labelRemainingLength");
            this.labelRemainingLength.Name = "labelRemainingLength";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelUnitStr2
            // 
            resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
            this.labelUnitStr2.Name = "labelUnitStr2";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // spinScaledDepthOfBurial
            // 
            resources.ApplyResources(this.spinScaledDepthOfBurial, "spinScaledDepthOfBurial");
            this.spinScaledDepthOfBurial.Name = "spinScaledDepthOfBurial";
            this.spinScaledDepthOfBurial.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinScaledDepthOfBurial.Properties.Buttons"))))});
            this.spinScaledDepthOfBurial.Properties.DisplayFormat.FormatString = "F2";
            this.spinScaledDepthOfBurial.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinScaledDepthOfBurial.Properties.EditFormat.FormatString = "F2";
            this.spinScaledDepthOfBurial.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinScaledDepthOfBurial.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinScaledDepthOfBurial.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.spinScaledDepthOfBurial.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinScaledDepthOfBurial.EditValueChanged += new System.EventHandler(this.spinScaledDepthOfBurial_EditValueChanged);
            // 
            // labelUnitStr3
            // 
            resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
            this.labelUnitStr3.Name = "labelUnitStr3";
            // 
            // labelUnitStr4
            // 
            resources.ApplyResources(this.labelUnitStr4, "labelUnitStr4");
            this.labelUnitStr4.Name = "labelUnitStr4";
            // 
            // labelScaledDepthOfBurial
            // 
            this.labelScaledDepthOfBurial.Appearance.Options.UseTextOptions = true;
            this.labelScaledDepthOfBurial.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelScaledDepthOfBurial, "labelScaledDepthOfBurial");
            this.labelScaledDepthOfBurial.Name = "labelScaledDepthOfBurial";
            // 
            // btnFind
            // 
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Name = "btnFind";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // labelFindSdobResult
            // 
            this.labelFindSdobResult.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelFindSdobResult.Appearance.ForeColor")));
            this.labelFindSdobResult.Appearance.Options.UseForeColor = true;
            this.labelFindSdobResult.Appearance.Options.UseTextOptions = true;
            this.labelFindSdobResult.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelFindSdobResult, "labelFindSdobResult");
            this.labelFindSdobResult.Name = "labelFindSdobResult";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.spinBelowCharge);
            this.groupControl1.Controls.Add(this.spinAboveCharge);
            this.groupControl1.Controls.Add(this.labelControl6);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.labelFindSdobResult);
            this.groupControl1.Controls.Add(this.btnFind);
            this.groupControl1.Controls.Add(this.labelScaledDepthOfBurial);
            this.groupControl1.Controls.Add(this.labelUnitStr3);
            this.groupControl1.Controls.Add(this.spinScaledDepthOfBurial);
            this.groupControl1.Controls.Add(this.labelUnitStr4);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl4);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // spinBelowCharge
            // 
            resources.ApplyResources(this.spinBelowCharge, "spinBelowCharge");
            this.spinBelowCharge.Name = "spinBelowCharge";
            this.spinBelowCharge.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinBelowCharge.Properties.Buttons"))))});
            this.spinBelowCharge.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.spinBelowCharge.Properties.MaxValue = new decimal(new int[] {
            6,
            0,
            0,
            65536});
            this.spinBelowCharge.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.spinBelowCharge.EditValueChanged += new System.EventHandler(this.spinBelowCharge_EditValueChanged);
            // 
            // spinAboveCharge
            // 
            resources.ApplyResources(this.spinAboveCharge, "spinAboveCharge");
            this.spinAboveCharge.Name = "spinAboveCharge";
            this.spinAboveCharge.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinAboveCharge.Properties.Buttons"))))});
            this.spinAboveCharge.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.spinAboveCharge.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.spinAboveCharge.Properties.MinValue = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.spinAboveCharge.EditValueChanged += new System.EventHandler(this.spinAboveCharge_EditValueChanged);
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // btnAddAnother
            // 
            resources.ApplyResources(this.btnAddAnother, "btnAddAnother");
            this.btnAddAnother.Name = "btnAddAnother";
            this.btnAddAnother.Click += new System.EventHandler(this.btnAddAnother_Click);
            // 
            // frmLoadingTableItemDlg
            //             
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAddAnother);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.labelUnitStr2);
            this.Controls.Add(this.labelRemainingLength);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelUnitStr1);
            this.Controls.Add(this.spinRequiredLength);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.gridControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLoadingTableItemDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLoadingTableItemDlg_FormClosing);
            this.Shown += new System.EventHandler(this.frmLoadingTableItemDlg_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinRequiredLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinScaledDepthOfBurial.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinBelowCharge.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinAboveCharge.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
