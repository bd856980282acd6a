/*
 * Edits one initiation rule in a modal dialog and writes the result back into the rule object the
 * caller passed in. Execute stores the rule and the rule list on a new dialog, and then shows it.
 * Load fills the hole type, horizon and cord combos, each with leading special entries. It then
 * turns the rule's values into combo indices and converted display values, and shows collar tie-up
 * only for pyrotechnic rules. When the dialog closes with anything but Cancel, FormClosing checks
 * the diameter pair, writes every control back into the rule and tests the rule against the list.
 * A duplicate restores the saved values and keeps the dialog open.
 */
namespace Galmevo.CommonDesign.Initiation
{
    using Calnoza.WinForms;
    using DevExpress.Utils;
    using DevExpress.Utils.Behaviors;
    using DevExpress.XtraEditors;
    using Galmevo.CommonDesign.Properties;
    using Galmevo.RMLibrary;
    using QuateLio;
    using SHOTPlus.Services;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    

    /// <summary>
    /// Modal editor for one HoleInitiationRule. It edits the rule in place and, on OK, writes the
    /// control values back into that same object.
    /// </summary>
    public class frmEditInitiationRuleDlg : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Filled in Load from the detonating cord pick list, with a blank entry put first, and
        /// then copied into cbxCordTracing. FormClosing never reads it; it uses the combo's
        /// selected item instead.
        /// </summary>
        private Galmevo.RMLibrary.PickList _CordPickList;
        /// <summary>
        /// Created in the constructor with this form. Load asks it to restore position and size,
        /// and FormClosing saves it only when the rule is accepted.
        /// </summary>
        private Calnoza.WinForms.UserInterfacePrefsMgr _UIPrefs;
        private ImageCollection imageCollection1;
        private ImageCollection imageCollectionPosition;
        /// <summary>
        /// Set by Execute and read only by the duplicate test in FormClosing.
        /// </summary>
        private IList<HoleInitiationRule> _Rules;
        /// <summary>
        /// Load reads this rule without a null check, so it must be assigned before the form is
        /// shown. Execute does this ahead of ShowDialog.
        /// </summary>
        private HoleInitiationRule _Rule;
        private IContainer components;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private OpenFileDialog openFileLoading;
        private SaveFileDialog saveFileLoading;
        private RadioGroup rgpGoldDet;
        private LabelControl labelControl2;
        private BehaviorManager behaviorManager1;
        private LabelControl labelControl4;
        private SpinEdit editNumCharges;
        private LabelControl labelControl1;
        private SpinEdit editDiameter;
        private LabelControl labelControl3;
        private SpinEdit editTemperature;
        private LabelControl labelSelector;
        private ComboBoxEdit cbxHoleType;
        private LabelControl labelControl5;
        private ComboBoxEdit cbxCordTracing;
        private LabelControl labUnits1;
        private LabelControl labUnits2;
        private LabelControl labelControl6;
        private ComboBoxEdit cbxHorizon;
        private LabelControl labelControl8;
        private LabelControl labelRulesType;
        private LabelControl labelControl9;
        private LabelControl labelControl10;
        private SpinEdit editMinDiameter;
        private LabelControl labelControl11;

        /// <summary>
        /// Returns true only when the dialog closed with OK. The rule passed in is the one that
        /// gets changed, and rules is used only for the duplicate check.
        /// </summary>
        public static bool Execute(IWin32Window parent, HoleInitiationRule rule, IList<HoleInitiationRule> rules)
        {
            // Stays false unless ShowDialog returns OK. That happens only after FormClosing lets
            // the close go ahead.
            bool accepted = false;
            using (frmEditInitiationRuleDlg ruleDlg = new frmEditInitiationRuleDlg())
            {
                // Both fields must be set before ShowDialog. Load fires inside that call and reads
                // _Rule at once.
                ruleDlg._Rules = rules;
                ruleDlg._Rule = rule;
                accepted = ruleDlg.ShowDialog(parent) == DialogResult.OK;
            }
            return accepted;
        }

