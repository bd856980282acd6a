using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Galmevo.SPCommon.Forms
{
    partial class frmFlyrockReportProperties
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            groupControl4 = new GroupControl();
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            gridColumnTitle = new GridColumn();
            gridColumnName = new GridColumn();
            gridColumnPhone = new GridColumn();
            groupControl2 = new GroupControl();
            spinSafetyFactor3 = new SpinEdit();
            spinSafetyFactor2 = new SpinEdit();
            labelControl8 = new LabelControl();
            spinSafetyFactor = new SpinEdit();
            labelHeading = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(groupControl4)).BeginInit();
            groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(groupControl2)).BeginInit();
            groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(spinSafetyFactor3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(spinSafetyFactor2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(spinSafetyFactor.Properties)).BeginInit();
            SuspendLayout();
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new System.Drawing.Point(239, 368);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 0;
            btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(320, 368);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            // 
            // groupControl4
            // 
            groupControl4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            groupControl4.Controls.Add(gridControl1);
            groupControl4.Location = new System.Drawing.Point(12, 146);
            groupControl4.Name = "groupControl4";
            groupControl4.Size = new System.Drawing.Size(383, 203);
            groupControl4.TabIndex = 33;
            groupControl4.Text = "Contacts";
            // 
            // gridControl1
            // 
            gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            gridControl1.Location = new System.Drawing.Point(2, 23);
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.Size = new System.Drawing.Size(379, 178);
            gridControl1.TabIndex = 0;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new GridColumn[] { gridColumnTitle, gridColumnName, gridColumnPhone });
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsCustomization.AllowColumnMoving = false;
            gridView1.OptionsCustomization.AllowColumnResizing = false;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsCustomization.AllowGroup = false;
            gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            gridView1.OptionsCustomization.AllowSort = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            gridView1.OptionsView.ShowIndicator = false;
            // 
            // gridColumnTitle
            // 
            gridColumnTitle.Caption = "Title";
            gridColumnTitle.FieldName = "Title";
            gridColumnTitle.Name = "gridColumnTitle";
            gridColumnTitle.OptionsColumn.AllowEdit = false;
            gridColumnTitle.OptionsColumn.ReadOnly = true;
            gridColumnTitle.Visible = true;
            gridColumnTitle.VisibleIndex = 0;
            // 
            // gridColumnName
            // 
            gridColumnName.Caption = "Name";
            gridColumnName.FieldName = "Name";
            gridColumnName.Name = "gridColumnName";
            gridColumnName.Visible = true;
            gridColumnName.VisibleIndex = 1;
            // 
            // gridColumnPhone
            // 
            gridColumnPhone.Caption = "Phone";
            gridColumnPhone.FieldName = "PhoneNumber";
            gridColumnPhone.Name = "gridColumnPhone";
            gridColumnPhone.Visible = true;
            gridColumnPhone.VisibleIndex = 2;
            // 
            // groupControl2
            // 
            groupControl2.Controls.Add(spinSafetyFactor3);
            groupControl2.Controls.Add(spinSafetyFactor2);
            groupControl2.Controls.Add(labelControl8);
            groupControl2.Controls.Add(spinSafetyFactor);
            groupControl2.Location = new System.Drawing.Point(12, 62);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new System.Drawing.Size(383, 65);
            groupControl2.TabIndex = 32;
            groupControl2.Text = "Report markout options";
            // 
            // spinSafetyFactor3
            // 
            spinSafetyFactor3.EditValue = new decimal(new int[] { 4, 0, 0, 0 });
            spinSafetyFactor3.Location = new System.Drawing.Point(308, 32);
            spinSafetyFactor3.Name = "spinSafetyFactor3";
            spinSafetyFactor3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            spinSafetyFactor3.Properties.MaxValue = new decimal(new int[] { 10, 0, 0, 0 });
            spinSafetyFactor3.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            spinSafetyFactor3.Size = new System.Drawing.Size(60, 20);
            spinSafetyFactor3.TabIndex = 24;
            spinSafetyFactor3.ToolTip = "Multiplication factor for exclusion zone. Based on maximum calculated flyrock distance in any given direction";
            // 
            // spinSafetyFactor2
            // 
            spinSafetyFactor2.EditValue = new decimal(new int[] { 2, 0, 0, 0 });
            spinSafetyFactor2.Location = new System.Drawing.Point(226, 32);
            spinSafetyFactor2.Name = "spinSafetyFactor2";
            spinSafetyFactor2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            spinSafetyFactor2.Properties.MaxValue = new decimal(new int[] { 10, 0, 0, 0 });
            spinSafetyFactor2.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            spinSafetyFactor2.Size = new System.Drawing.Size(60, 20);
            spinSafetyFactor2.TabIndex = 23;
            spinSafetyFactor2.ToolTip = "Multiplication factor for exclusion zone. Based on maximum calculated flyrock distance in any given direction";
            // 
            // labelControl8
            // 
            labelControl8.Location = new System.Drawing.Point(9, 35);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new System.Drawing.Size(64, 13);
            labelControl8.TabIndex = 22;
            labelControl8.Text = "Safety factor";
            // 
            // spinSafetyFactor
            // 
            spinSafetyFactor.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            spinSafetyFactor.Location = new System.Drawing.Point(144, 32);
            spinSafetyFactor.Name = "spinSafetyFactor";
            spinSafetyFactor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            spinSafetyFactor.Properties.MaxValue = new decimal(new int[] { 10, 0, 0, 0 });
            spinSafetyFactor.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            spinSafetyFactor.Size = new System.Drawing.Size(60, 20);
            spinSafetyFactor.TabIndex = 21;
            spinSafetyFactor.ToolTip = "Multiplication factor for exclusion zone. Based on maximum calculated flyrock distance in any given direction";
            // 
            // labelHeading
            // 
            labelHeading.Appearance.Options.UseTextOptions = true;
            labelHeading.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelHeading.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            labelHeading.Location = new System.Drawing.Point(12, 9);
            labelHeading.Name = "labelHeading";
            labelHeading.Size = new System.Drawing.Size(383, 31);
            labelHeading.TabIndex = 31;
            labelHeading.Text = "The following inputs apply to the exclusion area report. To make changes to the exclusion area inputs in the main tool, please close this window.";
            // 
            // frmFlyrockReportProperties
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(407, 403);
            Controls.Add(groupControl4);
            Controls.Add(groupControl2);
            Controls.Add(labelHeading);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            IconOptions.ShowIcon = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmFlyrockReportProperties";
            ShowInTaskbar = false;
            Text = "Exclusion Zone Report Properties";
            FormClosing += frmFlyrockReportProperties_FormClosing;
            Load += frmFlyrockReportProperties_Load;
            ((System.ComponentModel.ISupportInitialize)(groupControl4)).EndInit();
            groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(groupControl2)).EndInit();
            groupControl2.ResumeLayout(false);
            groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(spinSafetyFactor3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(spinSafetyFactor2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(spinSafetyFactor.Properties)).EndInit();
            ResumeLayout(false);

        }

        #endregion

        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private GroupControl groupControl4;
        private GridControl gridControl1;
        private GridView gridView1;
        private GridColumn gridColumnTitle;
        private GridColumn gridColumnName;
        private GridColumn gridColumnPhone;
        private GroupControl groupControl2;
        private SpinEdit spinSafetyFactor;
        private LabelControl labelControl8;
        private SpinEdit spinSafetyFactor2;
        private LabelControl labelHeading;
        private SpinEdit spinSafetyFactor3;
    }
}
