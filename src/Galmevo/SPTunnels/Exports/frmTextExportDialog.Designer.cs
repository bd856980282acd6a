namespace Galmevo.SPTunnels.Exports
{
    partial class frmTextExportDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTextExportDialog));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnPreview = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.memoHeader = new DevExpress.XtraEditors.MemoEdit();
            this.listboxHeader = new DevExpress.XtraEditors.ListBoxControl();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.treeviewFields = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.checkSelectedOnly = new DevExpress.XtraEditors.CheckEdit();
            this.listboxFields = new DevExpress.XtraEditors.ListBoxControl();
            this.cbDelimiter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnLoadTemplate = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listboxHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeviewFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSelectedOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listboxFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDelimiter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnExport.Name = "btnExport";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnPreview
            // 
            resources.ApplyResources(this.btnPreview, "btnPreview");
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // groupControl2
            // 
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Controls.Add(this.memoHeader);
            this.groupControl2.Controls.Add(this.listboxHeader);
            this.groupControl2.Name = "groupControl2";
            // 
            // memoHeader
            // 
            this.memoHeader.AllowDrop = true;
            resources.ApplyResources(this.memoHeader, "memoHeader");
            this.memoHeader.Name = "memoHeader";
            this.memoHeader.Properties.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("memoHeader.Properties.Appearance.ForeColor")));
            this.memoHeader.Properties.Appearance.Options.UseForeColor = true;
            this.memoHeader.DragDrop += new System.Windows.Forms.DragEventHandler(this.memoEdit1_DragDrop);
            this.memoHeader.DragEnter += new System.Windows.Forms.DragEventHandler(this.memoHeader_DragEnter);
            this.memoHeader.DragOver += new System.Windows.Forms.DragEventHandler(this.memoHeader_DragOver);
            this.memoHeader.Enter += new System.EventHandler(this.memoHeader_Enter);
            this.memoHeader.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.memoHeader_MouseDoubleClick);
            this.memoHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.memoHeader_MouseDown);
            // 
            // listboxHeader
            // 
            this.listboxHeader.AllowDrop = true;
            resources.ApplyResources(this.listboxHeader, "listboxHeader");
            this.listboxHeader.Name = "listboxHeader";
            this.listboxHeader.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listboxHeader_MouseDoubleClick);
            this.listboxHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listboxHeader_MouseDown);
            // 
            // groupControl3
            // 
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.Controls.Add(this.treeviewFields);
            this.groupControl3.Controls.Add(this.checkSelectedOnly);
            this.groupControl3.Controls.Add(this.listboxFields);
            this.groupControl3.Controls.Add(this.cbDelimiter);
            this.groupControl3.Controls.Add(this.labelControl1);
            this.groupControl3.Name = "groupControl3";
            // 
            // treeviewFields
            // 
            resources.ApplyResources(this.treeviewFields, "treeviewFields");
            this.treeviewFields.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.treeviewFields.DataSource = null;
            this.treeviewFields.Name = "treeviewFields";
            this.treeviewFields.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeviewFields.OptionsBehavior.Editable = false;
            this.treeviewFields.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.MouseDownFocused;
            this.treeviewFields.OptionsBehavior.ResizeNodes = false;
            this.treeviewFields.OptionsCustomization.AllowQuickHideColumns = false;
            this.treeviewFields.OptionsFilter.AllowColumnMRUFilterList = false;
            this.treeviewFields.OptionsFilter.AllowFilterEditor = false;
            this.treeviewFields.OptionsFilter.AllowMRUFilterList = false;
            this.treeviewFields.OptionsLayout.AddNewColumns = false;
            this.treeviewFields.OptionsMenu.EnableColumnMenu = false;
            this.treeviewFields.OptionsMenu.EnableFooterMenu = false;
            this.treeviewFields.OptionsMenu.ShowAutoFilterRowItem = false;
            this.treeviewFields.OptionsView.ShowColumns = false;
            this.treeviewFields.OptionsView.ShowIndicator = false;
            this.treeviewFields.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeviewFields_MouseDoubleClick);
            this.treeviewFields.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeviewFields_MouseDown);
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // checkSelectedOnly
            // 
            resources.ApplyResources(this.checkSelectedOnly, "checkSelectedOnly");
            this.checkSelectedOnly.Name = "checkSelectedOnly";
            this.checkSelectedOnly.Properties.Caption = resources.GetString("checkSelectedOnly.Properties.Caption");
            // 
            // listboxFields
            // 
            this.listboxFields.AllowDrop = true;
            resources.ApplyResources(this.listboxFields, "listboxFields");
            this.listboxFields.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("listboxFields.Appearance.ForeColor")));
            this.listboxFields.Appearance.Options.UseForeColor = true;
            this.listboxFields.Cursor = System.Windows.Forms.Cursors.Default;
            this.listboxFields.Items.AddRange(new object[] {
            resources.GetString("listboxFields.Items")});
            this.listboxFields.Name = "listboxFields";
            this.listboxFields.DragDrop += new System.Windows.Forms.DragEventHandler(this.listboxFields_DragDrop);
            this.listboxFields.DragEnter += new System.Windows.Forms.DragEventHandler(this.listboxFields_DragEnter);
            this.listboxFields.DragOver += new System.Windows.Forms.DragEventHandler(this.listboxFields_DragOver);
            this.listboxFields.Enter += new System.EventHandler(this.listboxFields_Enter);
            this.listboxFields.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listboxFields_KeyUp);
            this.listboxFields.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listboxFields_MouseDoubleClick);
            this.listboxFields.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listboxFields_MouseDown);
            // 
            // cbDelimiter
            // 
            resources.ApplyResources(this.cbDelimiter, "cbDelimiter");
            this.cbDelimiter.Name = "cbDelimiter";
            this.cbDelimiter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbDelimiter.Properties.Buttons"))))});
            this.cbDelimiter.Properties.Items.AddRange(new object[] {
            resources.GetString("cbDelimiter.Properties.Items"),
            resources.GetString("cbDelimiter.Properties.Items1"),
            resources.GetString("cbDelimiter.Properties.Items2")});
            this.cbDelimiter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbDelimiter.EditValueChanged += new System.EventHandler(this.cbDelimiter_EditValueChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // btnLoadTemplate
            // 
            resources.ApplyResources(this.btnLoadTemplate, "btnLoadTemplate");
            this.btnLoadTemplate.Name = "btnLoadTemplate";
            this.btnLoadTemplate.Click += new System.EventHandler(this.btnLoadTemplate_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // frmTextExportDialog
            // 
            this.AcceptButton = this.btnExport;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnLoadTemplate);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTextExportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTextExportDialog_FormClosing);
            this.Load += new System.EventHandler(this.frmTextExportDialog_Load);
            this.Shown += new System.EventHandler(this.frmTextExportDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listboxHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeviewFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSelectedOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listboxFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDelimiter.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnPreview;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.SimpleButton btnLoadTemplate;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ListBoxControl listboxHeader;
        private DevExpress.XtraEditors.ComboBoxEdit cbDelimiter;
        private DevExpress.XtraEditors.ListBoxControl listboxFields;
        private DevExpress.XtraEditors.MemoEdit memoHeader;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.CheckEdit checkSelectedOnly;
        private DevExpress.XtraTreeList.TreeList treeviewFields;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
    }
}
