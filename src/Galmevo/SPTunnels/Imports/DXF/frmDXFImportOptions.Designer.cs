namespace Galmevo.SPTunnels.Imports.DXF
{
    partial class frmDXFImportOptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDXFImportOptions));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.spinMinDist = new DevExpress.XtraEditors.SpinEdit();
            this.labelUnitStr = new DevExpress.XtraEditors.LabelControl();
            this.checkGroupPoints = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.spinScaleFactor = new DevExpress.XtraEditors.SpinEdit();
            this.radioReaderType = new DevExpress.XtraEditors.RadioGroup();
            this.checkGroupPolylines = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.spinMinDist.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkGroupPoints.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinScaleFactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioReaderType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkGroupPolylines.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // spinMinDist
            // 
            resources.ApplyResources(this.spinMinDist, "spinMinDist");
            this.spinMinDist.Name = "spinMinDist";
            this.spinMinDist.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinMinDist.Properties.Buttons"))))});
            this.spinMinDist.Properties.DisplayFormat.FormatString = "f1";
            this.spinMinDist.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinMinDist.Properties.EditFormat.FormatString = "f1";
            this.spinMinDist.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinMinDist.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinMinDist.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // labelUnitStr
            // 
            resources.ApplyResources(this.labelUnitStr, "labelUnitStr");
            this.labelUnitStr.Name = "labelUnitStr";
            // 
            // checkGroupPoints
            // 
            resources.ApplyResources(this.checkGroupPoints, "checkGroupPoints");
            this.checkGroupPoints.Name = "checkGroupPoints";
            this.checkGroupPoints.Properties.Caption = resources.GetString("checkGroupPoints.Properties.Caption");
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // spinScaleFactor
            // 
            resources.ApplyResources(this.spinScaleFactor, "spinScaleFactor");
            this.spinScaleFactor.Name = "spinScaleFactor";
            this.spinScaleFactor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinScaleFactor.Properties.Buttons"))))});
            this.spinScaleFactor.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.spinScaleFactor.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            // 
            // radioReaderType
            // 
            resources.ApplyResources(this.radioReaderType, "radioReaderType");
            this.radioReaderType.Name = "radioReaderType";
            this.radioReaderType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioReaderType.Properties.Appearance.Options.UseBackColor = true;
            this.radioReaderType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioReaderType.Properties.Items"), resources.GetString("radioReaderType.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioReaderType.Properties.Items2"), resources.GetString("radioReaderType.Properties.Items3"))});
            // 
            // checkGroupPolylines
            // 
            resources.ApplyResources(this.checkGroupPolylines, "checkGroupPolylines");
            this.checkGroupPolylines.Name = "checkGroupPolylines";
            this.checkGroupPolylines.Properties.Caption = resources.GetString("checkGroupPolylines.Properties.Caption");
            // 
            // frmDXFImportOptions
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.checkGroupPolylines);
            this.Controls.Add(this.radioReaderType);
            this.Controls.Add(this.spinScaleFactor);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.checkGroupPoints);
            this.Controls.Add(this.labelUnitStr);
            this.Controls.Add(this.spinMinDist);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDXFImportOptions";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDXFExportOptions_FormClosing);
            this.Load += new System.EventHandler(this.frmDXFExportOptions_Load);
            this.Shown += new System.EventHandler(this.frmDXFImportOptions_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.spinMinDist.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkGroupPoints.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinScaleFactor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioReaderType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkGroupPolylines.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SpinEdit spinMinDist;
        private DevExpress.XtraEditors.LabelControl labelUnitStr;
        private DevExpress.XtraEditors.CheckEdit checkGroupPoints;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SpinEdit spinScaleFactor;
        private DevExpress.XtraEditors.RadioGroup radioReaderType;
        private DevExpress.XtraEditors.CheckEdit checkGroupPolylines;
    }
}