        public frmEditInitiationRuleDlg()
        {
            // InitializeComponent wires the Load, Shown and FormClosing handlers, so they exist
            // before any of them can fire. The prefs manager is made afterwards because it takes
            // this form.
            this.InitializeComponent();
            this._UIPrefs = new Calnoza.WinForms.UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Custom drawing for the cord combo's drop-down rows, hooked to DrawItem in
        /// InitializeComponent.
        /// </summary>
        private void cbxCordTracing_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            // Only PickListItems with FromCosmos false get custom drawing: a faint red fill and a
            // bold red X after the text. Other items, including non-PickListItems, fall through to
            // default drawing because of the "?? true".
            if (((e.Item as PickListItem)?.FromCosmos ?? true) == false)
            {
                using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0x1f, 0xff, 0, 0)))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
                string text = e.Item.ToString();
                // The item text is drawn again by hand, because setting Handled below stops the
                // default drawing from painting it.
                e.Graphics.DrawString(text, this.Font, System.Drawing.Brushes.Black, new System.Drawing.RectangleF((float) e.Bounds.X, (float) e.Bounds.Y, (float) e.Bounds.Width, (float) e.Bounds.Height));
                // The X starts at the left edge plus the measured text width plus one pixel, so it
                // sits just after the cord name. With text 40 pixels wide at X 0, the X is drawn
                // at 41.
                e.Graphics.DrawString("X", new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold), System.Drawing.Brushes.Red, ((float) e.Bounds.X) + e.Graphics.MeasureString(text, this.Font).Width + 1f, (float) e.Bounds.Y);
                e.Handled = true;
            }
        }

        /// <summary>
        /// This also runs when Load assigns SelectedIndex, as long as the index actually changes.
        /// That is how the first cord's background gets set.
        /// </summary>
        private void cbxCordTracing_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetComboBackground(sender as ComboBoxEdit);
        }

        /// <summary>
        /// All items are added before any SelectedIndex is assigned. The index arithmetic below
        /// depends on the item counts already being in place.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            this._UIPrefs.RememberForm(Calnoza.WinForms.UIPrefsFormResize.PositionAndSize);
            // This adds the leading "all" entry. The offsets used when selecting items depend on
            // it being first.
            this.cbxHoleType.Properties.Items.Add(new Calnoza.WinForms.ListItemHelper<int>(StrResources.stAllHoleTypesItem, 0x3e7));
            // Each payload is the loop index, so a stored HoleType is the position of the name in
            // HoleTypeNames. FormClosing reads the payload back, not the combo index.
            for (int i = 0; i < BlastContext.Context.HoleTypeNames.Length; i++)
            {
                this.cbxHoleType.Properties.Items.Add(new Calnoza.WinForms.ListItemHelper<int>(BlastContext.Context.HoleTypeNames[i], i));
            }
            // 0x3e7 is stored for the "all hole types" item that sits at index 0, ahead of the
            // named types.
            if (this._Rule.HoleType == 0x3e7)
            {
                this.cbxHoleType.SelectedIndex = 0;
            }
            else
            {
                // The named types start at combo index 1 because of the "all" item, so HoleType 2
                // selects index 3.
                this.cbxHoleType.SelectedIndex = this._Rule.HoleType + 1;
            }
            this.cbxHorizon.Properties.Items.Add(new Calnoza.WinForms.ListItemHelper<int>(StrResources.stAllHorizonsItem, 0x3e7));
            this.cbxHorizon.Properties.Items.Add(new Calnoza.WinForms.ListItemHelper<int>(StrResources.stNoHorizonsItem, 0x63));
            // Horizon payloads are likewise the positions in HorizonNames, starting at 0.
            for (int j = 0; j < BlastContext.Context.SPDefaultValues.HorizonNames.Count; j++)
            {
                this.cbxHorizon.Properties.Items.Add(new Calnoza.WinForms.ListItemHelper<int>(BlastContext.Context.SPDefaultValues.HorizonNames[j], j));
            }
            // The horizon combo has two leading items: 0x3e7 for "all" at index 0 and 0x63 for
            // "none" at index 1.
            if (this._Rule.Horizon == 0x3e7)
            {
                this.cbxHorizon.SelectedIndex = 0;
            }
            else if (this._Rule.Horizon == 0x63)
            {
                this.cbxHorizon.SelectedIndex = 1;
            }
            else
            {
                // Named horizons start at index 2, so Horizon 0 selects index 2. This must stay in
                // step with the two items added above.
                this.cbxHorizon.SelectedIndex = this._Rule.Horizon + 2;
            }
            this._CordPickList = BlastContext.Context.PickLists.GetPickList(Galmevo.RMLibrary.RMPickListMgr.GetDetCords, false, false);
            // A blank first entry makes index 0 mean "no cord", which is what a null CordTracing
            // selects.
            this._CordPickList.AddItemAtStart(string.Empty, string.Empty, string.Empty, string.Empty, true, false);
            // FillList runs after AddItemAtStart, so the blank entry lands at combo index 0.
            this._CordPickList.FillList(this.cbxCordTracing.Properties.Items);
            if (this._Rule.CordTracing == null)
            {
                this.cbxCordTracing.SelectedIndex = 0;
            }
            else
            {
                // The cord is matched by its GRID, not by its list position.
                this.cbxCordTracing.SelectedIndex = Galmevo.RMLibrary.PickListItem.SearchPickList(this.cbxCordTracing.Properties.Items, this._Rule.CordTracing.GetGRID());
            }
            // Convert turns the stored values into the user's display units. FormClosing reverses
            // this with ConvertExternal.
            this.editDiameter.EditValue = UnitsMgr.Convert(this._Rule.MaxDiameter, UnitType.Diameter);
            this.editMinDiameter.EditValue = UnitsMgr.Convert(this._Rule.MinDiameter, UnitType.Diameter);
            // NumberCharges is a plain int and is assigned directly, with no unit conversion.
            this.editNumCharges.Value = this._Rule.NumberCharges;
            this.editTemperature.EditValue = UnitsMgr.Convert(this._Rule.Temperature, UnitType.Temperature);
            // These indices must match the reverse mapping in FormClosing: 0 All, 1 BottomUp, 2
            // TopDown. Any other value leaves the radio group as it is.
            switch (this._Rule.CollarTieUp)
            {
                case CollarTieMethod.All:
                    this.rgpGoldDet.SelectedIndex = 0;
                    break;

                case CollarTieMethod.BottomUp:
                    this.rgpGoldDet.SelectedIndex = 1;
                    break;

                case CollarTieMethod.TopDown:
                    this.rgpGoldDet.SelectedIndex = 2;
                    break;
            }
            // The unit labels use the same unit types as the conversions above, so the label
            // matches the number shown.
            this.labUnits1.Text = "(" + UnitsMgr.UnitStr(UnitType.Diameter) + ")";
            this.labUnits2.Text = "(" + UnitsMgr.UnitStr(UnitType.Temperature) + ")";
            // Collar tie-up is shown only for pyrotechnic rules.
            this.labelControl2.Visible = this._Rule.RulesType == InitiationRules.RULE_TYPE_PYRO;
            this.rgpGoldDet.Visible = this._Rule.RulesType == InitiationRules.RULE_TYPE_PYRO;
            // These captions are literal strings, not taken from StrResources. Any rule type that
            // is not pyro, EBS or mixed falls to the final branch.
            if (this._Rule.RulesType == InitiationRules.RULE_TYPE_PYRO)
            {
                this.labelRulesType.Text = "Pyrotechnic products";
            }
            else if (this._Rule.RulesType == InitiationRules.RULE_TYPE_EBS)
            {
                this.labelRulesType.Text = "EBS products";
            }
            else if (this._Rule.RulesType == InitiationRules.RULE_TYPE_MIXED)
            {
                this.labelRulesType.Text = "Mixed EBS and pyrotechnic products";
            }
            else
            {
                this.labelRulesType.Text = "WebGen";
            }
        }

        /// <summary>
        /// Runs for every close attempt. Setting e.Cancel keeps the dialog open, and ShowDialog
        /// then does not return.
        /// </summary>
        private void frmEditLoadingDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel skips both validation and write-back, so the rule keeps its values.
            if (base.DialogResult != DialogResult.Cancel)
            {
                // Minimum and maximum diameter must both be set or both be empty. If exactly one
                // is set, the dialog shows a message and stays open.
                if (((this.editDiameter.EditValue != null) && (this.editMinDiameter.EditValue == null)) || ((this.editDiameter.EditValue == null) && (this.editMinDiameter.EditValue != null)))
                {
                    XtraMessageBox.Show(StrResources.stInvalidDiaCombo);
                    e.Cancel = true;
                }
                else
                {
                    // The current values are kept so that, if the edited rule proves to be a
                    // duplicate, the rule can be put back as it was.
                    var oldHoleType = this._Rule.HoleType;
                    var oldHorizon = this._Rule.Horizon;
                    var oldMaxDiameter = this._Rule.MaxDiameter;
                    var oldMinDiameter = this._Rule.MinDiameter;
                    var oldTemperature = this._Rule.Temperature;
                    var oldNumberCharges = this._Rule.NumberCharges;
                    var oldCollarTieUp = this._Rule.CollarTieUp;
                    var oldCordTracing = this._Rule.CordTracing;
                    // These store the payload of the selected item, so the sentinels 0x3e7 and
                    // 0x63 come back unchanged rather than as combo indices.
                    this._Rule.HoleType = (this.cbxHoleType.SelectedItem as ListItemHelper<int>).Payload;
                    this._Rule.Horizon = (this.cbxHorizon.SelectedItem as ListItemHelper<int>).Payload;
                    // Each value is cleared first, so an emptied editor stores null rather than
                    // keeping the old value.
                    this._Rule.MaxDiameter = null;
                    if (this.editDiameter.EditValue != null)
                    {
                        // ConvertExternal turns the displayed value in user units back into the
                        // internal millimetre value. This is the reverse of the Convert call used
                        // on load.
                        this._Rule.MaxDiameter = new double?(UnitsMgr.ConvertExternal((float) this.editDiameter.Value, UnitType.Diameter));
                    }
                    this._Rule.MinDiameter = null;
                    if (this.editMinDiameter.EditValue != null)
                    {
                        this._Rule.MinDiameter = new double?(UnitsMgr.ConvertExternal((float) this.editMinDiameter.Value, UnitType.Diameter));
                    }
                    this._Rule.Temperature = null;
                    if (this.editTemperature.EditValue != null)
                    {
                        // Temperature is converted the same way, from user units back to the
                        // internal Celsius value.
                        this._Rule.Temperature = new double?(UnitsMgr.ConvertExternal((float) this.editTemperature.Value, UnitType.Temperature));
                    }
                    // The cast drops any fraction. editNumCharges is set to integer values in
                    // InitializeComponent.
                    this._Rule.NumberCharges = (int) this.editNumCharges.Value;
                    // Any index other than 0 or 1 is stored as TopDown. This includes a hidden
                    // group on non-pyro rules whose index was never set.
                    if (this.rgpGoldDet.SelectedIndex == 0)
                    {
                        this._Rule.CollarTieUp = CollarTieMethod.All;
                    }
                    else if (this.rgpGoldDet.SelectedIndex == 1)
                    {
                        this._Rule.CollarTieUp = CollarTieMethod.BottomUp;
                    }
                    else
                    {
                        this._Rule.CollarTieUp = CollarTieMethod.TopDown;
                    }
                    // The blank first entry has an empty id, for which GetResource returns null.
                    this._Rule.CordTracing = BlastContext.Context.Resources.GetResource((this.cbxCordTracing.SelectedItem as PickListItem)?.XRID) as ISResource;
                    // The duplicate test runs after all fields are written, so it compares the
                    // edited values. When a match is found, the close is cancelled and the user
                    // can change the values.
                    if (this._Rules.Contains(this._Rule))
                    {
                        XtraMessageBox.Show(StrResources.stBadRuleValues);
                        e.Cancel = true;
                        // With the rule rolled back, a later Cancel leaves the caller's rule
                        // unchanged. A later OK writes every field from the controls again.
                        this._Rule.HoleType = oldHoleType;
                        this._Rule.Horizon = oldHorizon;
                        this._Rule.MaxDiameter = oldMaxDiameter;
                        this._Rule.MinDiameter = oldMinDiameter;
                        this._Rule.Temperature = oldTemperature;
                        this._Rule.NumberCharges = oldNumberCharges;
                        this._Rule.CollarTieUp = oldCollarTieUp;
                        this._Rule.CordTracing = oldCordTracing;
                    }
                    else
                    {
                        // Window layout is saved only when the rule is accepted.
                        this._UIPrefs.Save();
                    }
                }
            }
        }

        private void frmEditLoadingDlg_Shown(object sender, EventArgs e)
        {
            // Logged on Shown rather than on Load, so only a form that was actually displayed is
            // counted.
            AnalyticsService.Instance.TrackFormView(this);
        }

        /// <summary>
        /// This form has a single translation view. ShowTranslationView ignores its argument to
        /// match.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// components owns the image collections and the behavior manager. The controls in Controls
        /// are disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: ApplyResources loads text, size and position from the form's resources.
        /// The three rgpGoldDet items are added in the order that Load and FormClosing map to All,
        /// BottomUp and TopDown. Each spin editor is limited to the range 1 to 1000. OK and Cancel
        /// carry DialogResult values and are the AcceptButton and CancelButton, so Enter and Escape
        /// start FormClosing. The event hookups near the end are the only place Load, Shown,
        /// FormClosing and the cord combo handlers get connected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditInitiationRuleDlg));
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.imageCollectionPosition = new DevExpress.Utils.ImageCollection(this.components);
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.openFileLoading = new System.Windows.Forms.OpenFileDialog();
            this.saveFileLoading = new System.Windows.Forms.SaveFileDialog();
            this.rgpGoldDet = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.editNumCharges = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.editDiameter = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.editTemperature = new DevExpress.XtraEditors.SpinEdit();
            this.labelSelector = new DevExpress.XtraEditors.LabelControl();
            this.cbxHoleType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.cbxCordTracing = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labUnits1 = new DevExpress.XtraEditors.LabelControl();
            this.labUnits2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.cbxHorizon = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelRulesType = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.editMinDiameter = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgpGoldDet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editNumCharges.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDiameter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTemperature.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxHoleType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCordTracing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxHorizon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMinDiameter.Properties)).BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream"));
            this.imageCollection1.Images.SetKeyName(0, "Clear.bmp");
            this.imageCollection1.Images.SetKeyName(1, "StrataA.bmp");
            this.imageCollection1.Images.SetKeyName(2, "StrataB.bmp");
            this.imageCollection1.Images.SetKeyName(3, "StrataC.bmp");
            this.imageCollection1.Images.SetKeyName(4, "StrataD.bmp");
            this.imageCollection1.Images.SetKeyName(5, "StrataE.bmp");
            this.imageCollection1.Images.SetKeyName(6, "StrataF.bmp");
            this.imageCollection1.Images.SetKeyName(7, "StrataG.bmp");
            this.imageCollection1.Images.SetKeyName(8, "StrataH.bmp");
            this.imageCollection1.Images.SetKeyName(9, "StrataI.bmp");
            this.imageCollection1.Images.SetKeyName(10, "StrataJ.bmp");
            this.imageCollection1.Images.SetKeyName(11, "StrataK.bmp");
            this.imageCollection1.Images.SetKeyName(12, "StrataL.bmp");
            this.imageCollectionPosition.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionPosition.ImageStream"));
            this.imageCollectionPosition.Images.SetKeyName(0, "OR3471_Icons_Location_Top.png");
            this.imageCollectionPosition.Images.SetKeyName(1, "OR3471_Icons_Location_Middle.png");
            this.imageCollectionPosition.Images.SetKeyName(2, "OR3471_Icons_Location_Bottom.png");
            this.imageCollectionPosition.Images.SetKeyName(3, "OR3471_Icons_Location_Specified_Depth.png");
            this.imageCollectionPosition.Images.SetKeyName(4, "OR3471_Icons_Location_Percent.png");
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.openFileLoading.DefaultExt = "iload";
            this.openFileLoading.FileName = "openFileDialog";
            resources.ApplyResources(this.openFileLoading, "openFileLoading");
            this.saveFileLoading.DefaultExt = "iload";
            resources.ApplyResources(this.saveFileLoading, "saveFileLoading");
            resources.ApplyResources(this.rgpGoldDet, "rgpGoldDet");
            this.rgpGoldDet.Name = "rgpGoldDet";
            this.rgpGoldDet.Properties.Columns = 3;
            object[] itemValues = new object[] { resources.GetObject("rgpGoldDet.Properties.Items"), resources.GetString("rgpGoldDet.Properties.Items1"), resources.GetObject("rgpGoldDet.Properties.Items2"), resources.GetString("rgpGoldDet.Properties.Items3"), resources.GetObject("rgpGoldDet.Properties.Items4"), resources.GetString("rgpGoldDet.Properties.Items5") };
            this.rgpGoldDet.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(itemValues[0], (string) itemValues[1]), new DevExpress.XtraEditors.Controls.RadioGroupItem(itemValues[2], (string) itemValues[3]), new DevExpress.XtraEditors.Controls.RadioGroupItem(itemValues[4], (string) itemValues[5]) });
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            resources.ApplyResources(this.editNumCharges, "editNumCharges");
            this.editNumCharges.Name = "editNumCharges";
            this.editNumCharges.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.editNumCharges.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("editNumCharges.Properties.Buttons"))) });
            this.editNumCharges.Properties.IsFloatValue = false;
            this.editNumCharges.Properties.Mask.EditMask = resources.GetString("editNumCharges.Properties.Mask.EditMask");
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            resources.ApplyResources(this.editDiameter, "editDiameter");
            this.editDiameter.Name = "editDiameter";
            this.editDiameter.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.editDiameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("editDiameter.Properties.Buttons"))) });
            this.editDiameter.Properties.MaxValue = new decimal(new int[] { 0x3e8, 0, 0, 0 });
            this.editDiameter.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            resources.ApplyResources(this.editTemperature, "editTemperature");
            this.editTemperature.Name = "editTemperature";
            this.editTemperature.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.editTemperature.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("editTemperature.Properties.Buttons"))) });
            this.editTemperature.Properties.MaxValue = new decimal(new int[] { 0x3e8, 0, 0, 0 });
            this.editTemperature.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.editTemperature.Properties.NullText = resources.GetString("editTemperature.Properties.NullText");
            this.editTemperature.Properties.NullValuePrompt = resources.GetString("editTemperature.Properties.NullValuePrompt");
            this.labelSelector.Appearance.Options.UseTextOptions = true;
            this.labelSelector.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelSelector, "labelSelector");
            this.labelSelector.Name = "labelSelector";
            resources.ApplyResources(this.cbxHoleType, "cbxHoleType");
            this.cbxHoleType.Name = "cbxHoleType";
            this.cbxHoleType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("cbxHoleType.Properties.Buttons"))) });
            this.cbxHoleType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            resources.ApplyResources(this.cbxCordTracing, "cbxCordTracing");
            this.cbxCordTracing.Name = "cbxCordTracing";
            this.cbxCordTracing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("cbxCordTracing.Properties.Buttons"))) });
            this.cbxCordTracing.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxCordTracing.SelectedIndexChanged += new System.EventHandler(this.cbxCordTracing_SelectedIndexChanged);
            this.cbxCordTracing.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxCordTracing_DrawItem);
            resources.ApplyResources(this.labUnits1, "labUnits1");
            this.labUnits1.Name = "labUnits1";
            resources.ApplyResources(this.labUnits2, "labUnits2");
            this.labUnits2.Name = "labUnits2";
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            resources.ApplyResources(this.cbxHorizon, "cbxHorizon");
            this.cbxHorizon.Name = "cbxHorizon";
            this.cbxHorizon.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("cbxHorizon.Properties.Buttons"))) });
            this.cbxHorizon.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            resources.ApplyResources(this.labelRulesType, "labelRulesType");
            this.labelRulesType.Name = "labelRulesType";
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            resources.ApplyResources(this.editMinDiameter, "editMinDiameter");
            this.editMinDiameter.Name = "editMinDiameter";
            this.editMinDiameter.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.editMinDiameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("editMinDiameter.Properties.Buttons"))) });
            this.editMinDiameter.Properties.MaxValue = new decimal(new int[] { 0x3e8, 0, 0, 0 });
            this.editMinDiameter.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            resources.ApplyResources(this.labelControl11, "labelControl11");
            this.labelControl11.Name = "labelControl11";
            base.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.Controls.Add(this.labelControl11);
            base.Controls.Add(this.labelControl9);
            base.Controls.Add(this.labelControl10);
            base.Controls.Add(this.editMinDiameter);
            base.Controls.Add(this.labelRulesType);
            base.Controls.Add(this.labelControl8);
            base.Controls.Add(this.labelControl6);
            base.Controls.Add(this.cbxHorizon);
            base.Controls.Add(this.labUnits2);
            base.Controls.Add(this.labUnits1);
            base.Controls.Add(this.labelControl5);
            base.Controls.Add(this.cbxCordTracing);
            base.Controls.Add(this.labelSelector);
            base.Controls.Add(this.cbxHoleType);
            base.Controls.Add(this.labelControl3);
            base.Controls.Add(this.labelControl1);
            base.Controls.Add(this.editDiameter);
            base.Controls.Add(this.labelControl4);
            base.Controls.Add(this.editNumCharges);
            base.Controls.Add(this.labelControl2);
            base.Controls.Add(this.rgpGoldDet);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.editTemperature);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            base.IconOptions.ShowIcon = false;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmEditInitiationRuleDlg";
            base.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditLoadingDlg_FormClosing);
            base.Load += new System.EventHandler(this.Form1_Load);
            base.Shown += new System.EventHandler(this.frmEditLoadingDlg_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgpGoldDet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editNumCharges.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDiameter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTemperature.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxHoleType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCordTracing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxHorizon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMinDiameter.Properties)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Explicit interface forwarders, so the translation checker can hide, close and place the
        /// form.
        /// </summary>
        void IFormTranslationCheck.Hide()
        {
            base.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            base.Close();
        }

        private void SetComboBackground(ComboBoxEdit combo)
        {
            // A red background flags a selected cord whose FromCosmos is false. Every other case
            // resets the background to white, so it clears when the selection changes.
            combo.Properties.Appearance.BackColor = ((combo?.SelectedItem as PickListItem)?.FromCosmos == false)
                ? Color.FromArgb(0xff, 0x80, 0x80)
                : Color.White;
        }

        /// <summary>
        /// Shows the form without a modal loop. The view number is not used, since
        /// GetNumTranslationViews reports only one.
        /// </summary>
        public void ShowTranslationView(int view)
        {
            base.Show();
        }

        /// <summary>
        /// Reads and writes the base form's Location through the interface.
        /// </summary>
        Point IFormTranslationCheck.Location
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
    }
}
