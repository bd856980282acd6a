using Calnoza.WinForms;
using DevExpress.XtraEditors;

namespace Galmevo.CommonDesign.Forms
{
    public partial class frmEditLoadingDlg : XtraForm, IFormTranslationCheck
    {
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::Galmevo.CommonDesign.Forms.frmEditLoadingDlg));
            global::DevExpress.XtraGrid.GridLevelNode gridLevelNode = new global::DevExpress.XtraGrid.GridLevelNode();
            global::DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions = new global::DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            global::DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject = new global::DevExpress.Utils.SerializableAppearanceObject();
            global::DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new global::DevExpress.Utils.SerializableAppearanceObject();
            global::DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new global::DevExpress.Utils.SerializableAppearanceObject();
            global::DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new global::DevExpress.Utils.SerializableAppearanceObject();
            this.gridView1 = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn22 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn23 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn24 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridExpl = new global::DevExpress.XtraGrid.GridControl();
            this.gridExplView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryCheckVary = new global::DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn3 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageCollection1 = new global::DevExpress.Utils.ImageCollection(this.components);
            this.gridColumn4 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryExplLookup = new global::DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gridColumn5 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryEditLength = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn6 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryEditTol = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn7 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryEditWeight = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn12 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryEditWTol = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn13 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryEditMaxWeight = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn8 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemEditItems = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn9 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemEditLF = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn25 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDensityBtn = new global::DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridColumn10 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryStdCheckEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn11 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn19 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new global::DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn21 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryEditPF = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumn20 = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryImagesStrata = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageEdit1 = new global::DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.EmptyEditor = new global::DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.repositoryItemDensity = new global::DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridIS = new global::DevExpress.XtraGrid.GridControl();
            this.gridISView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIdx = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.colInitiator = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryInitiatorLookUp = new global::DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colDepth = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryEditDepth = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colDelay = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryEditDelay = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colOffset = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryEditOffset = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colDrx = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryDrxLookup = new global::DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colBooster = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryLookUpPrimer = new global::DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colNumber = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryEditCount = new global::DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colBoosterID = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.colIkonID = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.colDrxID = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this.btnVary = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnStrata = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnAddDeck = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnDeleteDeck = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnTopPrime = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnMidPrime = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnBotPrime = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnGradePrime = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnDeleteInit = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnAddInit = new global::DevExpress.XtraEditors.SimpleButton();
            this.loadingChart1 = new global::Galmevo.CommonDesign.Controls.LoadingChart(this.components);
            this.btnCopyClipboard = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnTables = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new global::DevExpress.XtraEditors.SimpleButton();
            this.labelFirstIntercept = new global::DevExpress.XtraEditors.LabelControl();
            this.cbxFirstIntercept = new global::DevExpress.XtraEditors.ComboBoxEdit();
            this.btnAddDeckBefore = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnLoad = new global::DevExpress.XtraEditors.SimpleButton();
            this.openFileLoading = new global::System.Windows.Forms.OpenFileDialog();
            this.saveFileLoading = new global::System.Windows.Forms.SaveFileDialog();
            this.btnSetDiam = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnApply = new global::DevExpress.XtraEditors.SimpleButton();
            this.cbxCordTrace = new global::DevExpress.XtraEditors.ComboBoxEdit();
            this.rgpGoldDet = new global::DevExpress.XtraEditors.RadioGroup();
            this.labelControl1 = new global::DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new global::DevExpress.XtraEditors.LabelControl();
            this.btnProfile = new global::DevExpress.XtraEditors.SimpleButton();
            this.behaviorManager1 = new global::DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.checkOnlyCpexExplosives = new global::DevExpress.XtraEditors.CheckEdit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridView1).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridExpl).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridExplView).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryCheckVary).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox1).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.imageCollection1).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryExplLookup).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditLength).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditTol).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditWeight).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditWTol).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditMaxWeight).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemEditItems).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemEditLF).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemDensityBtn).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryStdCheckEdit).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemCheckEdit1).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditPF).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryImagesStrata).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemImageEdit1).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.EmptyEditor).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemDensity).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridIS).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridISView).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryInitiatorLookUp).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditDepth).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditDelay).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditOffset).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryDrxLookup).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryLookUpPrimer).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditCount).BeginInit();
            this.loadingChart1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.cbxFirstIntercept.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.cbxCordTrace.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.rgpGoldDet.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.behaviorManager1).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.checkOnlyCpexExplosives.Properties).BeginInit();
            base.SuspendLayout();
            this.gridView1.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[]
            {
                this.gridColumn22,
                this.gridColumn23,
                this.gridColumn24
            });
            this.gridView1.GridControl = this.gridExpl;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            resources.ApplyResources(this.gridColumn22, "gridColumn22");
            this.gridColumn22.FieldName = "ExplosiveName";
            this.gridColumn22.Name = "gridColumn22";
            resources.ApplyResources(this.gridColumn23, "gridColumn23");
            this.gridColumn23.FieldName = "ConditionStr";
            this.gridColumn23.Name = "gridColumn23";
            resources.ApplyResources(this.gridColumn24, "gridColumn24");
            this.gridColumn24.FieldName = "ProfileValue";
            this.gridColumn24.Name = "gridColumn24";
            resources.ApplyResources(this.gridExpl, "gridExpl");
            this.gridExpl.EmbeddedNavigator.Margin = (global::System.Windows.Forms.Padding)resources.GetObject("gridExpl.EmbeddedNavigator.Margin");
            gridLevelNode.LevelTemplate = this.gridView1;
            gridLevelNode.RelationName = "AlternateRuleLoadings";
            this.gridExpl.LevelTree.Nodes.AddRange(new global::DevExpress.XtraGrid.GridLevelNode[]
            {
                gridLevelNode
            });
            this.gridExpl.MainView = this.gridExplView;
            this.gridExpl.Name = "gridExpl";
            this.gridExpl.RepositoryItems.AddRange(new global::DevExpress.XtraEditors.Repository.RepositoryItem[]
            {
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
                this.repositoryEditMaxWeight
            });
            this.gridExpl.ShowOnlyPredefinedDetails = true;
            this.gridExpl.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[]
            {
                this.gridExplView,
                this.gridView1
            });
            this.gridExpl.Enter += new global::System.EventHandler(this.gridExpl_Enter);
            this.gridExplView.ActiveFilterEnabled = false;
            this.gridExplView.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[]
            {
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
                this.gridColumn20
            });
            this.gridExplView.DetailHeight = 180;
            this.gridExplView.GridControl = this.gridExpl;
            this.gridExplView.Name = "gridExplView";
            this.gridExplView.OptionsBehavior.EditorShowMode = global::DevExpress.Utils.EditorShowMode.MouseUp;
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
            this.gridExplView.CustomDrawCell += new global::DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridExplView_CustomDrawCell);
            this.gridExplView.CustomRowCellEdit += new global::DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridExplView_CustomRowCellEdit);
            this.gridExplView.FocusedRowChanged += new global::DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridExplView_FocusedRowChanged);
            this.gridExplView.CellValueChanged += new global::DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridExplView_CellValueChanged);
            this.gridColumn1.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceCell.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.DisplayFormat.FormatString = "#";
            this.gridColumn1.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.gridColumn1.FieldName = "DisplayIndex";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.FixedWidth = true;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.ColumnEdit = this.repositoryCheckVary;
            this.gridColumn2.FieldName = "Variable";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumn2.OptionsColumn.FixedWidth = true;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.repositoryCheckVary, "repositoryCheckVary");
            this.repositoryCheckVary.CheckStyle = global::DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.repositoryCheckVary.ImageOptions.ImageChecked = (global::System.Drawing.Image)resources.GetObject("repositoryCheckVary.ImageOptions.ImageChecked");
            this.repositoryCheckVary.Name = "repositoryCheckVary";
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.ColumnEdit = this.repositoryItemImageComboBox1;
            this.gridColumn3.FieldName = "DisplayStrata";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumn3.OptionsColumn.FixedWidth = true;
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            this.repositoryItemImageComboBox1.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemImageComboBox1.Buttons"))
            });
            this.repositoryItemImageComboBox1.Items.AddRange(new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem[]
            {
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items"), resources.GetObject("repositoryItemImageComboBox1.Items1"), (int)resources.GetObject("repositoryItemImageComboBox1.Items2")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items3"), resources.GetObject("repositoryItemImageComboBox1.Items4"), (int)resources.GetObject("repositoryItemImageComboBox1.Items5")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items6"), resources.GetObject("repositoryItemImageComboBox1.Items7"), (int)resources.GetObject("repositoryItemImageComboBox1.Items8")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items9"), resources.GetObject("repositoryItemImageComboBox1.Items10"), (int)resources.GetObject("repositoryItemImageComboBox1.Items11")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items12"), resources.GetObject("repositoryItemImageComboBox1.Items13"), (int)resources.GetObject("repositoryItemImageComboBox1.Items14")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items15"), resources.GetObject("repositoryItemImageComboBox1.Items16"), (int)resources.GetObject("repositoryItemImageComboBox1.Items17")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items18"), resources.GetObject("repositoryItemImageComboBox1.Items19"), (int)resources.GetObject("repositoryItemImageComboBox1.Items20")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items21"), resources.GetObject("repositoryItemImageComboBox1.Items22"), (int)resources.GetObject("repositoryItemImageComboBox1.Items23")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items24"), resources.GetObject("repositoryItemImageComboBox1.Items25"), (int)resources.GetObject("repositoryItemImageComboBox1.Items26")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items27"), resources.GetObject("repositoryItemImageComboBox1.Items28"), (int)resources.GetObject("repositoryItemImageComboBox1.Items29")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items30"), resources.GetObject("repositoryItemImageComboBox1.Items31"), (int)resources.GetObject("repositoryItemImageComboBox1.Items32")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items33"), resources.GetObject("repositoryItemImageComboBox1.Items34"), (int)resources.GetObject("repositoryItemImageComboBox1.Items35")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items36"), resources.GetObject("repositoryItemImageComboBox1.Items37"), (int)resources.GetObject("repositoryItemImageComboBox1.Items38")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items39"), resources.GetObject("repositoryItemImageComboBox1.Items40"), (int)resources.GetObject("repositoryItemImageComboBox1.Items41")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items42"), resources.GetObject("repositoryItemImageComboBox1.Items43"), (int)resources.GetObject("repositoryItemImageComboBox1.Items44")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items45"), resources.GetObject("repositoryItemImageComboBox1.Items46"), (int)resources.GetObject("repositoryItemImageComboBox1.Items47")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items48"), resources.GetObject("repositoryItemImageComboBox1.Items49"), (int)resources.GetObject("repositoryItemImageComboBox1.Items50")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items51"), resources.GetObject("repositoryItemImageComboBox1.Items52"), (int)resources.GetObject("repositoryItemImageComboBox1.Items53")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items54"), resources.GetObject("repositoryItemImageComboBox1.Items55"), (int)resources.GetObject("repositoryItemImageComboBox1.Items56")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items57"), resources.GetObject("repositoryItemImageComboBox1.Items58"), (int)resources.GetObject("repositoryItemImageComboBox1.Items59")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items60"), resources.GetObject("repositoryItemImageComboBox1.Items61"), (int)resources.GetObject("repositoryItemImageComboBox1.Items62")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items63"), resources.GetObject("repositoryItemImageComboBox1.Items64"), (int)resources.GetObject("repositoryItemImageComboBox1.Items65")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items66"), resources.GetObject("repositoryItemImageComboBox1.Items67"), (int)resources.GetObject("repositoryItemImageComboBox1.Items68")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items69"), resources.GetObject("repositoryItemImageComboBox1.Items70"), (int)resources.GetObject("repositoryItemImageComboBox1.Items71")),
                new global::DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items72"), resources.GetObject("repositoryItemImageComboBox1.Items73"), (int)resources.GetObject("repositoryItemImageComboBox1.Items74"))
            });
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.repositoryItemImageComboBox1.SmallImages = this.imageCollection1;
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = (global::DevExpress.Utils.ImageCollectionStreamer)resources.GetObject("imageCollection1.ImageStream");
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
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.ColumnEdit = this.repositoryExplLookup;
            this.gridColumn4.FieldName = "ExplosiveGRID";
            this.gridColumn4.Name = "gridColumn4";
            resources.ApplyResources(this.repositoryExplLookup, "repositoryExplLookup");
            this.repositoryExplLookup.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryExplLookup.Buttons"))
            });
            this.repositoryExplLookup.Columns.AddRange(new global::DevExpress.XtraEditors.Controls.LookUpColumnInfo[]
            {
                new global::DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("repositoryExplLookup.Columns"), resources.GetString("repositoryExplLookup.Columns1"))
            });
            this.repositoryExplLookup.DisplayMember = "Name";
            this.repositoryExplLookup.DropDownRows = 6;
            this.repositoryExplLookup.Name = "repositoryExplLookup";
            this.repositoryExplLookup.SearchMode = global::DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
            this.repositoryExplLookup.ShowFooter = false;
            this.repositoryExplLookup.ShowHeader = false;
            this.repositoryExplLookup.ValueMember = "XRID";
            this.repositoryExplLookup.CustomDrawCell += new global::DevExpress.XtraEditors.Popup.LookUpCustomDrawCellEventHandler(this.repositoryExplLookup_CustomDrawCell);
            this.repositoryExplLookup.EditValueChanged += new global::System.EventHandler(this.repositoryItemLookUpEdit1_EditValueChanged);
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.ColumnEdit = this.repositoryEditLength;
            this.gridColumn5.DisplayFormat.FormatString = "#0.0";
            this.gridColumn5.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.gridColumn5.FieldName = "DisplayLengthNodelete";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.Tag = "DECK_LENGTH";
            resources.ApplyResources(this.repositoryEditLength, "repositoryEditLength");
            this.repositoryEditLength.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.repositoryEditLength.DisplayFormat.FormatString = "#0.0";
            this.repositoryEditLength.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditLength.EditFormat.FormatString = "#0.0";
            this.repositoryEditLength.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditLength.Increment = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            this.repositoryEditLength.Mask.EditMask = resources.GetString("repositoryEditLength.Mask.EditMask");
            this.repositoryEditLength.MaxValue = new decimal(new int[]
            {
                1000,
                0,
                0,
                0
            });
            this.repositoryEditLength.Name = "repositoryEditLength";
            this.repositoryEditLength.Tag = "DECK_LENGTH";
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.ColumnEdit = this.repositoryEditTol;
            this.gridColumn6.DisplayFormat.FormatString = "0.0";
            this.gridColumn6.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.gridColumn6.FieldName = "DisplayTolerance";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.Tag = "DECK_TOLERANCE";
            resources.ApplyResources(this.repositoryEditTol, "repositoryEditTol");
            this.repositoryEditTol.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.repositoryEditTol.DisplayFormat.FormatString = "0.0";
            this.repositoryEditTol.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditTol.EditFormat.FormatString = "0.0";
            this.repositoryEditTol.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditTol.Increment = new decimal(new int[]
            {
                5,
                0,
                0,
                131072
            });
            this.repositoryEditTol.Mask.EditMask = resources.GetString("repositoryEditTol.Mask.EditMask");
            this.repositoryEditTol.MaxValue = new decimal(new int[]
            {
                10,
                0,
                0,
                0
            });
            this.repositoryEditTol.MinValue = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            this.repositoryEditTol.Name = "repositoryEditTol";
            this.repositoryEditTol.Tag = "DECK_TOLERANCE";
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.ColumnEdit = this.repositoryEditWeight;
            this.gridColumn7.DisplayFormat.FormatString = "#0.0";
            this.gridColumn7.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.gridColumn7.FieldName = "DisplayWeight";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.Tag = "DECK_WEIGHT";
            resources.ApplyResources(this.repositoryEditWeight, "repositoryEditWeight");
            this.repositoryEditWeight.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.repositoryEditWeight.DisplayFormat.FormatString = "#0.0";
            this.repositoryEditWeight.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditWeight.EditFormat.FormatString = "#0.0";
            this.repositoryEditWeight.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditWeight.Increment = new decimal(new int[]
            {
                5,
                0,
                0,
                0
            });
            this.repositoryEditWeight.Mask.EditMask = resources.GetString("repositoryEditWeight.Mask.EditMask");
            this.repositoryEditWeight.MaxValue = new decimal(new int[]
            {
                10000,
                0,
                0,
                0
            });
            this.repositoryEditWeight.Name = "repositoryEditWeight";
            this.repositoryEditWeight.Tag = "DECK_WEIGHT";
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.ColumnEdit = this.repositoryEditWTol;
            this.gridColumn12.DisplayFormat.FormatString = "0";
            this.gridColumn12.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.gridColumn12.FieldName = "DisplayWeightTolerance";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.Tag = "PERCENT";
            resources.ApplyResources(this.repositoryEditWTol, "repositoryEditWTol");
            this.repositoryEditWTol.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryEditWTol.Buttons"))
            });
            this.repositoryEditWTol.DisplayFormat.FormatString = "0";
            this.repositoryEditWTol.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditWTol.EditFormat.FormatString = "0";
            this.repositoryEditWTol.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditWTol.Mask.EditMask = resources.GetString("repositoryEditWTol.Mask.EditMask");
            this.repositoryEditWTol.MaxValue = new decimal(new int[]
            {
                200,
                0,
                0,
                0
            });
            this.repositoryEditWTol.MinValue = new decimal(new int[]
            {
                1,
                0,
                0,
                0
            });
            this.repositoryEditWTol.Name = "repositoryEditWTol";
            this.repositoryEditWTol.Tag = "PERCENT";
            resources.ApplyResources(this.gridColumn13, "gridColumn13");
            this.gridColumn13.ColumnEdit = this.repositoryEditMaxWeight;
            this.gridColumn13.DisplayFormat.FormatString = "0";
            this.gridColumn13.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.gridColumn13.FieldName = "DisplayMaxWeight";
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.Tag = "DECK_WEIGHT";
            resources.ApplyResources(this.repositoryEditMaxWeight, "repositoryEditMaxWeight");
            this.repositoryEditMaxWeight.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryEditMaxWeight.Buttons"))
            });
            this.repositoryEditMaxWeight.DisplayFormat.FormatString = "0";
            this.repositoryEditMaxWeight.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditMaxWeight.EditFormat.FormatString = "0";
            this.repositoryEditMaxWeight.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditMaxWeight.Increment = new decimal(new int[]
            {
                10,
                0,
                0,
                0
            });
            this.repositoryEditMaxWeight.MaxValue = new decimal(new int[]
            {
                10000,
                0,
                0,
                0
            });
            this.repositoryEditMaxWeight.Name = "repositoryEditMaxWeight";
            this.repositoryEditMaxWeight.Tag = "DECK_WEIGHT";
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.ColumnEdit = this.repositoryItemEditItems;
            this.gridColumn8.DisplayFormat.FormatString = "F1";
            this.gridColumn8.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.gridColumn8.FieldName = "NItems";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.Tag = "PACK_COUNT";
            resources.ApplyResources(this.repositoryItemEditItems, "repositoryItemEditItems");
            this.repositoryItemEditItems.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.repositoryItemEditItems.DisplayFormat.FormatString = "F1";
            this.repositoryItemEditItems.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemEditItems.EditFormat.FormatString = "F1";
            this.repositoryItemEditItems.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemEditItems.MaxValue = new decimal(new int[]
            {
                1000,
                0,
                0,
                0
            });
            this.repositoryItemEditItems.Name = "repositoryItemEditItems";
            this.repositoryItemEditItems.Tag = "PACK_COUNT";
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.ColumnEdit = this.repositoryItemEditLF;
            this.gridColumn9.DisplayFormat.FormatString = "0.00";
            this.gridColumn9.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.gridColumn9.FieldName = "LoadingFactor";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.Tag = "LOADING_FACTOR";
            resources.ApplyResources(this.repositoryItemEditLF, "repositoryItemEditLF");
            this.repositoryItemEditLF.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.repositoryItemEditLF.DisplayFormat.FormatString = "0.00";
            this.repositoryItemEditLF.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemEditLF.EditFormat.FormatString = "0.00";
            this.repositoryItemEditLF.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemEditLF.Increment = new decimal(new int[]
            {
                5,
                0,
                0,
                131072
            });
            this.repositoryItemEditLF.Mask.EditMask = resources.GetString("repositoryItemEditLF.Mask.EditMask");
            this.repositoryItemEditLF.MaxValue = new decimal(new int[]
            {
                10,
                0,
                0,
                0
            });
            this.repositoryItemEditLF.MinValue = new decimal(new int[]
            {
                1,
                0,
                0,
                65536
            });
            this.repositoryItemEditLF.Name = "repositoryItemEditLF";
            this.repositoryItemEditLF.Tag = "LOADING_FACTOR";
            resources.ApplyResources(this.gridColumn25, "gridColumn25");
            this.gridColumn25.ColumnEdit = this.repositoryItemDensityBtn;
            this.gridColumn25.FieldName = "Density";
            this.gridColumn25.Name = "gridColumn25";
            this.gridColumn25.OptionsColumn.ReadOnly = true;
            this.gridColumn25.ShowButtonMode = global::DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridColumn25.Tag = "DENSITY";
            resources.ApplyResources(this.repositoryItemDensityBtn, "repositoryItemDensityBtn");
            this.repositoryItemDensityBtn.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemDensityBtn.Buttons"), resources.GetString("repositoryItemDensityBtn.Buttons1"), (int)resources.GetObject("repositoryItemDensityBtn.Buttons2"), (bool)resources.GetObject("repositoryItemDensityBtn.Buttons3"), (bool)resources.GetObject("repositoryItemDensityBtn.Buttons4"), (bool)resources.GetObject("repositoryItemDensityBtn.Buttons5"), editorButtonImageOptions, new global::DevExpress.Utils.KeyShortcut(global::System.Windows.Forms.Keys.None), serializableAppearanceObject, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("repositoryItemDensityBtn.Buttons6"), resources.GetObject("repositoryItemDensityBtn.Buttons7"), (global::DevExpress.Utils.SuperToolTip)resources.GetObject("repositoryItemDensityBtn.Buttons8"), (global::DevExpress.Utils.ToolTipAnchor)resources.GetObject("repositoryItemDensityBtn.Buttons9"))
            });
            this.repositoryItemDensityBtn.Name = "repositoryItemDensityBtn";
            this.repositoryItemDensityBtn.ReadOnly = true;
            this.repositoryItemDensityBtn.Tag = "DENSITY";
            this.repositoryItemDensityBtn.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemDensityBtn_ButtonClick);
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.ColumnEdit = this.repositoryStdCheckEdit;
            this.gridColumn10.FieldName = "IsPillow";
            this.gridColumn10.Name = "gridColumn10";
            resources.ApplyResources(this.repositoryStdCheckEdit, "repositoryStdCheckEdit");
            this.repositoryStdCheckEdit.Name = "repositoryStdCheckEdit";
            this.repositoryStdCheckEdit.CheckedChanged += new global::System.EventHandler(this.repositoryStdCheckEdit_CheckedChanged);
            resources.ApplyResources(this.gridColumn11, "gridColumn11");
            this.gridColumn11.ColumnEdit = this.repositoryStdCheckEdit;
            this.gridColumn11.FieldName = "Decoupled";
            this.gridColumn11.Name = "gridColumn11";
            resources.ApplyResources(this.gridColumn19, "gridColumn19");
            this.gridColumn19.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gridColumn19.FieldName = "Upline";
            this.gridColumn19.Name = "gridColumn19";
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.CheckedChanged += new global::System.EventHandler(this.repositoryStdCheckEdit_CheckedChanged);
            resources.ApplyResources(this.gridColumn21, "gridColumn21");
            this.gridColumn21.ColumnEdit = this.repositoryEditPF;
            this.gridColumn21.DisplayFormat.FormatString = "F2";
            this.gridColumn21.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.gridColumn21.FieldName = "TargetPF";
            this.gridColumn21.Name = "gridColumn21";
            resources.ApplyResources(this.repositoryEditPF, "repositoryEditPF");
            this.repositoryEditPF.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.repositoryEditPF.DisplayFormat.FormatString = "F2";
            this.repositoryEditPF.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditPF.EditFormat.FormatString = "F2";
            this.repositoryEditPF.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditPF.Increment = new decimal(new int[]
            {
                5,
                0,
                0,
                131072
            });
            this.repositoryEditPF.MaxValue = new decimal(new int[]
            {
                100,
                0,
                0,
                0
            });
            this.repositoryEditPF.Name = "repositoryEditPF";
            this.repositoryEditPF.Tag = "";
            resources.ApplyResources(this.gridColumn20, "gridColumn20");
            this.gridColumn20.FieldName = "Comment";
            this.gridColumn20.Name = "gridColumn20";
            this.gridColumn20.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.repositoryImagesStrata, "repositoryImagesStrata");
            this.repositoryImagesStrata.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryImagesStrata.Buttons"))
            });
            this.repositoryImagesStrata.LargeImages = this.imageCollection1;
            this.repositoryImagesStrata.Name = "repositoryImagesStrata";
            this.repositoryImagesStrata.ReadOnly = true;
            this.repositoryImagesStrata.ShowDropDown = global::DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.repositoryImagesStrata.SmallImages = this.imageCollection1;
            resources.ApplyResources(this.repositoryItemImageEdit1, "repositoryItemImageEdit1");
            this.repositoryItemImageEdit1.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemImageEdit1.Buttons"))
            });
            this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
            this.EmptyEditor.Name = "EmptyEditor";
            this.EmptyEditor.ReadOnly = true;
            resources.ApplyResources(this.repositoryItemDensity, "repositoryItemDensity");
            this.repositoryItemDensity.Name = "repositoryItemDensity";
            this.repositoryItemDensity.ReadOnly = true;
            this.repositoryItemDensity.Tag = "DENSITY";
            resources.ApplyResources(this.gridIS, "gridIS");
            this.gridIS.EmbeddedNavigator.Margin = (global::System.Windows.Forms.Padding)resources.GetObject("gridIS.EmbeddedNavigator.Margin");
            this.gridIS.MainView = this.gridISView;
            this.gridIS.Name = "gridIS";
            this.gridIS.RepositoryItems.AddRange(new global::DevExpress.XtraEditors.Repository.RepositoryItem[]
            {
                this.repositoryInitiatorLookUp,
                this.repositoryEditDepth,
                this.repositoryLookUpPrimer,
                this.repositoryEditCount,
                this.repositoryEditDelay,
                this.repositoryEditOffset,
                this.repositoryDrxLookup
            });
            this.gridIS.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[]
            {
                this.gridISView
            });
            this.gridIS.Enter += new global::System.EventHandler(this.gridIS_Enter);
            this.gridISView.ActiveFilterEnabled = false;
            this.gridISView.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[]
            {
                this.colIdx,
                this.colInitiator,
                this.colDepth,
                this.colDelay,
                this.colOffset,
                this.colDrx,
                this.colBooster,
                this.colNumber,
                this.colBoosterID,
                this.colIkonID,
                this.colDrxID
            });
            this.gridISView.GridControl = this.gridIS;
            this.gridISView.Name = "gridISView";
            this.gridISView.OptionsBehavior.EditorShowMode = global::DevExpress.Utils.EditorShowMode.MouseDown;
            this.gridISView.OptionsCustomization.AllowColumnMoving = false;
            this.gridISView.OptionsCustomization.AllowFilter = false;
            this.gridISView.OptionsCustomization.AllowGroup = false;
            this.gridISView.OptionsCustomization.AllowSort = false;
            this.gridISView.OptionsMenu.EnableColumnMenu = false;
            this.gridISView.OptionsMenu.EnableFooterMenu = false;
            this.gridISView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridISView.OptionsView.ColumnAutoWidth = false;
            this.gridISView.OptionsView.ShowGroupPanel = false;
            this.gridISView.OptionsView.ShowIndicator = false;
            this.gridISView.CustomDrawCell += new global::DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridISView_CustomDrawCell);
            this.gridISView.ShowingEditor += new global::System.ComponentModel.CancelEventHandler(this.gridISView_ShowingEditor);
            this.gridISView.FocusedRowChanged += new global::DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridISView_FocusedRowChanged);
            this.gridISView.CellValueChanged += new global::DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridISView_CellValueChanged);
            resources.ApplyResources(this.colIdx, "colIdx");
            this.colIdx.DisplayFormat.FormatString = "##";
            this.colIdx.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.colIdx.FieldName = "DisplayIndex";
            this.colIdx.Name = "colIdx";
            this.colIdx.OptionsColumn.AllowEdit = false;
            this.colIdx.OptionsColumn.AllowIncrementalSearch = false;
            this.colIdx.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
            this.colIdx.OptionsFilter.AllowAutoFilter = false;
            this.colIdx.OptionsFilter.AllowFilter = false;
            this.colIdx.SortMode = global::DevExpress.XtraGrid.ColumnSortMode.Value;
            resources.ApplyResources(this.colInitiator, "colInitiator");
            this.colInitiator.ColumnEdit = this.repositoryInitiatorLookUp;
            this.colInitiator.FieldName = "DisplayInitiator";
            this.colInitiator.Name = "colInitiator";
            resources.ApplyResources(this.repositoryInitiatorLookUp, "repositoryInitiatorLookUp");
            this.repositoryInitiatorLookUp.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryInitiatorLookUp.Buttons"))
            });
            this.repositoryInitiatorLookUp.Columns.AddRange(new global::DevExpress.XtraEditors.Controls.LookUpColumnInfo[]
            {
                new global::DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("repositoryInitiatorLookUp.Columns"), resources.GetString("repositoryInitiatorLookUp.Columns1"))
            });
            this.repositoryInitiatorLookUp.DisplayMember = "Name";
            this.repositoryInitiatorLookUp.Name = "repositoryInitiatorLookUp";
            this.repositoryInitiatorLookUp.SearchMode = global::DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
            this.repositoryInitiatorLookUp.ShowFooter = false;
            this.repositoryInitiatorLookUp.ShowHeader = false;
            this.repositoryInitiatorLookUp.ValueMember = "XRID";
            this.repositoryInitiatorLookUp.CustomDrawCell += new global::DevExpress.XtraEditors.Popup.LookUpCustomDrawCellEventHandler(this.repositoryInitiatorLookUp_CustomDrawCell);
            this.repositoryInitiatorLookUp.EditValueChanged += new global::System.EventHandler(this.gridISViewLookUpColumns_EditValueChanged);
            resources.ApplyResources(this.colDepth, "colDepth");
            this.colDepth.ColumnEdit = this.repositoryEditDepth;
            this.colDepth.DisplayFormat.FormatString = "#0.0";
            this.colDepth.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.colDepth.FieldName = "DisplayDepth";
            this.colDepth.Name = "colDepth";
            this.colDepth.Tag = "HOLE_LENGTH";
            resources.ApplyResources(this.repositoryEditDepth, "repositoryEditDepth");
            this.repositoryEditDepth.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.repositoryEditDepth.DisplayFormat.FormatString = "#0.0";
            this.repositoryEditDepth.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditDepth.EditFormat.FormatString = "#0.0";
            this.repositoryEditDepth.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditDepth.Mask.EditMask = resources.GetString("repositoryEditDepth.Mask.EditMask");
            this.repositoryEditDepth.MaxValue = new decimal(new int[]
            {
                1000,
                0,
                0,
                0
            });
            this.repositoryEditDepth.Name = "repositoryEditDepth";
            this.repositoryEditDepth.Tag = "HOLE_LENGTH";
            resources.ApplyResources(this.colDelay, "colDelay");
            this.colDelay.ColumnEdit = this.repositoryEditDelay;
            this.colDelay.FieldName = "ProgramTime";
            this.colDelay.Name = "colDelay";
            this.colDelay.Tag = "EBSDELAY_TIME";
            resources.ApplyResources(this.repositoryEditDelay, "repositoryEditDelay");
            this.repositoryEditDelay.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.repositoryEditDelay.Increment = new decimal(new int[]
            {
                25,
                0,
                0,
                0
            });
            this.repositoryEditDelay.Name = "repositoryEditDelay";
            this.repositoryEditDelay.Tag = "EBSDELAY_TIME";
            this.repositoryEditDelay.CustomDisplayText += new global::DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.repositoryEditDelay_CustomDisplayText);
            resources.ApplyResources(this.colOffset, "colOffset");
            this.colOffset.ColumnEdit = this.repositoryEditOffset;
            this.colOffset.DisplayFormat.FormatString = "N1";
            this.colOffset.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.colOffset.FieldName = "DesignOffset";
            this.colOffset.Name = "colOffset";
            this.colOffset.Tag = "EBSDELAY_TIME";
            resources.ApplyResources(this.repositoryEditOffset, "repositoryEditOffset");
            this.repositoryEditOffset.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.repositoryEditOffset.DisplayFormat.FormatString = "#0";
            this.repositoryEditOffset.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditOffset.EditFormat.FormatString = "#0";
            this.repositoryEditOffset.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditOffset.Increment = new decimal(new int[]
            {
                5,
                0,
                0,
                0
            });
            this.repositoryEditOffset.Mask.EditMask = resources.GetString("repositoryEditOffset.Mask.EditMask");
            this.repositoryEditOffset.MaxValue = new decimal(new int[]
            {
                10000,
                0,
                0,
                0
            });
            this.repositoryEditOffset.Name = "repositoryEditOffset";
            this.repositoryEditOffset.Tag = "DELAY_TIME";
            resources.ApplyResources(this.colDrx, "colDrx");
            this.colDrx.ColumnEdit = this.repositoryDrxLookup;
            this.colDrx.FieldName = "DisplayDrx";
            this.colDrx.Name = "colDrx";
            resources.ApplyResources(this.repositoryDrxLookup, "repositoryDrxLookup");
            this.repositoryDrxLookup.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryDrxLookup.Buttons"))
            });
            this.repositoryDrxLookup.Columns.AddRange(new global::DevExpress.XtraEditors.Controls.LookUpColumnInfo[]
            {
                new global::DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("repositoryDrxLookup.Columns"), resources.GetString("repositoryDrxLookup.Columns1"))
            });
            this.repositoryDrxLookup.DisplayMember = "Name";
            this.repositoryDrxLookup.Name = "repositoryDrxLookup";
            this.repositoryDrxLookup.SearchMode = global::DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
            this.repositoryDrxLookup.ShowFooter = false;
            this.repositoryDrxLookup.ShowHeader = false;
            this.repositoryDrxLookup.ValueMember = "XRID";
            this.repositoryDrxLookup.CustomDrawCell += new global::DevExpress.XtraEditors.Popup.LookUpCustomDrawCellEventHandler(this.repositoryDrxLookup_CustomDrawCell);
            this.repositoryDrxLookup.EditValueChanged += new global::System.EventHandler(this.gridISViewLookUpColumns_EditValueChanged);
            resources.ApplyResources(this.colBooster, "colBooster");
            this.colBooster.ColumnEdit = this.repositoryLookUpPrimer;
            this.colBooster.FieldName = "DisplayPrimer";
            this.colBooster.Name = "colBooster";
            resources.ApplyResources(this.repositoryLookUpPrimer, "repositoryLookUpPrimer");
            this.repositoryLookUpPrimer.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryLookUpPrimer.Buttons"))
            });
            this.repositoryLookUpPrimer.Columns.AddRange(new global::DevExpress.XtraEditors.Controls.LookUpColumnInfo[]
            {
                new global::DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("repositoryLookUpPrimer.Columns"), resources.GetString("repositoryLookUpPrimer.Columns1"))
            });
            this.repositoryLookUpPrimer.DisplayMember = "Name";
            this.repositoryLookUpPrimer.DropDownRows = 5;
            this.repositoryLookUpPrimer.HideSelection = false;
            this.repositoryLookUpPrimer.HotTrackItems = false;
            this.repositoryLookUpPrimer.Name = "repositoryLookUpPrimer";
            this.repositoryLookUpPrimer.SearchMode = global::DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
            this.repositoryLookUpPrimer.ShowFooter = false;
            this.repositoryLookUpPrimer.ShowHeader = false;
            this.repositoryLookUpPrimer.ValueMember = "XRID";
            this.repositoryLookUpPrimer.CustomDrawCell += new global::DevExpress.XtraEditors.Popup.LookUpCustomDrawCellEventHandler(this.repositoryLookUpPrimer_CustomDrawCell);
            this.repositoryLookUpPrimer.EditValueChanged += new global::System.EventHandler(this.gridISViewLookUpColumns_EditValueChanged);
            resources.ApplyResources(this.colNumber, "colNumber");
            this.colNumber.ColumnEdit = this.repositoryEditCount;
            this.colNumber.DisplayFormat.FormatString = "#";
            this.colNumber.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.colNumber.FieldName = "PrimerCount";
            this.colNumber.Name = "colNumber";
            this.colNumber.Tag = "COUNT";
            resources.ApplyResources(this.repositoryEditCount, "repositoryEditCount");
            this.repositoryEditCount.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.repositoryEditCount.DisplayFormat.FormatString = "#";
            this.repositoryEditCount.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditCount.EditFormat.FormatString = "#";
            this.repositoryEditCount.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Numeric;
            this.repositoryEditCount.Mask.EditMask = resources.GetString("repositoryEditCount.Mask.EditMask");
            this.repositoryEditCount.MaxValue = new decimal(new int[]
            {
                1000,
                0,
                0,
                0
            });
            this.repositoryEditCount.Name = "repositoryEditCount";
            this.repositoryEditCount.Tag = "COUNT";
            resources.ApplyResources(this.colBoosterID, "colBoosterID");
            this.colBoosterID.FieldName = "BoosterID";
            this.colBoosterID.Name = "colBoosterID";
            this.colIkonID.AppearanceCell.BackColor = global::System.Drawing.Color.FromArgb(224, 224, 224);
            this.colIkonID.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.colIkonID, "colIkonID");
            this.colIkonID.FieldName = "DisplayIkonID";
            this.colIkonID.Name = "colIkonID";
            this.colIkonID.OptionsColumn.AllowEdit = false;
            this.colDrxID.AppearanceCell.BackColor = global::System.Drawing.Color.FromArgb(224, 224, 224);
            this.colDrxID.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.colDrxID, "colDrxID");
            this.colDrxID.FieldName = "DrxID";
            this.colDrxID.Name = "colDrxID";
            this.colDrxID.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.btnVary, "btnVary");
            this.btnVary.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3471_Icons_Variable_Length;
            this.btnVary.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnVary.Name = "btnVary";
            this.btnVary.Click += new global::System.EventHandler(this.btnVary_Click);
            resources.ApplyResources(this.btnStrata, "btnStrata");
            this.btnStrata.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3471_Icons_Horizontal_Elevation;
            this.btnStrata.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnStrata.Name = "btnStrata";
            this.btnStrata.Click += new global::System.EventHandler(this.btnStrata_Click);
            resources.ApplyResources(this.btnAddDeck, "btnAddDeck");
            this.btnAddDeck.Name = "btnAddDeck";
            this.btnAddDeck.Click += new global::System.EventHandler(this.btnAddDeck_Click);
            resources.ApplyResources(this.btnDeleteDeck, "btnDeleteDeck");
            this.btnDeleteDeck.Name = "btnDeleteDeck";
            this.btnDeleteDeck.Click += new global::System.EventHandler(this.btnDeleteDeck_Click);
            resources.ApplyResources(this.btnTopPrime, "btnTopPrime");
            this.btnTopPrime.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3471_Icons_Location_Top;
            this.btnTopPrime.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnTopPrime.Name = "btnTopPrime";
            this.btnTopPrime.Click += new global::System.EventHandler(this.btnTopPrime_Click);
            resources.ApplyResources(this.btnMidPrime, "btnMidPrime");
            this.btnMidPrime.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3471_Icons_Location_Middle;
            this.btnMidPrime.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnMidPrime.Name = "btnMidPrime";
            this.btnMidPrime.Click += new global::System.EventHandler(this.btnMidPrime_Click);
            resources.ApplyResources(this.btnBotPrime, "btnBotPrime");
            this.btnBotPrime.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3471_Icons_Location_Bottom;
            this.btnBotPrime.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnBotPrime.Name = "btnBotPrime";
            this.btnBotPrime.Click += new global::System.EventHandler(this.btnBotPrime_Click);
            resources.ApplyResources(this.btnGradePrime, "btnGradePrime");
            this.btnGradePrime.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3471_Icons_Location_Specified_Depth;
            this.btnGradePrime.ImageOptions.Location = global::DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnGradePrime.Name = "btnGradePrime";
            this.btnGradePrime.Click += new global::System.EventHandler(this.btnGradePrime_Click);
            resources.ApplyResources(this.btnDeleteInit, "btnDeleteInit");
            this.btnDeleteInit.Name = "btnDeleteInit";
            this.btnDeleteInit.Click += new global::System.EventHandler(this.btnDeleteInit_Click);
            resources.ApplyResources(this.btnAddInit, "btnAddInit");
            this.btnAddInit.Name = "btnAddInit";
            this.btnAddInit.Click += new global::System.EventHandler(this.btnAddInit_Click);
            this.loadingChart1.ActualInitiators = null;
            resources.ApplyResources(this.loadingChart1, "loadingChart1");
            this.loadingChart1.BackColor = global::System.Drawing.Color.White;
            this.loadingChart1.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.loadingChart1.Controls.Add(this.btnCopyClipboard);
            this.loadingChart1.DepthPosition = global::Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
            this.loadingChart1.DrawCollar = true;
            this.loadingChart1.DrawToe = true;
            this.loadingChart1.ExplDataPosition = global::Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnRight;
            this.loadingChart1.ExternalLength = 0.0;
            this.loadingChart1.HoleID = null;
            this.loadingChart1.InterceptPosition = global::Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
            this.loadingChart1.ISDataPosition = global::Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
            this.loadingChart1.Loading = null;
            this.loadingChart1.Name = "loadingChart1";
            this.loadingChart1.Printing = false;
            this.loadingChart1.Reporting = false;
            this.loadingChart1.RLPosition = global::Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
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
            this.loadingChart1.WaterAmt = 0.0;
            this.loadingChart1.WaterConflict = false;
            this.loadingChart1.WaterStart = 0.0;
            this.loadingChart1.WetSides = 0.0;
            resources.ApplyResources(this.btnCopyClipboard, "btnCopyClipboard");
            this.btnCopyClipboard.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR2746_icons_Copy;
            this.btnCopyClipboard.Name = "btnCopyClipboard";
            this.btnCopyClipboard.Click += new global::System.EventHandler(this.btnCopyClipboard_Click);
            resources.ApplyResources(this.btnTables, "btnTables");
            this.btnTables.Name = "btnTables";
            this.btnTables.Click += new global::System.EventHandler(this.btnTables_Click);
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = global::System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            resources.ApplyResources(this.labelFirstIntercept, "labelFirstIntercept");
            this.labelFirstIntercept.Appearance.Options.UseTextOptions = true;
            this.labelFirstIntercept.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            this.labelFirstIntercept.Name = "labelFirstIntercept";
            resources.ApplyResources(this.cbxFirstIntercept, "cbxFirstIntercept");
            this.cbxFirstIntercept.Name = "cbxFirstIntercept";
            this.cbxFirstIntercept.Properties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cbxFirstIntercept.Properties.Buttons"))
            });
            this.cbxFirstIntercept.Properties.TextEditStyle = global::DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbxFirstIntercept.SelectedIndexChanged += new global::System.EventHandler(this.cbxFirstIntercept_SelectedIndexChanged);
            resources.ApplyResources(this.btnAddDeckBefore, "btnAddDeckBefore");
            this.btnAddDeckBefore.Name = "btnAddDeckBefore";
            this.btnAddDeckBefore.Click += new global::System.EventHandler(this.btnAddDeckBefore_Click);
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new global::System.EventHandler(this.btnSave_Click);
            resources.ApplyResources(this.btnLoad, "btnLoad");
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Click += new global::System.EventHandler(this.btnLoad_Click);
            this.openFileLoading.DefaultExt = "load";
            this.openFileLoading.FileName = "openFileDialog";
            resources.ApplyResources(this.openFileLoading, "openFileLoading");
            this.saveFileLoading.DefaultExt = "load";
            resources.ApplyResources(this.saveFileLoading, "saveFileLoading");
            resources.ApplyResources(this.btnSetDiam, "btnSetDiam");
            this.btnSetDiam.Name = "btnSetDiam";
            this.btnSetDiam.Click += new global::System.EventHandler(this.btnSetDiam_Click);
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new global::System.EventHandler(this.btnApply_Click);
            resources.ApplyResources(this.cbxCordTrace, "cbxCordTrace");
            this.cbxCordTrace.Name = "cbxCordTrace";
            this.cbxCordTrace.Properties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new global::DevExpress.XtraEditors.Controls.EditorButton((global::DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cbxCordTrace.Properties.Buttons"))
            });
            this.cbxCordTrace.SelectedIndexChanged += new global::System.EventHandler(this.cbxCordTrace_SelectedIndexChanged);
            resources.ApplyResources(this.rgpGoldDet, "rgpGoldDet");
            this.rgpGoldDet.Name = "rgpGoldDet";
            this.rgpGoldDet.Properties.Columns = 3;
            this.rgpGoldDet.Properties.Items.AddRange(new global::DevExpress.XtraEditors.Controls.RadioGroupItem[]
            {
                new global::DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgpGoldDet.Properties.Items"), resources.GetString("rgpGoldDet.Properties.Items1")),
                new global::DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgpGoldDet.Properties.Items2"), resources.GetString("rgpGoldDet.Properties.Items3")),
                new global::DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgpGoldDet.Properties.Items4"), resources.GetString("rgpGoldDet.Properties.Items5"))
            });
            this.rgpGoldDet.SelectedIndexChanged += new global::System.EventHandler(this.rgpGoldDet_SelectedIndexChanged);
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.Name = "labelControl1";
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.Name = "labelControl2";
            resources.ApplyResources(this.btnProfile, "btnProfile");
            this.btnProfile.Name = "btnProfile";
            this.btnProfile.Click += new global::System.EventHandler(this.btnProfile_Click);
            resources.ApplyResources(this.checkOnlyCpexExplosives, "checkOnlyCpexExplosives");
            this.checkOnlyCpexExplosives.Name = "checkOnlyCpexExplosives";
            this.checkOnlyCpexExplosives.Properties.Caption = resources.GetString("checkOnlyCpexExplosives.Properties.Caption");
            this.checkOnlyCpexExplosives.CheckedChanged += new global::System.EventHandler(this.checkOnlyCpexIdexExplosives_CheckedChanged);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.checkOnlyCpexExplosives);
            base.Controls.Add(this.btnProfile);
            base.Controls.Add(this.labelControl2);
            base.Controls.Add(this.labelControl1);
            base.Controls.Add(this.rgpGoldDet);
            base.Controls.Add(this.cbxCordTrace);
            base.Controls.Add(this.btnApply);
            base.Controls.Add(this.btnSetDiam);
            base.Controls.Add(this.btnLoad);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.btnAddDeckBefore);
            base.Controls.Add(this.cbxFirstIntercept);
            base.Controls.Add(this.labelFirstIntercept);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnTables);
            base.Controls.Add(this.loadingChart1);
            base.Controls.Add(this.btnDeleteInit);
            base.Controls.Add(this.btnAddInit);
            base.Controls.Add(this.btnGradePrime);
            base.Controls.Add(this.btnBotPrime);
            base.Controls.Add(this.btnMidPrime);
            base.Controls.Add(this.btnTopPrime);
            base.Controls.Add(this.btnDeleteDeck);
            base.Controls.Add(this.btnAddDeck);
            base.Controls.Add(this.btnStrata);
            base.Controls.Add(this.btnVary);
            base.Controls.Add(this.gridIS);
            base.Controls.Add(this.gridExpl);
            base.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            base.IconOptions.ShowIcon = false;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmEditLoadingDlg";
            base.ShowInTaskbar = false;
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.frmEditLoadingDlg_FormClosing);
            this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.frmEditLoadingDlg_FormClosed);
            this.Load += new global::System.EventHandler(this.Form1_Load);
            this.Shown += new global::System.EventHandler(this.frmEditLoadingDlg_Shown);
            ((global::System.ComponentModel.ISupportInitialize)this.gridView1).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridExpl).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridExplView).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryCheckVary).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox1).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.imageCollection1).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryExplLookup).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditLength).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditTol).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditWeight).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditWTol).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditMaxWeight).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemEditItems).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemEditLF).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemDensityBtn).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryStdCheckEdit).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemCheckEdit1).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditPF).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryImagesStrata).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemImageEdit1).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.EmptyEditor).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryItemDensity).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridIS).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.gridISView).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryInitiatorLookUp).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditDepth).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditDelay).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditOffset).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryDrxLookup).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryLookUpPrimer).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.repositoryEditCount).EndInit();
            this.loadingChart1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)this.cbxFirstIntercept.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.cbxCordTrace.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.rgpGoldDet.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.behaviorManager1).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.checkOnlyCpexExplosives.Properties).EndInit();
            base.ResumeLayout(false);
        }
    }
}
