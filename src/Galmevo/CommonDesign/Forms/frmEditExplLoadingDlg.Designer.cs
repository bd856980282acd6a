namespace Galmevo.CommonDesign.Forms
{
	partial class frmEditExplLoadingDlg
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditExplLoadingDlg));
			DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn22 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn23 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn24 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridExpl = new DevExpress.XtraGrid.GridControl();
			this.gridExplView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryCheckVary = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryExplLookup = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryEditLength = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryEditTol = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryEditWeight = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryEditWTol = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryEditMaxWeight = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemEditItems = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemEditLF = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumn25 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemDensityBtn = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryStdCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn19 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumn21 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryEditPF = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumn20 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryImagesStrata = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
			this.EmptyEditor = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
			this.repositoryItemDensity = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.btnVary = new DevExpress.XtraEditors.SimpleButton();
			this.btnStrata = new DevExpress.XtraEditors.SimpleButton();
			this.btnAddDeck = new DevExpress.XtraEditors.SimpleButton();
			this.btnDeleteDeck = new DevExpress.XtraEditors.SimpleButton();
			this.loadingChart1 = new Galmevo.CommonDesign.Controls.LoadingChart(this.components);
			this.panelHideDiagram = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.btnCopyClipboard = new DevExpress.XtraEditors.SimpleButton();
			this.btnTables = new DevExpress.XtraEditors.SimpleButton();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.labelFirstIntercept = new DevExpress.XtraEditors.LabelControl();
			this.cbxFirstIntercept = new DevExpress.XtraEditors.ComboBoxEdit();
			this.btnAddDeckBefore = new DevExpress.XtraEditors.SimpleButton();
			this.btnSave = new DevExpress.XtraEditors.SimpleButton();
			this.btnLoad = new DevExpress.XtraEditors.SimpleButton();
			this.openFileLoading = new System.Windows.Forms.OpenFileDialog();
			this.saveFileLoading = new System.Windows.Forms.SaveFileDialog();
			this.btnSetDiam = new DevExpress.XtraEditors.SimpleButton();
			this.btnApply = new DevExpress.XtraEditors.SimpleButton();
			this.cbxCordTrace = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.btnProfile = new DevExpress.XtraEditors.SimpleButton();
			this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
			this.checkOnlyCpexExplosives = new DevExpress.XtraEditors.CheckEdit();
			this.cbxProfileRule = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
			this.panelHideGrid = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridExpl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridExplView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryCheckVary)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryExplLookup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditTol)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditWeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditWTol)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditMaxWeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemEditItems)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemEditLF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDensityBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryStdCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditPF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryImagesStrata)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EmptyEditor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDensity)).BeginInit();
			this.loadingChart1.SuspendLayout();
			this.panelHideDiagram.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbxFirstIntercept.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxCordTrace.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkOnlyCpexExplosives.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxProfileRule.Properties)).BeginInit();
			this.panelHideGrid.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumn22,
			this.gridColumn23,
			this.gridColumn24});
			this.gridView1.GridControl = this.gridExpl;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			// 
			// gridColumn22
			// 
			resources.ApplyResources(this.gridColumn22, "gridColumn22");
			this.gridColumn22.FieldName = "ExplosiveName";
			this.gridColumn22.Name = "gridColumn22";
			// 
			// gridColumn23
			// 
			resources.ApplyResources(this.gridColumn23, "gridColumn23");
			this.gridColumn23.FieldName = "ConditionStr";
			this.gridColumn23.Name = "gridColumn23";
			// 
			// gridColumn24
			// 
			resources.ApplyResources(this.gridColumn24, "gridColumn24");
			this.gridColumn24.FieldName = "ProfileValue";
			this.gridColumn24.Name = "gridColumn24";
			// 
			// gridExpl
			// 
			resources.ApplyResources(this.gridExpl, "gridExpl");
			this.gridExpl.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gridExpl.EmbeddedNavigator.Margin")));
			gridLevelNode1.LevelTemplate = this.gridView1;
			gridLevelNode1.RelationName = "AlternateRuleLoadings";
			this.gridExpl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
			gridLevelNode1});
			this.gridExpl.MainView = this.gridExplView;
			this.gridExpl.Name = "gridExpl";
			this.gridExpl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryCheckVary,
			this.repositoryImagesStrata,
			this.repositoryStdCheckEdit,
			this.repositoryExplLookup,
			this.repositoryEditLength,
			this.repositoryEditTol,
			this.repositoryEditWeight,
			this.repositoryItemEditItems,
			this.repositoryItemEditLF,
			this.repositoryItemImageEdit1,
			this.repositoryItemImageComboBox1,
			this.repositoryItemCheckEdit1,
			this.EmptyEditor,
			this.repositoryEditPF,
			this.repositoryItemDensityBtn,
			this.repositoryItemDensity,
			this.repositoryEditWTol,
			this.repositoryEditMaxWeight});
			this.gridExpl.ShowOnlyPredefinedDetails = true;
			this.gridExpl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridExplView,
			this.gridView1});
			this.gridExpl.Enter += new System.EventHandler(this.gridExpl_Enter);
			// 
			// gridExplView
			// 
			this.gridExplView.ActiveFilterEnabled = false;
			this.gridExplView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumn1,
			this.gridColumn2,
			this.gridColumn3,
			this.gridColumn4,
			this.gridColumn5,
			this.gridColumn6,
			this.gridColumn7,
			this.gridColumn12,
			this.gridColumn13,
			this.gridColumn8,
			this.gridColumn9,
			this.gridColumn25,
			this.gridColumn10,
			this.gridColumn11,
			this.gridColumn19,
			this.gridColumn21,
			this.gridColumn20});
			this.gridExplView.DetailHeight = 180;
			this.gridExplView.GridControl = this.gridExpl;
			this.gridExplView.Name = "gridExplView";
			this.gridExplView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
			this.gridExplView.OptionsCustomization.AllowColumnMoving = false;
			this.gridExplView.OptionsCustomization.AllowFilter = false;
			this.gridExplView.OptionsCustomization.AllowGroup = false;
			this.gridExplView.OptionsCustomization.AllowSort = false;
			this.gridExplView.OptionsMenu.EnableColumnMenu = false;
			this.gridExplView.OptionsMenu.EnableFooterMenu = false;
			this.gridExplView.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridExplView.OptionsView.ColumnAutoWidth = false;
			this.gridExplView.OptionsView.ShowGroupPanel = false;
			this.gridExplView.OptionsView.ShowIndicator = false;
			this.gridExplView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridExplView_CustomDrawCell);
			this.gridExplView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridExplView_CustomRowCellEdit);
			this.gridExplView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridExplView_FocusedRowChanged);
			this.gridExplView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridExplView_CellValueChanged);
			// 
			// gridColumn1
			// 
			this.gridColumn1.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			this.gridColumn1.DisplayFormat.FormatString = "#";
			this.gridColumn1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn1.FieldName = "DisplayIndex";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.OptionsColumn.AllowIncrementalSearch = false;
			this.gridColumn1.OptionsColumn.AllowMove = false;
			this.gridColumn1.OptionsColumn.FixedWidth = true;
			this.gridColumn1.OptionsColumn.ReadOnly = true;
			// 
			// gridColumn2
			// 
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			this.gridColumn2.ColumnEdit = this.repositoryCheckVary;
			this.gridColumn2.FieldName = "Variable";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowEdit = false;
			this.gridColumn2.OptionsColumn.AllowIncrementalSearch = false;
			this.gridColumn2.OptionsColumn.FixedWidth = true;
			this.gridColumn2.OptionsColumn.ReadOnly = true;
			// 
			// repositoryCheckVary
			// 
			resources.ApplyResources(this.repositoryCheckVary, "repositoryCheckVary");
			this.repositoryCheckVary.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			this.repositoryCheckVary.ImageOptions.ImageChecked = ((System.Drawing.Image)(resources.GetObject("repositoryCheckVary.ImageOptions.ImageChecked")));
			this.repositoryCheckVary.Name = "repositoryCheckVary";
			// 
			// gridColumn3
			// 
			resources.ApplyResources(this.gridColumn3, "gridColumn3");
			this.gridColumn3.ColumnEdit = this.repositoryItemImageComboBox1;
			this.gridColumn3.FieldName = "DisplayStrata";
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.OptionsColumn.AllowEdit = false;
			this.gridColumn3.OptionsColumn.AllowIncrementalSearch = false;
			this.gridColumn3.OptionsColumn.FixedWidth = true;
			this.gridColumn3.OptionsColumn.ReadOnly = true;
			// 
			// repositoryItemImageComboBox1
			// 
			resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
			this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
			this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items"), resources.GetObject("repositoryItemImageComboBox1.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items2")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items3"), resources.GetObject("repositoryItemImageComboBox1.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items5")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items6"), resources.GetObject("repositoryItemImageComboBox1.Items7"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items8")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items9"), resources.GetObject("repositoryItemImageComboBox1.Items10"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items11")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items12"), resources.GetObject("repositoryItemImageComboBox1.Items13"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items14")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items15"), resources.GetObject("repositoryItemImageComboBox1.Items16"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items17")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items18"), resources.GetObject("repositoryItemImageComboBox1.Items19"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items20")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items21"), resources.GetObject("repositoryItemImageComboBox1.Items22"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items23")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items24"), resources.GetObject("repositoryItemImageComboBox1.Items25"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items26")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items27"), resources.GetObject("repositoryItemImageComboBox1.Items28"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items29")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items30"), resources.GetObject("repositoryItemImageComboBox1.Items31"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items32")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items33"), resources.GetObject("repositoryItemImageComboBox1.Items34"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items35")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items36"), resources.GetObject("repositoryItemImageComboBox1.Items37"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items38")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items39"), resources.GetObject("repositoryItemImageComboBox1.Items40"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items41")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items42"), resources.GetObject("repositoryItemImageComboBox1.Items43"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items44")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items45"), resources.GetObject("repositoryItemImageComboBox1.Items46"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items47")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items48"), resources.GetObject("repositoryItemImageComboBox1.Items49"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items50")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items51"), resources.GetObject("repositoryItemImageComboBox1.Items52"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items53")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items54"), resources.GetObject("repositoryItemImageComboBox1.Items55"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items56")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items57"), resources.GetObject("repositoryItemImageComboBox1.Items58"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items59")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items60"), resources.GetObject("repositoryItemImageComboBox1.Items61"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items62")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items63"), resources.GetObject("repositoryItemImageComboBox1.Items64"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items65")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items66"), resources.GetObject("repositoryItemImageComboBox1.Items67"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items68")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items69"), resources.GetObject("repositoryItemImageComboBox1.Items70"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items71")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items72"), resources.GetObject("repositoryItemImageComboBox1.Items73"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items74"))))});
			this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
			this.repositoryItemImageComboBox1.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.repositoryItemImageComboBox1.SmallImages = this.imageCollection1;
			// 
			// imageCollection1
			// 
			resources.ApplyResources(this.imageCollection1, "imageCollection1");
			this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
			this.imageCollection1.Images.SetKeyName(0, "Clear.bmp");
			this.imageCollection1.Images.SetKeyName(1, "StrataA.bmp");
			this.imageCollection1.Images.SetKeyName(2, "StrataB.bmp");
			this.imageCollection1.Images.SetKeyName(3, "StrataC.bmp");
			this.imageCollection1.Images.SetKeyName(4, "StrataD.bmp");
			this.imageCollection1.Images.SetKeyName(5, "StrataE.bmp");
			this.imageCollection1.Images.SetKeyName(6, "StrataF.bmp");
			this.imageCollection1.Images.SetKeyName(7, "StrataG.bmp");
			this.imageCollection1.Images.SetKeyName(8, "StrataH.bmp");
			this.imageCollection1.Images.SetKeyName(9, "StrataI.bmp");
			this.imageCollection1.Images.SetKeyName(10, "StrataJ.bmp");
			this.imageCollection1.Images.SetKeyName(11, "StrataK.bmp");
			this.imageCollection1.Images.SetKeyName(12, "StrataL.bmp");
			this.imageCollection1.Images.SetKeyName(13, "StrataM.bmp");
			this.imageCollection1.Images.SetKeyName(14, "StrataN.bmp");
			this.imageCollection1.Images.SetKeyName(15, "StrataO.bmp");
			this.imageCollection1.Images.SetKeyName(16, "StrataP.bmp");
			this.imageCollection1.Images.SetKeyName(17, "StrataQ.bmp");
			this.imageCollection1.Images.SetKeyName(18, "StrataR.bmp");
			this.imageCollection1.Images.SetKeyName(19, "StrataS.bmp");
			this.imageCollection1.Images.SetKeyName(20, "StrataT.bmp");
			this.imageCollection1.Images.SetKeyName(21, "StrataU.bmp");
			this.imageCollection1.Images.SetKeyName(22, "StrataV.bmp");
			this.imageCollection1.Images.SetKeyName(23, "StrataW.bmp");
			this.imageCollection1.Images.SetKeyName(24, "StrataX.bmp");
			// 
			// gridColumn4
			// 
			resources.ApplyResources(this.gridColumn4, "gridColumn4");
			this.gridColumn4.ColumnEdit = this.repositoryExplLookup;
			this.gridColumn4.FieldName = "ExplosiveGRID";
			this.gridColumn4.Name = "gridColumn4";
			// 
			// repositoryExplLookup
			// 
			resources.ApplyResources(this.repositoryExplLookup, "repositoryExplLookup");
			this.repositoryExplLookup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryExplLookup.Buttons"))))});
			this.repositoryExplLookup.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("repositoryExplLookup.Columns"), resources.GetString("repositoryExplLookup.Columns1"))});
			this.repositoryExplLookup.DisplayMember = "Name";
			this.repositoryExplLookup.DropDownRows = 6;
			this.repositoryExplLookup.Name = "repositoryExplLookup";
			this.repositoryExplLookup.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
			this.repositoryExplLookup.ShowFooter = false;
			this.repositoryExplLookup.ShowHeader = false;
			this.repositoryExplLookup.ValueMember = "XRID";
			this.repositoryExplLookup.CustomDrawCell += new DevExpress.XtraEditors.Popup.LookUpCustomDrawCellEventHandler(this.repositoryExplLookup_CustomDrawCell);
			this.repositoryExplLookup.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEdit1_EditValueChanged);
			// 
			// gridColumn5
			// 
			resources.ApplyResources(this.gridColumn5, "gridColumn5");
			this.gridColumn5.ColumnEdit = this.repositoryEditLength;
			this.gridColumn5.DisplayFormat.FormatString = "#0.0";
			this.gridColumn5.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn5.FieldName = "DisplayLengthNodelete";
			this.gridColumn5.Name = "gridColumn5";
			this.gridColumn5.Tag = "DECK_LENGTH";
			// 
			// repositoryEditLength
			// 
			resources.ApplyResources(this.repositoryEditLength, "repositoryEditLength");
			this.repositoryEditLength.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryEditLength.DisplayFormat.FormatString = "#0.0";
			this.repositoryEditLength.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditLength.EditFormat.FormatString = "#0.0";
			this.repositoryEditLength.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditLength.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.repositoryEditLength.Mask.EditMask = resources.GetString("repositoryEditLength.Mask.EditMask");
			this.repositoryEditLength.MaxValue = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.repositoryEditLength.Name = "repositoryEditLength";
			this.repositoryEditLength.Tag = "DECK_LENGTH";
			// 
			// gridColumn6
			// 
			resources.ApplyResources(this.gridColumn6, "gridColumn6");
			this.gridColumn6.ColumnEdit = this.repositoryEditTol;
			this.gridColumn6.DisplayFormat.FormatString = "0.0";
			this.gridColumn6.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn6.FieldName = "DisplayTolerance";
			this.gridColumn6.Name = "gridColumn6";
			this.gridColumn6.Tag = "DECK_TOLERANCE";
			// 
			// repositoryEditTol
			// 
			resources.ApplyResources(this.repositoryEditTol, "repositoryEditTol");
			this.repositoryEditTol.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryEditTol.DisplayFormat.FormatString = "0.0";
			this.repositoryEditTol.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditTol.EditFormat.FormatString = "0.0";
			this.repositoryEditTol.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditTol.Increment = new decimal(new int[] {
			5,
			0,
			0,
			131072});
			this.repositoryEditTol.Mask.EditMask = resources.GetString("repositoryEditTol.Mask.EditMask");
			this.repositoryEditTol.MaxValue = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.repositoryEditTol.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			131072});
			this.repositoryEditTol.Name = "repositoryEditTol";
			this.repositoryEditTol.Tag = "DECK_TOLERANCE";
			// 
			// gridColumn7
			// 
			resources.ApplyResources(this.gridColumn7, "gridColumn7");
			this.gridColumn7.ColumnEdit = this.repositoryEditWeight;
			this.gridColumn7.DisplayFormat.FormatString = "#0.0";
			this.gridColumn7.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn7.FieldName = "DisplayWeight";
			this.gridColumn7.Name = "gridColumn7";
			this.gridColumn7.Tag = "DECK_WEIGHT";
			// 
			// repositoryEditWeight
			// 
			resources.ApplyResources(this.repositoryEditWeight, "repositoryEditWeight");
			this.repositoryEditWeight.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryEditWeight.DisplayFormat.FormatString = "#0.0";
			this.repositoryEditWeight.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditWeight.EditFormat.FormatString = "#0.0";
			this.repositoryEditWeight.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditWeight.Increment = new decimal(new int[] {
			5,
			0,
			0,
			0});
			this.repositoryEditWeight.Mask.EditMask = resources.GetString("repositoryEditWeight.Mask.EditMask");
			this.repositoryEditWeight.MaxValue = new decimal(new int[] {
			10000,
			0,
			0,
			0});
			this.repositoryEditWeight.Name = "repositoryEditWeight";
			this.repositoryEditWeight.Tag = "DECK_WEIGHT";
			// 
			// gridColumn12
			// 
			resources.ApplyResources(this.gridColumn12, "gridColumn12");
			this.gridColumn12.ColumnEdit = this.repositoryEditWTol;
			this.gridColumn12.DisplayFormat.FormatString = "0";
			this.gridColumn12.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn12.FieldName = "DisplayWeightTolerance";
			this.gridColumn12.Name = "gridColumn12";
			this.gridColumn12.Tag = "PERCENT";
			// 
			// repositoryEditWTol
			// 
			resources.ApplyResources(this.repositoryEditWTol, "repositoryEditWTol");
			this.repositoryEditWTol.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryEditWTol.Buttons"))))});
			this.repositoryEditWTol.DisplayFormat.FormatString = "0";
			this.repositoryEditWTol.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditWTol.EditFormat.FormatString = "0";
			this.repositoryEditWTol.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditWTol.MaxValue = new decimal(new int[] {
			200,
			0,
			0,
			0});
			this.repositoryEditWTol.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.repositoryEditWTol.Name = "repositoryEditWTol";
			this.repositoryEditWTol.Tag = "PERCENT";
			// 
			// gridColumn13
			// 
			resources.ApplyResources(this.gridColumn13, "gridColumn13");
			this.gridColumn13.ColumnEdit = this.repositoryEditMaxWeight;
			this.gridColumn13.DisplayFormat.FormatString = "0";
			this.gridColumn13.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn13.FieldName = "DisplayMaxWeight";
			this.gridColumn13.Name = "gridColumn13";
			this.gridColumn13.Tag = "DECK_WEIGHT";
			// 
			// repositoryEditMaxWeight
			// 
			resources.ApplyResources(this.repositoryEditMaxWeight, "repositoryEditMaxWeight");
			this.repositoryEditMaxWeight.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryEditMaxWeight.Buttons"))))});
			this.repositoryEditMaxWeight.DisplayFormat.FormatString = "0";
			this.repositoryEditMaxWeight.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditMaxWeight.EditFormat.FormatString = "0";
			this.repositoryEditMaxWeight.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditMaxWeight.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.repositoryEditMaxWeight.Name = "repositoryEditMaxWeight";
			this.repositoryEditMaxWeight.Tag = "DECK_WEIGHT";
			// 
			// gridColumn8
			// 
			resources.ApplyResources(this.gridColumn8, "gridColumn8");
			this.gridColumn8.ColumnEdit = this.repositoryItemEditItems;
			this.gridColumn8.DisplayFormat.FormatString = "F1";
			this.gridColumn8.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn8.FieldName = "NItems";
			this.gridColumn8.Name = "gridColumn8";
			this.gridColumn8.Tag = "PACK_COUNT";
			// 
			// repositoryItemEditItems
			// 
			resources.ApplyResources(this.repositoryItemEditItems, "repositoryItemEditItems");
			this.repositoryItemEditItems.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemEditItems.DisplayFormat.FormatString = "F1";
			this.repositoryItemEditItems.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemEditItems.EditFormat.FormatString = "F1";
			this.repositoryItemEditItems.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemEditItems.MaxValue = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.repositoryItemEditItems.Name = "repositoryItemEditItems";
			this.repositoryItemEditItems.Tag = "PACK_COUNT";
			// 
			// gridColumn9
			// 
			resources.ApplyResources(this.gridColumn9, "gridColumn9");
			this.gridColumn9.ColumnEdit = this.repositoryItemEditLF;
			this.gridColumn9.DisplayFormat.FormatString = "0.00";
			this.gridColumn9.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn9.FieldName = "LoadingFactor";
			this.gridColumn9.Name = "gridColumn9";
			this.gridColumn9.Tag = "LOADING_FACTOR";
			// 
			// repositoryItemEditLF
			// 
			resources.ApplyResources(this.repositoryItemEditLF, "repositoryItemEditLF");
			this.repositoryItemEditLF.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemEditLF.DisplayFormat.FormatString = "0.00";
			this.repositoryItemEditLF.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemEditLF.EditFormat.FormatString = "0.00";
			this.repositoryItemEditLF.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemEditLF.Increment = new decimal(new int[] {
			5,
			0,
			0,
			131072});
			this.repositoryItemEditLF.Mask.EditMask = resources.GetString("repositoryItemEditLF.Mask.EditMask");
			this.repositoryItemEditLF.MaxValue = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.repositoryItemEditLF.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.repositoryItemEditLF.Name = "repositoryItemEditLF";
			this.repositoryItemEditLF.Tag = "LOADING_FACTOR";
			// 
			// gridColumn25
			// 
			resources.ApplyResources(this.gridColumn25, "gridColumn25");
			this.gridColumn25.ColumnEdit = this.repositoryItemDensityBtn;
			this.gridColumn25.FieldName = "Density";
			this.gridColumn25.Name = "gridColumn25";
			this.gridColumn25.OptionsColumn.ReadOnly = true;
			this.gridColumn25.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.gridColumn25.Tag = "DENSITY";
			// 
			// repositoryItemDensityBtn
			// 
			resources.ApplyResources(this.repositoryItemDensityBtn, "repositoryItemDensityBtn");
			this.repositoryItemDensityBtn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDensityBtn.Buttons"))), resources.GetString("repositoryItemDensityBtn.Buttons1"), ((int)(resources.GetObject("repositoryItemDensityBtn.Buttons2"))), ((bool)(resources.GetObject("repositoryItemDensityBtn.Buttons3"))), ((bool)(resources.GetObject("repositoryItemDensityBtn.Buttons4"))), ((bool)(resources.GetObject("repositoryItemDensityBtn.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("repositoryItemDensityBtn.Buttons6"), resources.GetObject("repositoryItemDensityBtn.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemDensityBtn.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repositoryItemDensityBtn.Buttons9"))))});
			this.repositoryItemDensityBtn.Name = "repositoryItemDensityBtn";
			this.repositoryItemDensityBtn.ReadOnly = true;
			this.repositoryItemDensityBtn.Tag = "DENSITY";
			this.repositoryItemDensityBtn.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemDensityBtn_ButtonClick);
			// 
			// gridColumn10
			// 
			resources.ApplyResources(this.gridColumn10, "gridColumn10");
			this.gridColumn10.ColumnEdit = this.repositoryStdCheckEdit;
			this.gridColumn10.FieldName = "IsPillow";
			this.gridColumn10.Name = "gridColumn10";
			// 
			// repositoryStdCheckEdit
			// 
			resources.ApplyResources(this.repositoryStdCheckEdit, "repositoryStdCheckEdit");
			this.repositoryStdCheckEdit.Name = "repositoryStdCheckEdit";
			this.repositoryStdCheckEdit.CheckedChanged += new System.EventHandler(this.repositoryStdCheckEdit_CheckedChanged);
			// 
			// gridColumn11
			// 
			resources.ApplyResources(this.gridColumn11, "gridColumn11");
			this.gridColumn11.ColumnEdit = this.repositoryStdCheckEdit;
			this.gridColumn11.FieldName = "Decoupled";
			this.gridColumn11.Name = "gridColumn11";
			// 
			// gridColumn19
			// 
			resources.ApplyResources(this.gridColumn19, "gridColumn19");
			this.gridColumn19.ColumnEdit = this.repositoryItemCheckEdit1;
			this.gridColumn19.FieldName = "Upline";
			this.gridColumn19.Name = "gridColumn19";
			// 
			// repositoryItemCheckEdit1
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			this.repositoryItemCheckEdit1.CheckedChanged += new System.EventHandler(this.repositoryStdCheckEdit_CheckedChanged);
			// 
			// gridColumn21
			// 
			resources.ApplyResources(this.gridColumn21, "gridColumn21");
			this.gridColumn21.ColumnEdit = this.repositoryEditPF;
			this.gridColumn21.DisplayFormat.FormatString = "F2";
			this.gridColumn21.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn21.FieldName = "TargetPF";
			this.gridColumn21.Name = "gridColumn21";
			// 
			// repositoryEditPF
			// 
			resources.ApplyResources(this.repositoryEditPF, "repositoryEditPF");
			this.repositoryEditPF.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryEditPF.DisplayFormat.FormatString = "F2";
			this.repositoryEditPF.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditPF.EditFormat.FormatString = "F2";
			this.repositoryEditPF.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryEditPF.Increment = new decimal(new int[] {
			5,
			0,
			0,
			131072});
			this.repositoryEditPF.MaxValue = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.repositoryEditPF.Name = "repositoryEditPF";
			this.repositoryEditPF.Tag = "";
			// 
			// gridColumn20
			// 
			resources.ApplyResources(this.gridColumn20, "gridColumn20");
			this.gridColumn20.FieldName = "Comment";
			this.gridColumn20.Name = "gridColumn20";
			this.gridColumn20.OptionsColumn.AllowEdit = false;
			// 
			// repositoryImagesStrata
			// 
			resources.ApplyResources(this.repositoryImagesStrata, "repositoryImagesStrata");
			this.repositoryImagesStrata.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryImagesStrata.Buttons"))))});
			this.repositoryImagesStrata.LargeImages = this.imageCollection1;
			this.repositoryImagesStrata.Name = "repositoryImagesStrata";
			this.repositoryImagesStrata.ReadOnly = true;
			this.repositoryImagesStrata.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.repositoryImagesStrata.SmallImages = this.imageCollection1;
			// 
			// repositoryItemImageEdit1
			// 
			resources.ApplyResources(this.repositoryItemImageEdit1, "repositoryItemImageEdit1");
			this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageEdit1.Buttons"))))});
			this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
			// 
			// EmptyEditor
			// 
			this.EmptyEditor.Name = "EmptyEditor";
			this.EmptyEditor.ReadOnly = true;
			// 
			// repositoryItemDensity
			// 
			resources.ApplyResources(this.repositoryItemDensity, "repositoryItemDensity");
			this.repositoryItemDensity.Name = "repositoryItemDensity";
			this.repositoryItemDensity.ReadOnly = true;
			this.repositoryItemDensity.Tag = "DENSITY";
			// 
			// btnVary
			// 
			resources.ApplyResources(this.btnVary, "btnVary");
			this.btnVary.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3471_Icons_Variable_Length;
			this.btnVary.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			this.btnVary.Name = "btnVary";
			this.btnVary.Click += new System.EventHandler(this.btnVary_Click);
			// 
			// btnStrata
			// 
			resources.ApplyResources(this.btnStrata, "btnStrata");
			this.btnStrata.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3471_Icons_Horizontal_Elevation;
			this.btnStrata.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			this.btnStrata.Name = "btnStrata";
			this.btnStrata.Click += new System.EventHandler(this.btnStrata_Click);
			// 
			// btnAddDeck
			// 
			resources.ApplyResources(this.btnAddDeck, "btnAddDeck");
			this.btnAddDeck.Name = "btnAddDeck";
			this.btnAddDeck.Click += new System.EventHandler(this.btnAddDeck_Click);
			// 
			// btnDeleteDeck
			// 
			resources.ApplyResources(this.btnDeleteDeck, "btnDeleteDeck");
			this.btnDeleteDeck.Name = "btnDeleteDeck";
			this.btnDeleteDeck.Click += new System.EventHandler(this.btnDeleteDeck_Click);
			// 
			// loadingChart1
			// 
			this.loadingChart1.ActualInitiators = null;
			resources.ApplyResources(this.loadingChart1, "loadingChart1");
			this.loadingChart1.BackColor = System.Drawing.Color.White;
			this.loadingChart1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.loadingChart1.Controls.Add(this.panelHideDiagram);
			this.loadingChart1.Controls.Add(this.btnCopyClipboard);
			this.loadingChart1.DepthPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart1.DrawCollar = true;
			this.loadingChart1.DrawToe = true;
			this.loadingChart1.ExplDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnRight;
			this.loadingChart1.ExternalLength = 0D;
			this.loadingChart1.HoleID = null;
			this.loadingChart1.InterceptPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart1.ISDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
			this.loadingChart1.Loading = null;
			this.loadingChart1.Name = "loadingChart1";
			this.loadingChart1.Printing = false;
			this.loadingChart1.Reporting = false;
			this.loadingChart1.RLPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
			this.loadingChart1.SelectedHorizon = 0;
			this.loadingChart1.ShowActual = false;
			this.loadingChart1.ShowDiameter = true;
			this.loadingChart1.ShowExpl = true;
			this.loadingChart1.ShowGrade = true;
			this.loadingChart1.ShowHoleID = true;
			this.loadingChart1.ShowInferredValues = false;
			this.loadingChart1.ShowIS = true;
			this.loadingChart1.ShowPF = true;
			this.loadingChart1.ShowWater = true;
			this.loadingChart1.WaterAmt = 0D;
			this.loadingChart1.WaterConflict = false;
			this.loadingChart1.WaterStart = 0D;
			this.loadingChart1.WetSides = 0D;
			// 
			// panelHideDiagram
			// 
			resources.ApplyResources(this.panelHideDiagram, "panelHideDiagram");
			this.panelHideDiagram.Controls.Add(this.label2);
			this.panelHideDiagram.Name = "panelHideDiagram";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// btnCopyClipboard
			// 
			resources.ApplyResources(this.btnCopyClipboard, "btnCopyClipboard");
			this.btnCopyClipboard.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR2746_icons_Copy;
			this.btnCopyClipboard.Name = "btnCopyClipboard";
			this.btnCopyClipboard.Click += new System.EventHandler(this.btnCopyClipboard_Click);
			// 
			// btnTables
			// 
			resources.ApplyResources(this.btnTables, "btnTables");
			this.btnTables.Name = "btnTables";
			this.btnTables.Click += new System.EventHandler(this.btnTables_Click);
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
			// labelFirstIntercept
			// 
			resources.ApplyResources(this.labelFirstIntercept, "labelFirstIntercept");
			this.labelFirstIntercept.Appearance.Options.UseTextOptions = true;
			this.labelFirstIntercept.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.labelFirstIntercept.Name = "labelFirstIntercept";
			// 
			// cbxFirstIntercept
			// 
			resources.ApplyResources(this.cbxFirstIntercept, "cbxFirstIntercept");
			this.cbxFirstIntercept.Name = "cbxFirstIntercept";
			this.cbxFirstIntercept.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxFirstIntercept.Properties.Buttons"))))});
			this.cbxFirstIntercept.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.cbxFirstIntercept.SelectedIndexChanged += new System.EventHandler(this.cbxFirstIntercept_SelectedIndexChanged);
			// 
			// btnAddDeckBefore
			// 
			resources.ApplyResources(this.btnAddDeckBefore, "btnAddDeckBefore");
			this.btnAddDeckBefore.Name = "btnAddDeckBefore";
			this.btnAddDeckBefore.Click += new System.EventHandler(this.btnAddDeckBefore_Click);
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Name = "btnSave";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnLoad
			// 
			resources.ApplyResources(this.btnLoad, "btnLoad");
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
			// 
			// openFileLoading
			// 
			this.openFileLoading.DefaultExt = "load";
			this.openFileLoading.FileName = "openFileDialog";
			resources.ApplyResources(this.openFileLoading, "openFileLoading");
			// 
			// saveFileLoading
			// 
			this.saveFileLoading.DefaultExt = "load";
			resources.ApplyResources(this.saveFileLoading, "saveFileLoading");
			// 
			// btnSetDiam
			// 
			resources.ApplyResources(this.btnSetDiam, "btnSetDiam");
			this.btnSetDiam.Name = "btnSetDiam";
			this.btnSetDiam.Click += new System.EventHandler(this.btnSetDiam_Click);
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// cbxCordTrace
			// 
			resources.ApplyResources(this.cbxCordTrace, "cbxCordTrace");
			this.cbxCordTrace.Name = "cbxCordTrace";
			this.cbxCordTrace.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxCordTrace.Properties.Buttons"))))});
			this.cbxCordTrace.SelectedIndexChanged += new System.EventHandler(this.cbxCordTrace_SelectedIndexChanged);
			this.cbxCordTrace.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxCordTrace_DrawItem);
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.labelControl1.Name = "labelControl1";
			// 
			// btnProfile
			// 
			resources.ApplyResources(this.btnProfile, "btnProfile");
			this.btnProfile.Name = "btnProfile";
			this.btnProfile.Click += new System.EventHandler(this.btnProfile_Click);
			// 
			// checkOnlyCpexExplosives
			// 
			resources.ApplyResources(this.checkOnlyCpexExplosives, "checkOnlyCpexExplosives");
			this.checkOnlyCpexExplosives.Name = "checkOnlyCpexExplosives";
			this.checkOnlyCpexExplosives.Properties.Caption = resources.GetString("checkOnlyCpexExplosives.Properties.Caption");
			this.checkOnlyCpexExplosives.CheckedChanged += new System.EventHandler(this.checkOnlyCpexIdexExplosives_CheckedChanged);
			// 
			// cbxProfileRule
			// 
			resources.ApplyResources(this.cbxProfileRule, "cbxProfileRule");
			this.cbxProfileRule.Name = "cbxProfileRule";
			this.cbxProfileRule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxProfileRule.Properties.Buttons"))))});
			this.cbxProfileRule.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.cbxProfileRule.SelectedIndexChanged += new System.EventHandler(this.cbxProfileRule_SelectedIndexChanged);
			// 
			// labelControl13
			// 
			resources.ApplyResources(this.labelControl13, "labelControl13");
			this.labelControl13.Appearance.Options.UseTextOptions = true;
			this.labelControl13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.labelControl13.Name = "labelControl13";
			// 
			// panelHideGrid
			// 
			resources.ApplyResources(this.panelHideGrid, "panelHideGrid");
			this.panelHideGrid.Controls.Add(this.label1);
			this.panelHideGrid.Name = "panelHideGrid";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// frmEditExplLoadingDlg
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbxProfileRule);
			this.Controls.Add(this.labelControl13);
			this.Controls.Add(this.checkOnlyCpexExplosives);
			this.Controls.Add(this.btnProfile);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.cbxCordTrace);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnSetDiam);
			this.Controls.Add(this.btnLoad);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnAddDeckBefore);
			this.Controls.Add(this.cbxFirstIntercept);
			this.Controls.Add(this.labelFirstIntercept);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnTables);
			this.Controls.Add(this.loadingChart1);
			this.Controls.Add(this.btnDeleteDeck);
			this.Controls.Add(this.btnAddDeck);
			this.Controls.Add(this.btnStrata);
			this.Controls.Add(this.btnVary);
			this.Controls.Add(this.panelHideGrid);
			this.Controls.Add(this.gridExpl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditExplLoadingDlg";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditLoadingDlg_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmEditLoadingDlg_FormClosed);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Shown += new System.EventHandler(this.frmEditLoadingDlg_Shown);
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridExpl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridExplView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryCheckVary)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryExplLookup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditTol)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditWeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditWTol)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditMaxWeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemEditItems)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemEditLF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDensityBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryStdCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryEditPF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryImagesStrata)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EmptyEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDensity)).EndInit();
			this.loadingChart1.ResumeLayout(false);
			this.panelHideDiagram.ResumeLayout(false);
			this.panelHideDiagram.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbxFirstIntercept.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxCordTrace.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkOnlyCpexExplosives.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxProfileRule.Properties)).EndInit();
			this.panelHideGrid.ResumeLayout(false);
			this.panelHideGrid.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraGrid.GridControl gridExpl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridExplView;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryCheckVary;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryImagesStrata;
		private DevExpress.Utils.ImageCollection imageCollection1;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryStdCheckEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryExplLookup;
		private DevExpress.XtraEditors.SimpleButton btnVary;
		private DevExpress.XtraEditors.SimpleButton btnStrata;
		private DevExpress.XtraEditors.SimpleButton btnAddDeck;
		private DevExpress.XtraEditors.SimpleButton btnDeleteDeck;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryEditLength;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryEditTol;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryEditWeight;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemEditItems;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemEditLF;
		private Galmevo.CommonDesign.Controls.LoadingChart loadingChart1;
		private DevExpress.XtraEditors.SimpleButton btnTables;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.LabelControl labelFirstIntercept;
		private DevExpress.XtraEditors.ComboBoxEdit cbxFirstIntercept;
		private DevExpress.XtraEditors.SimpleButton btnAddDeckBefore;
		private DevExpress.XtraEditors.SimpleButton btnSave;
		private DevExpress.XtraEditors.SimpleButton btnLoad;
		private System.Windows.Forms.OpenFileDialog openFileLoading;
		private System.Windows.Forms.SaveFileDialog saveFileLoading;
		private DevExpress.XtraEditors.SimpleButton btnSetDiam;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
		private DevExpress.XtraEditors.SimpleButton btnApply;
		private DevExpress.XtraEditors.SimpleButton btnCopyClipboard;
		private DevExpress.XtraEditors.ComboBoxEdit cbxCordTrace;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn19;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
		private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup EmptyEditor;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryEditPF;
		private DevExpress.XtraEditors.SimpleButton btnProfile;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn22;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn23;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn24;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn25;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemDensityBtn;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemDensity;
		private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
		private DevExpress.XtraEditors.CheckEdit checkOnlyCpexExplosives;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryEditWTol;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryEditMaxWeight;
		private DevExpress.XtraEditors.ComboBoxEdit cbxProfileRule;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private System.Windows.Forms.Panel panelHideGrid;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panelHideDiagram;
		private System.Windows.Forms.Label label2;
	}
}
