using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.IkonDigital
{
    public partial class frmIkonDigitalSelectSite
    {
        private IContainer components = null;

        private SimpleButton btnClose;
        private ComboBoxEdit cbxSites;
        private LabelControl lblSite;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
        private SimpleButton btnExportPlan;

        private LabelControl labelControl1;
        private LabelControl labelAssignedSite;

        private LabelControl labelPlanName;
        private LabelControl labelControl3;
        private LabelControl labelSiteType;
        private LabelControl labelControl5;
        private LabelControl labelEnterPlanName;
        private TextEdit textPlanName;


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
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.cbxSites = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblSite = new DevExpress.XtraEditors.LabelControl();
            this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Galmevo.SPCommon.Forms.frmWaitDialog), true, true);
            this.btnExportPlan = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelAssignedSite = new DevExpress.XtraEditors.LabelControl();
            this.labelPlanName = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelSiteType = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelEnterPlanName = new DevExpress.XtraEditors.LabelControl();
            this.textPlanName = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSites.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textPlanName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(298, 191);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            // 
            // cbxSites
            // 
            this.cbxSites.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxSites.Location = new System.Drawing.Point(109, 48);
            this.cbxSites.Name = "cbxSites";
            this.cbxSites.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxSites.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxSites.Size = new System.Drawing.Size(264, 20);
            this.cbxSites.TabIndex = 8;
            this.cbxSites.SelectedIndexChanged += new System.EventHandler(this.cbxSites_SelectedIndexChanged);
            // 
            // lblSite
            // 
            this.lblSite.Location = new System.Drawing.Point(16, 51);
            this.lblSite.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblSite.Name = "lblSite";
            this.lblSite.Size = new System.Drawing.Size(49, 13);
            this.lblSite.TabIndex = 7;
            this.lblSite.Text = "Select site";
            // 
            // splashScreenManager
            // 
            this.splashScreenManager.ClosingDelay = 500;
            // 
            // btnExportPlan
            // 
            this.btnExportPlan.Location = new System.Drawing.Point(264, 148);
            this.btnExportPlan.Name = "btnExportPlan";
            this.btnExportPlan.Size = new System.Drawing.Size(109, 23);
            this.btnExportPlan.TabIndex = 9;
            this.btnExportPlan.Text = "Export plan";
            this.btnExportPlan.Click += new System.EventHandler(this.btnExportPlan_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(16, 11);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(47, 13);
            this.labelControl1.TabIndex = 12;
            this.labelControl1.Text = "Site name";
            // 
            // labelAssignedSite
            // 
            this.labelAssignedSite.Location = new System.Drawing.Point(109, 11);
            this.labelAssignedSite.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelAssignedSite.Name = "labelAssignedSite";
            this.labelAssignedSite.Size = new System.Drawing.Size(78, 13);
            this.labelAssignedSite.TabIndex = 13;
            this.labelAssignedSite.Text = "No site assigned";
            // 
            // labelPlanName
            // 
            this.labelPlanName.Location = new System.Drawing.Point(109, 106);
            this.labelPlanName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelPlanName.Name = "labelPlanName";
            this.labelPlanName.Size = new System.Drawing.Size(83, 13);
            this.labelPlanName.TabIndex = 15;
            this.labelPlanName.Text = "Not uploaded yet";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(16, 106);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(49, 13);
            this.labelControl3.TabIndex = 14;
            this.labelControl3.Text = "Plan name";
            // 
            // labelSiteType
            // 
            this.labelSiteType.Location = new System.Drawing.Point(109, 30);
            this.labelSiteType.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelSiteType.Name = "labelSiteType";
            this.labelSiteType.Size = new System.Drawing.Size(78, 13);
            this.labelSiteType.TabIndex = 16;
            this.labelSiteType.Text = "No site assigned";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(16, 30);
            this.labelControl5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(43, 13);
            this.labelControl5.TabIndex = 17;
            this.labelControl5.Text = "Site type";
            // 
            // labelEnterPlanName
            // 
            this.labelEnterPlanName.Location = new System.Drawing.Point(16, 126);
            this.labelEnterPlanName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelEnterPlanName.Name = "labelEnterPlanName";
            this.labelEnterPlanName.Size = new System.Drawing.Size(78, 13);
            this.labelEnterPlanName.TabIndex = 19;
            this.labelEnterPlanName.Text = "Enter plan name";
            // 
            // textPlanName
            // 
            this.textPlanName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textPlanName.CausesValidation = false;
            this.textPlanName.Location = new System.Drawing.Point(109, 123);
            this.textPlanName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textPlanName.Name = "textPlanName";
            this.textPlanName.Properties.EditValueChangedDelay = 750;
            this.textPlanName.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.textPlanName.Properties.MaxLength = 50;
            this.textPlanName.Properties.NullValuePrompt = "Specify a name for the BlastIQ plan...";
            this.textPlanName.Size = new System.Drawing.Size(264, 20);
            this.textPlanName.TabIndex = 20;
            this.textPlanName.EditValueChanged += new System.EventHandler(this.textPlanName_EditValueChanged);
            // 
            // frmIkonDigitalSelectSite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(385, 226);
            this.Controls.Add(this.textPlanName);
            this.Controls.Add(this.labelEnterPlanName);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.labelSiteType);
            this.Controls.Add(this.labelPlanName);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelAssignedSite);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnExportPlan);
            this.Controls.Add(this.cbxSites);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmIkonDigitalSelectSite";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "i-kon Digital select site";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmIkonDigitalSelectSite_FormClosing);
            this.Load += new System.EventHandler(this.frmIkonDigitalSelectSite_Load);
            this.Shown += new System.EventHandler(this.frmIkonDigitalSelectSite_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cbxSites.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textPlanName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
