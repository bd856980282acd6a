namespace Galmevo.SPTunnels.Imports
{
    partial class frmTextImportDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTextImportDialog));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.spltMapping = new DevExpress.XtraEditors.SplitContainerControl();
            this.listBoxFields = new DevExpress.XtraEditors.ListBoxControl();
            this.gridData = new DevExpress.XtraGrid.GridControl();
            this.gridViewData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnLoadTemplate = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lblDuplicateHole = new DevExpress.XtraEditors.LabelControl();
            this.spinDuplicateHole = new DevExpress.XtraEditors.SpinEdit();
            this.groupControlHeader = new DevExpress.XtraEditors.GroupControl();
            this.memoHeader = new DevExpress.XtraEditors.MemoEdit();
            this.spinHeaderLines = new DevExpress.XtraEditors.SpinEdit();
            this.lblHeaderLines = new DevExpress.XtraEditors.LabelControl();
            this.groupControlData = new DevExpress.XtraEditors.GroupControl();
            this.labelUnitStr = new DevExpress.XtraEditors.LabelControl();
            this.grpParameters = new DevExpress.XtraEditors.GroupControl();
            this.chkImportAsGroup = new DevExpress.XtraEditors.CheckEdit();
            this.cbxThousands = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbxDecimal = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbxDelimiter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDecimal = new DevExpress.XtraEditors.LabelControl();
            this.lblThousands = new DevExpress.XtraEditors.LabelControl();
            this.editFilename = new DevExpress.XtraEditors.ButtonEdit();
            this.lblFilename = new DevExpress.XtraEditors.LabelControl();
            this.lblDelimiter = new DevExpress.XtraEditors.LabelControl();
            this.comboImportType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblImportType = new DevExpress.XtraEditors.LabelControl();
            this.lblTimeOfMeasurement = new DevExpress.XtraEditors.LabelControl();
            this.dateTimeOfMeasurement = new DevExpress.XtraEditors.DateEdit();
            this.chkUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.chkAllowDuplicate = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.spltMapping)).BeginInit();
            this.spltMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinDuplicateHole.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlHeader)).BeginInit();
            this.groupControlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinHeaderLines.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlData)).BeginInit();
            this.groupControlData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpParameters)).BeginInit();
            this.grpParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkImportAsGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxThousands.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDecimal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDelimiter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editFilename.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboImportType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeOfMeasurement.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeOfMeasurement.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowDuplicate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // spltMapping
            // 
            resources.ApplyResources(this.spltMapping, "spltMapping");
            this.spltMapping.Name = "spltMapping";
            this.spltMapping.Panel1.Controls.Add(this.listBoxFields);
            this.spltMapping.Panel1.MinSize = 150;
            resources.ApplyResources(this.spltMapping.Panel1, "spltMapping.Panel1");
            this.spltMapping.Panel2.Controls.Add(this.gridData);
            resources.ApplyResources(this.spltMapping.Panel2, "spltMapping.Panel2");
            this.spltMapping.SplitterPosition = 86;
            // 
            // listBoxFields
            // 
            this.listBoxFields.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.listBoxFields, "listBoxFields");
            this.listBoxFields.Name = "listBoxFields";
            this.listBoxFields.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxFields_MouseDoubleClick);
            this.listBoxFields.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxFields_MouseDown);
            // 
            // gridData
            // 
            this.gridData.AllowDrop = true;
            resources.ApplyResources(this.gridData, "gridData");
            gridLevelNode1.RelationName = "Level1";
            this.gridData.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridData.MainView = this.gridViewData;
            this.gridData.Name = "gridData";
            this.gridData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewData});
            this.gridData.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridData_DragDrop);
            this.gridData.DragEnter += new System.Windows.Forms.DragEventHandler(this.gridData_DragEnter);
            this.gridData.DragOver += new System.Windows.Forms.DragEventHandler(this.gridData_DragOver);
            // 
            // gridViewData
            // 
            this.gridViewData.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewData.GridControl = this.gridData;
            this.gridViewData.Name = "gridViewData";
            this.gridViewData.OptionsBehavior.AutoPopulateColumns = false;
            this.gridViewData.OptionsBehavior.Editable = false;
            this.gridViewData.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewData.OptionsCustomization.AllowFilter = false;
            this.gridViewData.OptionsCustomization.AllowGroup = false;
            this.gridViewData.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewData.OptionsCustomization.AllowSort = false;
            this.gridViewData.OptionsDetail.AllowZoomDetail = false;
            this.gridViewData.OptionsDetail.ShowDetailTabs = false;
            this.gridViewData.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewData.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewData.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewData.OptionsView.ColumnAutoWidth = false;
            this.gridViewData.OptionsView.ShowDetailButtons = false;
            this.gridViewData.OptionsView.ShowGroupPanel = false;
            this.gridViewData.OptionsView.ShowIndicator = false;
            this.gridViewData.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gridViewData_CustomDrawColumnHeader);
            this.gridViewData.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewData_CustomDrawCell);
            this.gridViewData.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewData_PopupMenuShowing);
            this.gridViewData.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gridViewData_FocusedColumnChanged);
            this.gridViewData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewData_MouseDown);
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
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnImport.Name = "btnImport";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // lblDuplicateHole
            // 
            resources.ApplyResources(this.lblDuplicateHole, "lblDuplicateHole");
            this.lblDuplicateHole.Name = "lblDuplicateHole";
            // 
            // spinDuplicateHole
            // 
            resources.ApplyResources(this.spinDuplicateHole, "spinDuplicateHole");
            this.spinDuplicateHole.Name = "spinDuplicateHole";
            this.spinDuplicateHole.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinDuplicateHole.Properties.DisplayFormat.FormatString = "F2";
            this.spinDuplicateHole.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinDuplicateHole.Properties.EditFormat.FormatString = "f2";
            this.spinDuplicateHole.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinDuplicateHole.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.spinDuplicateHole.Properties.Mask.EditMask = resources.GetString("spinDuplicateHole.Properties.Mask.EditMask");
            this.spinDuplicateHole.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.spinDuplicateHole.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            // 
            // groupControlHeader
            // 
            resources.ApplyResources(this.groupControlHeader, "groupControlHeader");
            this.groupControlHeader.Controls.Add(this.memoHeader);
            this.groupControlHeader.Controls.Add(this.spinHeaderLines);
            this.groupControlHeader.Controls.Add(this.lblHeaderLines);
            this.groupControlHeader.Name = "groupControlHeader";
            // 
            // memoHeader
            // 
            resources.ApplyResources(this.memoHeader, "memoHeader");
            this.memoHeader.Name = "memoHeader";
            // 
            // spinHeaderLines
            // 
            resources.ApplyResources(this.spinHeaderLines, "spinHeaderLines");
            this.spinHeaderLines.Name = "spinHeaderLines";
            this.spinHeaderLines.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinHeaderLines.Properties.DisplayFormat.FormatString = "d";
            this.spinHeaderLines.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinHeaderLines.Properties.EditFormat.FormatString = "d";
            this.spinHeaderLines.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinHeaderLines.Properties.IsFloatValue = false;
            this.spinHeaderLines.Properties.Mask.EditMask = resources.GetString("spinHeaderLines.Properties.Mask.EditMask");
            this.spinHeaderLines.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.spinHeaderLines.EditValueChanged += new System.EventHandler(this.spinHeaderLines_EditValueChanged);
            // 
            // lblHeaderLines
            // 
            resources.ApplyResources(this.lblHeaderLines, "lblHeaderLines");
            this.lblHeaderLines.Name = "lblHeaderLines";
            // 
            // groupControlData
            // 
            resources.ApplyResources(this.groupControlData, "groupControlData");
            this.groupControlData.Controls.Add(this.spltMapping);
            this.groupControlData.Name = "groupControlData";
            // 
            // labelUnitStr
            // 
            resources.ApplyResources(this.labelUnitStr, "labelUnitStr");
            this.labelUnitStr.Name = "labelUnitStr";
            // 
            // grpParameters
            // 
            resources.ApplyResources(this.grpParameters, "grpParameters");
            this.grpParameters.Controls.Add(this.chkImportAsGroup);
            this.grpParameters.Controls.Add(this.cbxThousands);
            this.grpParameters.Controls.Add(this.cbxDecimal);
            this.grpParameters.Controls.Add(this.cbxDelimiter);
            this.grpParameters.Controls.Add(this.lblDecimal);
            this.grpParameters.Controls.Add(this.lblThousands);
            this.grpParameters.Controls.Add(this.editFilename);
            this.grpParameters.Controls.Add(this.lblFilename);
            this.grpParameters.Controls.Add(this.lblDelimiter);
            this.grpParameters.Controls.Add(this.comboImportType);
            this.grpParameters.Controls.Add(this.lblImportType);
            this.grpParameters.Name = "grpParameters";
            // 
            // chkImportAsGroup
            // 
            resources.ApplyResources(this.chkImportAsGroup, "chkImportAsGroup");
            this.chkImportAsGroup.Name = "chkImportAsGroup";
            this.chkImportAsGroup.Properties.Caption = resources.GetString("chkImportAsGroup.Properties.Caption");
            // 
            // cbxThousands
            // 
            resources.ApplyResources(this.cbxThousands, "cbxThousands");
            this.cbxThousands.Name = "cbxThousands";
            this.cbxThousands.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxThousands.Properties.Buttons"))))});
            this.cbxThousands.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxThousands.Properties.Items"),
            resources.GetString("cbxThousands.Properties.Items1"),
            resources.GetString("cbxThousands.Properties.Items2")});
            this.cbxThousands.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxThousands.SelectedIndexChanged += new System.EventHandler(this.comboDelimiter_SelectedIndexChanged);
            // 
            // cbxDecimal
            // 
            resources.ApplyResources(this.cbxDecimal, "cbxDecimal");
            this.cbxDecimal.Name = "cbxDecimal";
            this.cbxDecimal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxDecimal.Properties.Buttons"))))});
            this.cbxDecimal.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxDecimal.Properties.Items"),
            resources.GetString("cbxDecimal.Properties.Items1")});
            this.cbxDecimal.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxDecimal.SelectedIndexChanged += new System.EventHandler(this.comboDelimiter_SelectedIndexChanged);
            // 
            // cbxDelimiter
            // 
            resources.ApplyResources(this.cbxDelimiter, "cbxDelimiter");
            this.cbxDelimiter.Name = "cbxDelimiter";
            this.cbxDelimiter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxDelimiter.Properties.Buttons"))))});
            this.cbxDelimiter.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxDelimiter.Properties.Items"),
            resources.GetString("cbxDelimiter.Properties.Items1"),
            resources.GetString("cbxDelimiter.Properties.Items2"),
            resources.GetString("cbxDelimiter.Properties.Items3"),
            resources.GetString("cbxDelimiter.Properties.Items4"),
            resources.GetString("cbxDelimiter.Properties.Items5"),
            resources.GetString("cbxDelimiter.Properties.Items6"),
            resources.GetString("cbxDelimiter.Properties.Items7")});
            this.cbxDelimiter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxDelimiter.SelectedIndexChanged += new System.EventHandler(this.comboDelimiter_SelectedIndexChanged);
            // 
            // lblDecimal
            // 
            this.lblDecimal.Appearance.Options.UseTextOptions = true;
            this.lblDecimal.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblDecimal, "lblDecimal");
            this.lblDecimal.Name = "lblDecimal";
            // 
            // lblThousands
            // 
            this.lblThousands.Appearance.Options.UseTextOptions = true;
            this.lblThousands.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblThousands, "lblThousands");
            this.lblThousands.Name = "lblThousands";
            // 
            // editFilename
            // 
            resources.ApplyResources(this.editFilename, "editFilename");
            this.editFilename.Name = "editFilename";
            this.editFilename.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editFilename.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.editFilename_ButtonClick);
            this.editFilename.EditValueChanged += new System.EventHandler(this.editFilename_EditValueChanged);
            // 
            // lblFilename
            // 
            resources.ApplyResources(this.lblFilename, "lblFilename");
            this.lblFilename.Name = "lblFilename";
            // 
            // lblDelimiter
            // 
            this.lblDelimiter.Appearance.Options.UseTextOptions = true;
            this.lblDelimiter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblDelimiter, "lblDelimiter");
            this.lblDelimiter.Name = "lblDelimiter";
            // 
            // comboImportType
            // 
            resources.ApplyResources(this.comboImportType, "comboImportType");
            this.comboImportType.Name = "comboImportType";
            this.comboImportType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboImportType.Properties.Buttons"))))});
            this.comboImportType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboImportType.SelectedIndexChanged += new System.EventHandler(this.comboImportType_SelectedIndexChanged);
            this.comboImportType.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.comboImportType_DrawItem);
            this.comboImportType.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.comboImportType_EditValueChanging);
            // 
            // lblImportType
            // 
            resources.ApplyResources(this.lblImportType, "lblImportType");
            this.lblImportType.Name = "lblImportType";
            // 
            // lblTimeOfMeasurement
            // 
            resources.ApplyResources(this.lblTimeOfMeasurement, "lblTimeOfMeasurement");
            this.lblTimeOfMeasurement.Name = "lblTimeOfMeasurement";
            // 
            // dateTimeOfMeasurement
            // 
            resources.ApplyResources(this.dateTimeOfMeasurement, "dateTimeOfMeasurement");
            this.dateTimeOfMeasurement.Name = "dateTimeOfMeasurement";
            this.dateTimeOfMeasurement.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateTimeOfMeasurement.Properties.Buttons"))))});
            this.dateTimeOfMeasurement.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // chkUpdate
            // 
            resources.ApplyResources(this.chkUpdate, "chkUpdate");
            this.chkUpdate.Name = "chkUpdate";
            this.chkUpdate.Properties.Caption = resources.GetString("chkUpdate.Properties.Caption");
            // 
            // chkAllowDuplicate
            // 
            resources.ApplyResources(this.chkAllowDuplicate, "chkAllowDuplicate");
            this.chkAllowDuplicate.Name = "chkAllowDuplicate";
            this.chkAllowDuplicate.Properties.Caption = resources.GetString("chkAllowDuplicate.Properties.Caption");
            // 
            // frmTextImportDialog
            // 
            this.AcceptButton = this.btnImport;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.chkAllowDuplicate);
            this.Controls.Add(this.chkUpdate);
            this.Controls.Add(this.dateTimeOfMeasurement);
            this.Controls.Add(this.lblTimeOfMeasurement);
            this.Controls.Add(this.grpParameters);
            this.Controls.Add(this.labelUnitStr);
            this.Controls.Add(this.groupControlData);
            this.Controls.Add(this.groupControlHeader);
            this.Controls.Add(this.spinDuplicateHole);
            this.Controls.Add(this.lblDuplicateHole);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnLoadTemplate);
            this.MinimizeBox = false;
            this.Name = "frmTextImportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTextImportDialog_FormClosing);
            this.Load += new System.EventHandler(this.frmTextImportDialog_Load);
            this.Shown += new System.EventHandler(this.frmTextImportDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.spltMapping)).EndInit();
            this.spltMapping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinDuplicateHole.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlHeader)).EndInit();
            this.groupControlHeader.ResumeLayout(false);
            this.groupControlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinHeaderLines.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlData)).EndInit();
            this.groupControlData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpParameters)).EndInit();
            this.grpParameters.ResumeLayout(false);
            this.grpParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkImportAsGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxThousands.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDecimal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDelimiter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editFilename.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboImportType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeOfMeasurement.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeOfMeasurement.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowDuplicate.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnLoadTemplate;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl lblDuplicateHole;
        private DevExpress.XtraEditors.SpinEdit spinDuplicateHole;
        private DevExpress.XtraEditors.GroupControl groupControlHeader;
        private DevExpress.XtraEditors.LabelControl lblHeaderLines;
        private DevExpress.XtraEditors.SpinEdit spinHeaderLines;
        private DevExpress.XtraEditors.MemoEdit memoHeader;
        private DevExpress.XtraEditors.GroupControl groupControlData;
        private DevExpress.XtraEditors.LabelControl labelUnitStr;
        private DevExpress.XtraEditors.GroupControl grpParameters;
        private DevExpress.XtraEditors.LabelControl lblDelimiter;
        private DevExpress.XtraEditors.ComboBoxEdit comboImportType;
        private DevExpress.XtraEditors.LabelControl lblImportType;
        private DevExpress.XtraEditors.ButtonEdit editFilename;
        private DevExpress.XtraEditors.LabelControl lblFilename;
        private DevExpress.XtraEditors.LabelControl lblDecimal;
        private DevExpress.XtraEditors.LabelControl lblThousands;
        private DevExpress.XtraEditors.ComboBoxEdit cbxThousands;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDecimal;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDelimiter;
        private DevExpress.XtraEditors.LabelControl lblTimeOfMeasurement;
        private DevExpress.XtraEditors.DateEdit dateTimeOfMeasurement;
        private DevExpress.XtraEditors.CheckEdit chkUpdate;
        private DevExpress.XtraEditors.CheckEdit chkAllowDuplicate;
        private DevExpress.XtraEditors.SplitContainerControl spltMapping;
        private DevExpress.XtraEditors.ListBoxControl listBoxFields;
        private DevExpress.XtraGrid.GridControl gridData;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewData;
        private DevExpress.XtraEditors.CheckEdit chkImportAsGroup;
    }
}
