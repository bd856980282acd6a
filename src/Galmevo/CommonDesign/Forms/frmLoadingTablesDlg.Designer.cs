namespace Galmevo.CommonDesign.Forms
{
  partial class frmLoadingTablesDlg
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLoadingTablesDlg));
      DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView1 = new DevExpress.XtraCharts.StackedBarSeriesView();
      DevExpress.XtraCharts.HatchFillOptions hatchFillOptions1 = new DevExpress.XtraCharts.HatchFillOptions();
      DevExpress.XtraCharts.ToolTipRelativePosition toolTipRelativePosition1 = new DevExpress.XtraCharts.ToolTipRelativePosition();
      this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
      this.gridControl1 = new DevExpress.XtraGrid.GridControl();
      this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.tabTable = new DevExpress.XtraTab.XtraTabControl();
      this.CollarAPage = new DevExpress.XtraTab.XtraTabPage();
      this.ABPage = new DevExpress.XtraTab.XtraTabPage();
      this.BCPage = new DevExpress.XtraTab.XtraTabPage();
      this.CDPage = new DevExpress.XtraTab.XtraTabPage();
      this.DEPage = new DevExpress.XtraTab.XtraTabPage();
      this.EFPage = new DevExpress.XtraTab.XtraTabPage();
      this.FGPage = new DevExpress.XtraTab.XtraTabPage();
      this.GHPage = new DevExpress.XtraTab.XtraTabPage();
      this.HIPage = new DevExpress.XtraTab.XtraTabPage();
      this.IJPage = new DevExpress.XtraTab.XtraTabPage();
      this.JKPage = new DevExpress.XtraTab.XtraTabPage();
      this.KLPage = new DevExpress.XtraTab.XtraTabPage();
      this.LMPage = new DevExpress.XtraTab.XtraTabPage();
      this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
      this.btnNew = new DevExpress.XtraEditors.SimpleButton();
      this.btnClear = new DevExpress.XtraEditors.SimpleButton();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.btnLoad = new DevExpress.XtraEditors.SimpleButton();
      this.btnSave = new DevExpress.XtraEditors.SimpleButton();
      this.openFileLoadingTables = new System.Windows.Forms.OpenFileDialog();
      this.saveFileLoadingTables = new System.Windows.Forms.SaveFileDialog();
      this.MNPage = new DevExpress.XtraTab.XtraTabPage();
      this.NOPage = new DevExpress.XtraTab.XtraTabPage();
      this.OPPage = new DevExpress.XtraTab.XtraTabPage();
      this.PQPage = new DevExpress.XtraTab.XtraTabPage();
      this.QRPage = new DevExpress.XtraTab.XtraTabPage();
      this.RSPage = new DevExpress.XtraTab.XtraTabPage();
      this.STPage = new DevExpress.XtraTab.XtraTabPage();
      this.TUPage = new DevExpress.XtraTab.XtraTabPage();
      this.UVPage = new DevExpress.XtraTab.XtraTabPage();
      this.VWPage = new DevExpress.XtraTab.XtraTabPage();
      this.WXPage = new DevExpress.XtraTab.XtraTabPage();
      this.XToePage = new DevExpress.XtraTab.XtraTabPage();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
      this.splitContainerControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabTable)).BeginInit();
      this.tabTable.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView1)).BeginInit();
      this.SuspendLayout();
      // 
      // splitContainerControl1
      // 
      resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
      this.splitContainerControl1.Name = "splitContainerControl1";
      this.splitContainerControl1.Panel1.Controls.Add(this.gridControl1);
      this.splitContainerControl1.Panel1.Controls.Add(this.tabTable);
      this.splitContainerControl1.Panel1.MinSize = 511;
      resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
      this.splitContainerControl1.Panel2.Controls.Add(this.chartControl1);
      this.splitContainerControl1.Panel2.MinSize = 300;
      resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
      this.splitContainerControl1.SplitterPosition = 404;
      // 
      // gridControl1
      // 
      resources.ApplyResources(this.gridControl1, "gridControl1");
      this.gridControl1.MainView = this.gridView1;
      this.gridControl1.Name = "gridControl1";
      this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
      // 
      // gridView1
      // 
      this.gridView1.GridControl = this.gridControl1;
      this.gridView1.Name = "gridView1";
      this.gridView1.OptionsBehavior.Editable = false;
      this.gridView1.OptionsCustomization.AllowColumnMoving = false;
      this.gridView1.OptionsCustomization.AllowColumnResizing = false;
      this.gridView1.OptionsCustomization.AllowFilter = false;
      this.gridView1.OptionsCustomization.AllowGroup = false;
      this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
      this.gridView1.OptionsCustomization.AllowSort = false;
      this.gridView1.OptionsFind.AllowFindPanel = false;
      this.gridView1.OptionsMenu.EnableColumnMenu = false;
      this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
      this.gridView1.OptionsView.ColumnAutoWidth = false;
      this.gridView1.OptionsView.ShowGroupPanel = false;
      this.gridView1.OptionsView.ShowIndicator = false;
      this.gridView1.Click += new System.EventHandler(this.gridView1_Click);
      // 
      // tabTable
      // 
      resources.ApplyResources(this.tabTable, "tabTable");
      this.tabTable.Name = "tabTable";
      this.tabTable.SelectedTabPage = this.CollarAPage;
      this.tabTable.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.CollarAPage,
            this.ABPage,
            this.BCPage,
            this.CDPage,
            this.DEPage,
            this.EFPage,
            this.FGPage,
            this.GHPage,
            this.HIPage,
            this.IJPage,
            this.JKPage,
            this.KLPage,
            this.LMPage,
            this.MNPage,
            this.NOPage,
            this.OPPage,
            this.PQPage,
            this.QRPage,
            this.RSPage,
            this.STPage,
            this.TUPage,
            this.UVPage,
            this.VWPage,
            this.WXPage,
            this.XToePage});
      this.tabTable.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabTable_SelectedPageChanged);
      // 
      // CollarAPage
      // 
      this.CollarAPage.Name = "CollarAPage";
      this.CollarAPage.PageVisible = false;
      resources.ApplyResources(this.CollarAPage, "CollarAPage");
      // 
      // ABPage
      // 
      this.ABPage.Name = "ABPage";
      this.ABPage.PageVisible = false;
      resources.ApplyResources(this.ABPage, "ABPage");
      // 
      // BCPage
      // 
      this.BCPage.Name = "BCPage";
      this.BCPage.PageVisible = false;
      resources.ApplyResources(this.BCPage, "BCPage");
      // 
      // CDPage
      // 
      this.CDPage.Name = "CDPage";
      this.CDPage.PageVisible = false;
      resources.ApplyResources(this.CDPage, "CDPage");
      // 
      // DEPage
      // 
      this.DEPage.Name = "DEPage";
      this.DEPage.PageVisible = false;
      resources.ApplyResources(this.DEPage, "DEPage");
      // 
      // EFPage
      // 
      this.EFPage.Name = "EFPage";
      this.EFPage.PageVisible = false;
      resources.ApplyResources(this.EFPage, "EFPage");
      // 
      // FGPage
      // 
      this.FGPage.Name = "FGPage";
      resources.ApplyResources(this.FGPage, "FGPage");
      // 
      // GHPage
      // 
      this.GHPage.Name = "GHPage";
      resources.ApplyResources(this.GHPage, "GHPage");
      // 
      // HIPage
      // 
      this.HIPage.Name = "HIPage";
      resources.ApplyResources(this.HIPage, "HIPage");
      // 
      // IJPage
      // 
      this.IJPage.Name = "IJPage";
      resources.ApplyResources(this.IJPage, "IJPage");
      // 
      // JKPage
      // 
      this.JKPage.Name = "JKPage";
      this.JKPage.PageVisible = false;
      resources.ApplyResources(this.JKPage, "JKPage");
      // 
      // KLPage
      // 
      this.KLPage.Name = "KLPage";
      resources.ApplyResources(this.KLPage, "KLPage");
      // 
      // LMPage
      // 
      this.LMPage.Name = "LMPage";
      resources.ApplyResources(this.LMPage, "LMPage");
      // 
      // chartControl1
      // 
      resources.ApplyResources(this.chartControl1, "chartControl1");
      this.chartControl1.Legend.Name = "Default Legend";
      this.chartControl1.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
      this.chartControl1.Name = "chartControl1";
      this.chartControl1.PaletteName = "Northern Lights";
      this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
      stackedBarSeriesView1.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Hatch;
      hatchFillOptions1.Color2 = System.Drawing.Color.White;
      stackedBarSeriesView1.FillStyle.Options = hatchFillOptions1;
      this.chartControl1.SeriesTemplate.View = stackedBarSeriesView1;
      this.chartControl1.ToolTipOptions.ToolTipPosition = toolTipRelativePosition1;
      // 
      // btnNew
      // 
      resources.ApplyResources(this.btnNew, "btnNew");
      this.btnNew.Name = "btnNew";
      this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
      // 
      // btnClear
      // 
      resources.ApplyResources(this.btnClear, "btnClear");
      this.btnClear.Name = "btnClear";
      this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Name = "btnCancel";
      // 
      // btnLoad
      // 
      resources.ApplyResources(this.btnLoad, "btnLoad");
      this.btnLoad.Name = "btnLoad";
      this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
      // 
      // btnSave
      // 
      resources.ApplyResources(this.btnSave, "btnSave");
      this.btnSave.Name = "btnSave";
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // openFileLoadingTables
      // 
      this.openFileLoadingTables.FileName = "openFileDialog";
      resources.ApplyResources(this.openFileLoadingTables, "openFileLoadingTables");
      // 
      // saveFileLoadingTables
      // 
      this.saveFileLoadingTables.DefaultExt = "ltab";
      resources.ApplyResources(this.saveFileLoadingTables, "saveFileLoadingTables");
      // 
      // MNPage
      // 
      this.MNPage.Name = "MNPage";
      resources.ApplyResources(this.MNPage, "MNPage");
      // 
      // NOPage
      // 
      this.NOPage.Name = "NOPage";
      resources.ApplyResources(this.NOPage, "NOPage");
      // 
      // OPPage
      // 
      this.OPPage.Name = "OPPage";
      resources.ApplyResources(this.OPPage, "OPPage");
      // 
      // PQPage
      // 
      this.PQPage.Name = "PQPage";
      resources.ApplyResources(this.PQPage, "PQPage");
      // 
      // QRPage
      // 
      this.QRPage.Name = "QRPage";
      resources.ApplyResources(this.QRPage, "QRPage");
      // 
      // RSPage
      // 
      this.RSPage.Name = "RSPage";
      resources.ApplyResources(this.RSPage, "RSPage");
      // 
      // STPage
      // 
      this.STPage.Name = "STPage";
      resources.ApplyResources(this.STPage, "STPage");
      // 
      // TUPage
      // 
      this.TUPage.Name = "TUPage";
      resources.ApplyResources(this.TUPage, "TUPage");
      // 
      // UVPage
      // 
      this.UVPage.Name = "UVPage";
      resources.ApplyResources(this.UVPage, "UVPage");
      // 
      // VWPage
      // 
      this.VWPage.Name = "VWPage";
      resources.ApplyResources(this.VWPage, "VWPage");
      // 
      // WXPage
      // 
      this.WXPage.Name = "WXPage";
      resources.ApplyResources(this.WXPage, "WXPage");
      // 
      // XToePage
      // 
      this.XToePage.Name = "XToePage";
      resources.ApplyResources(this.XToePage, "XToePage");
      // 
      // frmLoadingTablesDlg
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.splitContainerControl1);
      this.Controls.Add(this.btnLoad);
      this.Controls.Add(this.btnSave);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnClear);
      this.Controls.Add(this.btnNew);
      this.MinimizeBox = false;
      this.Name = "frmLoadingTablesDlg";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLoadingTablesDlg_FormClosing);
      this.Shown += new System.EventHandler(this.frmLoadingTablesDlg_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
      this.splitContainerControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabTable)).EndInit();
      this.tabTable.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
      this.ResumeLayout(false);
    }

    public DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    public DevExpress.XtraGrid.GridControl gridControl1;
    private DevExpress.XtraTab.XtraTabControl tabTable;
    private DevExpress.XtraTab.XtraTabPage CollarAPage;
    private DevExpress.XtraTab.XtraTabPage ABPage;
    private DevExpress.XtraTab.XtraTabPage BCPage;
    private DevExpress.XtraTab.XtraTabPage CDPage;
    private DevExpress.XtraTab.XtraTabPage DEPage;
    private DevExpress.XtraTab.XtraTabPage EFPage;
    private DevExpress.XtraTab.XtraTabPage JKPage;
    private DevExpress.XtraEditors.SimpleButton btnNew;
    private DevExpress.XtraEditors.SimpleButton btnClear;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraCharts.ChartControl chartControl1;
    private DevExpress.XtraTab.XtraTabPage FGPage;
    private DevExpress.XtraTab.XtraTabPage GHPage;
    private DevExpress.XtraTab.XtraTabPage HIPage;
    private DevExpress.XtraTab.XtraTabPage IJPage;
    private DevExpress.XtraTab.XtraTabPage KLPage;
    private DevExpress.XtraTab.XtraTabPage LMPage;
    private DevExpress.XtraEditors.SimpleButton btnLoad;
    private DevExpress.XtraEditors.SimpleButton btnSave;
    private System.Windows.Forms.OpenFileDialog openFileLoadingTables;
    private System.Windows.Forms.SaveFileDialog saveFileLoadingTables;
    private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
    private DevExpress.XtraTab.XtraTabPage MNPage;
    private DevExpress.XtraTab.XtraTabPage NOPage;
    private DevExpress.XtraTab.XtraTabPage OPPage;
    private DevExpress.XtraTab.XtraTabPage PQPage;
    private DevExpress.XtraTab.XtraTabPage QRPage;
    private DevExpress.XtraTab.XtraTabPage RSPage;
    private DevExpress.XtraTab.XtraTabPage STPage;
    private DevExpress.XtraTab.XtraTabPage TUPage;
    private DevExpress.XtraTab.XtraTabPage UVPage;
    private DevExpress.XtraTab.XtraTabPage VWPage;
    private DevExpress.XtraTab.XtraTabPage WXPage;
    private DevExpress.XtraTab.XtraTabPage XToePage;
  }
}
