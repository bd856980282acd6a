namespace Galmevo.SPTunnels.Forms
{
    partial class frmEditWorldCoordinates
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditWorldCoordinates));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.checkUseLocalCoordinates = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelProjectLineLength = new DevExpress.XtraEditors.LabelControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnImportCsv = new DevExpress.XtraEditors.SimpleButton();
            this.btnImportDxf = new DevExpress.XtraEditors.SimpleButton();
            this.btnImportBever = new DevExpress.XtraEditors.SimpleButton();
            this.btnExportCsv = new DevExpress.XtraEditors.SimpleButton();
            this.btnImportSurpac = new DevExpress.XtraEditors.SimpleButton();
            this.btnReverseLine = new DevExpress.XtraEditors.SimpleButton();
            this.editStartingChainage = new DevExpress.XtraEditors.SpinEdit();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.checkUseLocalCoordinates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editStartingChainage.Properties)).BeginInit();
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
            // checkUseLocalCoordinates
            // 
            resources.ApplyResources(this.checkUseLocalCoordinates, "checkUseLocalCoordinates");
            this.checkUseLocalCoordinates.Name = "checkUseLocalCoordinates";
            this.checkUseLocalCoordinates.Properties.Caption = resources.GetString("checkUseLocalCoordinates.Properties.Caption");
            this.checkUseLocalCoordinates.CheckedChanged += new System.EventHandler(this.checkUseLocalCoordinates_CheckedChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl4.Appearance.ForeColor")));
            this.labelControl4.Name = "labelControl4";
            // 
            // labelProjectLineLength
            // 
            resources.ApplyResources(this.labelProjectLineLength, "labelProjectLineLength");
            this.labelProjectLineLength.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelProjectLineLength.Appearance.ForeColor")));
            this.labelProjectLineLength.Name = "labelProjectLineLength";
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.DisplayFormat.FormatString = "F1";
            this.gridColumn1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn1.FieldName = "RealX";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Tag = "COORD";
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.DisplayFormat.FormatString = "F1";
            this.gridColumn2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn2.FieldName = "RealY";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Tag = "COORD";
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.DisplayFormat.FormatString = "F1";
            this.gridColumn3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn3.FieldName = "RealZ";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Tag = "COORD";
            // 
            // btnImportCsv
            // 
            resources.ApplyResources(this.btnImportCsv, "btnImportCsv");
            this.btnImportCsv.Name = "btnImportCsv";
            this.btnImportCsv.Click += new System.EventHandler(this.btnImportCsv_Click);
            // 
            // btnImportDxf
            // 
            resources.ApplyResources(this.btnImportDxf, "btnImportDxf");
            this.btnImportDxf.Name = "btnImportDxf";
            this.btnImportDxf.Click += new System.EventHandler(this.btnImportDxf_Click);
            // 
            // btnImportBever
            // 
            resources.ApplyResources(this.btnImportBever, "btnImportBever");
            this.btnImportBever.Name = "btnImportBever";
            this.btnImportBever.Click += new System.EventHandler(this.btnImportBever_Click);
            // 
            // btnExportCsv
            // 
            resources.ApplyResources(this.btnExportCsv, "btnExportCsv");
            this.btnExportCsv.Name = "btnExportCsv";
            this.btnExportCsv.Click += new System.EventHandler(this.btnExportCsv_Click);
            // 
            // btnImportSurpac
            // 
            resources.ApplyResources(this.btnImportSurpac, "btnImportSurpac");
            this.btnImportSurpac.Name = "btnImportSurpac";
            this.btnImportSurpac.Click += new System.EventHandler(this.btnImportSurpac_Click);
            // 
            // btnReverseLine
            // 
            resources.ApplyResources(this.btnReverseLine, "btnReverseLine");
            this.btnReverseLine.Name = "btnReverseLine";
            this.btnReverseLine.Click += new System.EventHandler(this.btnReverseLine_Click);
            // 
            // editStartingChainage
            // 
            resources.ApplyResources(this.editStartingChainage, "editStartingChainage");
            this.editStartingChainage.Name = "editStartingChainage";
            this.editStartingChainage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editStartingChainage.Tag = "COORD";
            // 
            // labelUnitStr1
            // 
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // frmEditWorldCoordinates
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.editStartingChainage);
            this.Controls.Add(this.labelUnitStr1);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.btnReverseLine);
            this.Controls.Add(this.btnImportSurpac);
            this.Controls.Add(this.btnExportCsv);
            this.Controls.Add(this.btnImportBever);
            this.Controls.Add(this.btnImportDxf);
            this.Controls.Add(this.btnImportCsv);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.labelProjectLineLength);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.checkUseLocalCoordinates);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditWorldCoordinates";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditWorldCoordinates_FormClosing);
            this.Load += new System.EventHandler(this.frmEditWorldCoordinates_Load);
            ((System.ComponentModel.ISupportInitialize)(this.checkUseLocalCoordinates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editStartingChainage.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.CheckEdit checkUseLocalCoordinates;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelProjectLineLength;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.SimpleButton btnImportCsv;
        private DevExpress.XtraEditors.SimpleButton btnImportDxf;
        private DevExpress.XtraEditors.SimpleButton btnImportBever;
        private DevExpress.XtraEditors.SimpleButton btnExportCsv;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraEditors.SimpleButton btnImportSurpac;
        private DevExpress.XtraEditors.SimpleButton btnReverseLine;
        private DevExpress.XtraEditors.SpinEdit editStartingChainage;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
    }
}
