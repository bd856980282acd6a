namespace Galmevo.SPTunnels.Forms
{
    partial class ucProjectManager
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucProjectManager));
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popupEditItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupAddItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupDeleteItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupOpenItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupImportItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupDuplicateItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupAddToPlanItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.comboFilter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.comboSort = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboSort.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            resources.ApplyResources(this.treeList1, "treeList1");
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.MouseDownFocused;
            this.treeList1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.treeList1.OptionsFilter.AllowFilterEditor = false;
            this.treeList1.OptionsFilter.AllowMRUFilterList = false;
            this.treeList1.OptionsLayout.AddNewColumns = false;
            this.treeList1.OptionsMenu.EnableColumnMenu = false;
            this.treeList1.OptionsMenu.EnableFooterMenu = false;
            this.treeList1.OptionsSelection.MultiSelect = true;
            this.treeList1.OptionsView.ShowColumns = false;
            this.treeList1.OptionsView.ShowHorzLines = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowRoot = false;
            this.treeList1.OptionsView.ShowVertLines = false;
            this.treeList1.SelectImageList = this.imageCollection1;
            this.treeList1.CompareNodeValues += new DevExpress.XtraTreeList.CompareNodeValuesEventHandler(this.treeList1_CompareNodeValues);
            this.treeList1.FilterNode += new DevExpress.XtraTreeList.FilterNodeEventHandler(this.treeList1_FilterNode);
            this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList1_GetStateImage);
            this.treeList1.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeList1_GetSelectImage);
            this.treeList1.SelectionChanged += new System.EventHandler(this.treeList1_SelectionChanged);
            this.treeList1.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeList1_CustomDrawNodeCell);
            this.treeList1.DoubleClick += new System.EventHandler(this.treeList1_DoubleClick);
            this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
            this.treeList1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseUp);
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "Monitorpointtool_icon16.png");
            this.imageCollection1.Images.SetKeyName(1, "Monitorpointtool_icon16_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_Icons_Overviewmap.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_Icons_Overviewmap_disabled.png");
            this.imageCollection1.Images.SetKeyName(4, "OR3934_22x22_HoleLayoutTool.png");
            this.imageCollection1.Images.SetKeyName(5, "OR3934_22x22_HoleLayoutTool_disabled.png");
            this.imageCollection1.Images.SetKeyName(6, "OR3471_Icons_Blast_Properties.png");
            this.imageCollection1.Images.SetKeyName(7, "OR3471_Icons_Blast_Properties_disabled.png");
            this.imageCollection1.Images.SetKeyName(8, "OR2746_Icons_Designdata.png");
            this.imageCollection1.Images.SetKeyName(9, "OR2746_Icons_Designdata_disabled.png");
            this.imageCollection1.Images.SetKeyName(10, "OR3934_16_CutTool.png");
            this.imageCollection1.Images.SetKeyName(11, "OR3934_16_CutTool_disabled.png");
            this.imageCollection1.Images.SetKeyName(12, "OR3934_16_ProfileTool.png");
            this.imageCollection1.Images.SetKeyName(13, "OR3934_16_ProfileTool_disabled.png");
            this.imageCollection1.Images.SetKeyName(14, "SectionView.png");
            this.imageCollection1.Images.SetKeyName(15, "SectionView_disabled.png");
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.popupEditItem,
            this.popupAddItem,
            this.popupDeleteItem,
            this.popupOpenItem,
            this.popupImportItem,
            this.popupDuplicateItem,
            this.popupAddToPlanItem});
            this.barManager1.MaxItemId = 7;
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
            // popupEditItem
            // 
            resources.ApplyResources(this.popupEditItem, "popupEditItem");
            this.popupEditItem.Id = 0;
            this.popupEditItem.Name = "popupEditItem";
            this.popupEditItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupEditItem_ItemClick);
            // 
            // popupAddItem
            // 
            resources.ApplyResources(this.popupAddItem, "popupAddItem");
            this.popupAddItem.Id = 1;
            this.popupAddItem.Name = "popupAddItem";
            this.popupAddItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupAddItem_ItemClick);
            // 
            // popupDeleteItem
            // 
            resources.ApplyResources(this.popupDeleteItem, "popupDeleteItem");
            this.popupDeleteItem.Id = 2;
            this.popupDeleteItem.Name = "popupDeleteItem";
            this.popupDeleteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupDeleteItem_ItemClick);
            // 
            // popupOpenItem
            // 
            resources.ApplyResources(this.popupOpenItem, "popupOpenItem");
            this.popupOpenItem.Id = 3;
            this.popupOpenItem.Name = "popupOpenItem";
            this.popupOpenItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupOpenItem_ItemClick);
            // 
            // popupImportItem
            // 
            resources.ApplyResources(this.popupImportItem, "popupImportItem");
            this.popupImportItem.Id = 4;
            this.popupImportItem.Name = "popupImportItem";
            this.popupImportItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupImportItem_ItemClick);
            // 
            // popupDuplicateItem
            // 
            resources.ApplyResources(this.popupDuplicateItem, "popupDuplicateItem");
            this.popupDuplicateItem.Id = 5;
            this.popupDuplicateItem.Name = "popupDuplicateItem";
            this.popupDuplicateItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupDuplicateItem_ItemClick);
            // 
            // popupAddToPlanItem
            // 
            resources.ApplyResources(this.popupAddToPlanItem, "popupAddToPlanItem");
            this.popupAddToPlanItem.Id = 6;
            this.popupAddToPlanItem.Name = "popupAddToPlanItem";
            this.popupAddToPlanItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupAddToPlanItem_ItemClick);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.popupEditItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.popupAddItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.popupDeleteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.popupOpenItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.popupImportItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.popupDuplicateItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.popupAddToPlanItem)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.CloseUp += new System.EventHandler(this.popupMenu1_CloseUp);
            this.popupMenu1.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu1_BeforePopup);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.comboFilter);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.comboSort);
            this.panelControl1.Controls.Add(this.labelControl1);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // comboFilter
            // 
            resources.ApplyResources(this.comboFilter, "comboFilter");
            this.comboFilter.MenuManager = this.barManager1;
            this.comboFilter.Name = "comboFilter";
            this.comboFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboFilter.Properties.Buttons"))))});
            this.comboFilter.Properties.Items.AddRange(new object[] {
            resources.GetString("comboFilter.Properties.Items")});
            this.comboFilter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboFilter.SelectedIndexChanged += new System.EventHandler(this.comboFilter_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // comboSort
            // 
            resources.ApplyResources(this.comboSort, "comboSort");
            this.comboSort.MenuManager = this.barManager1;
            this.comboSort.Name = "comboSort";
            this.comboSort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboSort.Properties.Buttons"))))});
            this.comboSort.Properties.Items.AddRange(new object[] {
            resources.GetString("comboSort.Properties.Items"),
            resources.GetString("comboSort.Properties.Items1"),
            resources.GetString("comboSort.Properties.Items2")});
            this.comboSort.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboSort.SelectedIndexChanged += new System.EventHandler(this.comboSort_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // ucProjectManager
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ucProjectManager";
            this.Load += new System.EventHandler(this.ucProjectManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboSort.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem popupEditItem;
        private DevExpress.XtraBars.BarButtonItem popupAddItem;
        private DevExpress.XtraBars.BarButtonItem popupDeleteItem;
        private DevExpress.XtraBars.BarButtonItem popupOpenItem;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem popupImportItem;
        private DevExpress.XtraBars.BarButtonItem popupDuplicateItem;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboFilter;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit comboSort;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraBars.BarButtonItem popupAddToPlanItem;
    }
}
