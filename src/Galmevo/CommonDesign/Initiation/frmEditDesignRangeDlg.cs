/*
 * A modal dialog that edits one DesignInitiationRange: its charge index, its minimum and maximum
 * length, and the initiation points drawn in a grid. Execute fills the private fields and shows
 * the form. Load restores remembered preferences and fills the controls from the range. The add,
 * edit and delete buttons change the range's Points list in place and refresh the parent's chart
 * at once. FormClosing checks the length order and overlaps with other ranges on the same charge,
 * and only then writes the charge and lengths back and saves the preferences.
 */
namespace Galmevo.CommonDesign.Initiation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using Calnoza.WinForms;
    using CommonDesign.Forms;
    using DevExpress.XtraEditors;
    using Galmevo.RMLibrary;
    using QuateLio;
    using Galmevo.WinForms;
    using Properties;

    /// <summary>
    /// Also implements IFormTranslationCheck, which shows, hides, moves and closes the form through
    /// the base Form members.
    /// </summary>
    public class frmEditDesignRangeDlg : XtraForm, IFormTranslationCheck
    {
        #region Constructor / Destructor

        public frmEditDesignRangeDlg()
        {
            InitializeComponent();

            // Created after InitializeComponent so the controls exist. Load registers the form
            // size and four fields with it, and FormClosing saves it.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        #endregion

        #region IFormTranslationCheck Members

        /// <summary>
        /// The dialog has a single layout, so one view is reported.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// The view argument is ignored, and the form is shown modeless with Show rather than
        /// ShowDialog.
        /// </summary>
        public void ShowTranslationView(int view)
        {
            base.Show();
        }

        void IFormTranslationCheck.Close()
        {
            base.Close();
        }

        System.Drawing.Point IFormTranslationCheck.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }

        void IFormTranslationCheck.Hide()
        {
            base.Hide();
        }
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Returns true only when the dialog closes with OK. The range is changed in place, and
        /// point edits stay even after Cancel. The cast of parent throws InvalidCastException
        /// unless parent is a frmEditOldLoadingRules.
        /// </summary>
        public static bool Execute(IWin32Window parent, int rulesType, int maxCharges, DesignInitiationRange range, bool isNew, List<DesignInitiationRange> ranges)
        {
            using (var frm = new frmEditDesignRangeDlg())
            {
                frm.Text = isNew ? StrResources.stAddDesignRange : StrResources.stEditDesignRange;
                frm._IsNew = isNew;
                frm._RulesType = rulesType;
                frm._Range = range;
                frm._Ranges = ranges;
                // Together with the designer minimum of 1, this limits the charge spin to
                // 1..maxCharges.
                frm.editChargeInx.Properties.MaxValue = maxCharges;
                frm._MaxCharges = maxCharges;
                frm._Parent = (frmEditOldLoadingRules)parent;
                if (frm.ShowDialog(parent) == DialogResult.OK)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Implementation

        public void UpdateControls()
        {
            // The charge index is shown reversed as _MaxCharges minus ChargeInx. With maxCharges
            // 5, ChargeInx 0 shows as 5 and ChargeInx 4 shows as 1. FormClosing applies the same
            // subtraction to turn it back.
            editChargeInx.Value = _MaxCharges - _Range.ChargeInx;
            // Lengths are stored in internal units and converted to the user's display units here.
            // FormClosing uses ConvertExternal to reverse this.
            editMaxLength.Value = (decimal)UnitsMgr.Convert(_Range.MaxLength, UnitType.Length);
            editMinLength.Value = (decimal)UnitsMgr.Convert(_Range.MinLength, UnitType.Length);
            // The grid is bound to the range's own Points list, so grid row indices map back into
            // that list through GetDataSourceRowIndex.
            gridPoints.DataSource = _Range.Points;
            gridViewPoints.RefreshData();
            gridPoints.Refresh();
        }


        #endregion

        #region Event Handlers

        /// <summary>
        /// The Cancel button and closing the modal form from the title bar both give
        /// DialogResult.Cancel. That path skips validation, write-back and saving the preferences.
        /// </summary>
        private void frmEditLoadingDecisionDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            // Validate lengths
            if (editMaxLength.Value < editMinLength.Value)
            {
                XtraMessageBox.Show(StrResources.stBadMinMax);
                // Setting Cancel keeps the dialog open so the user can correct the values.
                e.Cancel = true;
                return;
            }

            // Counts the ranges in _Ranges that share the entered charge index and whose stored
            // span overlaps the entered span after it is converted to internal units.
            int numOverlaps = 0;
            _Ranges.ForEach(x =>
            {
                // The spin values hold display units. They are turned into stored units the same
                // way as the write-back below, so they compare with the stored lengths.
                if (x.Overlaps(UnitsMgr.ConvertExternal((float)editMinLength.Value, UnitType.Length), UnitsMgr.ConvertExternal((float)editMaxLength.Value, UnitType.Length)) &&
                    x.ChargeInx == (_MaxCharges - (int)editChargeInx.Value))
                {
                    numOverlaps++;
                }
            });

            // When editing, one match is subtracted from the count. So one overlapping same-charge
            // range lets the close go ahead, while two matches give 1 and block it. For a new
            // range, any match blocks it.
            if (_IsNew == false)
            {
                numOverlaps--;
            }

            if (numOverlaps > 0)
            {
                XtraMessageBox.Show(StrResources.stBadRangeLimits);
                e.Cancel = true;
                return;
            }

            // The lengths are written back in internal units, and the charge index is reversed
            // again. For example, spin 2 with maxCharges 5 is stored as 3.
            _Range.ChargeInx = _MaxCharges - (int)editChargeInx.Value;
            _Range.MaxLength = UnitsMgr.ConvertExternal((float)editMaxLength.Value, UnitType.Length);
            _Range.MinLength = UnitsMgr.ConvertExternal((float)editMinLength.Value, UnitType.Length);

            // Reached only after both checks pass, so the remembered point defaults and form size
            // are kept only from an accepted edit.
            _UIPrefs.Save();
        }

        private UserInterfacePrefsMgr _UIPrefs;
        private DesignInitiationRange _Range;
        private int _RulesType;
        /// <summary>
        /// This field and _PrimerRid, _PrimerCount and _Increment hold the selector, primer, primer
        /// count and offset of the last added or edited point, which seed the next new point. Load
        /// registers them with _UIPrefs by name as strings, so renaming a field means changing its
        /// string too.
        /// </summary>
        private string _ProductRid;
        private string _PrimerRid;
        private int _PrimerCount;
        private double _Increment;
        /// <summary>
        /// Its InitChart1 is refreshed after every point change, so the chart follows edits before
        /// the dialog closes.
        /// </summary>
        private frmEditOldLoadingRules _Parent;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "Galmevo.WinForms.DialogMessageBox.Show(System.String)")]
        private void frmEditLoadingDecisionDlg_Load(object sender, EventArgs e)
        {
            // The fields are registered before UpdateControls and before any point is added. This
            // lets the remembered values seed btnAddInit.
            _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);
            _UIPrefs.RememberProperty(this, "_ProductRid");
            _UIPrefs.RememberProperty(this, "_PrimerRid");
            _UIPrefs.RememberProperty(this, "_PrimerCount");
            _UIPrefs.RememberProperty(this, "_Increment");

            UIEditControlsMgr.SetUIEditors(this);

            // Both unit labels show the current length unit, matching what UpdateControls puts in
            // the spins.
            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Length);

            // Used by gridViewPoints_RowCellStyle for depths whose position is not Custom.
            _ItalicFont = new Font(Font, FontStyle.Italic);

            UpdateControls();

            if (_IsNew)
            {
                editMinLength.Value = (decimal)UnitsMgr.Convert(_Range.MinLength, UnitType.Length);
                editMaxLength.Value = (decimal)UnitsMgr.Convert(_Range.MaxLength, UnitType.Length);
            }

        }

        private void frmEditLoadingDecisionDlg_Shown(object sender, EventArgs e)
        {
            // Sends the view event on Shown, so it happens after Load has filled the controls.
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }
        #endregion
        
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Code

        /// <summary>
        /// Builds the layout. The charge spin takes integers from 1 to 20, and Execute replaces the
        /// maximum. The length spins reject empty input and stop at 1000. The grid is read-only,
        /// builds no columns of its own and sorts by PercentageDepth in descending order. The OK
        /// and Cancel buttons set the DialogResult that FormClosing checks.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Initiation.frmEditDesignRangeDlg));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.editChargeInx = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.editMinLength = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.editMaxLength = new DevExpress.XtraEditors.SpinEdit();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.gridPoints = new DevExpress.XtraGrid.GridControl();
            this.gridViewPoints = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnAddInit = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeleteInit = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditInit = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.editChargeInx.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMinLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMaxLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            // 
            // editChargeInx
            // 
            resources.ApplyResources(this.editChargeInx, "editChargeInx");
            this.editChargeInx.Name = "editChargeInx";
            this.editChargeInx.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editChargeInx.Properties.Buttons"))))});
            this.editChargeInx.Properties.IsFloatValue = false;
            this.editChargeInx.Properties.Mask.EditMask = resources.GetString("editChargeInx.Properties.Mask.EditMask");
            this.editChargeInx.Properties.MaxValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.editChargeInx.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // editMinLength
            // 
            resources.ApplyResources(this.editMinLength, "editMinLength");
            this.editMinLength.Name = "editMinLength";
            this.editMinLength.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.editMinLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editMinLength.Properties.Buttons"))))});
            this.editMinLength.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.editMinLength.Tag = "DECK_LENGTH";
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // editMaxLength
            // 
            resources.ApplyResources(this.editMaxLength, "editMaxLength");
            this.editMaxLength.Name = "editMaxLength";
            this.editMaxLength.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.editMaxLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editMaxLength.Properties.Buttons"))))});
            this.editMaxLength.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.editMaxLength.Tag = "DECK_LENGTH";
            // 
            // labelUnitStr1
            // 
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // labelUnitStr2
            // 
            resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
            this.labelUnitStr2.Name = "labelUnitStr2";
            // 
            // labelControl13
            // 
            resources.ApplyResources(this.labelControl13, "labelControl13");
            this.labelControl13.Name = "labelControl13";
            // 
            // gridPoints
            // 
            resources.ApplyResources(this.gridPoints, "gridPoints");
            this.gridPoints.MainView = this.gridViewPoints;
            this.gridPoints.Name = "gridPoints";
            this.gridPoints.TabStop = false;
            this.gridPoints.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPoints});
            this.gridPoints.DoubleClick += new System.EventHandler(this.gridPoints_DoubleClick);
            // 
            // gridViewPoints
            // 
            this.gridViewPoints.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.gridViewPoints.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewPoints.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.gridViewPoints.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewPoints.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.gridViewPoints.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewPoints.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.gridViewPoints.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewPoints.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4,
            this.gridColumn1,
            this.gridColumn3,
            this.gridColumn2,
            this.gridColumn5,
            this.gridColumn6});
            this.gridViewPoints.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewPoints.GridControl = this.gridPoints;
            this.gridViewPoints.Name = "gridViewPoints";
            this.gridViewPoints.OptionsBehavior.AutoPopulateColumns = false;
            this.gridViewPoints.OptionsBehavior.Editable = false;
            this.gridViewPoints.OptionsBehavior.FocusLeaveOnTab = true;
            this.gridViewPoints.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewPoints.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewPoints.OptionsCustomization.AllowFilter = false;
            this.gridViewPoints.OptionsCustomization.AllowGroup = false;
            this.gridViewPoints.OptionsCustomization.AllowSort = false;
            this.gridViewPoints.OptionsView.ShowDetailButtons = false;
            this.gridViewPoints.OptionsView.ShowGroupPanel = false;
            this.gridViewPoints.OptionsView.ShowIndicator = false;
            this.gridViewPoints.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn1, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gridViewPoints.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewPoints_CustomDrawCell);
            this.gridViewPoints.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewPoints_RowCellStyle);
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "PositionStr";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "PercentageDepth";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "InitiatorStr";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "BoosterStr";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "PrimerCount";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "DesignOffset";
            this.gridColumn6.Name = "gridColumn6";
            // 
            // btnAddInit
            // 
            resources.ApplyResources(this.btnAddInit, "btnAddInit");
            this.btnAddInit.Name = "btnAddInit";
            this.btnAddInit.Click += new System.EventHandler(this.btnAddInit_Click);
            // 
            // btnDeleteInit
            // 
            resources.ApplyResources(this.btnDeleteInit, "btnDeleteInit");
            this.btnDeleteInit.Name = "btnDeleteInit";
            this.btnDeleteInit.Click += new System.EventHandler(this.btnDeleteInit_Click);
            // 
            // btnEditInit
            // 
            resources.ApplyResources(this.btnEditInit, "btnEditInit");
            this.btnEditInit.Name = "btnEditInit";
            this.btnEditInit.Click += new System.EventHandler(this.btnEditInit_Click);
            // 
            // frmEditDesignRangeDlg
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnAddInit);
            this.Controls.Add(this.btnDeleteInit);
            this.Controls.Add(this.btnEditInit);
            this.Controls.Add(this.gridPoints);
            this.Controls.Add(this.labelControl13);
            this.Controls.Add(this.labelUnitStr2);
            this.Controls.Add(this.labelUnitStr1);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.editMaxLength);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.editMinLength);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.editChargeInx);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditDesignRangeDlg";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditLoadingDecisionDlg_FormClosing);
            this.Load += new System.EventHandler(this.frmEditLoadingDecisionDlg_Load);
            this.Shown += new System.EventHandler(this.frmEditLoadingDecisionDlg_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.editChargeInx.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMinLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMaxLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Set by Execute. It is used both for the spin maximum and to reverse the charge index in
        /// both directions.
        /// </summary>
        private int _MaxCharges;
        private List<DesignInitiationRange> _Ranges;
        private bool _IsNew;
        private Font _ItalicFont;
        #endregion

        /// <summary>
        /// A new point copies the selector, primer, primer count and offset of the focused row. If
        /// no row is focused or the list is empty, it falls back to the remembered values. The
        /// depth and position are left for the child dialog.
        /// </summary>
        private void btnAddInit_Click(object sender, EventArgs e)
        {
            DesignInitiationPt pt = new DesignInitiationPt();
            // Int32.MinValue is the grid's invalid row handle, meaning no row is focused.
            if (gridViewPoints.FocusedRowHandle != System.Int32.MinValue && _Range.Points.Count > 0)
            {
                // The view shows the rows sorted by depth, so the row handle is mapped to its
                // index in Points before the list is read.
                int index = gridViewPoints.GetDataSourceRowIndex(gridViewPoints.FocusedRowHandle);
                DesignInitiationPt p = _Range.Points[index];
                pt.Selector = p.Selector;
                pt.Primer = p.Primer;
                pt.PrimerCount = p.PrimerCount;
                pt.DesignOffset = p.DesignOffset;
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(_ProductRid))
                {
                    pt.Selector = BlastContext.Context.Resources.GetSelector(_ProductRid, true);
                    pt.DesignOffset = _Increment;
                }
                if (!string.IsNullOrWhiteSpace(_PrimerRid))
                {
                    pt.Primer = (ExplResource)BlastContext.Context.Resources.GetResource(_PrimerRid);
                    pt.PrimerCount = _PrimerCount;
                }
            }
            if (frmEditDesignInitPtDlg.Execute(this, _RulesType, pt))
            {
                // The list is sorted before the new point is appended, so the point stays last in
                // Points until the next sort. The grid still shows it in depth order.
                _Range.Points.Sort();
                _Range.Points.Add(pt);
                // These become the defaults for the next added point, and they are saved through
                // _UIPrefs when the dialog is accepted.
                _ProductRid = pt.Selector?.XRID;
                _PrimerRid = pt.Primer?.GetGRID();
                _PrimerCount = pt.PrimerCount;
                _Increment = pt.DesignOffset;
                gridViewPoints.RefreshData();
                gridPoints.Refresh();
                _Parent.InitChart1.Refresh();
            }
        }

        /// <summary>
        /// The child dialog edits the existing point object directly. After it returns true, the
        /// list is sorted again because the depth may have changed.
        /// </summary>
        private void btnEditInit_Click(object sender, EventArgs e)
        {
            if (gridViewPoints.FocusedRowHandle != System.Int32.MinValue && _Range.Points.Count > 0)
            {
                int index = gridViewPoints.GetDataSourceRowIndex(gridViewPoints.FocusedRowHandle);
                DesignInitiationPt pt = _Range.Points[index];
                if (frmEditDesignInitPtDlg.Execute(this, _RulesType, pt))
                {
                    _ProductRid = pt.Selector?.XRID;
                    _PrimerRid = pt.Primer?.GetGRID();
                    _PrimerCount = pt.PrimerCount;
                    _Increment = pt.DesignOffset;
                    _Range.Points.Sort();
                    gridViewPoints.RefreshData();
                    gridPoints.Refresh();
                    _Parent.InitChart1.Refresh();
                }
            }
        }

        /// <summary>
        /// Removes the focused point at once, with no prompt and no undo on Cancel.
        /// </summary>
        private void btnDeleteInit_Click(object sender, EventArgs e)
        {
            if (gridViewPoints.FocusedRowHandle != System.Int32.MinValue && _Range.Points.Count > 0)
            {
                int index = gridViewPoints.GetDataSourceRowIndex(gridViewPoints.FocusedRowHandle);
                DesignInitiationPt pt = _Range.Points[index];
                _Range.Points.RemoveAt(index);
                gridViewPoints.RefreshData();
                gridPoints.Refresh();
                _Parent.InitChart1.Refresh();
            }
        }

        /// <summary>
        /// A double-click acts as the Edit button, including its check for a focused row.
        /// </summary>
        private void gridPoints_DoubleClick(object sender, EventArgs e)
        {
            this.btnEditInit_Click(sender, e);
        }

        /// <summary>
        /// Cells in the depth column are drawn in grey italics when the point's position is not
        /// Custom. This marks depths that are not entered freely.
        /// </summary>
        private void gridViewPoints_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (gridViewPoints.FocusedRowHandle == System.Int32.MinValue || _Range.Points.Count == 0)
            {
                return;
            }
            if (e.Column == gridColumn1)
            {
                int index = gridViewPoints.GetDataSourceRowIndex(e.RowHandle);
                DesignInitiationPt pt = _Range.Points[index];
                if ((pt.Position != InitPointPosition.Custom))
                {
                    e.Appearance.Font = _ItalicFont;
                    e.Appearance.ForeColor = Color.LightGray;
                }
            }
        }

        /// <summary>
        /// Absolute index 2 is gridColumn3 (InitiatorStr) and index 3 is gridColumn2 (BoosterStr),
        /// following the column order given in InitializeComponent. A failing cell gets a faint red
        /// fill and a red cross after its text.
        /// </summary>
        private void gridViewPoints_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            bool drawn = false;
            if (e.RowHandle == System.Int32.MinValue)
            {
                return;
            }
            DevExpress.XtraGrid.Views.Grid.GridView view = gridViewPoints;
            if (e.Column.AbsoluteIndex == 2)
            {
                // The initiator is accepted if its selector passes either check. This line reads
                // Selector without a null test.
                drawn = _Range.Points[view.GetDataSourceRowIndex(e.RowHandle)].Selector.IsValidCosmos() || _Range.Points[view.GetDataSourceRowIndex(e.RowHandle)].Selector.IsCordInit();
                if (!drawn)
                {
                    // An alpha of 31 out of 255 gives a light tint that leaves the cell text
                    // readable.
                    Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                    e.Graphics.FillRectangle(b, e.Bounds);
                    SizeF size = e.Graphics.MeasureString(e.DisplayText, Font);
                    Pen ps = new Pen(Color.Red, 2);
                    // The two strokes form a 10 by 10 pixel cross that starts where the measured
                    // display text ends and sits 2 pixels below the cell top.
                    e.Graphics.DrawLine(ps, e.Bounds.Left + size.Width, e.Bounds.Top + 2, e.Bounds.Left + size.Width + 10, e.Bounds.Top + 12);
                    e.Graphics.DrawLine(ps, e.Bounds.Left + size.Width + 10, e.Bounds.Top + 2, e.Bounds.Left + size.Width, e.Bounds.Top + 12);
                }
            }
            if (e.Column.AbsoluteIndex == 3)
            {
                // A point with no primer counts as valid, so an empty booster cell is never
                // marked.
                drawn = _Range.Points[view.GetDataSourceRowIndex(e.RowHandle)].Primer?.IsValidCosmos ?? true;
                if (!drawn)
                {
                    Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                    e.Graphics.FillRectangle(b, e.Bounds);
                    SizeF size = e.Graphics.MeasureString(e.DisplayText, Font);
                    Pen ps = new Pen(Color.Red, 2);
                    e.Graphics.DrawLine(ps, e.Bounds.Left + size.Width, e.Bounds.Top + 2, e.Bounds.Left + size.Width + 10, e.Bounds.Top + 12);
                    e.Graphics.DrawLine(ps, e.Bounds.Left + size.Width + 10, e.Bounds.Top + 2, e.Bounds.Left + size.Width, e.Bounds.Top + 12);
                }
            }
        }
        
        // Designer generated code
        private IContainer components = null;

        private SimpleButton btnCancel;
        private SimpleButton btnOk;
        private SpinEdit editChargeInx;
        private LabelControl labelControl2;
        private LabelControl labelControl4;
        private SpinEdit editMinLength;
        private LabelControl labelControl5;
        private SpinEdit editMaxLength;
        private LabelControl labelUnitStr1;
        private LabelControl labelUnitStr2;
        private LabelControl labelControl13;
        private DevExpress.XtraGrid.GridControl gridPoints;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPoints;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private SimpleButton btnAddInit;
        private SimpleButton btnDeleteInit;
        private SimpleButton btnEditInit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
    }
}
