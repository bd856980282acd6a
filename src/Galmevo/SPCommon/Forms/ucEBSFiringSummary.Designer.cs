namespace Galmevo.SPCommon.Forms
{
    public partial class ucEBSFiringSummary : DevExpress.XtraEditors.XtraUserControl, Galmevo.EVLibrary.IDataView, Calnoza.WinForms.IucTranslationCheck
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucEBSFiringSummary));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.btnImportExportToFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnImportExportForCloud = new DevExpress.XtraEditors.SimpleButton();
            this.btnExportWebGen = new DevExpress.XtraEditors.SimpleButton();
            this.btnExportToFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnRestoreIDs = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.chkAllLoggers = new DevExpress.XtraEditors.CheckEdit();
            this.chkUploadTimes = new DevExpress.XtraEditors.CheckEdit();
            this.cbxLoggerType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelLoggerType = new DevExpress.XtraEditors.LabelControl();
            this.btnClearDets = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_LoggedDets = new DevExpress.XtraEditors.LabelControl();
            this.btnEBSPrefs = new DevExpress.XtraEditors.SimpleButton();
            this.labComPort = new DevExpress.XtraEditors.LabelControl();
            this.btnReupload = new DevExpress.XtraEditors.SimpleButton();
            this.rg_UpDown = new DevExpress.XtraEditors.RadioGroup();
            this.lbl_FirmwareVersion = new DevExpress.XtraEditors.LabelControl();
            this.btn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrintAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnPreview = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_ConnectedDets = new DevExpress.XtraEditors.LabelControl();
            this.cb_Loggers = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_LoggerName = new DevExpress.XtraEditors.LabelControl();
            this.btnImportExportForEncoder = new DevExpress.XtraEditors.SimpleButton();
            this.btnImportExportForLogger = new DevExpress.XtraEditors.SimpleButton();
            this.gd_LoggerData = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.logid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Row = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Hole = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Det = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Delay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDeckNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPosition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDepth = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DetId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDrxID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBoosterID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Flag = new DevExpress.XtraGrid.Columns.GridColumn();
            this.LatitudeCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.LongitudeCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TimestampCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CurrentCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Notes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExceptionComment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExceptionReason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.collgfComment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllLoggers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUploadTimes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxLoggerType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rg_UpDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cb_Loggers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gd_LoggerData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.btnImportExportToFile);
            this.panelControl2.Controls.Add(this.btnImportExportForCloud);
            this.panelControl2.Controls.Add(this.btnExportWebGen);
            this.panelControl2.Controls.Add(this.btnExportToFile);
            this.panelControl2.Controls.Add(this.btnRestoreIDs);
            this.panelControl2.Controls.Add(this.simpleButton3);
            this.panelControl2.Controls.Add(this.simpleButton2);
            this.panelControl2.Controls.Add(this.simpleButton1);
            this.panelControl2.Controls.Add(this.chkAllLoggers);
            this.panelControl2.Controls.Add(this.chkUploadTimes);
            this.panelControl2.Controls.Add(this.cbxLoggerType);
            this.panelControl2.Controls.Add(this.labelLoggerType);
            this.panelControl2.Controls.Add(this.btnClearDets);
            this.panelControl2.Controls.Add(this.lbl_LoggedDets);
            this.panelControl2.Controls.Add(this.btnEBSPrefs);
            this.panelControl2.Controls.Add(this.labComPort);
            this.panelControl2.Controls.Add(this.btnReupload);
            this.panelControl2.Controls.Add(this.rg_UpDown);
            this.panelControl2.Controls.Add(this.lbl_FirmwareVersion);
            this.panelControl2.Controls.Add(this.btn_Close);
            this.panelControl2.Controls.Add(this.btnPrintAll);
            this.panelControl2.Controls.Add(this.btnPreview);
            this.panelControl2.Controls.Add(this.lbl_ConnectedDets);
            this.panelControl2.Controls.Add(this.cb_Loggers);
            this.panelControl2.Controls.Add(this.lbl_LoggerName);
            this.panelControl2.Controls.Add(this.btnImportExportForEncoder);
            this.panelControl2.Controls.Add(this.btnImportExportForLogger);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // btnImportExportToFile
            // 
            resources.ApplyResources(this.btnImportExportToFile, "btnImportExportToFile");
            this.btnImportExportToFile.Name = "btnImportExportToFile";
            this.btnImportExportToFile.Click += new System.EventHandler(this.btnImportExportToFile_Click);
            // 
            // btnImportExportForCloud
            // 
            resources.ApplyResources(this.btnImportExportForCloud, "btnImportExportForCloud");
            this.btnImportExportForCloud.Name = "btnImportExportForCloud";
            this.btnImportExportForCloud.Click += new System.EventHandler(this.btnImportExportForCloud_Click);
            // 
            // btnExportWebGen
            // 
            resources.ApplyResources(this.btnExportWebGen, "btnExportWebGen");
            this.btnExportWebGen.Name = "btnExportWebGen";
            this.btnExportWebGen.Click += new System.EventHandler(this.btnExportWebGen_Click);
            // 
            // btnExportToFile
            // 
            resources.ApplyResources(this.btnExportToFile, "btnExportToFile");
            this.btnExportToFile.Name = "btnExportToFile";
            this.btnExportToFile.Click += new System.EventHandler(this.btnExportToFile_Click);
            // 
            // btnRestoreIDs
            // 
            resources.ApplyResources(this.btnRestoreIDs, "btnRestoreIDs");
            this.btnRestoreIDs.Name = "btnRestoreIDs";
            this.btnRestoreIDs.Click += new System.EventHandler(this.btnRestoreIDs_Click);
            // 
            // simpleButton3
            // 
            resources.ApplyResources(this.simpleButton3, "simpleButton3");
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // simpleButton2
            // 
            resources.ApplyResources(this.simpleButton2, "simpleButton2");
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click_2);
            // 
            // chkAllLoggers
            // 
            resources.ApplyResources(this.chkAllLoggers, "chkAllLoggers");
            this.chkAllLoggers.Name = "chkAllLoggers";
            this.chkAllLoggers.Properties.Caption = resources.GetString("chkAllLoggers.Properties.Caption");
            // 
            // chkUploadTimes
            // 
            resources.ApplyResources(this.chkUploadTimes, "chkUploadTimes");
            this.chkUploadTimes.Name = "chkUploadTimes";
            this.chkUploadTimes.Properties.Caption = resources.GetString("chkUploadTimes.Properties.Caption");
            // 
            // cbxLoggerType
            // 
            resources.ApplyResources(this.cbxLoggerType, "cbxLoggerType");
            this.cbxLoggerType.Name = "cbxLoggerType";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this.cbxLoggerType.Properties)).Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbxLoggerType.Properties.Appearance.Font")));
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this.cbxLoggerType.Properties)).Appearance.Options.UseFont = true;
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(this.cbxLoggerType.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxLoggerType.Properties.Buttons"))))});
            this.cbxLoggerType.SelectedIndexChanged += new System.EventHandler(this.cbxLoggerType_SelectedIndexChanged);
            // 
            // labelLoggerType
            // 
            this.labelLoggerType.Appearance.Options.UseTextOptions = true;
            this.labelLoggerType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelLoggerType, "labelLoggerType");
            this.labelLoggerType.Name = "labelLoggerType";
            // 
            // btnClearDets
            // 
            resources.ApplyResources(this.btnClearDets, "btnClearDets");
            this.btnClearDets.Name = "btnClearDets";
            this.btnClearDets.Click += new System.EventHandler(this.simpleButton1_Click_1);
            // 
            // lbl_LoggedDets
            // 
            this.lbl_LoggedDets.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_LoggedDets.Appearance.Font")));
            this.lbl_LoggedDets.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_LoggedDets, "lbl_LoggedDets");
            this.lbl_LoggedDets.Name = "lbl_LoggedDets";
            // 
            // btnEBSPrefs
            // 
            resources.ApplyResources(this.btnEBSPrefs, "btnEBSPrefs");
            this.btnEBSPrefs.Name = "btnEBSPrefs";
            this.btnEBSPrefs.Click += new System.EventHandler(this.btnEBSPrefs_Click);
            // 
            // labComPort
            // 
            this.labComPort.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labComPort.Appearance.Font")));
            this.labComPort.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labComPort, "labComPort");
            this.labComPort.Name = "labComPort";
            // 
            // btnReupload
            // 
            resources.ApplyResources(this.btnReupload, "btnReupload");
            this.btnReupload.Name = "btnReupload";
            this.btnReupload.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // rg_UpDown
            // 
            resources.ApplyResources(this.rg_UpDown, "rg_UpDown");
            this.rg_UpDown.Name = "rg_UpDown";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this.rg_UpDown.Properties)).Appearance.BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this.rg_UpDown.Properties)).Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("rg_UpDown.Properties.Appearance.BackColor2")));
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this.rg_UpDown.Properties)).Appearance.Options.UseBackColor = true;
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this.rg_UpDown.Properties)).BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rg_UpDown.Properties.Columns = 1;
            this.rg_UpDown.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rg_UpDown.Properties.Items"), resources.GetString("rg_UpDown.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rg_UpDown.Properties.Items2"), resources.GetString("rg_UpDown.Properties.Items3"))});
            this.rg_UpDown.SelectedIndexChanged += new System.EventHandler(this.rg_UpDown_SelectedIndexChanged);
            // 
            // lbl_FirmwareVersion
            // 
            resources.ApplyResources(this.lbl_FirmwareVersion, "lbl_FirmwareVersion");
            this.lbl_FirmwareVersion.Name = "lbl_FirmwareVersion";
            // 
            // btn_Close
            // 
            resources.ApplyResources(this.btn_Close, "btn_Close");
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // btnPrintAll
            // 
            resources.ApplyResources(this.btnPrintAll, "btnPrintAll");
            this.btnPrintAll.Name = "btnPrintAll";
            this.btnPrintAll.Click += new System.EventHandler(this.bt_PrintAll_Click);
            // 
            // btnPreview
            // 
            resources.ApplyResources(this.btnPreview, "btnPreview");
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Click += new System.EventHandler(this.btn_Preview_Click);
            // 
            // lbl_ConnectedDets
            // 
            this.lbl_ConnectedDets.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_ConnectedDets.Appearance.Font")));
            this.lbl_ConnectedDets.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_ConnectedDets, "lbl_ConnectedDets");
            this.lbl_ConnectedDets.Name = "lbl_ConnectedDets";
            // 
            // cb_Loggers
            // 
            resources.ApplyResources(this.cb_Loggers, "cb_Loggers");
            this.cb_Loggers.Name = "cb_Loggers";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this.cb_Loggers.Properties)).Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cb_Loggers.Properties.Appearance.Font")));
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this.cb_Loggers.Properties)).Appearance.Options.UseFont = true;
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(this.cb_Loggers.Properties)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cb_Loggers.Properties.Buttons"))))});
            this.cb_Loggers.SelectedIndexChanged += new System.EventHandler(this.cb_Loggers_SelectedIndexChanged);
            // 
            // lbl_LoggerName
            // 
            this.lbl_LoggerName.Appearance.Options.UseTextOptions = true;
            this.lbl_LoggerName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lbl_LoggerName, "lbl_LoggerName");
            this.lbl_LoggerName.Name = "lbl_LoggerName";
            // 
            // btnImportExportForEncoder
            // 
            resources.ApplyResources(this.btnImportExportForEncoder, "btnImportExportForEncoder");
            this.btnImportExportForEncoder.Name = "btnImportExportForEncoder";
            this.btnImportExportForEncoder.Click += new System.EventHandler(this.btnImportExportForEncoder_Click);
            // 
            // btnImportExportForLogger
            // 
            resources.ApplyResources(this.btnImportExportForLogger, "btnImportExportForLogger");
            this.btnImportExportForLogger.Name = "btnImportExportForLogger";
            this.btnImportExportForLogger.Click += new System.EventHandler(this.btnImportExportForLogger_Click);
            // 
            // gd_LoggerData
            // 
            resources.ApplyResources(this.gd_LoggerData, "gd_LoggerData");
            // 
            // 
            // 
            this.gd_LoggerData.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gd_LoggerData.EmbeddedNavigator.Margin")));
            gridLevelNode1.RelationName = "Level1";
            this.gd_LoggerData.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gd_LoggerData.MainView = this.gridView1;
            this.gd_LoggerData.Name = "gd_LoggerData";
            this.gd_LoggerData.TabStop = false;
            this.gd_LoggerData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ID,
            this.logid,
            this.Row,
            this.Hole,
            this.Det,
            this.Delay,
            this.colDeckNum,
            this.colPosition,
            this.colDepth,
            this.DetId,
            this.colDrxID,
            this.colBoosterID,
            this.Status,
            this.Flag,
            this.LatitudeCol,
            this.LongitudeCol,
            this.TimestampCol,
            this.CurrentCol,
            this.Notes,
            this.colExceptionComment,
            this.colExceptionReason,
            this.collgfComment});
            this.gridView1.GridControl = this.gd_LoggerData;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView1_CustomColumnDisplayText);
            // 
            // ID
            // 
            this.ID.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ID.AppearanceCell.Options.UseBackColor = true;
            this.ID.Name = "ID";
            // 
            // logid
            // 
            this.logid.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.logid.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.logid, "logid");
            this.logid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.logid.FieldName = "ID";
            this.logid.Name = "logid";
            this.logid.OptionsColumn.AllowEdit = false;
            this.logid.OptionsColumn.ReadOnly = true;
            // 
            // Row
            // 
            resources.ApplyResources(this.Row, "Row");
            this.Row.FieldName = "RowID";
            this.Row.Name = "Row";
            this.Row.OptionsColumn.AllowEdit = false;
            this.Row.OptionsColumn.ReadOnly = true;
            // 
            // Hole
            // 
            resources.ApplyResources(this.Hole, "Hole");
            this.Hole.FieldName = "HoleID";
            this.Hole.Name = "Hole";
            this.Hole.OptionsColumn.AllowEdit = false;
            this.Hole.OptionsColumn.ReadOnly = true;
            // 
            // Det
            // 
            resources.ApplyResources(this.Det, "Det");
            this.Det.FieldName = "Detpos";
            this.Det.Name = "Det";
            this.Det.OptionsColumn.AllowEdit = false;
            this.Det.OptionsColumn.ReadOnly = true;
            // 
            // Delay
            // 
            resources.ApplyResources(this.Delay, "Delay");
            this.Delay.FieldName = "Delay";
            this.Delay.Name = "Delay";
            this.Delay.OptionsColumn.AllowEdit = false;
            this.Delay.OptionsColumn.ReadOnly = true;
            this.Delay.Tag = "";
            // 
            // colDeckNum
            // 
            resources.ApplyResources(this.colDeckNum, "colDeckNum");
            this.colDeckNum.FieldName = "DeckNum";
            this.colDeckNum.Name = "colDeckNum";
            this.colDeckNum.OptionsColumn.AllowEdit = false;
            this.colDeckNum.OptionsColumn.ReadOnly = true;
            // 
            // colPosition
            // 
            resources.ApplyResources(this.colPosition, "colPosition");
            this.colPosition.FieldName = "DetPosition";
            this.colPosition.Name = "colPosition";
            this.colPosition.OptionsColumn.AllowEdit = false;
            this.colPosition.OptionsColumn.ReadOnly = true;
            // 
            // colDepth
            // 
            resources.ApplyResources(this.colDepth, "colDepth");
            this.colDepth.DisplayFormat.FormatString = "F1";
            this.colDepth.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDepth.FieldName = "Depth";
            this.colDepth.Name = "colDepth";
            this.colDepth.OptionsColumn.AllowEdit = false;
            this.colDepth.OptionsColumn.ReadOnly = true;
            // 
            // DetId
            // 
            this.DetId.AppearanceCell.Options.UseTextOptions = true;
            this.DetId.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.DetId, "DetId");
            this.DetId.FieldName = "DetID";
            this.DetId.Name = "DetId";
            this.DetId.OptionsColumn.AllowEdit = false;
            this.DetId.OptionsColumn.ReadOnly = true;
            // 
            // colDrxID
            // 
            resources.ApplyResources(this.colDrxID, "colDrxID");
            this.colDrxID.FieldName = "DrxID";
            this.colDrxID.Name = "colDrxID";
            this.colDrxID.OptionsColumn.AllowEdit = false;
            this.colDrxID.OptionsColumn.ReadOnly = true;
            // 
            // colBoosterID
            // 
            resources.ApplyResources(this.colBoosterID, "colBoosterID");
            this.colBoosterID.FieldName = "BoosterID";
            this.colBoosterID.Name = "colBoosterID";
            this.colBoosterID.OptionsColumn.AllowEdit = false;
            this.colBoosterID.OptionsColumn.ReadOnly = true;
            // 
            // Status
            // 
            this.Status.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.Status.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.Status, "Status");
            this.Status.FieldName = "Status";
            this.Status.Name = "Status";
            this.Status.OptionsColumn.AllowEdit = false;
            this.Status.OptionsColumn.ReadOnly = true;
            // 
            // Flag
            // 
            this.Flag.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.Flag.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.Flag, "Flag");
            this.Flag.FieldName = "Flag";
            this.Flag.Name = "Flag";
            this.Flag.OptionsColumn.AllowEdit = false;
            this.Flag.OptionsColumn.ReadOnly = true;
            // 
            // LatitudeCol
            // 
            resources.ApplyResources(this.LatitudeCol, "LatitudeCol");
            this.LatitudeCol.FieldName = "Latitude";
            this.LatitudeCol.Name = "LatitudeCol";
            this.LatitudeCol.OptionsColumn.AllowEdit = false;
            this.LatitudeCol.OptionsColumn.ReadOnly = true;
            // 
            // LongitudeCol
            // 
            resources.ApplyResources(this.LongitudeCol, "LongitudeCol");
            this.LongitudeCol.FieldName = "Longitude";
            this.LongitudeCol.Name = "LongitudeCol";
            this.LongitudeCol.OptionsColumn.AllowEdit = false;
            this.LongitudeCol.OptionsColumn.ReadOnly = true;
            // 
            // TimestampCol
            // 
            resources.ApplyResources(this.TimestampCol, "TimestampCol");
            this.TimestampCol.DisplayFormat.FormatString = "dd/MM/yyyy HH:mm:ss";
            this.TimestampCol.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.TimestampCol.FieldName = "Timestamp";
            this.TimestampCol.Name = "TimestampCol";
            this.TimestampCol.OptionsColumn.AllowEdit = false;
            this.TimestampCol.OptionsColumn.ReadOnly = true;
            // 
            // CurrentCol
            // 
            resources.ApplyResources(this.CurrentCol, "CurrentCol");
            this.CurrentCol.FieldName = "LastCurrent";
            this.CurrentCol.Name = "CurrentCol";
            this.CurrentCol.OptionsColumn.AllowEdit = false;
            this.CurrentCol.OptionsColumn.ReadOnly = true;
            // 
            // Notes
            // 
            resources.ApplyResources(this.Notes, "Notes");
            this.Notes.FieldName = "Notes";
            this.Notes.Name = "Notes";
            this.Notes.OptionsColumn.AllowEdit = false;
            this.Notes.OptionsColumn.ReadOnly = true;
            // 
            // colExceptionComment
            // 
            resources.ApplyResources(this.colExceptionComment, "colExceptionComment");
            this.colExceptionComment.FieldName = "ExceptionComment";
            this.colExceptionComment.Name = "colExceptionComment";
            this.colExceptionComment.OptionsColumn.AllowEdit = false;
            this.colExceptionComment.OptionsColumn.ReadOnly = true;
            // 
            // colExceptionReason
            // 
            resources.ApplyResources(this.colExceptionReason, "colExceptionReason");
            this.colExceptionReason.FieldName = "ExceptionReason";
            this.colExceptionReason.Name = "colExceptionReason";
            this.colExceptionReason.OptionsColumn.AllowEdit = false;
            this.colExceptionReason.OptionsColumn.ReadOnly = true;
            // 
            // collgfComment
            // 
            resources.ApplyResources(this.collgfComment, "collgfComment");
            this.collgfComment.FieldName = "LgfComment";
            this.collgfComment.Name = "collgfComment";
            this.collgfComment.OptionsColumn.AllowEdit = false;
            this.collgfComment.OptionsColumn.ReadOnly = true;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "*.log";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // ucEBSFiringSummary
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gd_LoggerData);
            this.Controls.Add(this.panelControl2);
            this.Name = "ucEBSFiringSummary";
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllLoggers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUploadTimes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxLoggerType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rg_UpDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cb_Loggers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gd_LoggerData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton btnImportExportToFile;
        private DevExpress.XtraEditors.SimpleButton btnImportExportForCloud;
        private DevExpress.XtraEditors.SimpleButton btnExportWebGen;
        private DevExpress.XtraEditors.SimpleButton btnExportToFile;
        private DevExpress.XtraEditors.SimpleButton btnRestoreIDs;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.CheckEdit chkAllLoggers;
        private DevExpress.XtraEditors.CheckEdit chkUploadTimes;
        private DevExpress.XtraEditors.ComboBoxEdit cbxLoggerType;
        private DevExpress.XtraEditors.LabelControl labelLoggerType;
        private DevExpress.XtraEditors.SimpleButton btnClearDets;
        private DevExpress.XtraEditors.LabelControl lbl_LoggedDets;
        private DevExpress.XtraEditors.SimpleButton btnEBSPrefs;
        private DevExpress.XtraEditors.LabelControl labComPort;
        private DevExpress.XtraEditors.SimpleButton btnReupload;
        private DevExpress.XtraEditors.RadioGroup rg_UpDown;
        private DevExpress.XtraEditors.LabelControl lbl_FirmwareVersion;
        private DevExpress.XtraEditors.SimpleButton btn_Close;
        private DevExpress.XtraEditors.SimpleButton btnPrintAll;
        private DevExpress.XtraEditors.SimpleButton btnPreview;
        private DevExpress.XtraEditors.LabelControl lbl_ConnectedDets;
        private DevExpress.XtraEditors.ComboBoxEdit cb_Loggers;
        private DevExpress.XtraEditors.LabelControl lbl_LoggerName;
        private DevExpress.XtraEditors.SimpleButton btnImportExportForEncoder;
        private DevExpress.XtraEditors.SimpleButton btnImportExportForLogger;
        private DevExpress.XtraGrid.GridControl gd_LoggerData;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn ID;
        private DevExpress.XtraGrid.Columns.GridColumn logid;
        private DevExpress.XtraGrid.Columns.GridColumn Row;
        private DevExpress.XtraGrid.Columns.GridColumn Hole;
        private DevExpress.XtraGrid.Columns.GridColumn Det;
        private DevExpress.XtraGrid.Columns.GridColumn Delay;
        private DevExpress.XtraGrid.Columns.GridColumn colDeckNum;
        private DevExpress.XtraGrid.Columns.GridColumn colPosition;
        private DevExpress.XtraGrid.Columns.GridColumn colDepth;
        private DevExpress.XtraGrid.Columns.GridColumn DetId;
        private DevExpress.XtraGrid.Columns.GridColumn colDrxID;
        private DevExpress.XtraGrid.Columns.GridColumn colBoosterID;
        private DevExpress.XtraGrid.Columns.GridColumn Status;
        private DevExpress.XtraGrid.Columns.GridColumn Flag;
        private DevExpress.XtraGrid.Columns.GridColumn LatitudeCol;
        private DevExpress.XtraGrid.Columns.GridColumn LongitudeCol;
        private DevExpress.XtraGrid.Columns.GridColumn TimestampCol;
        private DevExpress.XtraGrid.Columns.GridColumn CurrentCol;
        private DevExpress.XtraGrid.Columns.GridColumn Notes;
        private DevExpress.XtraGrid.Columns.GridColumn colExceptionComment;
        private DevExpress.XtraGrid.Columns.GridColumn colExceptionReason;
        private DevExpress.XtraGrid.Columns.GridColumn collgfComment;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        public static readonly System.Text.RegularExpressions.Regex ACCEPTED_FILENAME_CHARACTERS = new System.Text.RegularExpressions.Regex("[0-9A-Z_]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        private enum rgUpDown : int
        {
            Export = 0,
            Import = 1,
        }
    }
}
