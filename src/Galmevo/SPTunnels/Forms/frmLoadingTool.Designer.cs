namespace Galmevo.SPTunnels.Forms {
    partial class frmLoadingTool {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLoadingTool));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.checkRetainExistingTiming = new DevExpress.XtraEditors.CheckEdit();
            this.btnEmpty = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditHole = new DevExpress.XtraEditors.SimpleButton();
            this.btnReleaseHole = new DevExpress.XtraEditors.SimpleButton();
            this.btnApplyRules = new DevExpress.XtraEditors.SimpleButton();
            this.btnEmptyAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditLoading = new DevExpress.XtraEditors.SimpleButton();
            this.btnLoadAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrev = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.cbxHoleID = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ucLoadingEditor1 = new Galmevo.CommonDesign.ucLoadingEditor();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkRetainExistingTiming.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxHoleID.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.checkRetainExistingTiming);
            this.panelControl1.Controls.Add(this.btnEmpty);
            this.panelControl1.Controls.Add(this.btnEditHole);
            this.panelControl1.Controls.Add(this.btnReleaseHole);
            this.panelControl1.Controls.Add(this.btnApplyRules);
            this.panelControl1.Controls.Add(this.btnEmptyAll);
            this.panelControl1.Controls.Add(this.btnEditLoading);
            this.panelControl1.Controls.Add(this.btnLoadAll);
            this.panelControl1.Controls.Add(this.btnPrev);
            this.panelControl1.Controls.Add(this.btnNext);
            this.panelControl1.Controls.Add(this.cbxHoleID);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // checkRetainExistingTiming
            // 
            resources.ApplyResources(this.checkRetainExistingTiming, "checkRetainExistingTiming");
            this.checkRetainExistingTiming.Name = "checkRetainExistingTiming";
            this.checkRetainExistingTiming.Properties.Caption = resources.GetString("checkRetainExistingTiming.Properties.Caption");
            // 
            // btnEmpty
            // 
            resources.ApplyResources(this.btnEmpty, "btnEmpty");
            this.btnEmpty.Name = "btnEmpty";
            this.btnEmpty.Click += new System.EventHandler(this.btnEmpty_Click);
            // 
            // btnEditHole
            // 
            resources.ApplyResources(this.btnEditHole, "btnEditHole");
            this.btnEditHole.Name = "btnEditHole";
            this.btnEditHole.Click += new System.EventHandler(this.btnEditHole_Click);
            // 
            // btnReleaseHole
            // 
            resources.ApplyResources(this.btnReleaseHole, "btnReleaseHole");
            this.btnReleaseHole.Name = "btnReleaseHole";
            // 
            // btnApplyRules
            // 
            resources.ApplyResources(this.btnApplyRules, "btnApplyRules");
            this.btnApplyRules.Name = "btnApplyRules";
            this.btnApplyRules.Click += new System.EventHandler(this.btnApplyRules_Click);
            // 
            // btnEmptyAll
            // 
            resources.ApplyResources(this.btnEmptyAll, "btnEmptyAll");
            this.btnEmptyAll.Name = "btnEmptyAll";
            this.btnEmptyAll.Click += new System.EventHandler(this.btnEmptyAll_Click);
            // 
            // btnEditLoading
            // 
            resources.ApplyResources(this.btnEditLoading, "btnEditLoading");
            this.btnEditLoading.Name = "btnEditLoading";
            this.btnEditLoading.Click += new System.EventHandler(this.btnEditLoading_Click);
            // 
            // btnLoadAll
            // 
            resources.ApplyResources(this.btnLoadAll, "btnLoadAll");
            this.btnLoadAll.Name = "btnLoadAll";
            this.btnLoadAll.Click += new System.EventHandler(this.btnLoadAll_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Image = global::Galmevo.SPTunnels.Properties.Resources.OR2746_icons_Polyline_previous;
            resources.ApplyResources(this.btnPrev, "btnPrev");
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Image = global::Galmevo.SPTunnels.Properties.Resources.OR2746_icons_Polyline_next;
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // cbxHoleID
            // 
            resources.ApplyResources(this.cbxHoleID, "cbxHoleID");
            this.cbxHoleID.Name = "cbxHoleID";
            this.cbxHoleID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxHoleID.Properties.Buttons"))))});
            this.cbxHoleID.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxHoleID.SelectedIndexChanged += new System.EventHandler(this.cbxHoleID_SelectedIndexChanged);
            // 
            // ucLoadingEditor1
            // 
            this.ucLoadingEditor1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("ucLoadingEditor1.Appearance.BackColor")));
            this.ucLoadingEditor1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.ucLoadingEditor1, "ucLoadingEditor1");
            this.ucLoadingEditor1.ExplChoices = "";
            this.ucLoadingEditor1.ISChoices = "";
            this.ucLoadingEditor1.Name = "ucLoadingEditor1";
            // 
            // frmLoadingTool
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucLoadingEditor1);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmLoadingTool";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmLoadingTool_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLoadingTool_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkRetainExistingTiming.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxHoleID.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnPrev;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.ComboBoxEdit cbxHoleID;
        private Galmevo.CommonDesign.ucLoadingEditor ucLoadingEditor1;
        private DevExpress.XtraEditors.SimpleButton btnEmptyAll;
        private DevExpress.XtraEditors.SimpleButton btnEditLoading;
        private DevExpress.XtraEditors.SimpleButton btnLoadAll;
        private DevExpress.XtraEditors.SimpleButton btnApplyRules;
        private DevExpress.XtraEditors.SimpleButton btnEditHole;
        private DevExpress.XtraEditors.SimpleButton btnReleaseHole;
        private DevExpress.XtraEditors.SimpleButton btnEmpty;
        private DevExpress.XtraEditors.CheckEdit checkRetainExistingTiming;
    }
}
