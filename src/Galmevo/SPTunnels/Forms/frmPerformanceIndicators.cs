/*
 * Shows a blast's performance indicators and its hole counts by type in a grouped, read-only
 * DevExpress grid inside a floating window. When the host calls Update with a quantities
 * invalidation, UpdateConsumption rebuilds the shared _DataTable from the blast's holes, profile
 * and volume, and RefreshGrid then rebuilds the grid columns to match the table and repaints. Rows
 * are grouped by their Group text and ordered by the rank that Load stores in _GroupHeaders, so
 * every Group value must be one of those keys. A user close only hides the window unless
 * ForceClose was called. The toolbar copies the grid to the clipboard as tab-separated text or
 * prints it with a report footer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Calnoza.WinForms;

using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using Galmevo.CommonDesign;

namespace Galmevo.SPTunnels.Forms
{
  /// <summary>
  /// Shows the performance indicators of a blast.
  /// </summary>
  public class frmPerformanceIndicators : DevExpress.XtraEditors.XtraForm, IFloatingWindow, IDataView, INotifyObserver, IFormTranslationCheck
  {
    /// <summary>
    /// The blast this view reports on, set through either ViewDataOwner or DataOwner.
    /// </summary>
    private SPBaseBlast _ViewDataOwner;
    /// <summary>
    /// Yields null when the owner is not an SPTBlast, and UpdateConsumption reads it directly, so
    /// quantity updates need an SPTBlast owner.
    /// </summary>
    private SPTBlast _Blast { get { return _ViewDataOwner as SPTBlast; } }
    /// <summary>
    /// Set only by ForceClose, so that FormClosing lets the close go through instead of hiding the
    /// window.
    /// </summary>
    private bool _ForcedClose;
    /// <summary>
    /// Once GetNumTranslationViews sets this, Load and FormClosing return at once, skipping
    /// preferences, observer registration and grid setup.
    /// </summary>
    private bool _TransCheck;
    private readonly UserInterfacePrefsMgr _UIPrefs;

    /// <summary>
    /// Default key, which the UniqueID setter can replace.
    /// </summary>
    string _UniqueID = "PERFORMANCE_INDICATORS";

    /// <summary>
    /// Bound grid source whose columns are Group, Name and Data0 at positions 0, 1 and 2; AddRow,
    /// the sort comparer and CopyToClipboard all rely on these positions.
    /// </summary>
    private readonly DataTable _DataTable = new DataTable();
    /// <summary>
    /// Maps a group caption to its display rank, filled once in Load.
    /// </summary>
    private readonly Dictionary<string, int> _GroupHeaders = new Dictionary<string, int>();

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraBars.BarManager barManager1;
    private DevExpress.XtraBars.Bar bar1;
    private DevExpress.XtraBars.Bar bar3;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.Utils.ImageCollection imageCollection1;
    private DevExpress.XtraBars.BarButtonItem mnuMainPrint;
    private DevExpress.XtraBars.BarButtonItem mnuMainCopy;
    private DevExpress.XtraGrid.GridControl gridIndicators;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewIndicators;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
    private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
    private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
    private DevExpress.XtraPrinting.PrintableComponentLink printableComponentLink1;

    #region ctor
    /// <summary>
    /// Constructor.
    /// </summary>
    public frmPerformanceIndicators()
    {
      InitializeComponent();

      _UIPrefs = new UserInterfacePrefsMgr(this);
    }
    #endregion

    #region IDataView Accessor
    public IDataView DataViewer { get { return this; }}

    public SPBaseBlast ViewDataOwner
    {
      get { return _ViewDataOwner; }
      set { _ViewDataOwner = value; }
    }
    #endregion

    #region Form Events
    /// <summary>
    /// Perform initialisation tasks once we've loaded up.
    /// </summary>
    private void frmQuantitiesCalculation_Load(object sender, EventArgs e)
    {
      if (_TransCheck)
      {
        return;
      }

      // The remembered position and size are written back by _UIPrefs.Save in FormClosing.
      _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
      // The registration is dropped only when a close is not turned into a hide.
      NotificationMgr.RegisterObserver(this);

      Text = Caption;

      // Rank 0 puts the indicators group above the hole types group; a row whose Group is not a
      // key here makes the comparer throw KeyNotFoundException.
      _GroupHeaders.Add(strResources.stPerformanceIndicators, 0);
      _GroupHeaders.Add(strResources.stHoleTypes, 1);

      // The table has no columns until the first quantities Update, so this first refresh lays out
      // only the Group and Name grid columns.
      gridIndicators.DataSource = _DataTable;
      RefreshGrid();
    }
    #endregion

    #region FormClosing Events
    /// <summary>
    /// Perform any required closedown tasks (we never actually close - we just hide)
    /// </summary>
    private void frmQuantitiesCalculation_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (_TransCheck)
      {
        return;
      }

      _UIPrefs.Save();

      // Only a user close that was not forced is cancelled and turned into Hide, and focus goes
      // back to the owner window, so an Owner must be set. Other close reasons, and ForceClose,
      // let the form close and unregister.
      if (e.CloseReason == CloseReason.UserClosing && !_ForcedClose)
      {
        e.Cancel = true;
        Hide();
        Owner.Focus();
      }
      else
      {
        NotificationMgr.UnRegisterObserver(this);
      }
    }
    #endregion

    #region Event Handlers
    private void mnuMainCopy_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      CopyToClipboard();
    }

    private void mnuMainPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // The print document is rebuilt from the grid on each click, so the preview shows the
      // current rows; the footer comes from the CreateReportFooterArea handler.
      printableComponentLink1.CreateDocument();
      printableComponentLink1.ShowPreview();
    }
    #endregion

    #region Utility Routines
    //*******************************************************************************
    private void UpdateEnableState()
    {
    }
    //*******************************************************************************
    private void SetupGrid()
    {
      //all grid will be populated manually, need to clear all controls and recreate them
      gridViewIndicators.BeginUpdate(); //freeze the refresh
      // The designer's columns are discarded. Group is rebuilt as a hidden grouping column with
      // custom sorting, so groups are ordered by their _GroupHeaders rank rather than
      // alphabetically.
      gridViewIndicators.Columns.Clear();

      GridColumn column = new GridColumn();
      column.Caption = "Group";
      column.FieldName = "Group";
      column.Visible = false;
      column.SortMode = ColumnSortMode.Custom;
      column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
      column.GroupIndex = 0;
      gridViewIndicators.Columns.Add(column);

      column = new GridColumn();
      column.Caption = "Name";
      column.FieldName = "Name";
      column.ColumnEdit = repositoryItemMemoEdit1;
      column.AppearanceCell.Options.UseTextOptions = true;
      column.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      column.Visible = true;
      column.VisibleIndex = 0;
      column.Width = 200;
      gridViewIndicators.Columns.Add(column);

      // Adds one grid column for each table column past Group and Name, named DataN with N equal
      // to the current count minus 2. Example: the table has 3 columns and the count is 2 after
      // Name, so one column "Data0" is added at visible index 1 and the loop stops at 3. These
      // names must match the table's column names for binding.
      while (gridViewIndicators.Columns.Count < _DataTable.Columns.Count)
      {
        column = new GridColumn();
        column.ColumnEdit = repositoryItemMemoEdit1;
        column.AppearanceCell.Options.UseTextOptions = true;
        column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        column.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
        column.Caption = ("Data" + (gridViewIndicators.Columns.Count - 2));
        column.FieldName = ("Data" + (gridViewIndicators.Columns.Count - 2));
        column.Visible = true;
        column.VisibleIndex = (gridViewIndicators.Columns.Count - 1);
        column.Width = 100;
        gridViewIndicators.Columns.Add(column);
      }

      gridViewIndicators.EndUpdate(); //unlock refresh

      // Clearing the columns also drops the sort, so it is added again. Removing the handler
      // before adding it keeps exactly one subscription across repeated calls, including the one
      // made in InitializeComponent.
      gridViewIndicators.SortInfo.AddRange(new GridColumnSortInfo[] {
                                                  new GridColumnSortInfo(gridViewIndicators.Columns[0], DevExpress.Data.ColumnSortOrder.Ascending)});
      gridViewIndicators.CustomColumnSort -= gridViewQuantities_CustomColumnSort;
      gridViewIndicators.CustomColumnSort += gridViewQuantities_CustomColumnSort;
    }
    //*******************************************************************************
    private void RefreshGrid()
    {
      SetupGrid();
      gridIndicators.ForceInitialize(); //Do this first
      gridIndicators.RefreshDataSource();
      gridIndicators.Refresh();
      UpdateEnableState();
    }
    //*******************************************************************************
    private void AddDataTableColumn(DataTable data, string name, Type type)
    {
      DataColumn column = new DataColumn(name, type);
      column.Caption = name;
      data.Columns.Add(column);
    }
    //*******************************************************************************
    private void SetupDataTable()
    {
      // Every update starts from an empty table holding only Group, Name and Data0.
      _DataTable.BeginInit();
      _DataTable.Columns.Clear();
      _DataTable.Rows.Clear();

      AddDataTableColumn(_DataTable, "Group", System.Type.GetType("System.String"));
      AddDataTableColumn(_DataTable, "Name", System.Type.GetType("System.String"));
      AddDataTableColumn(_DataTable, "Data0", System.Type.GetType("System.String"));
      _DataTable.EndInit();
    }
    //*******************************************************************************
    /// <summary>
    /// Sort the data manually based on the user where we order it based on the dictionary
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void gridViewQuantities_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
    {
      // Only the group column is handled; other columns keep the default sort. The list source
      // indexes map straight to _DataTable.Rows because the grid is bound to that table. Example:
      // hole types against indicators gives 1.CompareTo(0) = 1, so hole types sort after.
      if (e.Column == gridViewIndicators.Columns[0])
      {
        DataRow dataRow1 = _DataTable.Rows[e.ListSourceRowIndex1];
        DataRow dataRow2 = _DataTable.Rows[e.ListSourceRowIndex2];
        string name = (string)dataRow1[0];
        string name2 = (string)dataRow2[0];
        int rank = _GroupHeaders[name];
        int rank2 = _GroupHeaders[name2];
        e.Result = rank.CompareTo(rank2);
        e.Handled = true;
      }
    }
    //*******************************************************************************
    private void CopyToClipboard()
    {
      GridView view = gridViewIndicators;

      // Walks the data rows in view order and writes a group caption line whenever the group
      // changes. Each row becomes two tab-separated lines, holding the first and second text lines
      // of every cell after the hidden Group column; any further lines are dropped.
      string text = "";
      string currentGroup = "";
      for (int i = 0; i < view.DataRowCount; ++i)
      {
        DataRow row = view.GetDataRow(i);
        string group = (string)row[0];
        if (group != currentGroup) text += group + "\r\n";
        currentGroup = group;
        string line = "";
        string secondLine = "";
        for (int j = 1; j < view.Columns.Count; j++)
        {
          object data = view.GetRowCellValue(i, view.Columns[j]);
          string cellText = Convert.ToString(data);
          // RemoveEmptyEntries means a "\r\n" pair yields no empty piece. Example: "12.5\r\nextra"
          // gives "12.5" on the first line and "extra" on the second, and a one-line cell adds
          // just a tab to the second line.
          string[] split = cellText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
          line += (split.Length == 0 ? "" : split[0]);
          line += "\t";
          secondLine += (split.Length > 1 ? split[1] : "");
          secondLine += "\t";
        }
        text += line + "\r\n";
        text += secondLine + "\r\n";
      }
      Clipboard.SetText(text);
    }
    //*******************************************************************************
    private void UpdateConsumption()
    {
      // Clears the table, then appends the indicator rows followed by the hole type rows.
      SetupDataTable();

      // Count the holes
      Dictionary<CountHoleTypes, int> count = _Blast.CountHoles();
      int[] countholes = _Blast.CountHolesByType();
      double totalDrillLength = 0.0;
      double totalExplosiveEnergy = 0.0, totalExplosiveWeight = 0.0;
      // Sums over SPTHole nodes only; a hole without Loading adds its drill length but no
      // explosive weight or energy.
      foreach (SPTHole hole in _ViewDataOwner.Nodes.OfType<SPTHole>())
      {
        totalDrillLength += hole.Length;
        if (hole.Loading != null)
        {
          totalExplosiveWeight += hole.Loading.ExplosiveWeight;
          totalExplosiveEnergy += hole.Loading.ExplosiveEnergy;
        }
      }

      // The area is 0 when there is no profile, and the holes per area row then shows not
      // available.
      double area = (_Blast.Profile == null) ? 0.0 : _Blast.Profile.ProfileArea;
      double blastVolume = _Blast.BlastVolume();

      AddRow(strResources.stPerformanceIndicators, strResources.stTunnelCrossSection, UnitsMgr.DisplayStrWithUnits(area, UnitType.Area, "f2"));
      AddRow(strResources.stPerformanceIndicators, strResources.stBlastVolume, UnitsMgr.DisplayStrWithUnits(blastVolume, UnitType.Volume, "f2"));
      AddRow(strResources.stPerformanceIndicators, strResources.stBlastVolumeByHoles, UnitsMgr.DisplayStrWithUnits(_Blast.BlastVolumeByHoles(), UnitType.Volume, "f2"));
      AddRow(strResources.stPerformanceIndicators, strResources.stTotalNoHoles, count[CountHoleTypes.nHoles].ToString());
      AddRow(strResources.stPerformanceIndicators, strResources.stTotalShotHoles, count[CountHoleTypes.nBlast].ToString());
      AddRow(strResources.stPerformanceIndicators, strResources.stTotalVoidHoles, (count[CountHoleTypes.nHoles] - count[CountHoleTypes.nBlast]).ToString());
      // Example: 72 shot holes over an area of 40 gives 1.8 holes per area unit.
      AddRow(strResources.stPerformanceIndicators, strResources.stHolesPerArea, area == 0.0 ? strResources.stNotAvailable : string.Format(strResources.stHolesPerAreaFormat, count[CountHoleTypes.nBlast] / area, UnitsMgr.UnitStr(UnitType.Area)));
      AddRow(strResources.stPerformanceIndicators, strResources.stTotalDrilling, UnitsMgr.DisplayStrWithUnits(totalDrillLength, UnitType.Length, "f1"));
      // The three ratios below are guarded only against a volume of exactly zero. Example: 300 of
      // drilling over a volume of 150 gives 2.0; powder and energy factors divide total explosive
      // weight and total energy by the same volume.
      AddRow(strResources.stPerformanceIndicators, strResources.stDrillingPerBlastedVolume, blastVolume == 0.0 ? strResources.stNotAvailable : string.Format(strResources.stDrillingPerBlastedVolumeFormat, totalDrillLength / blastVolume, UnitsMgr.UnitStr(UnitType.Length), UnitsMgr.UnitStr(UnitType.Volume)));
      AddRow(strResources.stPerformanceIndicators, strResources.stPowderFactor, blastVolume == 0.0 ? strResources.stNotAvailable : UnitsMgr.DisplayStrWithUnits(totalExplosiveWeight / blastVolume, UnitType.PF, "f2"));
      AddRow(strResources.stPerformanceIndicators, strResources.stEnergyFactor, blastVolume == 0.0 ? strResources.stNotAvailable : UnitsMgr.DisplayStrWithUnits(totalExplosiveEnergy / blastVolume, UnitType.EnergyFactor, "f2"));

      AddHoleTypeCountRows();
    }
    //*******************************************************************************
    private void AddHoleTypeCountRows()
    {
      // Adds one row per entry returned, named by HoleTypeNames at the same index, so that list
      // must be at least as long as the counts.
      int[] countholes = _Blast.CountHolesByType();
      for (int idx = 0; idx < countholes.Length; ++idx)
      {
        AddRow(strResources.stHoleTypes, BlastContext.Context.HoleTypeNames[idx], countholes[idx].ToString());
      }
    }
    //*******************************************************************************
    private void AddRow(string group, string name, string data)
    {
      // Writes by position into Group, Name and Data0.
      DataRow dataRow = _DataTable.NewRow();
      dataRow[0] = group;
      dataRow[1] = name;
      dataRow[2] = data;
      _DataTable.Rows.Add(dataRow);
    }
    #endregion

    #region IObserver Interface Implementation
    /// <summary>
    /// Receive a notification
    /// </summary>
    /// <param name="anObject"></param>
    public void Notification(NotificationMessage anObject)
    {
    }
    #endregion

    #region IFloatingWindow Interface Implementation
    /// <summary>
    /// Set the window text caption
    /// </summary>
    public string Caption
    {
      get { return strResources.stPerformanceIndicators; }
      // The getter always returns the resource text, so a value set here shows in the title bar
      // but is not read back.
      set { Text = value; }
    }

    /// <summary>
    /// Set the window text sub caption
    /// </summary>
    public string SubCaption
    {
      get { return ""; }
    }

    /// <summary>
    /// Fetch the window normal image
    /// </summary>
    public Bitmap SmallImage
    {
      get { return Resources.PerformIndicator_icon16; }
    }

    /// <summary>
    /// Fetch the window minimized image
    /// </summary>
    public Bitmap LargeImage
    {
      get { return Resources.PerformIndicator_icon32; }
    }

    /// <summary>
    /// Force the window to close without asking
    /// </summary>
    public void ForceClose()
    {
      // The flag must be set before Close so that FormClosing sees it and does not just hide.
      _ForcedClose = true;
      Close();
    }
    #endregion

    #region IDataView Interface Implementation
    /// <summary>
    /// Set or retrieve the window's unique identifier.
    /// </summary>
    public string UniqueID
    {
      get { return _UniqueID; }
      set { _UniqueID = value; }
    }

    /// <summary>
    /// Set or retrieve the blast that owns this view.
    /// </summary>
    public IEntityOwner DataOwner
    {
      get { return _ViewDataOwner; }
      // Any owner that is not an SPBaseBlast is stored as null.
      set { _ViewDataOwner = value as SPBaseBlast; }
    }

    /// <summary>
    /// The view has no tool manager.
    /// </summary>
    public ToolManager ToolManager
    {
      // Always null; assignments are ignored.
      get { return null; }
      set { }
    }

    /// <summary>
    /// Update the view based on the type of update that has occured.
    /// </summary>
    /// <param name="mask">The type of update that has occurred</param>
    public void Update(IInvalidationSet mask)
    {
      // Only a quantities invalidation recomputes the table; other masks are ignored. RefreshView
      // only lays out the grid again over the existing rows.
      if (mask.IsInvalid(SPInvalidationSet.INVLD_QUANTITIES))
      {
        UpdateConsumption();
        RefreshGrid();
      }
    }

    public void RefreshView()
    {
      RefreshGrid();
    }
    #endregion

    #region IFormTranslationCheck Interface Implementation
    public int GetNumTranslationViews()
    {
      // Sets _TransCheck for the rest of the form's life and reports one view, which
      // ShowTranslationView shows whatever index it receives.
      _TransCheck = true;
      return 1;
    }

    public void ShowTranslationView(int view)
    {
      Show();
    }
    #endregion

    //*******************************************************************************
    private void printableComponentLink1_CreateReportFooterArea(object sender, CreateAreaEventArgs e)
    {
        // The footer is built from the current owner each time the print document is created.
        BlastPrintManager.CreateReportFooter(e.Graph, _ViewDataOwner);
    }

    //*******************************************************************************
    private void frmPerformanceIndicators_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
        // Opens a fixed topic in the provider's help namespace; with no provider, a help request
        // does nothing.
        if (AppUtils.Help_Provider != null)
        {
            Help.ShowHelp(
                this,
                AppUtils.Help_Provider.HelpNamespace,
                HelpNavigator.TopicId,
                1056.ToString());
        }
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. SetupGrid replaces these three columns on every refresh, but the view
    /// options set here stay in force: one expanded group level, read-only cells, hidden headers
    /// and indicator, and automatic row height for multi-line memo cells.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPerformanceIndicators));
      this.barManager1 = new DevExpress.XtraBars.BarManager();
      this.bar1 = new DevExpress.XtraBars.Bar();
      this.mnuMainPrint = new DevExpress.XtraBars.BarButtonItem();
      this.mnuMainCopy = new DevExpress.XtraBars.BarButtonItem();
      this.bar3 = new DevExpress.XtraBars.Bar();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.imageCollection1 = new DevExpress.Utils.ImageCollection();
      this.gridIndicators = new DevExpress.XtraGrid.GridControl();
      this.gridViewIndicators = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
      this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem();
      this.printableComponentLink1 = new DevExpress.XtraPrinting.PrintableComponentLink();
      ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridIndicators)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewIndicators)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
      this.SuspendLayout();
      // 
      // barManager1
      // 
      this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
      this.barManager1.DockControls.Add(this.barDockControlTop);
      this.barManager1.DockControls.Add(this.barDockControlBottom);
      this.barManager1.DockControls.Add(this.barDockControlLeft);
      this.barManager1.DockControls.Add(this.barDockControlRight);
      this.barManager1.Form = this;
      this.barManager1.Images = this.imageCollection1;
      this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuMainPrint,
            this.mnuMainCopy});
      this.barManager1.MaxItemId = 2;
      this.barManager1.StatusBar = this.bar3;
      // 
      // bar1
      // 
      this.bar1.BarName = "Tools";
      this.bar1.DockCol = 0;
      this.bar1.DockRow = 0;
      this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainCopy)});
      this.bar1.OptionsBar.AllowQuickCustomization = false;
      this.bar1.OptionsBar.DisableClose = true;
      this.bar1.OptionsBar.DisableCustomization = true;
      this.bar1.OptionsBar.UseWholeRow = true;
      resources.ApplyResources(this.bar1, "bar1");
      // 
      // mnuMainPrint
      // 
      resources.ApplyResources(this.mnuMainPrint, "mnuMainPrint");
      this.mnuMainPrint.Id = 0;
      this.mnuMainPrint.ImageIndex = 2;
      this.mnuMainPrint.ImageIndexDisabled = 3;
      this.mnuMainPrint.Name = "mnuMainPrint";
      this.mnuMainPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainPrint_ItemClick);
      // 
      // mnuMainCopy
      // 
      resources.ApplyResources(this.mnuMainCopy, "mnuMainCopy");
      this.mnuMainCopy.Id = 1;
      this.mnuMainCopy.ImageIndex = 0;
      this.mnuMainCopy.ImageIndexDisabled = 1;
      this.mnuMainCopy.Name = "mnuMainCopy";
      this.mnuMainCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopy_ItemClick_1);
      // 
      // bar3
      // 
      this.bar3.BarName = "Status bar";
      this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
      this.bar3.DockCol = 0;
      this.bar3.DockRow = 0;
      this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
      this.bar3.OptionsBar.AllowQuickCustomization = false;
      this.bar3.OptionsBar.DrawDragBorder = false;
      this.bar3.OptionsBar.UseWholeRow = true;
      resources.ApplyResources(this.bar3, "bar3");
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
      // 
      // imageCollection1
      // 
      resources.ApplyResources(this.imageCollection1, "imageCollection1");
      this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
      this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Copy.png");
      this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Copy_disabled.png");
      this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_Print.png");
      this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_Print_disabled.png");
      // 
      // gridIndicators
      // 
      resources.ApplyResources(this.gridIndicators, "gridIndicators");
      this.gridIndicators.MainView = this.gridViewIndicators;
      this.gridIndicators.MenuManager = this.barManager1;
      this.gridIndicators.Name = "gridIndicators";
      this.gridIndicators.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit1});
      this.gridIndicators.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewIndicators});
      // 
      // gridViewIndicators
      // 
      this.gridViewIndicators.Appearance.GroupRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewIndicators.Appearance.GroupRow.BackColor")));
      this.gridViewIndicators.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("gridViewIndicators.Appearance.GroupRow.Font")));
      this.gridViewIndicators.Appearance.GroupRow.Options.UseBackColor = true;
      this.gridViewIndicators.Appearance.GroupRow.Options.UseFont = true;
      this.gridViewIndicators.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn3,
            this.gridColumn4});
      this.gridViewIndicators.GridControl = this.gridIndicators;
      this.gridViewIndicators.GroupCount = 1;
      resources.ApplyResources(this.gridViewIndicators, "gridViewIndicators");
      this.gridViewIndicators.LevelIndent = 0;
      this.gridViewIndicators.Name = "gridViewIndicators";
      this.gridViewIndicators.OptionsBehavior.AutoExpandAllGroups = true;
      this.gridViewIndicators.OptionsBehavior.Editable = false;
      this.gridViewIndicators.OptionsBehavior.ReadOnly = true;
      this.gridViewIndicators.OptionsCustomization.AllowColumnMoving = false;
      this.gridViewIndicators.OptionsCustomization.AllowColumnResizing = false;
      this.gridViewIndicators.OptionsCustomization.AllowFilter = false;
      this.gridViewIndicators.OptionsCustomization.AllowGroup = false;
      this.gridViewIndicators.OptionsCustomization.AllowQuickHideColumns = false;
      this.gridViewIndicators.OptionsCustomization.AllowSort = false;
      this.gridViewIndicators.OptionsPrint.EnableAppearanceEvenRow = true;
      this.gridViewIndicators.OptionsPrint.EnableAppearanceOddRow = true;
      this.gridViewIndicators.OptionsPrint.PrintHeader = false;
      this.gridViewIndicators.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewIndicators.OptionsSelection.EnableAppearanceFocusedRow = false;
      this.gridViewIndicators.OptionsView.ColumnAutoWidth = false;
      this.gridViewIndicators.OptionsView.EnableAppearanceEvenRow = true;
      this.gridViewIndicators.OptionsView.EnableAppearanceOddRow = true;
      this.gridViewIndicators.OptionsView.RowAutoHeight = true;
      this.gridViewIndicators.OptionsView.ShowColumnHeaders = false;
      this.gridViewIndicators.OptionsView.ShowGroupPanel = false;
      this.gridViewIndicators.OptionsView.ShowIndicator = false;
      this.gridViewIndicators.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn1, DevExpress.Data.ColumnSortOrder.Ascending)});
      this.gridViewIndicators.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.gridViewQuantities_CustomColumnSort);
      // 
      // gridColumn1
      // 
      resources.ApplyResources(this.gridColumn1, "gridColumn1");
      this.gridColumn1.FieldName = "Group";
      this.gridColumn1.Name = "gridColumn1";
      this.gridColumn1.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
      // 
      // gridColumn3
      // 
      this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
      this.gridColumn3.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      resources.ApplyResources(this.gridColumn3, "gridColumn3");
      this.gridColumn3.ColumnEdit = this.repositoryItemMemoEdit1;
      this.gridColumn3.FieldName = "Name";
      this.gridColumn3.Name = "gridColumn3";
      this.gridColumn3.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      // 
      // repositoryItemMemoEdit1
      // 
      this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
      // 
      // gridColumn4
      // 
      this.gridColumn4.AppearanceCell.Options.UseTextOptions = true;
      this.gridColumn4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.gridColumn4.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      resources.ApplyResources(this.gridColumn4, "gridColumn4");
      this.gridColumn4.ColumnEdit = this.repositoryItemMemoEdit1;
      this.gridColumn4.FieldName = "Data0";
      this.gridColumn4.Name = "gridColumn4";
      this.gridColumn4.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      // 
      // printingSystem1
      // 
      this.printingSystem1.Links.AddRange(new object[] {
            this.printableComponentLink1});
      // 
      // printableComponentLink1
      // 
      this.printableComponentLink1.Component = this.gridIndicators;
      this.printableComponentLink1.ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("printableComponentLink1.ImageCollection.ImageStream")));
      this.printableComponentLink1.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
      this.printableComponentLink1.PrintingSystemBase = this.printingSystem1;
      this.printableComponentLink1.CreateReportFooterArea += new DevExpress.XtraPrinting.CreateAreaEventHandler(this.printableComponentLink1_CreateReportFooterArea);
      // 
      // frmPerformanceIndicators
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.gridIndicators);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmPerformanceIndicators";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmQuantitiesCalculation_FormClosing);
      this.Load += new System.EventHandler(this.frmQuantitiesCalculation_Load);
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmPerformanceIndicators_HelpRequested);
      ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridIndicators)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewIndicators)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
