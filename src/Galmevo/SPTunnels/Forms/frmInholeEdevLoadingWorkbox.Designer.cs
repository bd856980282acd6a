namespace Galmevo.SPTunnels.Forms
{
    partial class frmInholeEdevLoadingWorkbox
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInholeEdevLoadingWorkbox));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelMultipleDecksWarning = new DevExpress.XtraEditors.LabelControl();
            this.comboDetonator = new DevExpress.XtraEditors.ComboBoxEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barStatusMessage = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.comboBooster = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.checkDeckMode = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.gridDetLookup = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.btnTemplateMenu = new DevExpress.XtraEditors.DropDownButton();
            this.btnExportEDEV = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.btnCancelChanges = new DevExpress.XtraEditors.SimpleButton();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.btnAcceptChanges = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveRowDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveRowUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeleteRow = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddRow = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditTemplate = new DevExpress.XtraEditors.SimpleButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileEdev = new System.Windows.Forms.SaveFileDialog();
            this.saveFileTemplate = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboDetonator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBooster.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDeckMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelMultipleDecksWarning);
            this.panelControl1.Controls.Add(this.comboDetonator);
            this.panelControl1.Controls.Add(this.comboBooster);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.checkDeckMode);
            this.panelControl1.Controls.Add(this.labelControl1);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // labelMultipleDecksWarning
            // 
            resources.ApplyResources(this.labelMultipleDecksWarning, "labelMultipleDecksWarning");
            this.labelMultipleDecksWarning.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.labelMultipleDecksWarning.Appearance.Options.UseForeColor = true;
            this.labelMultipleDecksWarning.Appearance.Options.UseTextOptions = true;
            this.labelMultipleDecksWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelMultipleDecksWarning.Name = "labelMultipleDecksWarning";
            // 
            // comboDetonator
            // 
            resources.ApplyResources(this.comboDetonator, "comboDetonator");
            this.comboDetonator.MenuManager = this.barManager1;
            this.comboDetonator.Name = "comboDetonator";
            this.comboDetonator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboDetonator.Properties.Buttons"))))});
            this.comboDetonator.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barStatusMessage});
            this.barManager1.MaxItemId = 1;
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStatusMessage)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DisableClose = true;
            this.bar3.OptionsBar.DisableCustomization = true;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // barStatusMessage
            // 
            this.barStatusMessage.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            resources.ApplyResources(this.barStatusMessage, "barStatusMessage");
            this.barStatusMessage.Id = 0;
            this.barStatusMessage.Name = "barStatusMessage";
            this.barStatusMessage.Width = 32;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // comboBooster
            // 
            resources.ApplyResources(this.comboBooster, "comboBooster");
            this.comboBooster.MenuManager = this.barManager1;
            this.comboBooster.Name = "comboBooster";
            this.comboBooster.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBooster.Properties.Buttons"))))});
            this.comboBooster.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // checkDeckMode
            // 
            resources.ApplyResources(this.checkDeckMode, "checkDeckMode");
            this.checkDeckMode.MenuManager = this.barManager1;
            this.checkDeckMode.Name = "checkDeckMode";
            this.checkDeckMode.Properties.Caption = resources.GetString("checkDeckMode.Properties.Caption");
            this.checkDeckMode.CheckedChanged += new System.EventHandler(this.checkDeckMode_CheckedChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // gridDetLookup
            // 
            resources.ApplyResources(this.gridDetLookup, "gridDetLookup");
            this.gridDetLookup.MainView = this.gridView1;
            this.gridDetLookup.MenuManager = this.barManager1;
            this.gridDetLookup.Name = "gridDetLookup";
            this.gridDetLookup.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemTextEdit3});
            this.gridDetLookup.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Appearance.FocusedRow.BackColor = System.Drawing.Color.Blue;
            this.gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView1.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView1.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridView1.ColumnPanelRowHeight = 40;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5});
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridView1.GridControl = this.gridDetLookup;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsDetail.AllowZoomDetail = false;
            this.gridView1.OptionsDetail.EnableMasterViewMode = false;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            this.gridView1.OptionsDetail.SmartDetailExpand = false;
            this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView1.OptionsFilter.AllowMRUFilterList = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridView1.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView1.OptionsView.ShowDetailButtons = false;
            this.gridView1.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView1_ValidatingEditor);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.ColumnEdit = this.repositoryItemTextEdit3;
            this.gridColumn1.FieldName = "DelayNumString";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // repositoryItemTextEdit3
            // 
            resources.ApplyResources(this.repositoryItemTextEdit3, "repositoryItemTextEdit3");
            this.repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.ColumnEdit = this.repositoryItemTextEdit1;
            this.gridColumn2.FieldName = "DelayStart";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.DisplayFormat.FormatString = "n0";
            this.repositoryItemTextEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEdit1.EditFormat.FormatString = "n0";
            this.repositoryItemTextEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.ColumnEdit = this.repositoryItemTextEdit1;
            this.gridColumn3.FieldName = "DelayIncrement";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.ColumnEdit = this.repositoryItemTextEdit1;
            this.gridColumn4.FieldName = "DelayOffset";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "Quantity";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.btnTemplateMenu);
            this.panelControl2.Controls.Add(this.btnExportEDEV);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // btnTemplateMenu
            // 
            resources.ApplyResources(this.btnTemplateMenu, "btnTemplateMenu");
            this.btnTemplateMenu.MenuManager = this.barManager1;
            this.btnTemplateMenu.Name = "btnTemplateMenu";
            this.btnTemplateMenu.Click += new System.EventHandler(this.btnTemplateMenu_Click);
            // 
            // btnExportEDEV
            // 
            resources.ApplyResources(this.btnExportEDEV, "btnExportEDEV");
            this.btnExportEDEV.Name = "btnExportEDEV";
            this.btnExportEDEV.Click += new System.EventHandler(this.btnExportEDEV_Click);
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.btnCancelChanges);
            this.panelControl3.Controls.Add(this.btnAcceptChanges);
            this.panelControl3.Controls.Add(this.btnMoveRowDown);
            this.panelControl3.Controls.Add(this.btnMoveRowUp);
            this.panelControl3.Controls.Add(this.btnDeleteRow);
            this.panelControl3.Controls.Add(this.btnAddRow);
            this.panelControl3.Controls.Add(this.btnEditTemplate);
            resources.ApplyResources(this.panelControl3, "panelControl3");
            this.panelControl3.Name = "panelControl3";
            // 
            // btnCancelChanges
            // 
            this.btnCancelChanges.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnCancelChanges.ImageOptions.ImageIndex")));
            this.btnCancelChanges.ImageOptions.ImageList = this.imageCollection1;
            resources.ApplyResources(this.btnCancelChanges, "btnCancelChanges");
            this.btnCancelChanges.Name = "btnCancelChanges";
            this.btnCancelChanges.Click += new System.EventHandler(this.btnCancelChanges_Click);
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_Icons_Down.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_Icons_Down_Disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_Icons_Up.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_Icons_Up_Disabled.png");
            this.imageCollection1.Images.SetKeyName(4, "OR2746_Icons_Preferences.png");
            this.imageCollection1.Images.SetKeyName(5, "OR2746_Icons_Preferences_disabled.png");
            this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_cancel.png");
            this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_Accept.png");
            this.imageCollection1.Images.SetKeyName(8, "OR2746_icons_Accept_disabled.png");
            this.imageCollection1.Images.SetKeyName(9, "OR2746_icons_Polyline-addpoint.png");
            this.imageCollection1.Images.SetKeyName(10, "OR2746_icons_Polyline-addpoint_disabled.png");
            this.imageCollection1.Images.SetKeyName(11, "OR2746_icons_Polyline-deletepoint.png");
            this.imageCollection1.Images.SetKeyName(12, "OR2746_icons_Polyline-deletepoint_disabled.png");
            this.imageCollection1.Images.SetKeyName(13, "OR2746_Icons_Addproduct.png");
            this.imageCollection1.Images.SetKeyName(14, "OR2746_Icons_Addproduct_disabled.png");
            this.imageCollection1.Images.SetKeyName(15, "OR3973_Icons_MinusProduct.png");
            this.imageCollection1.Images.SetKeyName(16, "OR3973_Icons_MinusProduct_disabled.png");
            // 
            // btnAcceptChanges
            // 
            this.btnAcceptChanges.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnAcceptChanges.ImageOptions.ImageIndex")));
            this.btnAcceptChanges.ImageOptions.ImageList = this.imageCollection1;
            resources.ApplyResources(this.btnAcceptChanges, "btnAcceptChanges");
            this.btnAcceptChanges.Name = "btnAcceptChanges";
            this.btnAcceptChanges.Click += new System.EventHandler(this.btnAcceptChanges_Click);
            // 
            // btnMoveRowDown
            // 
            this.btnMoveRowDown.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnMoveRowDown.ImageOptions.ImageIndex")));
            this.btnMoveRowDown.ImageOptions.ImageList = this.imageCollection1;
            resources.ApplyResources(this.btnMoveRowDown, "btnMoveRowDown");
            this.btnMoveRowDown.Name = "btnMoveRowDown";
            this.btnMoveRowDown.Click += new System.EventHandler(this.btnMoveRowDown_Click);
            // 
            // btnMoveRowUp
            // 
            this.btnMoveRowUp.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnMoveRowUp.ImageOptions.ImageIndex")));
            this.btnMoveRowUp.ImageOptions.ImageList = this.imageCollection1;
            resources.ApplyResources(this.btnMoveRowUp, "btnMoveRowUp");
            this.btnMoveRowUp.Name = "btnMoveRowUp";
            this.btnMoveRowUp.Click += new System.EventHandler(this.btnMoveRowUp_Click);
            // 
            // btnDeleteRow
            // 
            this.btnDeleteRow.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnDeleteRow.ImageOptions.ImageIndex")));
            this.btnDeleteRow.ImageOptions.ImageList = this.imageCollection1;
            resources.ApplyResources(this.btnDeleteRow, "btnDeleteRow");
            this.btnDeleteRow.Name = "btnDeleteRow";
            this.btnDeleteRow.Click += new System.EventHandler(this.btnDeleteRow_Click);
            // 
            // btnAddRow
            // 
            this.btnAddRow.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnAddRow.ImageOptions.ImageIndex")));
            this.btnAddRow.ImageOptions.ImageList = this.imageCollection1;
            resources.ApplyResources(this.btnAddRow, "btnAddRow");
            this.btnAddRow.Name = "btnAddRow";
            this.btnAddRow.Click += new System.EventHandler(this.btnAddRow_Click);
            // 
            // btnEditTemplate
            // 
            this.btnEditTemplate.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnEditTemplate.ImageOptions.ImageIndex")));
            this.btnEditTemplate.ImageOptions.ImageList = this.imageCollection1;
            resources.ApplyResources(this.btnEditTemplate, "btnEditTemplate");
            this.btnEditTemplate.Name = "btnEditTemplate";
            this.btnEditTemplate.Click += new System.EventHandler(this.btnEditTemplate_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "EDEV";
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // saveFileEdev
            // 
            this.saveFileEdev.DefaultExt = "TXT";
            resources.ApplyResources(this.saveFileEdev, "saveFileEdev");
            // 
            // saveFileTemplate
            // 
            this.saveFileTemplate.DefaultExt = "EDEV";
            resources.ApplyResources(this.saveFileTemplate, "saveFileTemplate");
            // 
            // frmInholeEdevLoadingWorkbox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridDetLookup);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.HelpButton = true;
            this.IconOptions.ShowIcon = false;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInholeEdevLoadingWorkbox";
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmInholeEdevLoadingWorkbox_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmInholeDetLoadingWorkbox_FormClosing);
            this.Load += new System.EventHandler(this.frmInholeDetLoadingWorkbox_Load);
            this.Shown += new System.EventHandler(this.frmInholeDetLoadingWorkbox_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmInholeEdevLoadingWorkbox_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmInholeDetLoadingWorkbox_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboDetonator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBooster.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDeckMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.GridControl gridDetLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraBars.BarStaticItem barStatusMessage;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton btnExportEDEV;
        private DevExpress.XtraEditors.SimpleButton btnEditTemplate;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.SimpleButton btnCancelChanges;
        private DevExpress.XtraEditors.SimpleButton btnAcceptChanges;
        private DevExpress.XtraEditors.SimpleButton btnMoveRowDown;
        private DevExpress.XtraEditors.SimpleButton btnMoveRowUp;
        private DevExpress.XtraEditors.SimpleButton btnDeleteRow;
        private DevExpress.XtraEditors.SimpleButton btnAddRow;
        private DevExpress.XtraEditors.DropDownButton btnTemplateMenu;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileEdev;
        private System.Windows.Forms.SaveFileDialog saveFileTemplate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit3;
        private DevExpress.XtraEditors.CheckEdit checkDeckMode;
        private DevExpress.XtraEditors.ComboBoxEdit comboBooster;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraEditors.ComboBoxEdit comboDetonator;
        private DevExpress.XtraEditors.LabelControl labelMultipleDecksWarning;
    }
}
