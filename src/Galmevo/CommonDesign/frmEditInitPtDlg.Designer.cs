namespace Galmevo.CommonDesign
{
  partial class frmEditInitPtDlg
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditInitPtDlg));
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.btnOK = new DevExpress.XtraEditors.SimpleButton();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.cbxPrimer = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.editNumPrimers = new DevExpress.XtraEditors.SpinEdit();
      this.cbxIS = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.editDelay = new DevExpress.XtraEditors.SpinEdit();
      this.labUnknownDelay = new DevExpress.XtraEditors.LabelControl();
      this.btnDeprogram = new DevExpress.XtraEditors.SimpleButton();
      this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
      this.cbxDRX = new DevExpress.XtraEditors.ComboBoxEdit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxPrimer.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.editNumPrimers.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxIS.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.editDelay.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxDRX.Properties)).BeginInit();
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
      // labelControl3
      // 
      this.labelControl3.Appearance.Options.UseTextOptions = true;
      this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(this.labelControl3, "labelControl3");
      this.labelControl3.Name = "labelControl3";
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
      this.cbxPrimer.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.cbxPrimer.SelectedIndexChanged += new System.EventHandler(this.cbxPrimer_SelectedIndexChanged);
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
      this.editNumPrimers.Properties.DisplayFormat.FormatString = "N00";
      this.editNumPrimers.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.editNumPrimers.Properties.EditFormat.FormatString = "N00";
      this.editNumPrimers.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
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
      // 
      // cbxIS
      // 
      resources.ApplyResources(this.cbxIS, "cbxIS");
      this.cbxIS.Name = "cbxIS";
      this.cbxIS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxIS.Properties.Buttons"))))});
      this.cbxIS.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      // 
      // labelControl4
      // 
      this.labelControl4.Appearance.Options.UseTextOptions = true;
      this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(this.labelControl4, "labelControl4");
      this.labelControl4.Name = "labelControl4";
      // 
      // editDelay
      // 
      resources.ApplyResources(this.editDelay, "editDelay");
      this.editDelay.Name = "editDelay";
      this.editDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.editDelay.Properties.DisplayFormat.FormatString = "F0";
      this.editDelay.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.editDelay.Properties.EditFormat.FormatString = "F0";
      this.editDelay.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.editDelay.Properties.IsFloatValue = false;
      this.editDelay.Properties.Mask.EditMask = resources.GetString("editDelay.Properties.Mask.EditMask");
      this.editDelay.Properties.MaxValue = new decimal(new int[] {
            100000,
            0,
            0,
            0});
      this.editDelay.Tag = "DELAY_TIME";
      this.editDelay.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.editDelay_Spin);
      // 
      // labUnknownDelay
      // 
      this.labUnknownDelay.Appearance.BackColor = System.Drawing.Color.White;
      this.labUnknownDelay.Appearance.Options.UseBackColor = true;
      this.labUnknownDelay.Appearance.Options.UseTextOptions = true;
      this.labUnknownDelay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      resources.ApplyResources(this.labUnknownDelay, "labUnknownDelay");
      this.labUnknownDelay.Name = "labUnknownDelay";
      this.labUnknownDelay.Click += new System.EventHandler(this.labUnknownDelay_Click);
      // 
      // btnDeprogram
      // 
      resources.ApplyResources(this.btnDeprogram, "btnDeprogram");
      this.btnDeprogram.Name = "btnDeprogram";
      this.btnDeprogram.Click += new System.EventHandler(this.simpleButton1_Click);
      // 
      // labelControl5
      // 
      this.labelControl5.Appearance.Options.UseTextOptions = true;
      this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(this.labelControl5, "labelControl5");
      this.labelControl5.Name = "labelControl5";
      // 
      // cbxDRX
      // 
      resources.ApplyResources(this.cbxDRX, "cbxDRX");
      this.cbxDRX.Name = "cbxDRX";
      this.cbxDRX.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit1.Properties.Buttons"))))});
      this.cbxDRX.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      // 
      // frmEditInitPtDlg
      // 
      this.AcceptButton = this.btnOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.labelControl5);
      this.Controls.Add(this.cbxDRX);
      this.Controls.Add(this.btnDeprogram);
      this.Controls.Add(this.labUnknownDelay);
      this.Controls.Add(this.labelControl4);
      this.Controls.Add(this.editDelay);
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
      this.Name = "frmEditInitPtDlg";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditInitPtDlg_FormClosing);
      this.Load += new System.EventHandler(this.frmEditInitPtDlg_Load);
      this.Shown += new System.EventHandler(this.frmEditInitPtDlg_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.cbxPrimer.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.editNumPrimers.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxIS.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.editDelay.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxDRX.Properties)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.ComboBoxEdit cbxPrimer;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.SpinEdit editNumPrimers;
    private DevExpress.XtraEditors.ComboBoxEdit cbxIS;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.SpinEdit editDelay;
    private DevExpress.XtraEditors.LabelControl labUnknownDelay;
    private DevExpress.XtraEditors.SimpleButton btnDeprogram;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private DevExpress.XtraEditors.ComboBoxEdit cbxDRX;

  }
}
