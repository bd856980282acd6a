/*
 * Builds the fragmentation form's controls and wires their events to the form's handlers. A tab
 * control holds seven pages: setup, material types, results map, results graph, results data,
 * errors and a calculating page. One bar manager feeds three toolbars, each hosted in a standalone
 * dock control on its own page. Most layout, text and icon indices come from the form's resource
 * file through ApplyResources and GetObject, so the code sets little geometry directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;
using Galmevo.EVLibrary;
using Calnoza.WinForms;
using Calnoza.WinForms.WinControls;
using Galmevo.CommonDesign.Controls;

namespace Galmevo.SPCommon.Fragmentation
{
	public partial class frmFragmentationMap : XtraForm, IEntityOwner, IFormTranslationCheck, INotifyObserver, IDelaunayLookup
	{
		/// <summary>
		/// Container for the non-visual components built in InitializeComponent; disposing it
		/// releases the bar manager, popup menus, tooltip controllers, image collection and
		/// printing system.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Every BeginInit and SuspendLayout near the top is paired with an EndInit and
		/// ResumeLayout near the bottom. Properties set between them are applied together, so new
		/// settings belong inside that window. Much of the layout and text comes from the resource
		/// file rather than this code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFragmentationMap));
			DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
			DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
			DevExpress.XtraCharts.ScatterLineSeriesView scatterLineSeriesView1 = new DevExpress.XtraCharts.ScatterLineSeriesView();
			DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
			DevExpress.XtraCharts.ScatterLineSeriesView scatterLineSeriesView2 = new DevExpress.XtraCharts.ScatterLineSeriesView();
			DevExpress.XtraCharts.XYDiagram xyDiagram2 = new DevExpress.XtraCharts.XYDiagram();
			DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel3 = new DevExpress.XtraCharts.PointSeriesLabel();
			DevExpress.XtraCharts.ScatterLineSeriesView scatterLineSeriesView3 = new DevExpress.XtraCharts.ScatterLineSeriesView();
			DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel4 = new DevExpress.XtraCharts.PointSeriesLabel();
			DevExpress.XtraCharts.ScatterLineSeriesView scatterLineSeriesView4 = new DevExpress.XtraCharts.ScatterLineSeriesView();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.TSSetup = new DevExpress.XtraTab.XtraTabPage();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl9 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
			this.chartSwebrecResults = new DevExpress.XtraCharts.ChartControl();
			this.standaloneBarDockControl3 = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.barResultsMap = new DevExpress.XtraBars.Bar();
			this.mnuEVSelectTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuMainRotateNorth = new DevExpress.XtraBars.BarButtonItem();
			this.mnuTextBigger = new DevExpress.XtraBars.BarButtonItem();
			this.mnuTextSmaller = new DevExpress.XtraBars.BarButtonItem();
			this.mnuCopyMap = new DevExpress.XtraBars.BarButtonItem();
			this.mnuPrintMap = new DevExpress.XtraBars.BarButtonItem();
			this.mnuExportResults = new DevExpress.XtraBars.BarButtonItem();
			this.mnuClearResultsMap = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.mnuMappingSettings = new DevExpress.XtraBars.BarButtonItem();
			this.popupMappingSettings = new DevExpress.XtraBars.PopupControlContainer(this.components);
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.spinCoarseSize = new DevExpress.XtraEditors.SpinEdit();
			this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
			this.spinFineSize = new DevExpress.XtraEditors.SpinEdit();
			this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
			this.btnResetColorsToDefaults = new DevExpress.XtraEditors.SimpleButton();
			this.colorEditCoarsest = new DevExpress.XtraEditors.ColorEdit();
			this.colorEditFinest = new DevExpress.XtraEditors.ColorEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.clickableTrackBarControl1 = new Calnoza.WinForms.WinControls.ClickableTrackBarControl();
			this.radCircleDisplayMode = new DevExpress.XtraEditors.CheckEdit();
			this.radZoneOfInfluenceDisplayMode = new DevExpress.XtraEditors.CheckEdit();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.radPercentagePassingMode = new DevExpress.XtraEditors.CheckEdit();
			this.radSizePassingMode = new DevExpress.XtraEditors.CheckEdit();
			this.lblPercentagePassing = new DevExpress.XtraEditors.LabelControl();
			this.spinPercentagePassing = new DevExpress.XtraEditors.SpinEdit();
			this.spinSizePassing = new DevExpress.XtraEditors.SpinEdit();
			this.lblSizePassing = new DevExpress.XtraEditors.LabelControl();
			this.btnMappingSettingsCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnMappingSettingsApply = new DevExpress.XtraEditors.SimpleButton();
			this.mnuShowCollarsOnly = new DevExpress.XtraBars.BarEditItem();
			this.repShowCollarsOnly = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.standaloneBarDockControl2 = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.barResultsGraph = new DevExpress.XtraBars.Bar();
			this.mnuCopyGraph = new DevExpress.XtraBars.BarButtonItem();
			this.mnuPrintGraph = new DevExpress.XtraBars.BarButtonItem();
			this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
			this.chkGraphingModeLinear = new DevExpress.XtraBars.BarCheckItem();
			this.chkGraphingModeLogLinear = new DevExpress.XtraBars.BarCheckItem();
			this.chkGraphingModeLogLog = new DevExpress.XtraBars.BarCheckItem();
			this.mnuExportGraphResults = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenuExport = new DevExpress.XtraBars.PopupMenu(this.components);
			this.barExportOverallCurve = new DevExpress.XtraBars.BarButtonItem();
			this.barExportCurveByHole = new DevExpress.XtraBars.BarButtonItem();
			this.mnuToolsSaveFragmentationCurve = new DevExpress.XtraBars.BarButtonItem();
			this.mnuToolsLoadFragmentationCurve = new DevExpress.XtraBars.BarButtonItem();
			this.mnuToolsRemoveFragmentationCurve = new DevExpress.XtraBars.BarButtonItem();
			this.mnuClearResultsGraph = new DevExpress.XtraBars.BarButtonItem();
			this.mnuHorizontalCrosshair = new DevExpress.XtraBars.BarCheckItem();
			this.mnuVerticalCrosshair = new DevExpress.XtraBars.BarCheckItem();
			this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.mnuMainNullTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
			this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
			this.mnuFinestColor = new DevExpress.XtraBars.BarEditItem();
			this.repFinestColor = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
			this.mnuCoarsestColor = new DevExpress.XtraBars.BarEditItem();
			this.repCoarsestColor = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
			this.mnuViewSetBlastOrientation = new DevExpress.XtraBars.BarButtonItem();
			this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
			this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
			this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
			this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
			this.checkOnlyCpexExplosives = new DevExpress.XtraEditors.CheckEdit();
			this.loadingChart1 = new Galmevo.CommonDesign.Controls.LoadingChart(this.components);
			this.btnEditLoading = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
			this.labelUnitStr16 = new DevExpress.XtraEditors.LabelControl();
			this.editSDDrillAccuracy = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
			this.checkRatio = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.labelUnitStrDiam = new DevExpress.XtraEditors.LabelControl();
			this.spinDiameter = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
			this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
			this.spinFaceHeight = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.spinRatio = new DevExpress.XtraEditors.SpinEdit();
			this.labelUnitSubdrill = new DevExpress.XtraEditors.LabelControl();
			this.lblSpacingUnit = new DevExpress.XtraEditors.LabelControl();
			this.lblBurdenUnit = new DevExpress.XtraEditors.LabelControl();
			this.spinSubdrill = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.spinHoleAngle = new DevExpress.XtraEditors.SpinEdit();
			this.spinSpacing = new DevExpress.XtraEditors.SpinEdit();
			this.spinBurden = new DevExpress.XtraEditors.SpinEdit();
			this.chkStaggered = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
			this.lblBurden = new DevExpress.XtraEditors.LabelControl();
			this.groupGeology = new DevExpress.XtraEditors.GroupControl();
			this.comboRock = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.btnRockManager = new DevExpress.XtraEditors.SimpleButton();
			this.panelControl7 = new DevExpress.XtraEditors.PanelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.editDescription = new DevExpress.XtraEditors.TextEdit();
			this.btnLoadBaseCase = new DevExpress.XtraEditors.SimpleButton();
			this.btnSaveBaseCase = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
			this.btnSaveFragmentationResult = new DevExpress.XtraEditors.SimpleButton();
			this.radSpecifyParameters = new DevExpress.XtraEditors.CheckEdit();
			this.btnCalculateFromRock = new DevExpress.XtraEditors.SimpleButton();
			this.radCalculateFromRock = new DevExpress.XtraEditors.CheckEdit();
			this.grpSpecifyParameters = new System.Windows.Forms.GroupBox();
			this.lblMaxSize = new DevExpress.XtraEditors.LabelControl();
			this.spinX50 = new DevExpress.XtraEditors.SpinEdit();
			this.spinUndulationParameter = new DevExpress.XtraEditors.SpinEdit();
			this.lblUnitX50 = new DevExpress.XtraEditors.LabelControl();
			this.lblUnitMaxSize = new DevExpress.XtraEditors.LabelControl();
			this.labelX50 = new DevExpress.XtraEditors.LabelControl();
			this.lblUndulationParameter = new DevExpress.XtraEditors.LabelControl();
			this.spinMaxSize = new DevExpress.XtraEditors.SpinEdit();
			this.btnConfigureDataPairs = new DevExpress.XtraEditors.SimpleButton();
			this.radCalibrateFromData = new DevExpress.XtraEditors.CheckEdit();
			this.TSMaterialTypes = new DevExpress.XtraTab.XtraTabPage();
			this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
			this.btnUpdateBaseCaseFromLibrary = new DevExpress.XtraEditors.SimpleButton();
			this.gridMaterialTypeMap = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnMaterialType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnRock = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.TSResultsMap = new DevExpress.XtraTab.XtraTabPage();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.TSResultsGraph = new DevExpress.XtraTab.XtraTabPage();
			this.chartResultsGraph = new DevExpress.XtraCharts.ChartControl();
			this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
			this.TSResultsData = new DevExpress.XtraTab.XtraTabPage();
			this.gridResultsData = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColResultsName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColResultsP10 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColResultsP20 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColResultsP30 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColResultsP40 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColResultsP50 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColResultsP60 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColResultsP70 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColResultsP80 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColResultsP90 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.panelControl10 = new DevExpress.XtraEditors.PanelControl();
			this.btnResultsCopyToClipboard = new DevExpress.XtraEditors.SimpleButton();
			this.TSError = new DevExpress.XtraTab.XtraTabPage();
			this.memoErrors = new DevExpress.XtraEditors.MemoEdit();
			this.pnlErrors = new DevExpress.XtraEditors.PanelControl();
			this.btnCloseErrors = new DevExpress.XtraEditors.SimpleButton();
			this.TSCalculating = new DevExpress.XtraTab.XtraTabPage();
			this.memoCalculating = new DevExpress.XtraEditors.MemoEdit();
			this.panelCalculating = new DevExpress.XtraEditors.PanelControl();
			this.btnCloseCalculating = new DevExpress.XtraEditors.SimpleButton();
			this.ttcTabControl = new DevExpress.Utils.ToolTipController(this.components);
			this.btnCalculate = new DevExpress.XtraEditors.SimpleButton();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.lblMouseCoordinates = new DevExpress.XtraEditors.LabelControl();
			this.lblCalculatedAt = new DevExpress.XtraEditors.LabelControl();
			this.ttcCalculatedAt = new DevExpress.Utils.ToolTipController(this.components);
			this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
			this.ttcMoreInformation = new DevExpress.Utils.ToolTipController(this.components);
			this.btnResultsDataTransposedToClipboard = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.TSSetup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl9)).BeginInit();
			this.panelControl9.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
			this.panelControl6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chartSwebrecResults)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMappingSettings)).BeginInit();
			this.popupMappingSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinCoarseSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinFineSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorEditCoarsest.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorEditFinest.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clickableTrackBarControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clickableTrackBarControl1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radCircleDisplayMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radZoneOfInfluenceDisplayMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radPercentagePassingMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radSizePassingMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinPercentagePassing.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSizePassing.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repShowCollarsOnly)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuExport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repFinestColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repCoarsestColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
			this.panelControl8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
			this.groupControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkOnlyCpexExplosives.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editSDDrillAccuracy.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkRatio.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinDiameter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinFaceHeight.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinRatio.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSubdrill.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinHoleAngle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSpacing.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinBurden.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkStaggered.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupGeology)).BeginInit();
			this.groupGeology.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.comboRock.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
			this.panelControl7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
			this.groupControl6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radSpecifyParameters.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radCalculateFromRock.Properties)).BeginInit();
			this.grpSpecifyParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinX50.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinUndulationParameter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinMaxSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radCalibrateFromData.Properties)).BeginInit();
			this.TSMaterialTypes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
			this.panelControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridMaterialTypeMap)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
			this.TSResultsMap.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			this.TSResultsGraph.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chartResultsGraph)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
			this.panelControl4.SuspendLayout();
			this.TSResultsData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridResultsData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl10)).BeginInit();
			this.panelControl10.SuspendLayout();
			this.TSError.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoErrors.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlErrors)).BeginInit();
			this.pnlErrors.SuspendLayout();
			this.TSCalculating.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoCalculating.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelCalculating)).BeginInit();
			this.panelCalculating.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
			this.SuspendLayout();
			// 
			// xtraTabControl1
			// 
			resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.TSSetup;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.TSSetup,
			this.TSMaterialTypes,
			this.TSResultsMap,
			this.TSResultsGraph,
			this.TSResultsData,
			this.TSError,
			this.TSCalculating});
			this.xtraTabControl1.ToolTipController = this.ttcTabControl;
			this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
			this.xtraTabControl1.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.xtraTabControl1_SelectedPageChanging);
			// 
			// TSSetup
			// 
			this.TSSetup.Controls.Add(this.panelControl1);
			this.TSSetup.Name = "TSSetup";
			resources.ApplyResources(this.TSSetup, "TSSetup");
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.panelControl9);
			this.panelControl1.Controls.Add(this.groupControl6);
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.Name = "panelControl1";
			// 
			// panelControl9
			// 
			this.panelControl9.Controls.Add(this.panelControl6);
			this.panelControl9.Controls.Add(this.panelControl8);
			resources.ApplyResources(this.panelControl9, "panelControl9");
			this.panelControl9.Name = "panelControl9";
			// 
			// panelControl6
			// 
			this.panelControl6.Controls.Add(this.chartSwebrecResults);
			this.panelControl6.Controls.Add(this.standaloneBarDockControl3);
			resources.ApplyResources(this.panelControl6, "panelControl6");
			this.panelControl6.Name = "panelControl6";
			// 
			// chartSwebrecResults
			// 
			xyDiagram1.AxisX.GridLines.MinorVisible = true;
			xyDiagram1.AxisX.GridLines.Visible = true;
			xyDiagram1.AxisX.MinorCount = 8;
			xyDiagram1.AxisX.Title.DXFont = ((DevExpress.Drawing.DXFont)(resources.GetObject("resource.DXFont")));
			xyDiagram1.AxisX.Title.Text = resources.GetString("resource.Text");
			xyDiagram1.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
			xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
			xyDiagram1.AxisY.GridLines.MinorVisible = true;
			xyDiagram1.AxisY.MinorCount = 8;
			xyDiagram1.AxisY.Title.DXFont = ((DevExpress.Drawing.DXFont)(resources.GetObject("resource.DXFont1")));
			xyDiagram1.AxisY.Title.Text = resources.GetString("resource.Text1");
			xyDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
			xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
			this.chartSwebrecResults.Diagram = xyDiagram1;
			resources.ApplyResources(this.chartSwebrecResults, "chartSwebrecResults");
			this.chartSwebrecResults.Legend.LegendID = -1;
			this.chartSwebrecResults.Legend.Name = "Default Legend";
			this.chartSwebrecResults.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
			this.chartSwebrecResults.Name = "chartSwebrecResults";
			series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
			pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
			series1.Label = pointSeriesLabel1;
			series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
			resources.ApplyResources(series1, "series1");
			series1.SeriesID = 0;
			scatterLineSeriesView1.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
			series1.View = scatterLineSeriesView1;
			this.chartSwebrecResults.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
			series1};
			pointSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
			this.chartSwebrecResults.SeriesTemplate.Label = pointSeriesLabel2;
			this.chartSwebrecResults.SeriesTemplate.View = scatterLineSeriesView2;
			// 
			// standaloneBarDockControl3
			// 
			this.standaloneBarDockControl3.CausesValidation = false;
			resources.ApplyResources(this.standaloneBarDockControl3, "standaloneBarDockControl3");
			this.standaloneBarDockControl3.Manager = this.barManager1;
			this.standaloneBarDockControl3.Name = "standaloneBarDockControl3";
			// 
			// barManager1
			// 
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
			this.barResultsMap,
			this.barResultsGraph,
			this.bar1});
			this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
			((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories")))});
			this.barManager1.Controller = this.barAndDockingController1;
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.DockControls.Add(this.standaloneBarDockControl2);
			this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
			this.barManager1.DockControls.Add(this.standaloneBarDockControl3);
			this.barManager1.Form = this;
			this.barManager1.Images = this.imageCollection1;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.mnuPanTool,
			this.mnuZoomInTool,
			this.mnuZoomOutTool,
			this.mnuZoomAllTool,
			this.mnuZoomTool,
			this.mnuCopyMap,
			this.mnuPrintMap,
			this.mnuMainNullTool,
			this.mnuMainRotateNorth,
			this.mnuUndoZoomTool,
			this.mnuViewResetOrientation,
			this.mnuViewPlanView,
			this.mnuClearResultsMap,
			this.barSubItem1,
			this.chkGraphingModeLinear,
			this.chkGraphingModeLogLinear,
			this.mnuPrintGraph,
			this.mnuCopyGraph,
			this.mnuClearResultsGraph,
			this.mnuMappingSettings,
			this.mnuShowCollarsOnly,
			this.mnuTextBigger,
			this.mnuTextSmaller,
			this.chkGraphingModeLogLog,
			this.barButtonItem1,
			this.mnuFinestColor,
			this.mnuCoarsestColor,
			this.mnuToolsLoadFragmentationCurve,
			this.mnuToolsSaveFragmentationCurve,
			this.mnuToolsRemoveFragmentationCurve,
			this.mnuEVSelectTool,
			this.mnuExportResults,
			this.mnuExportGraphResults,
			this.mnuHorizontalCrosshair,
			this.mnuVerticalCrosshair,
			this.barExportOverallCurve,
			this.barExportCurveByHole,
			this.mnuViewSetBlastOrientation});
			this.barManager1.MaxItemId = 56;
			this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repShowCollarsOnly,
			this.repFinestColor,
			this.repCoarsestColor});
			this.barManager1.TransparentEditorsMode = DevExpress.Utils.DefaultBoolean.True;
			// 
			// barResultsMap
			// 
			this.barResultsMap.BarName = "Vibration map";
			this.barResultsMap.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
			this.barResultsMap.DockCol = 0;
			this.barResultsMap.DockRow = 0;
			this.barResultsMap.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.barResultsMap.FloatLocation = new System.Drawing.Point(237, 390);
			this.barResultsMap.FloatSize = new System.Drawing.Size(20, 20);
			this.barResultsMap.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuEVSelectTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainRotateNorth),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextBigger, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextSmaller),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyMap, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintMap),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuExportResults),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuClearResultsMap, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuMappingSettings, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuShowCollarsOnly, true)});
			this.barResultsMap.OptionsBar.AllowQuickCustomization = false;
			this.barResultsMap.OptionsBar.DisableClose = true;
			this.barResultsMap.OptionsBar.DisableCustomization = true;
			this.barResultsMap.OptionsBar.UseWholeRow = true;
			this.barResultsMap.StandaloneBarDockControl = this.standaloneBarDockControl2;
			resources.ApplyResources(this.barResultsMap, "barResultsMap");
			// 
			// mnuEVSelectTool
			// 
			resources.ApplyResources(this.mnuEVSelectTool, "mnuEVSelectTool");
			this.mnuEVSelectTool.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuEVSelectTool.GroupIndex = 1;
			this.mnuEVSelectTool.Id = 48;
			this.mnuEVSelectTool.ImageOptions.DisabledImageIndex = 7;
			this.mnuEVSelectTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEVSelectTool.ImageOptions.ImageIndex")));
			this.mnuEVSelectTool.Name = "mnuEVSelectTool";
			// 
			// mnuPanTool
			// 
			this.mnuPanTool.AllowAllUp = true;
			resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
			this.mnuPanTool.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuPanTool.GroupIndex = 1;
			this.mnuPanTool.Id = 4;
			this.mnuPanTool.ImageOptions.DisabledImageIndex = 18;
			this.mnuPanTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPanTool.ImageOptions.ImageIndex")));
			this.mnuPanTool.Name = "mnuPanTool";
			// 
			// mnuZoomTool
			// 
			this.mnuZoomTool.AllowAllUp = true;
			resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
			this.mnuZoomTool.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuZoomTool.GroupIndex = 1;
			this.mnuZoomTool.Id = 8;
			this.mnuZoomTool.ImageOptions.DisabledImageIndex = 16;
			this.mnuZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex")));
			this.mnuZoomTool.Name = "mnuZoomTool";
			// 
			// mnuZoomInTool
			// 
			resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
			this.mnuZoomInTool.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuZoomInTool.Id = 5;
			this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 19;
			this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
			this.mnuZoomInTool.Name = "mnuZoomInTool";
			// 
			// mnuZoomOutTool
			// 
			resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
			this.mnuZoomOutTool.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuZoomOutTool.Id = 6;
			this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 14;
			this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
			this.mnuZoomOutTool.Name = "mnuZoomOutTool";
			// 
			// mnuZoomAllTool
			// 
			resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
			this.mnuZoomAllTool.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuZoomAllTool.Id = 7;
			this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 3;
			this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
			this.mnuZoomAllTool.Name = "mnuZoomAllTool";
			// 
			// mnuUndoZoomTool
			// 
			resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
			this.mnuUndoZoomTool.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuUndoZoomTool.Id = 13;
			this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 12;
			this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
			this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
			// 
			// mnuMainRotateNorth
			// 
			this.mnuMainRotateNorth.AllowAllUp = true;
			resources.ApplyResources(this.mnuMainRotateNorth, "mnuMainRotateNorth");
			this.mnuMainRotateNorth.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuMainRotateNorth.GroupIndex = 1;
			this.mnuMainRotateNorth.Id = 12;
			this.mnuMainRotateNorth.ImageOptions.DisabledImageIndex = 21;
			this.mnuMainRotateNorth.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainRotateNorth.ImageOptions.ImageIndex")));
			this.mnuMainRotateNorth.Name = "mnuMainRotateNorth";
			// 
			// mnuTextBigger
			// 
			resources.ApplyResources(this.mnuTextBigger, "mnuTextBigger");
			this.mnuTextBigger.Id = 38;
			this.mnuTextBigger.ImageOptions.DisabledImageIndex = 28;
			this.mnuTextBigger.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextBigger.ImageOptions.ImageIndex")));
			this.mnuTextBigger.Name = "mnuTextBigger";
			this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
			// 
			// mnuTextSmaller
			// 
			resources.ApplyResources(this.mnuTextSmaller, "mnuTextSmaller");
			this.mnuTextSmaller.Id = 39;
			this.mnuTextSmaller.ImageOptions.DisabledImageIndex = 29;
			this.mnuTextSmaller.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextSmaller.ImageOptions.ImageIndex")));
			this.mnuTextSmaller.Name = "mnuTextSmaller";
			this.mnuTextSmaller.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextSmaller_ItemClick);
			// 
			// mnuCopyMap
			// 
			resources.ApplyResources(this.mnuCopyMap, "mnuCopyMap");
			this.mnuCopyMap.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuCopyMap.Id = 9;
			this.mnuCopyMap.ImageOptions.DisabledImageIndex = 5;
			this.mnuCopyMap.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCopyMap.ImageOptions.ImageIndex")));
			this.mnuCopyMap.Name = "mnuCopyMap";
			this.mnuCopyMap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyMap_ItemClick);
			// 
			// mnuPrintMap
			// 
			resources.ApplyResources(this.mnuPrintMap, "mnuPrintMap");
			this.mnuPrintMap.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuPrintMap.Id = 10;
			this.mnuPrintMap.ImageOptions.DisabledImageIndex = 1;
			this.mnuPrintMap.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrintMap.ImageOptions.ImageIndex")));
			this.mnuPrintMap.Name = "mnuPrintMap";
			this.mnuPrintMap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPrintMap_ItemClick);
			// 
			// mnuExportResults
			// 
			resources.ApplyResources(this.mnuExportResults, "mnuExportResults");
			this.mnuExportResults.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuExportResults.Id = 49;
			this.mnuExportResults.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuExportResults.ImageOptions.ImageIndex")));
			this.mnuExportResults.Name = "mnuExportResults";
			this.mnuExportResults.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuExportResults_ItemClick);
			// 
			// mnuClearResultsMap
			// 
			this.mnuClearResultsMap.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			resources.ApplyResources(this.mnuClearResultsMap, "mnuClearResultsMap");
			this.mnuClearResultsMap.Id = 22;
			this.mnuClearResultsMap.ImageOptions.DisabledImageIndex = 25;
			this.mnuClearResultsMap.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuClearResultsMap.ImageOptions.ImageIndex")));
			this.mnuClearResultsMap.Name = "mnuClearResultsMap";
			this.mnuClearResultsMap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuClearResults_ItemClick);
			// 
			// barButtonItem1
			// 
			resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
			this.barButtonItem1.Id = 41;
			this.barButtonItem1.ImageOptions.ImageUri.Uri = "Chart";
			this.barButtonItem1.Name = "barButtonItem1";
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
			// 
			// mnuMappingSettings
			// 
			this.mnuMappingSettings.ActAsDropDown = true;
			this.mnuMappingSettings.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			resources.ApplyResources(this.mnuMappingSettings, "mnuMappingSettings");
			this.mnuMappingSettings.DropDownControl = this.popupMappingSettings;
			this.mnuMappingSettings.Id = 36;
			this.mnuMappingSettings.Name = "mnuMappingSettings";
			// 
			// popupMappingSettings
			// 
			this.popupMappingSettings.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.popupMappingSettings.Controls.Add(this.groupControl3);
			this.popupMappingSettings.Controls.Add(this.groupControl2);
			this.popupMappingSettings.Controls.Add(this.groupControl1);
			this.popupMappingSettings.Controls.Add(this.btnMappingSettingsCancel);
			this.popupMappingSettings.Controls.Add(this.btnMappingSettingsApply);
			resources.ApplyResources(this.popupMappingSettings, "popupMappingSettings");
			this.popupMappingSettings.Manager = this.barManager1;
			this.popupMappingSettings.Name = "popupMappingSettings";
			this.popupMappingSettings.CloseUp += new System.EventHandler(this.popupMappingSettings_CloseUp);
			this.popupMappingSettings.Popup += new System.EventHandler(this.popupMappingSettings_Popup);
			// 
			// groupControl3
			// 
			resources.ApplyResources(this.groupControl3, "groupControl3");
			this.groupControl3.Controls.Add(this.spinCoarseSize);
			this.groupControl3.Controls.Add(this.labelUnitStr3);
			this.groupControl3.Controls.Add(this.spinFineSize);
			this.groupControl3.Controls.Add(this.labelUnitStr1);
			this.groupControl3.Controls.Add(this.btnResetColorsToDefaults);
			this.groupControl3.Controls.Add(this.colorEditCoarsest);
			this.groupControl3.Controls.Add(this.colorEditFinest);
			this.groupControl3.Controls.Add(this.labelControl2);
			this.groupControl3.Controls.Add(this.labelControl1);
			this.groupControl3.Name = "groupControl3";
			// 
			// spinCoarseSize
			// 
			resources.ApplyResources(this.spinCoarseSize, "spinCoarseSize");
			this.spinCoarseSize.MenuManager = this.barManager1;
			this.spinCoarseSize.Name = "spinCoarseSize";
			this.spinCoarseSize.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.spinCoarseSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinCoarseSize.Properties.Buttons"))))});
			this.spinCoarseSize.Properties.DisplayFormat.FormatString = "F0";
			this.spinCoarseSize.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinCoarseSize.Properties.EditFormat.FormatString = "F0";
			this.spinCoarseSize.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinCoarseSize.Properties.MaskSettings.Set("mask", "F0");
			this.spinCoarseSize.Properties.NullText = resources.GetString("spinCoarseSize.Properties.NullText");
			this.spinCoarseSize.Tag = "SIZE_PASSING";
			this.spinCoarseSize.EditValueChanged += new System.EventHandler(this.spinCoarseSize_EditValueChanged);
			// 
			// labelUnitStr3
			// 
			resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
			this.labelUnitStr3.Name = "labelUnitStr3";
			// 
			// spinFineSize
			// 
			resources.ApplyResources(this.spinFineSize, "spinFineSize");
			this.spinFineSize.MenuManager = this.barManager1;
			this.spinFineSize.Name = "spinFineSize";
			this.spinFineSize.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.spinFineSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinFineSize.Properties.Buttons"))))});
			this.spinFineSize.Properties.DisplayFormat.FormatString = "F0";
			this.spinFineSize.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinFineSize.Properties.EditFormat.FormatString = "F0";
			this.spinFineSize.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinFineSize.Properties.MaskSettings.Set("mask", "F0");
			this.spinFineSize.Properties.NullText = resources.GetString("spinFineSize.Properties.NullText");
			this.spinFineSize.Tag = "SIZE_PASSING";
			this.spinFineSize.EditValueChanged += new System.EventHandler(this.spinFineSize_EditValueChanged);
			// 
			// labelUnitStr1
			// 
			resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
			this.labelUnitStr1.Name = "labelUnitStr1";
			// 
			// btnResetColorsToDefaults
			// 
			resources.ApplyResources(this.btnResetColorsToDefaults, "btnResetColorsToDefaults");
			this.btnResetColorsToDefaults.Name = "btnResetColorsToDefaults";
			this.btnResetColorsToDefaults.Click += new System.EventHandler(this.btnResetColorsToDefaults_Click);
			// 
			// colorEditCoarsest
			// 
			resources.ApplyResources(this.colorEditCoarsest, "colorEditCoarsest");
			this.colorEditCoarsest.MenuManager = this.barManager1;
			this.colorEditCoarsest.Name = "colorEditCoarsest";
			this.colorEditCoarsest.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.colorEditCoarsest.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEditCoarsest.Properties.Buttons"))))});
			this.colorEditCoarsest.Properties.NullColor = System.Drawing.Color.Empty;
			this.colorEditCoarsest.Properties.ShowSystemColors = false;
			this.colorEditCoarsest.EditValueChanged += new System.EventHandler(this.colorEditCoarsest_EditValueChanged);
			this.colorEditCoarsest.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.colorEditCoarsest_CustomDisplayText);
			// 
			// colorEditFinest
			// 
			resources.ApplyResources(this.colorEditFinest, "colorEditFinest");
			this.colorEditFinest.MenuManager = this.barManager1;
			this.colorEditFinest.Name = "colorEditFinest";
			this.colorEditFinest.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.colorEditFinest.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEditFinest.Properties.Buttons"))))});
			this.colorEditFinest.Properties.NullColor = System.Drawing.Color.Empty;
			this.colorEditFinest.Properties.ShowSystemColors = false;
			this.colorEditFinest.EditValueChanged += new System.EventHandler(this.colorEditFinest_EditValueChanged);
			this.colorEditFinest.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.colorEditFinest_CustomDisplayText);
			// 
			// labelControl2
			// 
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// groupControl2
			// 
			resources.ApplyResources(this.groupControl2, "groupControl2");
			this.groupControl2.Controls.Add(this.clickableTrackBarControl1);
			this.groupControl2.Controls.Add(this.radCircleDisplayMode);
			this.groupControl2.Controls.Add(this.radZoneOfInfluenceDisplayMode);
			this.groupControl2.Name = "groupControl2";
			// 
			// clickableTrackBarControl1
			// 
			resources.ApplyResources(this.clickableTrackBarControl1, "clickableTrackBarControl1");
			this.clickableTrackBarControl1.MenuManager = this.barManager1;
			this.clickableTrackBarControl1.Name = "clickableTrackBarControl1";
			this.clickableTrackBarControl1.Properties.LabelAppearance.Options.UseTextOptions = true;
			this.clickableTrackBarControl1.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.clickableTrackBarControl1.Value = 1;
			this.clickableTrackBarControl1.EditValueChanged += new System.EventHandler(this.clickableTrackBarControl1_EditValueChanged);
			// 
			// radCircleDisplayMode
			// 
			resources.ApplyResources(this.radCircleDisplayMode, "radCircleDisplayMode");
			this.radCircleDisplayMode.MenuManager = this.barManager1;
			this.radCircleDisplayMode.Name = "radCircleDisplayMode";
			this.radCircleDisplayMode.Properties.Caption = resources.GetString("radCircleDisplayMode.Properties.Caption");
			this.radCircleDisplayMode.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.radCircleDisplayMode.Properties.RadioGroupIndex = 2;
			this.radCircleDisplayMode.CheckedChanged += new System.EventHandler(this.radDisplayMode_CheckedChanged);
			// 
			// radZoneOfInfluenceDisplayMode
			// 
			resources.ApplyResources(this.radZoneOfInfluenceDisplayMode, "radZoneOfInfluenceDisplayMode");
			this.radZoneOfInfluenceDisplayMode.MenuManager = this.barManager1;
			this.radZoneOfInfluenceDisplayMode.Name = "radZoneOfInfluenceDisplayMode";
			this.radZoneOfInfluenceDisplayMode.Properties.Caption = resources.GetString("radZoneOfInfluenceDisplayMode.Properties.Caption");
			this.radZoneOfInfluenceDisplayMode.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.radZoneOfInfluenceDisplayMode.Properties.RadioGroupIndex = 2;
			this.radZoneOfInfluenceDisplayMode.TabStop = false;
			this.radZoneOfInfluenceDisplayMode.CheckedChanged += new System.EventHandler(this.radDisplayMode_CheckedChanged);
			this.radZoneOfInfluenceDisplayMode.EditValueChanged += new System.EventHandler(this.radZoneOfInfluenceDisplayMode_EditValueChanged);
			// 
			// groupControl1
			// 
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.groupControl1.Appearance.Options.UseBackColor = true;
			this.groupControl1.Controls.Add(this.radPercentagePassingMode);
			this.groupControl1.Controls.Add(this.radSizePassingMode);
			this.groupControl1.Controls.Add(this.lblPercentagePassing);
			this.groupControl1.Controls.Add(this.spinPercentagePassing);
			this.groupControl1.Controls.Add(this.spinSizePassing);
			this.groupControl1.Controls.Add(this.lblSizePassing);
			this.groupControl1.Name = "groupControl1";
			// 
			// radPercentagePassingMode
			// 
			resources.ApplyResources(this.radPercentagePassingMode, "radPercentagePassingMode");
			this.radPercentagePassingMode.MenuManager = this.barManager1;
			this.radPercentagePassingMode.Name = "radPercentagePassingMode";
			this.radPercentagePassingMode.Properties.Caption = resources.GetString("radPercentagePassingMode.Properties.Caption");
			this.radPercentagePassingMode.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.radPercentagePassingMode.Properties.RadioGroupIndex = 1;
			this.radPercentagePassingMode.CheckedChanged += new System.EventHandler(this.radMappingMode_CheckedChanged);
			// 
			// radSizePassingMode
			// 
			resources.ApplyResources(this.radSizePassingMode, "radSizePassingMode");
			this.radSizePassingMode.MenuManager = this.barManager1;
			this.radSizePassingMode.Name = "radSizePassingMode";
			this.radSizePassingMode.Properties.Caption = resources.GetString("radSizePassingMode.Properties.Caption");
			this.radSizePassingMode.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.radSizePassingMode.Properties.RadioGroupIndex = 1;
			this.radSizePassingMode.TabStop = false;
			this.radSizePassingMode.CheckedChanged += new System.EventHandler(this.radMappingMode_CheckedChanged);
			// 
			// lblPercentagePassing
			// 
			resources.ApplyResources(this.lblPercentagePassing, "lblPercentagePassing");
			this.lblPercentagePassing.Name = "lblPercentagePassing";
			// 
			// spinPercentagePassing
			// 
			resources.ApplyResources(this.spinPercentagePassing, "spinPercentagePassing");
			this.spinPercentagePassing.MenuManager = this.barManager1;
			this.spinPercentagePassing.Name = "spinPercentagePassing";
			this.spinPercentagePassing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinPercentagePassing.Properties.Buttons"))))});
			this.spinPercentagePassing.Properties.DisplayFormat.FormatString = "F1";
			this.spinPercentagePassing.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinPercentagePassing.Properties.EditFormat.FormatString = "F1";
			this.spinPercentagePassing.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinPercentagePassing.Properties.Mask.EditMask = resources.GetString("spinPercentagePassing.Properties.Mask.EditMask");
			this.spinPercentagePassing.Properties.MaxValue = new decimal(new int[] {
			100,
			0,
			0,
			0});
			// 
			// spinSizePassing
			// 
			resources.ApplyResources(this.spinSizePassing, "spinSizePassing");
			this.spinSizePassing.MenuManager = this.barManager1;
			this.spinSizePassing.Name = "spinSizePassing";
			this.spinSizePassing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinSizePassing.Properties.Buttons"))))});
			this.spinSizePassing.Properties.DisplayFormat.FormatString = "F0";
			this.spinSizePassing.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinSizePassing.Properties.EditFormat.FormatString = "F0";
			this.spinSizePassing.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinSizePassing.Properties.Mask.EditMask = resources.GetString("spinSizePassing.Properties.Mask.EditMask");
			this.spinSizePassing.Tag = "SIZE_PASSING";
			// 
			// lblSizePassing
			// 
			resources.ApplyResources(this.lblSizePassing, "lblSizePassing");
			this.lblSizePassing.Name = "lblSizePassing";
			// 
			// btnMappingSettingsCancel
			// 
			resources.ApplyResources(this.btnMappingSettingsCancel, "btnMappingSettingsCancel");
			this.btnMappingSettingsCancel.Name = "btnMappingSettingsCancel";
			this.btnMappingSettingsCancel.Click += new System.EventHandler(this.btnMappingSettingsCancel_Click);
			// 
			// btnMappingSettingsApply
			// 
			resources.ApplyResources(this.btnMappingSettingsApply, "btnMappingSettingsApply");
			this.btnMappingSettingsApply.Name = "btnMappingSettingsApply";
			this.btnMappingSettingsApply.Click += new System.EventHandler(this.btnMappingSettingsApply_Click);
			// 
			// mnuShowCollarsOnly
			// 
			resources.ApplyResources(this.mnuShowCollarsOnly, "mnuShowCollarsOnly");
			this.mnuShowCollarsOnly.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuShowCollarsOnly.Edit = this.repShowCollarsOnly;
			this.mnuShowCollarsOnly.EditValue = false;
			this.mnuShowCollarsOnly.Id = 37;
			this.mnuShowCollarsOnly.Name = "mnuShowCollarsOnly";
			this.mnuShowCollarsOnly.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// repShowCollarsOnly
			// 
			resources.ApplyResources(this.repShowCollarsOnly, "repShowCollarsOnly");
			this.repShowCollarsOnly.Name = "repShowCollarsOnly";
			this.repShowCollarsOnly.EditValueChanged += new System.EventHandler(this.repShowCollarsOnly_EditValueChanged);
			// 
			// standaloneBarDockControl2
			// 
			this.standaloneBarDockControl2.CausesValidation = false;
			resources.ApplyResources(this.standaloneBarDockControl2, "standaloneBarDockControl2");
			this.standaloneBarDockControl2.Manager = this.barManager1;
			this.standaloneBarDockControl2.Name = "standaloneBarDockControl2";
			// 
			// barResultsGraph
			// 
			this.barResultsGraph.BarName = "Custom 3";
			this.barResultsGraph.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
			this.barResultsGraph.DockCol = 0;
			this.barResultsGraph.DockRow = 0;
			this.barResultsGraph.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.barResultsGraph.FloatLocation = new System.Drawing.Point(155, 404);
			this.barResultsGraph.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyGraph, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintGraph),
			new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuExportGraphResults, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsSaveFragmentationCurve),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsLoadFragmentationCurve),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsRemoveFragmentationCurve),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuClearResultsGraph, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuHorizontalCrosshair, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuVerticalCrosshair)});
			this.barResultsGraph.OptionsBar.AllowQuickCustomization = false;
			this.barResultsGraph.OptionsBar.DisableClose = true;
			this.barResultsGraph.OptionsBar.DisableCustomization = true;
			this.barResultsGraph.OptionsBar.UseWholeRow = true;
			this.barResultsGraph.StandaloneBarDockControl = this.standaloneBarDockControl1;
			resources.ApplyResources(this.barResultsGraph, "barResultsGraph");
			// 
			// mnuCopyGraph
			// 
			resources.ApplyResources(this.mnuCopyGraph, "mnuCopyGraph");
			this.mnuCopyGraph.Id = 32;
			this.mnuCopyGraph.ImageOptions.DisabledImageIndex = 5;
			this.mnuCopyGraph.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCopyGraph.ImageOptions.ImageIndex")));
			this.mnuCopyGraph.Name = "mnuCopyGraph";
			this.mnuCopyGraph.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyGraph_ItemClick);
			// 
			// mnuPrintGraph
			// 
			resources.ApplyResources(this.mnuPrintGraph, "mnuPrintGraph");
			this.mnuPrintGraph.Id = 31;
			this.mnuPrintGraph.ImageOptions.DisabledImageIndex = 1;
			this.mnuPrintGraph.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrintGraph.ImageOptions.ImageIndex")));
			this.mnuPrintGraph.Name = "mnuPrintGraph";
			this.mnuPrintGraph.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPrintGraph_ItemClick);
			// 
			// barSubItem1
			// 
			resources.ApplyResources(this.barSubItem1, "barSubItem1");
			this.barSubItem1.Id = 28;
			this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.chkGraphingModeLinear),
			new DevExpress.XtraBars.LinkPersistInfo(this.chkGraphingModeLogLinear),
			new DevExpress.XtraBars.LinkPersistInfo(this.chkGraphingModeLogLog)});
			this.barSubItem1.Name = "barSubItem1";
			this.barSubItem1.Popup += new System.EventHandler(this.barSubItem1_Popup);
			// 
			// chkGraphingModeLinear
			// 
			this.chkGraphingModeLinear.BindableChecked = true;
			resources.ApplyResources(this.chkGraphingModeLinear, "chkGraphingModeLinear");
			this.chkGraphingModeLinear.Checked = true;
			this.chkGraphingModeLinear.GroupIndex = 1;
			this.chkGraphingModeLinear.Id = 29;
			this.chkGraphingModeLinear.Name = "chkGraphingModeLinear";
			this.chkGraphingModeLinear.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkGraphingMode_CheckedChanged);
			// 
			// chkGraphingModeLogLinear
			// 
			resources.ApplyResources(this.chkGraphingModeLogLinear, "chkGraphingModeLogLinear");
			this.chkGraphingModeLogLinear.GroupIndex = 1;
			this.chkGraphingModeLogLinear.Id = 30;
			this.chkGraphingModeLogLinear.Name = "chkGraphingModeLogLinear";
			this.chkGraphingModeLogLinear.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkGraphingMode_CheckedChanged);
			// 
			// chkGraphingModeLogLog
			// 
			resources.ApplyResources(this.chkGraphingModeLogLog, "chkGraphingModeLogLog");
			this.chkGraphingModeLogLog.GroupIndex = 1;
			this.chkGraphingModeLogLog.Id = 40;
			this.chkGraphingModeLogLog.Name = "chkGraphingModeLogLog";
			this.chkGraphingModeLogLog.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkGraphingMode_CheckedChanged);
			// 
			// mnuExportGraphResults
			// 
			this.mnuExportGraphResults.ActAsDropDown = true;
			this.mnuExportGraphResults.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.mnuExportGraphResults.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			resources.ApplyResources(this.mnuExportGraphResults, "mnuExportGraphResults");
			this.mnuExportGraphResults.DropDownControl = this.popupMenuExport;
			this.mnuExportGraphResults.Id = 50;
			this.mnuExportGraphResults.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuExportGraphResults.ImageOptions.ImageIndex")));
			this.mnuExportGraphResults.Name = "mnuExportGraphResults";
			// 
			// popupMenuExport
			// 
			this.popupMenuExport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.barExportOverallCurve),
			new DevExpress.XtraBars.LinkPersistInfo(this.barExportCurveByHole)});
			this.popupMenuExport.Manager = this.barManager1;
			this.popupMenuExport.Name = "popupMenuExport";
			// 
			// barExportOverallCurve
			// 
			resources.ApplyResources(this.barExportOverallCurve, "barExportOverallCurve");
			this.barExportOverallCurve.Id = 53;
			this.barExportOverallCurve.Name = "barExportOverallCurve";
			this.barExportOverallCurve.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barExportOverallCurve_ItemClick);
			// 
			// barExportCurveByHole
			// 
			resources.ApplyResources(this.barExportCurveByHole, "barExportCurveByHole");
			this.barExportCurveByHole.Id = 54;
			this.barExportCurveByHole.Name = "barExportCurveByHole";
			this.barExportCurveByHole.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barExportCurveByHole_ItemClick);
			// 
			// mnuToolsSaveFragmentationCurve
			// 
			this.mnuToolsSaveFragmentationCurve.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			resources.ApplyResources(this.mnuToolsSaveFragmentationCurve, "mnuToolsSaveFragmentationCurve");
			this.mnuToolsSaveFragmentationCurve.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuToolsSaveFragmentationCurve.Id = 46;
			this.mnuToolsSaveFragmentationCurve.ImageOptions.DisabledImageIndex = 31;
			this.mnuToolsSaveFragmentationCurve.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsSaveFragmentationCurve.ImageOptions.ImageIndex")));
			this.mnuToolsSaveFragmentationCurve.Name = "mnuToolsSaveFragmentationCurve";
			this.mnuToolsSaveFragmentationCurve.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSaveFragmentationCurve_ItemClick);
			// 
			// mnuToolsLoadFragmentationCurve
			// 
			this.mnuToolsLoadFragmentationCurve.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			resources.ApplyResources(this.mnuToolsLoadFragmentationCurve, "mnuToolsLoadFragmentationCurve");
			this.mnuToolsLoadFragmentationCurve.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuToolsLoadFragmentationCurve.Id = 45;
			this.mnuToolsLoadFragmentationCurve.ImageOptions.DisabledImageIndex = 36;
			this.mnuToolsLoadFragmentationCurve.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsLoadFragmentationCurve.ImageOptions.ImageIndex")));
			this.mnuToolsLoadFragmentationCurve.Name = "mnuToolsLoadFragmentationCurve";
			this.mnuToolsLoadFragmentationCurve.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsLoadFragmentationCurve_ItemClick);
			// 
			// mnuToolsRemoveFragmentationCurve
			// 
			this.mnuToolsRemoveFragmentationCurve.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			resources.ApplyResources(this.mnuToolsRemoveFragmentationCurve, "mnuToolsRemoveFragmentationCurve");
			this.mnuToolsRemoveFragmentationCurve.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuToolsRemoveFragmentationCurve.Id = 47;
			this.mnuToolsRemoveFragmentationCurve.ImageOptions.DisabledImageIndex = 34;
			this.mnuToolsRemoveFragmentationCurve.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsRemoveFragmentationCurve.ImageOptions.ImageIndex")));
			this.mnuToolsRemoveFragmentationCurve.Name = "mnuToolsRemoveFragmentationCurve";
			this.mnuToolsRemoveFragmentationCurve.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsRemoveFragmentationCurve_ItemClick);
			// 
			// mnuClearResultsGraph
			// 
			this.mnuClearResultsGraph.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			resources.ApplyResources(this.mnuClearResultsGraph, "mnuClearResultsGraph");
			this.mnuClearResultsGraph.Id = 33;
			this.mnuClearResultsGraph.ImageOptions.DisabledImageIndex = 25;
			this.mnuClearResultsGraph.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuClearResultsGraph.ImageOptions.ImageIndex")));
			this.mnuClearResultsGraph.Name = "mnuClearResultsGraph";
			this.mnuClearResultsGraph.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuClearResults_ItemClick);
			// 
			// mnuHorizontalCrosshair
			// 
			resources.ApplyResources(this.mnuHorizontalCrosshair, "mnuHorizontalCrosshair");
			this.mnuHorizontalCrosshair.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
			this.mnuHorizontalCrosshair.CheckStyle = DevExpress.XtraBars.BarCheckStyles.Radio;
			this.mnuHorizontalCrosshair.GroupIndex = 3;
			this.mnuHorizontalCrosshair.Id = 51;
			this.mnuHorizontalCrosshair.Name = "mnuHorizontalCrosshair";
			this.mnuHorizontalCrosshair.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHorizontalCrosshair_CheckedChanged);
			// 
			// mnuVerticalCrosshair
			// 
			this.mnuVerticalCrosshair.BindableChecked = true;
			resources.ApplyResources(this.mnuVerticalCrosshair, "mnuVerticalCrosshair");
			this.mnuVerticalCrosshair.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
			this.mnuVerticalCrosshair.Checked = true;
			this.mnuVerticalCrosshair.CheckStyle = DevExpress.XtraBars.BarCheckStyles.Radio;
			this.mnuVerticalCrosshair.GroupIndex = 3;
			this.mnuVerticalCrosshair.Id = 52;
			this.mnuVerticalCrosshair.Name = "mnuVerticalCrosshair";
			this.mnuVerticalCrosshair.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuVerticalCrosshair_CheckedChanged);
			// 
			// standaloneBarDockControl1
			// 
			this.standaloneBarDockControl1.CausesValidation = false;
			resources.ApplyResources(this.standaloneBarDockControl1, "standaloneBarDockControl1");
			this.standaloneBarDockControl1.Manager = this.barManager1;
			this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
			// 
			// bar1
			// 
			this.bar1.BarName = "Base case results";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.bar1.FloatLocation = new System.Drawing.Point(792, 216);
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.DisableClose = true;
			this.bar1.OptionsBar.DisableCustomization = true;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl3;
			resources.ApplyResources(this.bar1, "bar1");
			// 
			// barAndDockingController1
			// 
			this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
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
			// imageCollection1
			// 
			resources.ApplyResources(this.imageCollection1, "imageCollection1");
			this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
			this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Print.png");
			this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Print_disabled.png");
			this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_ZoomArea.png");
			this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_ZoomArea_disabled.png");
			this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_Paste.png");
			this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_Paste_disabled.png");
			this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_pointer.png");
			this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_pointer_disabled.png");
			this.imageCollection1.Images.SetKeyName(8, "OR2746_icons_ZoomArea.png");
			this.imageCollection1.Images.SetKeyName(9, "OR2746_icons_ZoomArea_disabled.png");
			this.imageCollection1.Images.SetKeyName(10, "OR2746_icons_ZoomIn.png");
			this.imageCollection1.Images.SetKeyName(11, "OR2746_icons_ZoomLast.png");
			this.imageCollection1.Images.SetKeyName(12, "OR2746_icons_ZoomLast_disabled.png");
			this.imageCollection1.Images.SetKeyName(13, "OR2746_icons_ZoomOut.png");
			this.imageCollection1.Images.SetKeyName(14, "OR2746_icons_ZoomOut_disabled.png");
			this.imageCollection1.Images.SetKeyName(15, "OR2746_icons_ZoomSelected.png");
			this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_ZoomSelected_disabled.png");
			this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_Hand.png");
			this.imageCollection1.Images.SetKeyName(18, "OR2746_icons_Hand_disabled.png");
			this.imageCollection1.Images.SetKeyName(19, "OR2746_icons_ZoomIn_disabled.png");
			this.imageCollection1.Images.SetKeyName(20, "OR2746_icons_RotateNorth.png");
			this.imageCollection1.Images.SetKeyName(21, "OR2746_icons_RotateNorth_disabled.png");
			this.imageCollection1.Images.SetKeyName(22, "OR2746_Icons_Addproduct.png");
			this.imageCollection1.Images.SetKeyName(23, "OR2746_Icons_Addproduct_disabled.png");
			this.imageCollection1.Images.SetKeyName(24, "OR2746_icons_Delete.png");
			this.imageCollection1.Images.SetKeyName(25, "OR2746_icons_Delete_disabled.png");
			this.imageCollection1.Images.SetKeyName(26, "OR2746_Icons_Textsmaller.png");
			this.imageCollection1.Images.SetKeyName(27, "OR2746_Icons_Textbigger.png");
			this.imageCollection1.Images.SetKeyName(28, "OR2746_Icons_Textbigger_disabled.png");
			this.imageCollection1.Images.SetKeyName(29, "OR2746_Icons_Textsmaller_disabled.png");
			this.imageCollection1.Images.SetKeyName(30, "OR2746_icons_save.png");
			this.imageCollection1.Images.SetKeyName(31, "OR2746_icons_save_disabled.png");
			this.imageCollection1.Images.SetKeyName(32, "OR2746_icons_Open_disabled.png");
			this.imageCollection1.Images.SetKeyName(33, "OR2746_icons_Open.png");
			this.imageCollection1.Images.SetKeyName(34, "OR3973_Icons_MinusProduct_disabled.png");
			this.imageCollection1.Images.SetKeyName(35, "OR3973_Icons_MinusProduct.png");
			this.imageCollection1.Images.SetKeyName(36, "OR2746_Icons_Addproduct_disabled.png");
			this.imageCollection1.Images.SetKeyName(37, "OR2746_Icons_Addproduct.png");
			this.imageCollection1.Images.SetKeyName(38, "SP_Icon_Export.png");
			// 
			// mnuMainNullTool
			// 
			resources.ApplyResources(this.mnuMainNullTool, "mnuMainNullTool");
			this.mnuMainNullTool.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuMainNullTool.Id = 11;
			this.mnuMainNullTool.ImageOptions.DisabledImageIndex = 7;
			this.mnuMainNullTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainNullTool.ImageOptions.ImageIndex")));
			this.mnuMainNullTool.Name = "mnuMainNullTool";
			// 
			// mnuViewResetOrientation
			// 
			resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
			this.mnuViewResetOrientation.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuViewResetOrientation.Id = 16;
			this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
			this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
			// 
			// mnuViewPlanView
			// 
			resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
			this.mnuViewPlanView.CategoryGuid = new System.Guid("f5900243-df9c-40c3-9725-afda76bc7480");
			this.mnuViewPlanView.Id = 17;
			this.mnuViewPlanView.Name = "mnuViewPlanView";
			this.mnuViewPlanView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewPlanView_ItemClick);
			// 
			// mnuFinestColor
			// 
			resources.ApplyResources(this.mnuFinestColor, "mnuFinestColor");
			this.mnuFinestColor.Edit = this.repFinestColor;
			this.mnuFinestColor.Id = 43;
			this.mnuFinestColor.Name = "mnuFinestColor";
			// 
			// repFinestColor
			// 
			this.repFinestColor.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			resources.ApplyResources(this.repFinestColor, "repFinestColor");
			this.repFinestColor.AutomaticColor = System.Drawing.Color.Black;
			this.repFinestColor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repFinestColor.Buttons"))))});
			this.repFinestColor.ColorAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.repFinestColor.ColorDialogOptions.AllowTransparency = false;
			this.repFinestColor.Name = "repFinestColor";
			this.repFinestColor.NullColor = System.Drawing.Color.Empty;
			this.repFinestColor.ShowSystemColors = false;
			this.repFinestColor.TooltipFormat = DevExpress.XtraEditors.ColorTooltipFormat.Hex;
			this.repFinestColor.ColorChanged += new System.EventHandler(this.repFinestColor_ColorChanged);
			this.repFinestColor.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.repColorPicker_CustomDisplayText);
			// 
			// mnuCoarsestColor
			// 
			this.mnuCoarsestColor.AutoFillWidthInMenu = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.mnuCoarsestColor, "mnuCoarsestColor");
			this.mnuCoarsestColor.CaptionAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.mnuCoarsestColor.Edit = this.repCoarsestColor;
			this.mnuCoarsestColor.Id = 44;
			this.mnuCoarsestColor.Name = "mnuCoarsestColor";
			// 
			// repCoarsestColor
			// 
			this.repCoarsestColor.Appearance.Options.UseTextOptions = true;
			this.repCoarsestColor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.repCoarsestColor, "repCoarsestColor");
			this.repCoarsestColor.AutomaticColor = System.Drawing.Color.Black;
			this.repCoarsestColor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repCoarsestColor.Buttons"))))});
			this.repCoarsestColor.ColorAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.repCoarsestColor.Name = "repCoarsestColor";
			this.repCoarsestColor.NullColor = System.Drawing.Color.Empty;
			this.repCoarsestColor.ShowSystemColors = false;
			this.repCoarsestColor.TooltipFormat = DevExpress.XtraEditors.ColorTooltipFormat.Hex;
			this.repCoarsestColor.ColorChanged += new System.EventHandler(this.repCoarsestColor_ColorChanged);
			this.repCoarsestColor.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.repColorPicker_CustomDisplayText);
			// 
			// mnuViewSetBlastOrientation
			// 
			resources.ApplyResources(this.mnuViewSetBlastOrientation, "mnuViewSetBlastOrientation");
			this.mnuViewSetBlastOrientation.Id = 55;
			this.mnuViewSetBlastOrientation.Name = "mnuViewSetBlastOrientation";
			// 
			// glControl
			// 
			this.glControl.AllowTabSelected = false;
			this.glControl.BackColor = System.Drawing.Color.White;
			this.glControl.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.glControl, "glControl");
			this.glControl.GridMode = Galmevo.EVLibrary.EVGridMode.Simple;
			this.glControl.Name = "glControl";
			this.glControl.Perspective = false;
			this.barManager1.SetPopupContextMenu(this.glControl, this.popupMenuTools);
			this.glControl.ShowAxes = true;
			this.glControl.ViewCursor = System.Windows.Forms.Cursors.Default;
			this.glControl.VSync = false;
			this.glControl.Load += new System.EventHandler(this.glControl_Load);
			this.glControl.Paint += new System.Windows.Forms.PaintEventHandler(this.glControl_Paint);
			this.glControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.glControl_MouseMove);
			this.glControl.Resize += new System.EventHandler(this.glControl_Resize);
			// 
			// popupMenuTools
			// 
			this.popupMenuTools.Manager = this.barManager1;
			this.popupMenuTools.Name = "popupMenuTools";
			// 
			// panelControl8
			// 
			this.panelControl8.Controls.Add(this.groupControl4);
			this.panelControl8.Controls.Add(this.groupGeology);
			this.panelControl8.Controls.Add(this.panelControl7);
			resources.ApplyResources(this.panelControl8, "panelControl8");
			this.panelControl8.Name = "panelControl8";
			// 
			// groupControl4
			// 
			this.groupControl4.Controls.Add(this.checkOnlyCpexExplosives);
			this.groupControl4.Controls.Add(this.loadingChart1);
			this.groupControl4.Controls.Add(this.btnEditLoading);
			this.groupControl4.Controls.Add(this.labelControl20);
			this.groupControl4.Controls.Add(this.labelUnitStr16);
			this.groupControl4.Controls.Add(this.editSDDrillAccuracy);
			this.groupControl4.Controls.Add(this.labelControl15);
			this.groupControl4.Controls.Add(this.checkRatio);
			this.groupControl4.Controls.Add(this.labelControl7);
			this.groupControl4.Controls.Add(this.labelUnitStrDiam);
			this.groupControl4.Controls.Add(this.spinDiameter);
			this.groupControl4.Controls.Add(this.labelControl13);
			this.groupControl4.Controls.Add(this.labelUnitStr2);
			this.groupControl4.Controls.Add(this.spinFaceHeight);
			this.groupControl4.Controls.Add(this.labelControl9);
			this.groupControl4.Controls.Add(this.spinRatio);
			this.groupControl4.Controls.Add(this.labelUnitSubdrill);
			this.groupControl4.Controls.Add(this.lblSpacingUnit);
			this.groupControl4.Controls.Add(this.lblBurdenUnit);
			this.groupControl4.Controls.Add(this.spinSubdrill);
			this.groupControl4.Controls.Add(this.labelControl8);
			this.groupControl4.Controls.Add(this.spinHoleAngle);
			this.groupControl4.Controls.Add(this.spinSpacing);
			this.groupControl4.Controls.Add(this.spinBurden);
			this.groupControl4.Controls.Add(this.chkStaggered);
			this.groupControl4.Controls.Add(this.labelControl10);
			this.groupControl4.Controls.Add(this.lblBurden);
			resources.ApplyResources(this.groupControl4, "groupControl4");
			this.groupControl4.Name = "groupControl4";
			// 
			// checkOnlyCpexExplosives
			// 
			resources.ApplyResources(this.checkOnlyCpexExplosives, "checkOnlyCpexExplosives");
			this.checkOnlyCpexExplosives.MenuManager = this.barManager1;
			this.checkOnlyCpexExplosives.Name = "checkOnlyCpexExplosives";
			this.checkOnlyCpexExplosives.Properties.Caption = resources.GetString("checkOnlyCpexExplosives.Properties.Caption");
			// 
			// loadingChart1
			// 
			this.loadingChart1.ActualInitiators = null;
			resources.ApplyResources(this.loadingChart1, "loadingChart1");
			this.loadingChart1.DepthPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart1.DrawCollar = true;
			this.loadingChart1.DrawToe = true;
			this.loadingChart1.ExplDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnRight;
			this.loadingChart1.ExternalLength = 0D;
			this.loadingChart1.HoleID = null;
			this.loadingChart1.InterceptPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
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
			// btnEditLoading
			// 
			resources.ApplyResources(this.btnEditLoading, "btnEditLoading");
			this.btnEditLoading.Name = "btnEditLoading";
			this.btnEditLoading.Click += new System.EventHandler(this.btnEditLoading_Click);
			// 
			// labelControl20
			// 
			resources.ApplyResources(this.labelControl20, "labelControl20");
			this.labelControl20.Name = "labelControl20";
			// 
			// labelUnitStr16
			// 
			resources.ApplyResources(this.labelUnitStr16, "labelUnitStr16");
			this.labelUnitStr16.Name = "labelUnitStr16";
			// 
			// editSDDrillAccuracy
			// 
			resources.ApplyResources(this.editSDDrillAccuracy, "editSDDrillAccuracy");
			this.editSDDrillAccuracy.Name = "editSDDrillAccuracy";
			this.editSDDrillAccuracy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editSDDrillAccuracy.Properties.Buttons"))))});
			this.editSDDrillAccuracy.Properties.DisplayFormat.FormatString = "f2";
			this.editSDDrillAccuracy.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.editSDDrillAccuracy.Properties.EditFormat.FormatString = "f2";
			this.editSDDrillAccuracy.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.editSDDrillAccuracy.Properties.MaxValue = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.editSDDrillAccuracy.Tag = "";
			// 
			// labelControl15
			// 
			resources.ApplyResources(this.labelControl15, "labelControl15");
			this.labelControl15.Name = "labelControl15";
			// 
			// checkRatio
			// 
			resources.ApplyResources(this.checkRatio, "checkRatio");
			this.checkRatio.Name = "checkRatio";
			this.checkRatio.Properties.Caption = resources.GetString("checkRatio.Properties.Caption");
			this.checkRatio.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkRatio.Properties.GlyphAlignment")));
			this.checkRatio.EditValueChanged += new System.EventHandler(this.checkRatio_CheckedChanged);
			// 
			// labelControl7
			// 
			resources.ApplyResources(this.labelControl7, "labelControl7");
			this.labelControl7.Name = "labelControl7";
			// 
			// labelUnitStrDiam
			// 
			resources.ApplyResources(this.labelUnitStrDiam, "labelUnitStrDiam");
			this.labelUnitStrDiam.Name = "labelUnitStrDiam";
			// 
			// spinDiameter
			// 
			resources.ApplyResources(this.spinDiameter, "spinDiameter");
			this.spinDiameter.Name = "spinDiameter";
			this.spinDiameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinDiameter.Properties.DisplayFormat.FormatString = "f0";
			this.spinDiameter.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinDiameter.Properties.EditFormat.FormatString = "f0";
			this.spinDiameter.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinDiameter.Properties.MaxValue = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.spinDiameter.Properties.EditValueChanged += new System.EventHandler(this.spinSubdrill_EditValueChanged);
			this.spinDiameter.Tag = "";
			this.spinDiameter.EditValueChanged += new System.EventHandler(this.spinDiameter_EditValueChanged);
			// 
			// labelControl13
			// 
			resources.ApplyResources(this.labelControl13, "labelControl13");
			this.labelControl13.Name = "labelControl13";
			// 
			// labelUnitStr2
			// 
			resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
			this.labelUnitStr2.Name = "labelUnitStr2";
			// 
			// spinFaceHeight
			// 
			resources.ApplyResources(this.spinFaceHeight, "spinFaceHeight");
			this.spinFaceHeight.Name = "spinFaceHeight";
			this.spinFaceHeight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinFaceHeight.Properties.EditValueChanged += new System.EventHandler(this.spinSubdrill_EditValueChanged);
			this.spinFaceHeight.Tag = "DOMAIN_EDIT";
			this.spinFaceHeight.EditValueChanged += new System.EventHandler(this.spinFaceHeight_EditValueChanged);
			// 
			// labelControl9
			// 
			resources.ApplyResources(this.labelControl9, "labelControl9");
			this.labelControl9.Name = "labelControl9";
			// 
			// spinRatio
			// 
			resources.ApplyResources(this.spinRatio, "spinRatio");
			this.spinRatio.Name = "spinRatio";
			this.spinRatio.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinRatio.Properties.DisplayFormat.FormatString = "f2";
			this.spinRatio.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinRatio.Properties.EditFormat.FormatString = "f2";
			this.spinRatio.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinRatio.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinRatio.Properties.Mask.EditMask = resources.GetString("spinRatio.Properties.Mask.EditMask");
			this.spinRatio.Properties.MaxValue = new decimal(new int[] {
			20,
			0,
			0,
			0});
			this.spinRatio.Properties.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinRatio.Tag = "";
			this.spinRatio.EditValueChanged += new System.EventHandler(this.spinRatio_EditValueChanged);
			// 
			// labelUnitSubdrill
			// 
			resources.ApplyResources(this.labelUnitSubdrill, "labelUnitSubdrill");
			this.labelUnitSubdrill.Name = "labelUnitSubdrill";
			// 
			// lblSpacingUnit
			// 
			resources.ApplyResources(this.lblSpacingUnit, "lblSpacingUnit");
			this.lblSpacingUnit.Name = "lblSpacingUnit";
			// 
			// lblBurdenUnit
			// 
			resources.ApplyResources(this.lblBurdenUnit, "lblBurdenUnit");
			this.lblBurdenUnit.Name = "lblBurdenUnit";
			// 
			// spinSubdrill
			// 
			resources.ApplyResources(this.spinSubdrill, "spinSubdrill");
			this.spinSubdrill.Name = "spinSubdrill";
			this.spinSubdrill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinSubdrill.Properties.EditValueChanged += new System.EventHandler(this.spinSubdrill_EditValueChanged);
			this.spinSubdrill.Tag = "DOMAIN_EDIT";
			this.spinSubdrill.EditValueChanged += new System.EventHandler(this.spinSubdrill_EditValueChanged);
			// 
			// labelControl8
			// 
			resources.ApplyResources(this.labelControl8, "labelControl8");
			this.labelControl8.Name = "labelControl8";
			// 
			// spinHoleAngle
			// 
			resources.ApplyResources(this.spinHoleAngle, "spinHoleAngle");
			this.spinHoleAngle.Name = "spinHoleAngle";
			this.spinHoleAngle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinHoleAngle.Properties.DisplayFormat.FormatString = "f0";
			this.spinHoleAngle.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinHoleAngle.Properties.EditFormat.FormatString = "f0";
			this.spinHoleAngle.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinHoleAngle.Properties.MaxValue = new decimal(new int[] {
			90,
			0,
			0,
			0});
			this.spinHoleAngle.Tag = "";
			this.spinHoleAngle.EditValueChanged += new System.EventHandler(this.spinHoleAngle_EditValueChanged);
			// 
			// spinSpacing
			// 
			resources.ApplyResources(this.spinSpacing, "spinSpacing");
			this.spinSpacing.Name = "spinSpacing";
			this.spinSpacing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinSpacing.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinSpacing.Properties.MaxValue = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.spinSpacing.Properties.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinSpacing.Tag = "DOMAIN_EDIT_POS";
			this.spinSpacing.EditValueChanged += new System.EventHandler(this.spinSpacing_EditValueChanged);
			// 
			// spinBurden
			// 
			resources.ApplyResources(this.spinBurden, "spinBurden");
			this.spinBurden.Name = "spinBurden";
			this.spinBurden.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinBurden.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinBurden.Properties.MaxValue = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.spinBurden.Properties.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinBurden.Tag = "DOMAIN_EDIT_POS";
			this.spinBurden.EditValueChanged += new System.EventHandler(this.spinBurden_EditValueChanged);
			// 
			// chkStaggered
			// 
			resources.ApplyResources(this.chkStaggered, "chkStaggered");
			this.chkStaggered.Name = "chkStaggered";
			this.chkStaggered.Properties.Caption = resources.GetString("chkStaggered.Properties.Caption");
			this.chkStaggered.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkStaggered.Properties.GlyphAlignment")));
			// 
			// labelControl10
			// 
			resources.ApplyResources(this.labelControl10, "labelControl10");
			this.labelControl10.Name = "labelControl10";
			// 
			// lblBurden
			// 
			resources.ApplyResources(this.lblBurden, "lblBurden");
			this.lblBurden.Name = "lblBurden";
			// 
			// groupGeology
			// 
			this.groupGeology.Controls.Add(this.comboRock);
			this.groupGeology.Controls.Add(this.labelControl4);
			this.groupGeology.Controls.Add(this.btnRockManager);
			resources.ApplyResources(this.groupGeology, "groupGeology");
			this.groupGeology.Name = "groupGeology";
			// 
			// comboRock
			// 
			resources.ApplyResources(this.comboRock, "comboRock");
			this.comboRock.MenuManager = this.barManager1;
			this.comboRock.Name = "comboRock";
			this.comboRock.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboRock.Properties.Buttons"))))});
			this.comboRock.SelectedIndexChanged += new System.EventHandler(this.comboRock_SelectedIndexChanged);
			// 
			// labelControl4
			// 
			resources.ApplyResources(this.labelControl4, "labelControl4");
			this.labelControl4.Name = "labelControl4";
			// 
			// btnRockManager
			// 
			resources.ApplyResources(this.btnRockManager, "btnRockManager");
			this.btnRockManager.Name = "btnRockManager";
			this.btnRockManager.Click += new System.EventHandler(this.btnRockManager_Click);
			// 
			// panelControl7
			// 
			this.panelControl7.Controls.Add(this.labelControl3);
			this.panelControl7.Controls.Add(this.editDescription);
			this.panelControl7.Controls.Add(this.btnLoadBaseCase);
			this.panelControl7.Controls.Add(this.btnSaveBaseCase);
			resources.ApplyResources(this.panelControl7, "panelControl7");
			this.panelControl7.Name = "panelControl7";
			// 
			// labelControl3
			// 
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// editDescription
			// 
			resources.ApplyResources(this.editDescription, "editDescription");
			this.editDescription.MenuManager = this.barManager1;
			this.editDescription.Name = "editDescription";
			this.editDescription.EditValueChanged += new System.EventHandler(this.editDescription_EditValueChanged);
			// 
			// btnLoadBaseCase
			// 
			resources.ApplyResources(this.btnLoadBaseCase, "btnLoadBaseCase");
			this.btnLoadBaseCase.Name = "btnLoadBaseCase";
			this.btnLoadBaseCase.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnSaveBaseCase
			// 
			resources.ApplyResources(this.btnSaveBaseCase, "btnSaveBaseCase");
			this.btnSaveBaseCase.Name = "btnSaveBaseCase";
			this.btnSaveBaseCase.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// groupControl6
			// 
			this.groupControl6.Controls.Add(this.btnSaveFragmentationResult);
			this.groupControl6.Controls.Add(this.radSpecifyParameters);
			this.groupControl6.Controls.Add(this.btnCalculateFromRock);
			this.groupControl6.Controls.Add(this.radCalculateFromRock);
			this.groupControl6.Controls.Add(this.grpSpecifyParameters);
			this.groupControl6.Controls.Add(this.btnConfigureDataPairs);
			this.groupControl6.Controls.Add(this.radCalibrateFromData);
			resources.ApplyResources(this.groupControl6, "groupControl6");
			this.groupControl6.Name = "groupControl6";
			// 
			// btnSaveFragmentationResult
			// 
			resources.ApplyResources(this.btnSaveFragmentationResult, "btnSaveFragmentationResult");
			this.btnSaveFragmentationResult.Name = "btnSaveFragmentationResult";
			this.btnSaveFragmentationResult.Click += new System.EventHandler(this.btnSaveFragmentationResult_Click);
			// 
			// radSpecifyParameters
			// 
			resources.ApplyResources(this.radSpecifyParameters, "radSpecifyParameters");
			this.radSpecifyParameters.Name = "radSpecifyParameters";
			this.radSpecifyParameters.Properties.Caption = resources.GetString("radSpecifyParameters.Properties.Caption");
			this.radSpecifyParameters.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.radSpecifyParameters.Properties.RadioGroupIndex = 1;
			this.radSpecifyParameters.CheckedChanged += new System.EventHandler(this.radSpecifyParameters_CheckedChanged);
			// 
			// btnCalculateFromRock
			// 
			resources.ApplyResources(this.btnCalculateFromRock, "btnCalculateFromRock");
			this.btnCalculateFromRock.Name = "btnCalculateFromRock";
			this.btnCalculateFromRock.Click += new System.EventHandler(this.btnCalculateFromRock_Click);
			// 
			// radCalculateFromRock
			// 
			resources.ApplyResources(this.radCalculateFromRock, "radCalculateFromRock");
			this.radCalculateFromRock.Name = "radCalculateFromRock";
			this.radCalculateFromRock.Properties.Caption = resources.GetString("radCalculateFromRock.Properties.Caption");
			this.radCalculateFromRock.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.radCalculateFromRock.Properties.RadioGroupIndex = 1;
			this.radCalculateFromRock.TabStop = false;
			this.radCalculateFromRock.CheckedChanged += new System.EventHandler(this.radCalculateFromRock_CheckedChanged);
			// 
			// grpSpecifyParameters
			// 
			this.grpSpecifyParameters.Controls.Add(this.lblMaxSize);
			this.grpSpecifyParameters.Controls.Add(this.spinX50);
			this.grpSpecifyParameters.Controls.Add(this.spinUndulationParameter);
			this.grpSpecifyParameters.Controls.Add(this.lblUnitX50);
			this.grpSpecifyParameters.Controls.Add(this.lblUnitMaxSize);
			this.grpSpecifyParameters.Controls.Add(this.labelX50);
			this.grpSpecifyParameters.Controls.Add(this.lblUndulationParameter);
			this.grpSpecifyParameters.Controls.Add(this.spinMaxSize);
			resources.ApplyResources(this.grpSpecifyParameters, "grpSpecifyParameters");
			this.grpSpecifyParameters.Name = "grpSpecifyParameters";
			this.grpSpecifyParameters.TabStop = false;
			// 
			// lblMaxSize
			// 
			resources.ApplyResources(this.lblMaxSize, "lblMaxSize");
			this.lblMaxSize.Name = "lblMaxSize";
			// 
			// spinX50
			// 
			resources.ApplyResources(this.spinX50, "spinX50");
			this.spinX50.Name = "spinX50";
			this.spinX50.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinX50.Properties.DisplayFormat.FormatString = "f0";
			this.spinX50.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinX50.Properties.EditFormat.FormatString = "f0";
			this.spinX50.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinX50.Properties.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.spinX50.Properties.Mask.EditMask = resources.GetString("spinX50.Properties.Mask.EditMask");
			this.spinX50.Properties.MaxValue = new decimal(new int[] {
			5000,
			0,
			0,
			0});
			this.spinX50.Properties.MinValue = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.spinX50.Tag = "ROCK_JOINTS";
			this.spinX50.EditValueChanged += new System.EventHandler(this.spinX50_EditValueChanged);
			// 
			// spinUndulationParameter
			// 
			resources.ApplyResources(this.spinUndulationParameter, "spinUndulationParameter");
			this.spinUndulationParameter.Name = "spinUndulationParameter";
			this.spinUndulationParameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinUndulationParameter.Properties.DisplayFormat.FormatString = "f3";
			this.spinUndulationParameter.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinUndulationParameter.Properties.EditFormat.FormatString = "f3";
			this.spinUndulationParameter.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinUndulationParameter.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinUndulationParameter.Properties.Mask.EditMask = resources.GetString("spinUndulationParameter.Properties.Mask.EditMask");
			this.spinUndulationParameter.Properties.MaxValue = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.spinUndulationParameter.Properties.MinValue = new decimal(new int[] {
			5,
			0,
			0,
			65536});
			this.spinUndulationParameter.EditValueChanged += new System.EventHandler(this.spinUndulationParameter_EditValueChanged);
			// 
			// lblUnitX50
			// 
			resources.ApplyResources(this.lblUnitX50, "lblUnitX50");
			this.lblUnitX50.Name = "lblUnitX50";
			// 
			// lblUnitMaxSize
			// 
			resources.ApplyResources(this.lblUnitMaxSize, "lblUnitMaxSize");
			this.lblUnitMaxSize.Name = "lblUnitMaxSize";
			// 
			// labelX50
			// 
			resources.ApplyResources(this.labelX50, "labelX50");
			this.labelX50.Name = "labelX50";
			// 
			// lblUndulationParameter
			// 
			resources.ApplyResources(this.lblUndulationParameter, "lblUndulationParameter");
			this.lblUndulationParameter.Name = "lblUndulationParameter";
			// 
			// spinMaxSize
			// 
			resources.ApplyResources(this.spinMaxSize, "spinMaxSize");
			this.spinMaxSize.Name = "spinMaxSize";
			this.spinMaxSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinMaxSize.Properties.DisplayFormat.FormatString = "f0";
			this.spinMaxSize.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinMaxSize.Properties.EditFormat.FormatString = "f0";
			this.spinMaxSize.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinMaxSize.Properties.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.spinMaxSize.Properties.Mask.EditMask = resources.GetString("spinMaxSize.Properties.Mask.EditMask");
			this.spinMaxSize.Properties.MaxValue = new decimal(new int[] {
			50000,
			0,
			0,
			0});
			this.spinMaxSize.Tag = "ROCK_JOINTS";
			this.spinMaxSize.EditValueChanged += new System.EventHandler(this.spinMaxSize_EditValueChanged);
			// 
			// btnConfigureDataPairs
			// 
			resources.ApplyResources(this.btnConfigureDataPairs, "btnConfigureDataPairs");
			this.btnConfigureDataPairs.Name = "btnConfigureDataPairs";
			this.btnConfigureDataPairs.Click += new System.EventHandler(this.btnConfigureDataPairs_Click);
			// 
			// radCalibrateFromData
			// 
			resources.ApplyResources(this.radCalibrateFromData, "radCalibrateFromData");
			this.radCalibrateFromData.Name = "radCalibrateFromData";
			this.radCalibrateFromData.Properties.Caption = resources.GetString("radCalibrateFromData.Properties.Caption");
			this.radCalibrateFromData.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.radCalibrateFromData.Properties.RadioGroupIndex = 1;
			this.radCalibrateFromData.TabStop = false;
			this.radCalibrateFromData.CheckedChanged += new System.EventHandler(this.radCalibrateFromData_CheckedChanged);
			// 
			// TSMaterialTypes
			// 
			this.TSMaterialTypes.Controls.Add(this.panelControl5);
			this.TSMaterialTypes.Name = "TSMaterialTypes";
			resources.ApplyResources(this.TSMaterialTypes, "TSMaterialTypes");
			// 
			// panelControl5
			// 
			this.panelControl5.Controls.Add(this.btnUpdateBaseCaseFromLibrary);
			this.panelControl5.Controls.Add(this.gridMaterialTypeMap);
			resources.ApplyResources(this.panelControl5, "panelControl5");
			this.panelControl5.Name = "panelControl5";
			// 
			// btnUpdateBaseCaseFromLibrary
			// 
			resources.ApplyResources(this.btnUpdateBaseCaseFromLibrary, "btnUpdateBaseCaseFromLibrary");
			this.btnUpdateBaseCaseFromLibrary.Name = "btnUpdateBaseCaseFromLibrary";
			this.btnUpdateBaseCaseFromLibrary.Click += new System.EventHandler(this.btnUpdateBaseCaseFromLibrary_Click);
			// 
			// gridMaterialTypeMap
			// 
			this.gridMaterialTypeMap.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gridMaterialTypeMap.EmbeddedNavigator.Margin")));
			resources.ApplyResources(this.gridMaterialTypeMap, "gridMaterialTypeMap");
			this.gridMaterialTypeMap.MainView = this.gridView1;
			this.gridMaterialTypeMap.MenuManager = this.barManager1;
			this.gridMaterialTypeMap.Name = "gridMaterialTypeMap";
			this.gridMaterialTypeMap.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemLookUpEdit1});
			this.gridMaterialTypeMap.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumnMaterialType,
			this.gridColumnRock});
			this.gridView1.GridControl = this.gridMaterialTypeMap;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsCustomization.AllowColumnMoving = false;
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
			// 
			// gridColumnMaterialType
			// 
			resources.ApplyResources(this.gridColumnMaterialType, "gridColumnMaterialType");
			this.gridColumnMaterialType.FieldName = "MaterialTypeStr";
			this.gridColumnMaterialType.Name = "gridColumnMaterialType";
			this.gridColumnMaterialType.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnRock
			// 
			resources.ApplyResources(this.gridColumnRock, "gridColumnRock");
			this.gridColumnRock.ColumnEdit = this.repositoryItemLookUpEdit1;
			this.gridColumnRock.FieldName = "RockId";
			this.gridColumnRock.Name = "gridColumnRock";
			// 
			// repositoryItemLookUpEdit1
			// 
			resources.ApplyResources(this.repositoryItemLookUpEdit1, "repositoryItemLookUpEdit1");
			this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEdit1.Buttons"))))});
			this.repositoryItemLookUpEdit1.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("repositoryItemLookUpEdit1.Columns"), resources.GetString("repositoryItemLookUpEdit1.Columns1"), ((int)(resources.GetObject("repositoryItemLookUpEdit1.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("repositoryItemLookUpEdit1.Columns3"))), resources.GetString("repositoryItemLookUpEdit1.Columns4"), ((bool)(resources.GetObject("repositoryItemLookUpEdit1.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("repositoryItemLookUpEdit1.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("repositoryItemLookUpEdit1.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("repositoryItemLookUpEdit1.Columns8"))))});
			this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
			this.repositoryItemLookUpEdit1.ShowFooter = false;
			this.repositoryItemLookUpEdit1.ShowHeader = false;
			// 
			// TSResultsMap
			// 
			this.TSResultsMap.Controls.Add(this.popupMappingSettings);
			this.TSResultsMap.Controls.Add(this.glControl);
			this.TSResultsMap.Controls.Add(this.panelControl3);
			this.TSResultsMap.Name = "TSResultsMap";
			resources.ApplyResources(this.TSResultsMap, "TSResultsMap");
			// 
			// panelControl3
			// 
			this.panelControl3.Controls.Add(this.standaloneBarDockControl2);
			resources.ApplyResources(this.panelControl3, "panelControl3");
			this.panelControl3.Name = "panelControl3";
			// 
			// TSResultsGraph
			// 
			this.TSResultsGraph.Controls.Add(this.chartResultsGraph);
			this.TSResultsGraph.Controls.Add(this.panelControl4);
			resources.ApplyResources(this.TSResultsGraph, "TSResultsGraph");
			this.TSResultsGraph.Name = "TSResultsGraph";
			// 
			// chartResultsGraph
			// 
			xyDiagram2.AxisX.GridLines.MinorVisible = true;
			xyDiagram2.AxisX.GridLines.Visible = true;
			xyDiagram2.AxisX.MinorCount = 8;
			xyDiagram2.AxisX.Title.DXFont = ((DevExpress.Drawing.DXFont)(resources.GetObject("resource.DXFont2")));
			xyDiagram2.AxisX.Title.Text = resources.GetString("resource.Text2");
			xyDiagram2.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
			xyDiagram2.AxisX.VisibleInPanesSerializable = "-1";
			xyDiagram2.AxisY.GridLines.MinorVisible = true;
			xyDiagram2.AxisY.Label.TextPattern = "{V:#.00}";
			xyDiagram2.AxisY.MinorCount = 8;
			xyDiagram2.AxisY.Title.DXFont = ((DevExpress.Drawing.DXFont)(resources.GetObject("resource.DXFont3")));
			xyDiagram2.AxisY.Title.Text = resources.GetString("resource.Text3");
			xyDiagram2.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
			xyDiagram2.AxisY.VisibleInPanesSerializable = "-1";
			this.chartResultsGraph.Diagram = xyDiagram2;
			resources.ApplyResources(this.chartResultsGraph, "chartResultsGraph");
			this.chartResultsGraph.Legend.LegendID = -1;
			this.chartResultsGraph.Legend.Name = "Default Legend";
			this.chartResultsGraph.Name = "chartResultsGraph";
			this.chartResultsGraph.RuntimeHitTesting = true;
			series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
			pointSeriesLabel3.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
			series2.Label = pointSeriesLabel3;
			series2.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
			resources.ApplyResources(series2, "series2");
			series2.SeriesID = 0;
			scatterLineSeriesView3.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
			series2.View = scatterLineSeriesView3;
			this.chartResultsGraph.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
			series2};
			pointSeriesLabel4.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
			this.chartResultsGraph.SeriesTemplate.Label = pointSeriesLabel4;
			this.chartResultsGraph.SeriesTemplate.View = scatterLineSeriesView4;
			this.chartResultsGraph.CustomDrawSeries += new DevExpress.XtraCharts.CustomDrawSeriesEventHandler(this.chartResultsGraph_CustomDrawSeries);
			this.chartResultsGraph.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartResultsGraph_MouseDown);
			// 
			// panelControl4
			// 
			this.panelControl4.Controls.Add(this.standaloneBarDockControl1);
			resources.ApplyResources(this.panelControl4, "panelControl4");
			this.panelControl4.Name = "panelControl4";
			// 
			// TSResultsData
			// 
			this.TSResultsData.Controls.Add(this.gridResultsData);
			this.TSResultsData.Controls.Add(this.panelControl10);
			this.TSResultsData.Name = "TSResultsData";
			resources.ApplyResources(this.TSResultsData, "TSResultsData");
			// 
			// gridResultsData
			// 
			resources.ApplyResources(this.gridResultsData, "gridResultsData");
			this.gridResultsData.MainView = this.gridView2;
			this.gridResultsData.MenuManager = this.barManager1;
			this.gridResultsData.Name = "gridResultsData";
			this.gridResultsData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView2});
			// 
			// gridView2
			// 
			this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColResultsName,
			this.gridColResultsP10,
			this.gridColResultsP20,
			this.gridColResultsP30,
			this.gridColResultsP40,
			this.gridColResultsP50,
			this.gridColResultsP60,
			this.gridColResultsP70,
			this.gridColResultsP80,
			this.gridColResultsP90});
			this.gridView2.GridControl = this.gridResultsData;
			this.gridView2.Name = "gridView2";
			this.gridView2.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView2.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView2.OptionsBehavior.Editable = false;
			this.gridView2.OptionsBehavior.ReadOnly = true;
			this.gridView2.OptionsCustomization.AllowColumnMoving = false;
			this.gridView2.OptionsCustomization.AllowGroup = false;
			this.gridView2.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridView2.OptionsView.ShowGroupPanel = false;
			this.gridView2.OptionsView.ShowIndicator = false;
			// 
			// gridColResultsName
			// 
			resources.ApplyResources(this.gridColResultsName, "gridColResultsName");
			this.gridColResultsName.FieldName = "Name";
			this.gridColResultsName.Name = "gridColResultsName";
			// 
			// gridColResultsP10
			// 
			resources.ApplyResources(this.gridColResultsP10, "gridColResultsP10");
			this.gridColResultsP10.FieldName = "P10";
			this.gridColResultsP10.Name = "gridColResultsP10";
			// 
			// gridColResultsP20
			// 
			resources.ApplyResources(this.gridColResultsP20, "gridColResultsP20");
			this.gridColResultsP20.FieldName = "P20";
			this.gridColResultsP20.Name = "gridColResultsP20";
			// 
			// gridColResultsP30
			// 
			resources.ApplyResources(this.gridColResultsP30, "gridColResultsP30");
			this.gridColResultsP30.FieldName = "P30";
			this.gridColResultsP30.Name = "gridColResultsP30";
			// 
			// gridColResultsP40
			// 
			resources.ApplyResources(this.gridColResultsP40, "gridColResultsP40");
			this.gridColResultsP40.FieldName = "P40";
			this.gridColResultsP40.Name = "gridColResultsP40";
			// 
			// gridColResultsP50
			// 
			resources.ApplyResources(this.gridColResultsP50, "gridColResultsP50");
			this.gridColResultsP50.FieldName = "P50";
			this.gridColResultsP50.Name = "gridColResultsP50";
			// 
			// gridColResultsP60
			// 
			resources.ApplyResources(this.gridColResultsP60, "gridColResultsP60");
			this.gridColResultsP60.FieldName = "P60";
			this.gridColResultsP60.Name = "gridColResultsP60";
			// 
			// gridColResultsP70
			// 
			resources.ApplyResources(this.gridColResultsP70, "gridColResultsP70");
			this.gridColResultsP70.FieldName = "P70";
			this.gridColResultsP70.Name = "gridColResultsP70";
			// 
			// gridColResultsP80
			// 
			resources.ApplyResources(this.gridColResultsP80, "gridColResultsP80");
			this.gridColResultsP80.FieldName = "P80";
			this.gridColResultsP80.Name = "gridColResultsP80";
			// 
			// gridColResultsP90
			// 
			resources.ApplyResources(this.gridColResultsP90, "gridColResultsP90");
			this.gridColResultsP90.FieldName = "P90";
			this.gridColResultsP90.Name = "gridColResultsP90";
			// 
			// panelControl10
			// 
			this.panelControl10.Controls.Add(this.btnResultsDataTransposedToClipboard);
			this.panelControl10.Controls.Add(this.btnResultsCopyToClipboard);
			resources.ApplyResources(this.panelControl10, "panelControl10");
			this.panelControl10.Name = "panelControl10";
			// 
			// btnResultsCopyToClipboard
			// 
			resources.ApplyResources(this.btnResultsCopyToClipboard, "btnResultsCopyToClipboard");
			this.btnResultsCopyToClipboard.Name = "btnResultsCopyToClipboard";
			this.btnResultsCopyToClipboard.Click += new System.EventHandler(this.btnResultsCopyToClipboard_Click);
			// 
			// TSError
			// 
			this.TSError.Controls.Add(this.memoErrors);
			this.TSError.Controls.Add(this.pnlErrors);
			resources.ApplyResources(this.TSError, "TSError");
			this.TSError.Name = "TSError";
			// 
			// memoErrors
			// 
			resources.ApplyResources(this.memoErrors, "memoErrors");
			this.memoErrors.MenuManager = this.barManager1;
			this.memoErrors.Name = "memoErrors";
			this.memoErrors.Properties.ReadOnly = true;
			// 
			// pnlErrors
			// 
			this.pnlErrors.Controls.Add(this.btnCloseErrors);
			resources.ApplyResources(this.pnlErrors, "pnlErrors");
			this.pnlErrors.Name = "pnlErrors";
			// 
			// btnCloseErrors
			// 
			resources.ApplyResources(this.btnCloseErrors, "btnCloseErrors");
			this.btnCloseErrors.Name = "btnCloseErrors";
			this.btnCloseErrors.Click += new System.EventHandler(this.btnBackToSetup_Click);
			// 
			// TSCalculating
			// 
			this.TSCalculating.Controls.Add(this.memoCalculating);
			this.TSCalculating.Controls.Add(this.panelCalculating);
			this.TSCalculating.Name = "TSCalculating";
			this.TSCalculating.PageVisible = false;
			resources.ApplyResources(this.TSCalculating, "TSCalculating");
			// 
			// memoCalculating
			// 
			resources.ApplyResources(this.memoCalculating, "memoCalculating");
			this.memoCalculating.MenuManager = this.barManager1;
			this.memoCalculating.Name = "memoCalculating";
			// 
			// panelCalculating
			// 
			this.panelCalculating.Controls.Add(this.btnCloseCalculating);
			resources.ApplyResources(this.panelCalculating, "panelCalculating");
			this.panelCalculating.Name = "panelCalculating";
			// 
			// btnCloseCalculating
			// 
			resources.ApplyResources(this.btnCloseCalculating, "btnCloseCalculating");
			this.btnCloseCalculating.Name = "btnCloseCalculating";
			this.btnCloseCalculating.Click += new System.EventHandler(this.btnCloseCalculating_Click);
			// 
			// ttcTabControl
			// 
			this.ttcTabControl.AutoPopDelay = 10000;
			this.ttcTabControl.Rounded = true;
			this.ttcTabControl.ShowBeak = true;
			// 
			// btnCalculate
			// 
			resources.ApplyResources(this.btnCalculate, "btnCalculate");
			this.btnCalculate.Name = "btnCalculate";
			this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Name = "btnClose";
			// 
			// panelControl2
			// 
			this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl2.Controls.Add(this.btnCalculate);
			this.panelControl2.Controls.Add(this.lblMouseCoordinates);
			this.panelControl2.Controls.Add(this.lblCalculatedAt);
			this.panelControl2.Controls.Add(this.btnClose);
			resources.ApplyResources(this.panelControl2, "panelControl2");
			this.panelControl2.Name = "panelControl2";
			// 
			// lblMouseCoordinates
			// 
			this.lblMouseCoordinates.AutoEllipsis = true;
			resources.ApplyResources(this.lblMouseCoordinates, "lblMouseCoordinates");
			this.lblMouseCoordinates.Name = "lblMouseCoordinates";
			// 
			// lblCalculatedAt
			// 
			this.lblCalculatedAt.AutoEllipsis = true;
			resources.ApplyResources(this.lblCalculatedAt, "lblCalculatedAt");
			this.lblCalculatedAt.Name = "lblCalculatedAt";
			this.lblCalculatedAt.ToolTipController = this.ttcCalculatedAt;
			// 
			// ttcCalculatedAt
			// 
			this.ttcCalculatedAt.AutoPopDelay = 10000;
			this.ttcCalculatedAt.ShowBeak = true;
			this.ttcCalculatedAt.ToolTipLocation = DevExpress.Utils.ToolTipLocation.TopCenter;
			// 
			// ttcMoreInformation
			// 
			this.ttcMoreInformation.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("ttcMoreInformation.Appearance.Font")));
			this.ttcMoreInformation.Appearance.Options.UseFont = true;
			this.ttcMoreInformation.AutoPopDelay = 20000;
			this.ttcMoreInformation.ShowBeak = true;
			this.ttcMoreInformation.ToolTipLocation = DevExpress.Utils.ToolTipLocation.TopCenter;
			// 
			// btnResultsDataTransposedToClipboard
			// 
			resources.ApplyResources(this.btnResultsDataTransposedToClipboard, "btnResultsDataTransposedToClipboard");
			this.btnResultsDataTransposedToClipboard.Name = "btnResultsDataTransposedToClipboard";
			this.btnResultsDataTransposedToClipboard.Click += new System.EventHandler(this.btnResultsDataTransposedToClipboard_Click);
			// 
			// frmFragmentationMap
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.xtraTabControl1);
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.IconOptions.ShowIcon = false;
			this.MinimizeBox = false;
			this.Name = "frmFragmentationMap";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFragmentationMap_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFragmentationMap_FormClosed);
			this.Load += new System.EventHandler(this.frmFragmentationMap_Load);
			this.Shown += new System.EventHandler(this.frmFragmentationMap_Shown);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.TSSetup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl9)).EndInit();
			this.panelControl9.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
			this.panelControl6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartSwebrecResults)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMappingSettings)).EndInit();
			this.popupMappingSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			this.groupControl3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinCoarseSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinFineSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorEditCoarsest.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorEditFinest.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.groupControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.clickableTrackBarControl1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clickableTrackBarControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radCircleDisplayMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radZoneOfInfluenceDisplayMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.groupControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.radPercentagePassingMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radSizePassingMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinPercentagePassing.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSizePassing.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repShowCollarsOnly)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuExport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repFinestColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repCoarsestColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
			this.panelControl8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
			this.groupControl4.ResumeLayout(false);
			this.groupControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkOnlyCpexExplosives.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editSDDrillAccuracy.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkRatio.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinDiameter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinFaceHeight.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinRatio.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSubdrill.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinHoleAngle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSpacing.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinBurden.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkStaggered.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupGeology)).EndInit();
			this.groupGeology.ResumeLayout(false);
			this.groupGeology.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.comboRock.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
			this.panelControl7.ResumeLayout(false);
			this.panelControl7.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.editDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
			this.groupControl6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radSpecifyParameters.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radCalculateFromRock.Properties)).EndInit();
			this.grpSpecifyParameters.ResumeLayout(false);
			this.grpSpecifyParameters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinX50.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinUndulationParameter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinMaxSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radCalibrateFromData.Properties)).EndInit();
			this.TSMaterialTypes.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
			this.panelControl5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridMaterialTypeMap)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
			this.TSResultsMap.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			this.TSResultsGraph.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(xyDiagram2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartResultsGraph)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
			this.panelControl4.ResumeLayout(false);
			this.TSResultsData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridResultsData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl10)).EndInit();
			this.panelControl10.ResumeLayout(false);
			this.TSError.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoErrors.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlErrors)).EndInit();
			this.pnlErrors.ResumeLayout(false);
			this.TSCalculating.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoCalculating.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelCalculating)).EndInit();
			this.panelCalculating.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Opens on the setup page and draws its page tooltips from ttcTabControl.
		/// SelectedPageChanging runs before the switch, and SelectedPageChanged runs after it.
		/// </summary>
		private XtraTabControl xtraTabControl1;

		private XtraTabPage TSSetup;

		private PanelControl panelControl1;

		private PanelControl panelControl9;

		private PanelControl panelControl6;

		/// <summary>
		/// Holds one design-time scatter-line series with a numerical argument scale, with markers
		/// and point labels hidden and no legend. Series added at run time take the SeriesTemplate
		/// view and label.
		/// </summary>
		private ChartControl chartSwebrecResults;

		/// <summary>
		/// Hosts bar1, whose only link is the graphing-mode submenu, above the chart on the setup
		/// page.
		/// </summary>
		private StandaloneBarDockControl standaloneBarDockControl3;

		/// <summary>
		/// Starts unchecked. Its changes are handled on repShowCollarsOnly's EditValueChanged, not
		/// on the bar item itself.
		/// </summary>
		private BarEditItem mnuShowCollarsOnly;

		private RepositoryItemCheckEdit repShowCollarsOnly;

		/// <summary>
		/// The numbering is crossed: this dock control hosts barResultsMap inside panelControl3,
		/// while standaloneBarDockControl1 hosts barResultsGraph.
		/// </summary>
		private StandaloneBarDockControl standaloneBarDockControl2;

		private StandaloneBarDockControl standaloneBarDockControl1;

		/// <summary>
		/// Item ids run up to 55 and MaxItemId is 56, so a newly added bar item must take an id of
		/// 56 or more to stay unique.
		/// </summary>
		private BarManager barManager1;

		/// <summary>
		/// Links built with a second argument of true begin a new visual group, so a separator
		/// appears before text sizing, copy, clear, the chart button, mapping settings and show
		/// collars only.
		/// </summary>
		private Bar barResultsMap;

		private Bar barResultsGraph;

		private Bar bar1;

		private BarButtonItem mnuMainNullTool;

		/// <summary>
		/// The select, pan, zoom and rotate-north tools share GroupIndex 1. Pan, zoom and rotate
		/// north also set AllowAllUp, so none of the group has to stay pressed.
		/// </summary>
		private BarButtonItem mnuPanTool;

		private BarButtonItem mnuZoomInTool;

		private BarButtonItem mnuZoomOutTool;

		private BarButtonItem mnuZoomAllTool;

		private BarButtonItem mnuZoomTool;

		private BarButtonItem mnuCopyMap;

		private BarButtonItem mnuPrintMap;

		private BarButtonItem mnuViewResetOrientation;

		private BarButtonItem mnuViewPlanView;

		private BarButtonItem mnuMainRotateNorth;

		private BarButtonItem mnuUndoZoomTool;

		private BarAndDockingController barAndDockingController1;

		private BarDockControl barDockControlTop;

		private BarDockControl barDockControlBottom;

		private BarDockControl barDockControlLeft;

		private BarDockControl barDockControlRight;

		/// <summary>
		/// Bar items pick their normal and disabled icons by index into this collection. Inserting
		/// or reordering images shifts those indices and shows the wrong icons.
		/// </summary>
		private ImageCollection imageCollection1;

		/// <summary>
		/// The map and graph clear buttons share one click handler.
		/// </summary>
		private BarButtonItem mnuClearResultsMap;

		private BarButtonItem mnuTextBigger;

		private BarButtonItem mnuTextSmaller;

		/// <summary>
		/// The graphing mode submenu appears in both the results graph bar and bar1, so changing
		/// its links affects both toolbars.
		/// </summary>
		private BarSubItem barSubItem1;

		/// <summary>
		/// Linear is checked at start. It shares group 1 with the log-linear and log-log modes, so
		/// exactly one mode is checked.
		/// </summary>
		private BarCheckItem chkGraphingModeLinear;

		private BarCheckItem chkGraphingModeLogLinear;

		private BarButtonItem mnuPrintGraph;

		private BarButtonItem mnuCopyGraph;

		private BarButtonItem mnuClearResultsGraph;

		/// <summary>
		/// Takes its icon from the image URI "Chart" rather than from imageCollection1, so it has
		/// no disabled image index.
		/// </summary>
		private BarButtonItem barButtonItem1;

		/// <summary>
		/// Acts as a drop-down that opens popupMappingSettings. The popup's Popup and CloseUp
		/// events and its Apply and Cancel buttons handle the edits.
		/// </summary>
		private BarButtonItem mnuMappingSettings;

		private PopupControlContainer popupMappingSettings;

		private GroupControl groupControl3;

		/// <summary>
		/// Accepts null, shown as the resource NullText, and whole numbers only through the F0
		/// formats and mask. Its "SIZE_PASSING" tag is shared with spinFineSize and
		/// spinSizePassing.
		/// </summary>
		private SpinEdit spinCoarseSize;

		private LabelControl labelUnitStr3;

		private SpinEdit spinFineSize;

		private LabelControl labelUnitStr1;

		private SimpleButton btnResetColorsToDefaults;

		private ColorEdit colorEditCoarsest;

		private ColorEdit colorEditFinest;

		private LabelControl labelControl2;

		private LabelControl labelControl1;

		private GroupControl groupControl2;

		/// <summary>
		/// Starts at 1, and each change goes to its EditValueChanged handler.
		/// </summary>
		private ClickableTrackBarControl clickableTrackBarControl1;

		/// <summary>
		/// Forms radio group 2 with the zone-of-influence option, and both use
		/// radDisplayMode_CheckedChanged. The zone option also has its own EditValueChanged
		/// handler.
		/// </summary>
		private CheckEdit radCircleDisplayMode;

		private CheckEdit radZoneOfInfluenceDisplayMode;

		private GroupControl groupControl1;

		private CheckEdit radPercentagePassingMode;

		private CheckEdit radSizePassingMode;

		private LabelControl lblPercentagePassing;

		/// <summary>
		/// Capped at 100 and shown to one decimal place. No change handler is attached, so its
		/// value is read only when needed.
		/// </summary>
		private SpinEdit spinPercentagePassing;

		private SpinEdit spinSizePassing;

		private LabelControl lblSizePassing;

		private SimpleButton btnMappingSettingsCancel;

		private SimpleButton btnMappingSettingsApply;

		private BarEditItem mnuFinestColor;

		private BarEditItem mnuCoarsestColor;

		/// <summary>
		/// Both colour pickers send display text through repColorPicker_CustomDisplayText. Only the
		/// finest picker turns off transparency in its colour dialog.
		/// </summary>
		private RepositoryItemColorPickEdit repFinestColor;

		private RepositoryItemColorPickEdit repCoarsestColor;

		/// <summary>
		/// Draws without perspective and with axes. Right-clicking it opens popupMenuTools through
		/// the bar manager, and its Load, Paint, MouseMove and Resize events drive drawing and the
		/// coordinate label.
		/// </summary>
		private EVOpenGLControl glControl;

		private BarButtonItem mnuToolsLoadFragmentationCurve;

		private BarButtonItem mnuToolsSaveFragmentationCurve;

		private BarButtonItem mnuToolsRemoveFragmentationCurve;

		private PopupMenu popupMenuTools;

		private BarCheckItem mnuHorizontalCrosshair;

		/// <summary>
		/// Vertical starts checked. It shares radio group 3 with the horizontal crosshair, so
		/// checking one unchecks the other.
		/// </summary>
		private BarCheckItem mnuVerticalCrosshair;

		private BarButtonItem mnuEVSelectTool;

		private PanelControl panelControl8;

		private PanelControl panelControl7;

		private LabelControl labelControl3;

		private TextEdit editDescription;

		private SimpleButton btnLoadBaseCase;

		private SimpleButton btnSaveBaseCase;

		private GroupControl groupControl4;

		private CheckEdit checkOnlyCpexExplosives;

		/// <summary>
		/// Loading, HoleID and ActualInitiators start null, so the chart must be given data before
		/// it shows a hole.
		/// </summary>
		private Galmevo.CommonDesign.Controls.LoadingChart loadingChart1;

		private SimpleButton btnEditLoading;

		private LabelControl labelControl20;

		private LabelControl labelUnitStr16;

		private SpinEdit editSDDrillAccuracy;

		private LabelControl labelControl15;

		private CheckEdit checkRatio;

		private LabelControl labelControl7;

		private LabelControl labelUnitStrDiam;

		/// <summary>
		/// Diameter has two change handlers, its own and the subdrill one on its Properties. Both
		/// run on every edit, as they also do for face height.
		/// </summary>
		private SpinEdit spinDiameter;

		private LabelControl labelControl13;

		private LabelControl labelUnitStr2;

		/// <summary>
		/// Face height and subdrill carry the "DOMAIN_EDIT" tag, while spacing and burden carry
		/// "DOMAIN_EDIT_POS".
		/// </summary>
		private SpinEdit spinFaceHeight;

		private LabelControl labelControl9;

		/// <summary>
		/// The decimal bits {1,0,0,65536} mean 1 with one decimal place, that is 0.1, so the ratio
		/// runs from 0.1 to 20 in steps of 0.1.
		/// </summary>
		private SpinEdit spinRatio;

		private LabelControl labelUnitSubdrill;

		private LabelControl lblSpacingUnit;

		private LabelControl lblBurdenUnit;

		private SpinEdit spinSubdrill;

		private LabelControl labelControl8;

		/// <summary>
		/// Capped at 90 with no minimum set, so it falls back to the editor default, and it shows
		/// no decimals.
		/// </summary>
		private SpinEdit spinHoleAngle;

		/// <summary>
		/// Spacing and burden share the same limits: 0.1 to 100, stepping by 0.1.
		/// </summary>
		private SpinEdit spinSpacing;

		private SpinEdit spinBurden;

		private CheckEdit chkStaggered;

		private LabelControl labelControl10;

		private LabelControl lblBurden;

		private GroupControl groupGeology;

		private ComboBoxEdit comboRock;

		private LabelControl labelControl4;

		private SimpleButton btnRockManager;

		private GroupControl groupControl6;

		private SimpleButton btnSaveFragmentationResult;

		private CheckEdit radSpecifyParameters;

		private SimpleButton btnCalculateFromRock;

		private CheckEdit radCalculateFromRock;

		private GroupBox grpSpecifyParameters;

		private LabelControl lblMaxSize;

		/// <summary>
		/// Runs from 10 to 5000 in steps of 10. It shares the "ROCK_JOINTS" tag with spinMaxSize.
		/// </summary>
		private SpinEdit spinX50;

		/// <summary>
		/// The range is 0.5 ({5,0,0,65536}) to 10, stepping by 0.1 and shown to three decimals.
		/// </summary>
		private SpinEdit spinUndulationParameter;

		private LabelControl lblUnitX50;

		private LabelControl lblUnitMaxSize;

		private LabelControl labelX50;

		private LabelControl lblUndulationParameter;

		/// <summary>
		/// Steps by 10 up to 50000 and sets no minimum.
		/// </summary>
		private SpinEdit spinMaxSize;

		private SimpleButton btnConfigureDataPairs;

		private CheckEdit radCalibrateFromData;

		private XtraTabPage TSMaterialTypes;

		private PanelControl panelControl5;

		private SimpleButton btnUpdateBaseCaseFromLibrary;

		/// <summary>
		/// Binds rows through two fields: MaterialTypeStr, which is read-only, and RockId, which is
		/// edited through the lookup. Rows cannot be added, deleted, sorted, filtered or grouped,
		/// and every edit raises gridView1_CellValueChanged.
		/// </summary>
		private GridControl gridMaterialTypeMap;

		private GridView gridView1;

		private GridColumn gridColumnMaterialType;

		private GridColumn gridColumnRock;

		/// <summary>
		/// Its single lookup column is defined entirely by resource entries, and the header and
		/// footer are hidden.
		/// </summary>
		private RepositoryItemLookUpEdit repositoryItemLookUpEdit1;

		private XtraTabPage TSResultsMap;

		private PanelControl panelControl3;

		private XtraTabPage TSResultsGraph;

		/// <summary>
		/// RuntimeHitTesting is on so the MouseDown handler can locate chart elements. Y-axis
		/// labels use the pattern {V:#.00}, which gives two decimals.
		/// </summary>
		private ChartControl chartResultsGraph;

		private PanelControl panelControl4;

		private XtraTabPage TSResultsData;

		private GridControl gridResultsData;

		/// <summary>
		/// Read-only and non-editable. Its columns bind the fields Name and P10 through P90, so the
		/// row objects must expose those names.
		/// </summary>
		private GridView gridView2;

		private GridColumn gridColResultsName;

		private GridColumn gridColResultsP10;

		private GridColumn gridColResultsP20;

		private GridColumn gridColResultsP30;

		private GridColumn gridColResultsP40;

		private GridColumn gridColResultsP50;

		private GridColumn gridColResultsP60;

		private GridColumn gridColResultsP70;

		private GridColumn gridColResultsP80;

		private GridColumn gridColResultsP90;

		private PanelControl panelControl10;

		private SimpleButton btnResultsCopyToClipboard;

		private SimpleButton btnResultsDataTransposedToClipboard;

		private XtraTabPage TSError;

		private MemoEdit memoErrors;

		private PanelControl pnlErrors;

		/// <summary>
		/// Closing the error page goes through the same handler as returning to setup.
		/// </summary>
		private SimpleButton btnCloseErrors;

		/// <summary>
		/// This page starts hidden and is the last of the seven tab pages. Page order in the tab
		/// control is the AddRange order.
		/// </summary>
		private XtraTabPage TSCalculating;

		private MemoEdit memoCalculating;

		private PanelControl panelCalculating;

		private SimpleButton btnCloseCalculating;

		private ToolTipController ttcTabControl;

		private SimpleButton btnCalculate;

		/// <summary>
		/// Has no click handler. Its DialogResult of OK closes the form with that result when the
		/// form is shown as a dialog.
		/// </summary>
		private SimpleButton btnClose;

		private PanelControl panelControl2;

		private LabelControl lblMouseCoordinates;

		private LabelControl lblCalculatedAt;

		/// <summary>
		/// Serves lblCalculatedAt, keeping its tooltip up for 10000 ms above the label.
		/// </summary>
		private ToolTipController ttcCalculatedAt;

		private ToolTipController ttcMoreInformation;

		private BarButtonItem barExportOverallCurve;

		private PrintingSystem printingSystem1;

		private BarButtonItem barExportCurveByHole;

		private BarButtonItem mnuViewSetBlastOrientation;

		private BarButtonItem mnuExportResults;

		private BarButtonItem mnuExportGraphResults;

		/// <summary>
		/// The drop-down behind mnuExportGraphResults, offering the overall curve and the per-hole
		/// curve exports.
		/// </summary>
		private PopupMenu popupMenuExport;

		/// <summary>
		/// Joins group 1 with the linear and log-linear modes, and all three use
		/// chkGraphingMode_CheckedChanged.
		/// </summary>
		private BarCheckItem chkGraphingModeLogLog;
	}
}
