/*
 * Two modal pickers sit behind static Execute methods: one chooses an explosive with a charge
 * length and pillow and decoupled flags, the other chooses an initiation system, an optional
 * primer and a primer count. Execute creates the form, shows it modally, reads the controls only
 * after OK, and then disposes the form. Load fills the combos from pick lists on
 * BlastContext.Context. A FormClosing handler that is not cancelling saves the window prefs and
 * refuses to close while the main combo has no selection. Items whose FromCosmos is false are
 * drawn with a red tint and a trailing red X.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.RMLibrary;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using SHOTPlus.Services;

namespace Galmevo.CommonDesign
{
    public class frmPickExplDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Remembers the dialog's position and size: RememberForm is called in Load and Save in
        /// FormClosing, but only when the dialog is not cancelled.
        /// </summary>
        UserInterfacePrefsMgr _UIPrefs;

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.ComboBoxEdit cbxExplosive;
        private DevExpress.XtraEditors.CheckEdit chkPillow;
        private DevExpress.XtraEditors.SpinEdit editLength;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit chkDecoupled;
        /// <summary>
        /// Built in Load and copied into cbxExplosive's items, which Execute and the
        /// SelectedIndexChanged handler then read.
        /// </summary>
        PickList                            _ExplPicklist;

        /// <summary>
        /// The out values are reset before the dialog opens, so a cancel returns false with empty
        /// or zero outputs. On OK the length is passed through UnitsMgr.ConvertExternal from the
        /// unit shown beside the spin box, and decoupled is true only when the box is both enabled
        /// and checked.
        /// </summary>
        public static bool Execute( System.Windows.Forms.IWin32Window owner, out string rid, out double length, out bool isPillow, out bool isDecouped)
        {
            using (frmPickExplDlg dlg = new frmPickExplDlg())
            {
                rid       = "";
                length    = 0;
                isPillow  = false;
                isDecouped = false;
                if (dlg.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                {
                    // Safe to dereference here because FormClosing refuses an OK close while
                    // SelectedIndex is below zero.
                    rid      = (dlg.cbxExplosive.SelectedItem as PickListItem).XRID;
                    length   = UnitsMgr.ConvertExternal(Convert.ToDouble(dlg.editLength.Value), UnitType.Length);
                    isPillow = dlg.chkPillow.Checked;
                    isDecouped = dlg.chkDecoupled.Enabled && dlg.chkDecoupled.Checked;
                    return true;
                }
                return false;
            }
        }

        public frmPickExplDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr( this);
        }

        private void frmPickExplDlg_Load(object sender, System.EventArgs e)
        {
            // With no context the combo stays empty, so SelectedIndex stays -1 and FormClosing
            // blocks OK with a message.
            if (BlastContext.Context == null) return;

            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            _ExplPicklist = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives, false, false);

            _ExplPicklist.FillList(cbxExplosive.Properties.Items);
            // Selecting index 0 raises SelectedIndexChanged, which sets the decoupled box's
            // enabled state and the combo colour for the first item.
            cbxExplosive.SelectedIndex = 0;

            // The default is one length unit converted to display units and rounded to two places;
            // the designer limits the spin box to 0.1 through 1000.
            editLength.Value  = Math.Round(Convert.ToDecimal(UnitsMgr.Convert(1.0, UnitType.Length)), 2);
            // The label shows the display unit in brackets so the user knows the scale of the spin
            // value.
            labelControl2.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
        }
        private void frmPickExplDlg_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
        }

        private void cbxExplosive_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (BlastContext.Context == null)
                return;

            // SelectedIndex is -1 while nothing is selected, and then there is no item to look up.
            if (cbxExplosive.SelectedIndex < 0)
                return;

            var rid = (cbxExplosive.SelectedItem as PickListItem).XRID;

            // The resource is looked up by the item's XRID and cast to ExplResource, so the
            // explosives pick list must hold only explosive resources.
            ExplResource resource = (ExplResource)BlastContext.Context.Resources.GetResource(rid);

            if (resource == null )
            {
                return;
            }

            // Decoupled is offered only for a packaged product that also supports decoupling; the
            // check state itself is kept as it was, but it is returned on OK only while enabled.
            chkDecoupled.Enabled = resource.Packaged && resource.Decoupled;

            // Recolours the closed combo to match the new selection.
            this.SetComboBackground(sender as DevExpress.XtraEditors.ComboBoxEdit);
        }

        /// <summary>
        /// A cancel closes the dialog at once. Otherwise the prefs are saved before validation, so
        /// they are stored even when the close is refused.
        /// </summary>
        private void frmPickExplDlg_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            _UIPrefs.Save();
            // Check for minimum required input data
            if (cbxExplosive.SelectedIndex < 0)
            {
                XtraMessageBox.Show(Galmevo.CommonDesign.Properties.StrResources.stPlsChooseExpl );
                // Cancelling the close keeps the modal dialog open, so ShowDialog does not return
                // yet.
                e.Cancel = true;
            }
            return;
        }

        /// <summary>
        /// There is a single translation view, and ShowTranslationView ignores its index and shows
        /// the form modelessly.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            base.Show();
        }



        /// <summary>
        /// Only items whose FromCosmos is exactly false are drawn by hand. For a non-PickListItem
        /// the ?. gives null, null == false is false, and the default drawing runs.
        /// </summary>
        private void cbxExplosive_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if ((e.Item as PickListItem)?.FromCosmos == false)
            {
                // An alpha of 31 out of 255 lays a faint red tint over the normal row background.
                using (Brush backgroundBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0)))
                {
                    e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
                }

                var itxt = e.Item.ToString();

                // Display the unknown explosive in black
                e.Graphics.DrawString(itxt, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));

                // And add an 'X' after it.
                e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(itxt, Font).Width + 1, e.Bounds.Y);

                // Marking the event handled stops the combo from drawing the row again over this
                // custom drawing.
                e.Handled = true;
            }
        }



        /// <summary>
        /// Tints the edit box pink when the selected item's FromCosmos is false. No selection or
        /// any other item gives white.
        /// </summary>
        private void SetComboBackground(ComboBoxEdit combo)
        {
            combo.Properties.Appearance.BackColor = (combo?.SelectedItem as PickListItem)?.FromCosmos == false ? Color.FromArgb(255, 128, 128) : Color.White;
        }




        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Galmevo.CommonDesign.frmPickExplDlg));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.cbxExplosive = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkPillow = new DevExpress.XtraEditors.CheckEdit();
            this.editLength = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.chkDecoupled = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxExplosive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPillow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDecoupled.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            // 
            // cbxExplosive
            // 
            resources.ApplyResources(this.cbxExplosive, "cbxExplosive");
            this.cbxExplosive.Name = "cbxExplosive";
            this.cbxExplosive.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxExplosive.Properties.Buttons"))))});
            this.cbxExplosive.SelectedIndexChanged += new System.EventHandler(this.cbxExplosive_SelectedIndexChanged);
            this.cbxExplosive.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxExplosive_DrawItem);
            // 
            // chkPillow
            // 
            resources.ApplyResources(this.chkPillow, "chkPillow");
            this.chkPillow.Name = "chkPillow";
            this.chkPillow.Properties.Caption = resources.GetString("chkPillow.Properties.Caption");
            // 
            // editLength
            // 
            resources.ApplyResources(this.editLength, "editLength");
            this.editLength.Name = "editLength";
            this.editLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editLength.Properties.Mask.EditMask = resources.GetString("editLength.Properties.Mask.EditMask");
            this.editLength.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.editLength.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // chkDecoupled
            // 
            resources.ApplyResources(this.chkDecoupled, "chkDecoupled");
            this.chkDecoupled.Name = "chkDecoupled";
            this.chkDecoupled.Properties.Caption = resources.GetString("chkDecoupled.Properties.Caption");
            // 
            // frmPickExplDlg
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.chkDecoupled);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.editLength);
            this.Controls.Add(this.chkPillow);
            this.Controls.Add(this.cbxExplosive);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPickExplDlg";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPickExplDlg_FormClosing);
            this.Load += new System.EventHandler(this.frmPickExplDlg_Load);
            this.Shown += new System.EventHandler(this.frmPickExplDlg_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cbxExplosive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPillow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDecoupled.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// These explicit interface members forward to the base Form, so the translation check can
        /// hide, close and move the dialog.
        /// </summary>
        void IFormTranslationCheck.Hide()
        {
            base.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            base.Close();
        }

        Point IFormTranslationCheck.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }
    }

    /// <summary>
    /// Modal dialog that picks an in-hole initiation system, an optional primer and a primer count.
    /// </summary>
    public class frmPickInitPtDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SpinEdit editNumPrimers;
        private DevExpress.XtraEditors.ComboBoxEdit cbxIS;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit cbxPrimer;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        /// <summary>
        /// Filled in Load with in-hole initiation systems only, using three pick-list flags
        /// combined with bitwise OR.
        /// </summary>
        PickList             _ISPicklist;
        /// <summary>
        /// Its flags depend on the PackagedPrimers design setting, which decides whether packaged
        /// primers are offered.
        /// </summary>
        PickList             _PrimerPicklist;

        /// <summary>
        /// Outputs are reset before the dialog shows, so a cancel returns false with empty strings
        /// and zero. On OK the primer may be the inserted none entry, and the count comes from a
        /// spin box limited to 1 through 1000, so it is at least 1 even with no primer.
        /// </summary>
        public static bool Execute( System.Windows.Forms.IWin32Window owner, out string rid, out string primerRID, out int nPrimers)
        {
            using (frmPickInitPtDlg dlg = new frmPickInitPtDlg())
            {
                rid      = "";
                primerRID = "";
                nPrimers = 0;
                if (dlg.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                {
                    rid       = (dlg.cbxIS.SelectedItem as PickListItem).XRID;
                    primerRID = (dlg.cbxPrimer.SelectedItem as PickListItem).XRID;
                    // The spin box has IsFloatValue off, so this decimal to int cast takes a whole
                    // number.
                    nPrimers  = (int)dlg.editNumPrimers.Value;
                    return true;
                }
                return false;
            }
        }

        public frmPickInitPtDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr( this);
        }

        private void frmPickInitPtDlg_Load(object sender, EventArgs e)
        {
            if (BlastContext.Context == null) return;

            _UIPrefs.RememberForm( UIPrefsFormResize.PositionAndSize);

            _ISPicklist = BlastContext.Context.PickLists.GetPickList( RMPickListMgr.GetAnyIS | RMPickListMgr.GetInhole | RMPickListMgr.GetNoPackages, false, false);

            _ISPicklist.FillList(cbxIS.Properties.Items);

            // With PackagedPrimers set, GetIncludePackaged is ORed into the primer flags, which
            // adds packaged primers to the list.
            if (BlastContext.Context != null && BlastContext.Context.BaseDesignData.PackagedPrimers)
                _PrimerPicklist = BlastContext.Context.PickLists.GetPickList( RMPickListMgr.GetPrimers| RMPickListMgr.GetIncludePackaged, false, false);
            else
                _PrimerPicklist = BlastContext.Context.PickLists.GetPickList( RMPickListMgr.GetPrimers, false, false);

            _PrimerPicklist.FillList(cbxPrimer.Properties.Items);
            // A none entry is inserted at index 0 after the fill, so the default selection below
            // picks no primer and a primer stays optional.
            cbxPrimer.Properties.Items.Insert( 0, new PickListItem("< " + Galmevo.CommonDesign.Properties.StrResources.stNone + " >", "", null, "", true, false));
            // Setting both indexes raises their SelectedIndexChanged handlers, which colour each
            // combo for its first item.
            cbxIS.SelectedIndex     = 0;
            cbxPrimer.SelectedIndex = 0;
        }

        private void frmPickInitPtDlg_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
        }

        private void frmPickInitPtDlg_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            _UIPrefs.Save();

            // Only the initiation system is checked, because the primer combo always holds at
            // least the none entry.
            if (cbxIS.SelectedIndex < 0)
            {
                XtraMessageBox.Show(Galmevo.CommonDesign.Properties.StrResources.stPlsChooseIS );
                e.Cancel = true;
            }
            return;
        }

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            base.Show();
        }


        /// <summary>
        /// Draws an item whose FromCosmos is false with a faint red tint and a trailing red X, the
        /// same way the explosive dialog does.
        /// </summary>
        private void cbxIS_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if ((e.Item as PickListItem)?.FromCosmos == false)
            {
                using (Brush backgroundBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0)))
                {
                    e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
                }

                var itxt = e.Item.ToString();

                // Display the unknown item in black
                e.Graphics.DrawString(itxt, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));

                // And add an 'X' after it.
                e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(itxt, Font).Width + 1, e.Bounds.Y);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the same drawing as cbxIS_DrawItem to primer items, including the none entry
        /// when its FromCosmos is false.
        /// </summary>
        private void cbxPrimer_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if ((e.Item as PickListItem)?.FromCosmos == false)
            {
                using (Brush backgroundBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0)))
                {
                    e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
                }

                var itxt = e.Item.ToString();

                // Display the unknown item in black
                e.Graphics.DrawString(itxt, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));

                // And add an 'X' after it.
                e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(itxt, Font).Width + 1, e.Bounds.Y);

                e.Handled = true;
            }
        }

        private void SetComboBackground(ComboBoxEdit combo)
        {
            combo.Properties.Appearance.BackColor = (combo?.SelectedItem as PickListItem)?.FromCosmos == false ? Color.FromArgb(255, 128, 128) : Color.White;
        }

        /// <summary>
        /// Both SelectedIndexChanged handlers recolour the combo that raised the event.
        /// </summary>
        private void cbxIS_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetComboBackground(sender as DevExpress.XtraEditors.ComboBoxEdit);
        }

        private void cbxPrimer_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetComboBackground(sender as DevExpress.XtraEditors.ComboBoxEdit);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Galmevo.CommonDesign.frmPickInitPtDlg));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.editNumPrimers = new DevExpress.XtraEditors.SpinEdit();
            this.cbxIS = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cbxPrimer = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.editNumPrimers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxIS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxPrimer.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // editNumPrimers
            // 
            resources.ApplyResources(this.editNumPrimers, "editNumPrimers");
            this.editNumPrimers.Name = "editNumPrimers";
            this.editNumPrimers.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editNumPrimers.Properties.IsFloatValue = false;
            this.editNumPrimers.Properties.Mask.EditMask = resources.GetString("editNumPrimers.Properties.Mask.EditMask");
            this.editNumPrimers.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.editNumPrimers.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.editNumPrimers.UseWaitCursor = true;
            // 
            // cbxIS
            // 
            resources.ApplyResources(this.cbxIS, "cbxIS");
            this.cbxIS.Name = "cbxIS";
            this.cbxIS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxIS.Properties.Buttons"))))});
            this.cbxIS.SelectedIndexChanged += new System.EventHandler(this.cbxIS_SelectedIndexChanged);
            this.cbxIS.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxIS_DrawItem);
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // cbxPrimer
            // 
            resources.ApplyResources(this.cbxPrimer, "cbxPrimer");
            this.cbxPrimer.Name = "cbxPrimer";
            this.cbxPrimer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxPrimer.Properties.Buttons"))))});
            this.cbxPrimer.SelectedIndexChanged += new System.EventHandler(this.cbxPrimer_SelectedIndexChanged);
            this.cbxPrimer.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxPrimer_DrawItem);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // frmPickInitPtDlg
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.cbxPrimer);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.editNumPrimers);
            this.Controls.Add(this.cbxIS);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPickInitPtDlg";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPickInitPtDlg_FormClosing);
            this.Load += new System.EventHandler(this.frmPickInitPtDlg_Load);
            this.Shown += new System.EventHandler(this.frmPickInitPtDlg_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.editNumPrimers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxIS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxPrimer.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region IFormTranslationCheck members

        /// <summary>
        /// These explicit interface members forward to the base Form for the translation check.
        /// </summary>
        void IFormTranslationCheck.Hide()
        {
            base.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            base.Close();
        }

        Point IFormTranslationCheck.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        #endregion
    }
}
