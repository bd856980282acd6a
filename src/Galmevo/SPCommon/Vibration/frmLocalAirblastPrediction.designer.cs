namespace Galmevo.SPCommon.Vibration {
    public partial class frmLocalAirblastPrediction : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.IFormTranslationCheck {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLocalAirblastPrediction));
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.ScatterLineSeriesView scatterLineSeriesView1 = new DevExpress.XtraCharts.ScatterLineSeriesView();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.ScatterLineSeriesView scatterLineSeriesView2 = new DevExpress.XtraCharts.ScatterLineSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.SwiftPlotDiagram swiftPlotDiagram1 = new DevExpress.XtraCharts.SwiftPlotDiagram();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView1 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView2 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle2 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.SwiftPlotDiagram swiftPlotDiagram2 = new DevExpress.XtraCharts.SwiftPlotDiagram();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView3 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView4 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle3 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.SwiftPlotDiagram swiftPlotDiagram3 = new DevExpress.XtraCharts.SwiftPlotDiagram();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView5 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView6 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series6 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView7 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView8 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle4 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram xyDiagram2 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series7 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel1 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.Series series8 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel3 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series9 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel4 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel2 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.ChartTitle chartTitle5 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.SwiftPlotDiagram swiftPlotDiagram4 = new DevExpress.XtraCharts.SwiftPlotDiagram();
            DevExpress.XtraCharts.Series series10 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView9 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView10 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle6 = new DevExpress.XtraCharts.ChartTitle();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.TSSetup = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.labelPPVResult = new DevExpress.XtraEditors.LabelControl();
            this.labelResult = new DevExpress.XtraEditors.LabelControl();
            this.panelMonitorPointData = new DevExpress.XtraEditors.PanelControl();
            this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
            this.btnCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.btnSpacingFromBlast = new DevExpress.XtraEditors.SimpleButton();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.checkDelayScatter = new DevExpress.XtraEditors.CheckEdit();
            this.spinDesignSpacing = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.spinCoefVariation = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.spinPWaveVelocity = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.spinChargeScalingB = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.spinChargeScalingA = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.spinNumSimulations = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.comboMonitorPoint = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.TSChargeWeight = new DevExpress.XtraTab.XtraTabPage();
            this.chartChargeWeight = new DevExpress.XtraCharts.ChartControl();
            this.panelControl9 = new DevExpress.XtraEditors.PanelControl();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.mnuPrintChargeWeight = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopyClipboardChargeWeight = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllChargeWeight = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCheckHoleLabelsChargeWeight = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.bar5 = new DevExpress.XtraBars.Bar();
            this.mnuPrintSeedWaveform = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopySeedWaveform = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllSeedWaveform = new DevExpress.XtraBars.BarButtonItem();
            this.standaloneBarDockControl3 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.bar6 = new DevExpress.XtraBars.Bar();
            this.mnuPrintCumulativeMean = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopyCumulativeMean = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllCumulativeMean = new DevExpress.XtraBars.BarButtonItem();
            this.standaloneBarDockControl4 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.bar7 = new DevExpress.XtraBars.Bar();
            this.mnuPrintBlastWaveform = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopyBlastWaveform = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllBlastWaveform = new DevExpress.XtraBars.BarButtonItem();
            this.standaloneBarDockControl5 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.bar8 = new DevExpress.XtraBars.Bar();
            this.mnuPrintResults = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopyResults = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllResults = new DevExpress.XtraBars.BarButtonItem();
            this.standaloneBarDockControl6 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.bar9 = new DevExpress.XtraBars.Bar();
            this.mnuPrintSpectrum = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopySpectrum = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllSpectrum = new DevExpress.XtraBars.BarButtonItem();
            this.standaloneBarDockControl7 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.TSSeedWaveform = new DevExpress.XtraTab.XtraTabPage();
            this.chartSeedWaveform = new DevExpress.XtraCharts.ChartControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.labelWaveformTimeStep = new DevExpress.XtraEditors.LabelControl();
            this.btnCalculateStep = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectWaveformFile = new DevExpress.XtraEditors.SimpleButton();
            this.labelSeedWaveFormFileName = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.TSCumulativeMean = new DevExpress.XtraTab.XtraTabPage();
            this.chartCumulativeMean = new DevExpress.XtraCharts.ChartControl();
            this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
            this.TSBlastWaveform = new DevExpress.XtraTab.XtraTabPage();
            this.chartBlastWaveform = new DevExpress.XtraCharts.ChartControl();
            this.panelControl11 = new DevExpress.XtraEditors.PanelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.checkBlastWaveformMaxEnvelope = new DevExpress.XtraEditors.CheckEdit();
            this.checkBlastWaveformAvgEnvelope = new DevExpress.XtraEditors.CheckEdit();
            this.checkBlastWaveformFirstSimulation = new DevExpress.XtraEditors.CheckEdit();
            this.checkBlastWaveformLegend = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.TSResultsGraph = new DevExpress.XtraTab.XtraTabPage();
            this.chartResults = new DevExpress.XtraCharts.ChartControl();
            this.panelControl12 = new DevExpress.XtraEditors.PanelControl();
            this.radioGroupPressureDisplay = new DevExpress.XtraEditors.RadioGroup();
            this.groupHistogramType = new DevExpress.XtraEditors.GroupControl();
            this.checkResultsLine = new DevExpress.XtraEditors.CheckEdit();
            this.checkResultsHistogram = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.spinCustomBinResolution = new DevExpress.XtraEditors.SpinEdit();
            this.rgBinResolution = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.radioGraphView = new DevExpress.XtraEditors.RadioGroup();
            this.panelControl7 = new DevExpress.XtraEditors.PanelControl();
            this.TSSpectrum = new DevExpress.XtraTab.XtraTabPage();
            this.chartSpectrum = new DevExpress.XtraCharts.ChartControl();
            this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
            this.TSError = new DevExpress.XtraTab.XtraTabPage();
            this.labelErrorReason = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.TSCalculating = new DevExpress.XtraTab.XtraTabPage();
            this.memoCalculating = new DevExpress.XtraEditors.MemoEdit();
            this.panelCalculating = new DevExpress.XtraEditors.PanelControl();
            this.btnCloseCalculating = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.labelReadingDataStatus = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl10 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.TSSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelMonitorPointData)).BeginInit();
            this.panelMonitorPointData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkDelayScatter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinDesignSpacing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinCoefVariation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinPWaveVelocity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinChargeScalingB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinChargeScalingA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinNumSimulations.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboMonitorPoint.Properties)).BeginInit();
            this.TSChargeWeight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartChargeWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl9)).BeginInit();
            this.panelControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            this.TSSeedWaveform.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartSeedWaveform)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            this.TSCumulativeMean.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartCumulativeMean)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            this.TSBlastWaveform.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartBlastWaveform)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl11)).BeginInit();
            this.panelControl11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastWaveformMaxEnvelope.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastWaveformAvgEnvelope.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastWaveformFirstSimulation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastWaveformLegend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            this.panelControl6.SuspendLayout();
            this.TSResultsGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl12)).BeginInit();
            this.panelControl12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupPressureDisplay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupHistogramType)).BeginInit();
            this.groupHistogramType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkResultsLine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkResultsHistogram.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinCustomBinResolution.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgBinResolution.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGraphView.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
            this.panelControl7.SuspendLayout();
            this.TSSpectrum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartSpectrum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
            this.panelControl8.SuspendLayout();
            this.TSError.SuspendLayout();
            this.TSCalculating.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoCalculating.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelCalculating)).BeginInit();
            this.panelCalculating.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl10)).BeginInit();
            this.panelControl10.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.TSSetup;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TSSetup,
            this.TSChargeWeight,
            this.TSSeedWaveform,
            this.TSCumulativeMean,
            this.TSBlastWaveform,
            this.TSResultsGraph,
            this.TSSpectrum,
            this.TSError,
            this.TSCalculating});
            // 
            // TSSetup
            // 
            this.TSSetup.Controls.Add(this.panelControl2);
            this.TSSetup.Controls.Add(this.panelMonitorPointData);
            this.TSSetup.Controls.Add(this.comboMonitorPoint);
            this.TSSetup.Controls.Add(this.labelControl1);
            this.TSSetup.Name = "TSSetup";
            resources.ApplyResources(this.TSSetup, "TSSetup");
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.labelPPVResult);
            this.panelControl2.Controls.Add(this.labelResult);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // labelPPVResult
            // 
            this.labelPPVResult.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelPPVResult.Appearance.Font")));
            this.labelPPVResult.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.labelPPVResult.Appearance.Options.UseFont = true;
            this.labelPPVResult.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.labelPPVResult, "labelPPVResult");
            this.labelPPVResult.Name = "labelPPVResult";
            // 
            // labelResult
            // 
            this.labelResult.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelResult.Appearance.Font")));
            this.labelResult.Appearance.Options.UseFont = true;
            this.labelResult.Appearance.Options.UseTextOptions = true;
            this.labelResult.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelResult, "labelResult");
            this.labelResult.Name = "labelResult";
            // 
            // panelMonitorPointData
            // 
            this.panelMonitorPointData.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.panelMonitorPointData.Controls.Add(this.labelUnitStr3);
            this.panelMonitorPointData.Controls.Add(this.btnCalculate);
            this.panelMonitorPointData.Controls.Add(this.btnSpacingFromBlast);
            this.panelMonitorPointData.Controls.Add(this.labelUnitStr1);
            this.panelMonitorPointData.Controls.Add(this.checkDelayScatter);
            this.panelMonitorPointData.Controls.Add(this.spinDesignSpacing);
            this.panelMonitorPointData.Controls.Add(this.labelControl11);
            this.panelMonitorPointData.Controls.Add(this.spinCoefVariation);
            this.panelMonitorPointData.Controls.Add(this.labelControl10);
            this.panelMonitorPointData.Controls.Add(this.spinPWaveVelocity);
            this.panelMonitorPointData.Controls.Add(this.labelControl9);
            this.panelMonitorPointData.Controls.Add(this.spinChargeScalingB);
            this.panelMonitorPointData.Controls.Add(this.labelControl8);
            this.panelMonitorPointData.Controls.Add(this.spinChargeScalingA);
            this.panelMonitorPointData.Controls.Add(this.labelControl7);
            this.panelMonitorPointData.Controls.Add(this.spinNumSimulations);
            this.panelMonitorPointData.Controls.Add(this.labelControl6);
            resources.ApplyResources(this.panelMonitorPointData, "panelMonitorPointData");
            this.panelMonitorPointData.Name = "panelMonitorPointData";
            // 
            // labelUnitStr3
            // 
            resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
            this.labelUnitStr3.Name = "labelUnitStr3";
            // 
            // btnCalculate
            // 
            resources.ApplyResources(this.btnCalculate, "btnCalculate");
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // btnSpacingFromBlast
            // 
            resources.ApplyResources(this.btnSpacingFromBlast, "btnSpacingFromBlast");
            this.btnSpacingFromBlast.Name = "btnSpacingFromBlast";
            this.btnSpacingFromBlast.Click += new System.EventHandler(this.btnSpacingFromBlast_Click);
            // 
            // labelUnitStr1
            // 
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // checkDelayScatter
            // 
            resources.ApplyResources(this.checkDelayScatter, "checkDelayScatter");
            this.checkDelayScatter.Name = "checkDelayScatter";
            this.checkDelayScatter.Properties.Caption = resources.GetString("checkDelayScatter.Properties.Caption");
            // 
            // spinDesignSpacing
            // 
            resources.ApplyResources(this.spinDesignSpacing, "spinDesignSpacing");
            this.spinDesignSpacing.Name = "spinDesignSpacing";
            this.spinDesignSpacing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinDesignSpacing.Properties.DisplayFormat.FormatString = "f1";
            this.spinDesignSpacing.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinDesignSpacing.Properties.EditFormat.FormatString = "f1";
            this.spinDesignSpacing.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinDesignSpacing.Properties.Mask.EditMask = resources.GetString("spinDesignSpacing.Properties.Mask.EditMask");
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl11, "labelControl11");
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Tag = "BENCH_MEASURE";
            // 
            // spinCoefVariation
            // 
            resources.ApplyResources(this.spinCoefVariation, "spinCoefVariation");
            this.spinCoefVariation.Name = "spinCoefVariation";
            this.spinCoefVariation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinCoefVariation.Properties.DisplayFormat.FormatString = "f2";
            this.spinCoefVariation.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinCoefVariation.Properties.EditFormat.FormatString = "f2";
            this.spinCoefVariation.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinCoefVariation.Properties.Mask.EditMask = resources.GetString("spinCoefVariation.Properties.Mask.EditMask");
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            // 
            // spinPWaveVelocity
            // 
            resources.ApplyResources(this.spinPWaveVelocity, "spinPWaveVelocity");
            this.spinPWaveVelocity.Name = "spinPWaveVelocity";
            this.spinPWaveVelocity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinPWaveVelocity.Properties.EditFormat.FormatString = "f1";
            this.spinPWaveVelocity.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinPWaveVelocity.Properties.Mask.EditMask = resources.GetString("spinPWaveVelocity.Properties.Mask.EditMask");
            this.spinPWaveVelocity.Tag = "VELOCITY";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // spinChargeScalingB
            // 
            resources.ApplyResources(this.spinChargeScalingB, "spinChargeScalingB");
            this.spinChargeScalingB.Name = "spinChargeScalingB";
            this.spinChargeScalingB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinChargeScalingB.Properties.DisplayFormat.FormatString = "f1";
            this.spinChargeScalingB.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinChargeScalingB.Properties.EditFormat.FormatString = "f1";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // spinChargeScalingA
            // 
            resources.ApplyResources(this.spinChargeScalingA, "spinChargeScalingA");
            this.spinChargeScalingA.Name = "spinChargeScalingA";
            this.spinChargeScalingA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // spinNumSimulations
            // 
            resources.ApplyResources(this.spinNumSimulations, "spinNumSimulations");
            this.spinNumSimulations.Name = "spinNumSimulations";
            this.spinNumSimulations.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinNumSimulations.Properties.DisplayFormat.FormatString = "N00";
            this.spinNumSimulations.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinNumSimulations.Properties.EditFormat.FormatString = "N00";
            this.spinNumSimulations.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinNumSimulations.Properties.IsFloatValue = false;
            this.spinNumSimulations.Properties.Mask.EditMask = resources.GetString("spinNumSimulations.Properties.Mask.EditMask");
            this.spinNumSimulations.Tag = "NUMBER";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // comboMonitorPoint
            // 
            resources.ApplyResources(this.comboMonitorPoint, "comboMonitorPoint");
            this.comboMonitorPoint.Name = "comboMonitorPoint";
            this.comboMonitorPoint.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboMonitorPoint.Properties.Buttons"))))});
            this.comboMonitorPoint.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboMonitorPoint.EditValueChanged += new System.EventHandler(this.comboMonitorPoint_EditValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // TSChargeWeight
            // 
            this.TSChargeWeight.Controls.Add(this.chartChargeWeight);
            this.TSChargeWeight.Controls.Add(this.panelControl9);
            this.TSChargeWeight.Name = "TSChargeWeight";
            resources.ApplyResources(this.TSChargeWeight, "TSChargeWeight");
            // 
            // chartChargeWeight
            // 
            this.chartChargeWeight.AppearanceNameSerializable = "Light";
            this.chartChargeWeight.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartChargeWeight.CacheToMemory = true;
            this.chartChargeWeight.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            xyDiagram1.AxisX.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            xyDiagram1.AxisX.Title.Text = resources.GetString("resource.Text");
            xyDiagram1.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            xyDiagram1.AxisY.Title.Text = resources.GetString("resource.Text1");
            xyDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.EnableAxisXScrolling = true;
            xyDiagram1.EnableAxisXZooming = true;
            xyDiagram1.EnableAxisYScrolling = true;
            xyDiagram1.EnableAxisYZooming = true;
            this.chartChargeWeight.Diagram = xyDiagram1;
            resources.ApplyResources(this.chartChargeWeight, "chartChargeWeight");
            this.chartChargeWeight.Legend.Name = "Default Legend";
            this.chartChargeWeight.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartChargeWeight.Name = "chartChargeWeight";
            this.chartChargeWeight.PaletteName = "Opulent";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            resources.ApplyResources(pointSeriesLabel1, "pointSeriesLabel1");
            pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.Label = pointSeriesLabel1;
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series1, "series1");
            scatterLineSeriesView1.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series1.View = scatterLineSeriesView1;
            this.chartChargeWeight.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1};
            pointSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartChargeWeight.SeriesTemplate.Label = pointSeriesLabel2;
            this.chartChargeWeight.SeriesTemplate.View = scatterLineSeriesView2;
            resources.ApplyResources(chartTitle1, "chartTitle1");
            this.chartChargeWeight.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            this.chartChargeWeight.CustomDrawSeriesPoint += new DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler(this.chartChargeWeight_CustomDrawSeriesPoint);
            // 
            // panelControl9
            // 
            this.panelControl9.Controls.Add(this.standaloneBarDockControl1);
            resources.ApplyResources(this.panelControl9, "panelControl9");
            this.panelControl9.Name = "panelControl9";
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.CausesValidation = false;
            resources.ApplyResources(this.standaloneBarDockControl1, "standaloneBarDockControl1");
            this.standaloneBarDockControl1.Manager = this.barManager1;
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3,
            this.bar5,
            this.bar6,
            this.bar7,
            this.bar8,
            this.bar9});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories4"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories5"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories6")))});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl3);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl4);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl5);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl6);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl7);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuPrintChargeWeight,
            this.mnuCopyClipboardChargeWeight,
            this.mnuZoomAllChargeWeight,
            this.mnuCheckHoleLabelsChargeWeight,
            this.mnuPrintSeedWaveform,
            this.mnuCopySeedWaveform,
            this.mnuZoomAllSeedWaveform,
            this.mnuPrintCumulativeMean,
            this.mnuCopyCumulativeMean,
            this.mnuZoomAllCumulativeMean,
            this.mnuPrintBlastWaveform,
            this.mnuCopyBlastWaveform,
            this.mnuZoomAllBlastWaveform,
            this.mnuPrintResults,
            this.mnuCopyResults,
            this.mnuZoomAllResults,
            this.mnuPrintSpectrum,
            this.mnuCopySpectrum,
            this.mnuZoomAllSpectrum});
            this.barManager1.MaxItemId = 24;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEdit2,
            this.repositoryItemComboBox1});
            this.barManager1.TransparentEditorsMode = DevExpress.Utils.DefaultBoolean.True;
            // 
            // bar3
            // 
            this.bar3.BarName = "Custom 4";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar3.FloatLocation = new System.Drawing.Point(184, 408);
            this.bar3.FloatSize = new System.Drawing.Size(245, 32);
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintChargeWeight),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyClipboardChargeWeight),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllChargeWeight),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCheckHoleLabelsChargeWeight, true)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DisableClose = true;
            this.bar3.OptionsBar.DisableCustomization = true;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.StandaloneBarDockControl = this.standaloneBarDockControl1;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // mnuPrintChargeWeight
            // 
            resources.ApplyResources(this.mnuPrintChargeWeight, "mnuPrintChargeWeight");
            this.mnuPrintChargeWeight.CategoryGuid = new System.Guid("aa1b8b99-1210-4ef2-a79a-1382f50603e0");
            this.mnuPrintChargeWeight.Id = 0;
            this.mnuPrintChargeWeight.ImageOptions.DisabledImageIndex = 3;
            this.mnuPrintChargeWeight.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrintChargeWeight.ImageOptions.ImageIndex")));
            this.mnuPrintChargeWeight.Name = "mnuPrintChargeWeight";
            this.mnuPrintChargeWeight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPrintChargeWeight_ItemClick);
            // 
            // mnuCopyClipboardChargeWeight
            // 
            resources.ApplyResources(this.mnuCopyClipboardChargeWeight, "mnuCopyClipboardChargeWeight");
            this.mnuCopyClipboardChargeWeight.CategoryGuid = new System.Guid("aa1b8b99-1210-4ef2-a79a-1382f50603e0");
            this.mnuCopyClipboardChargeWeight.Id = 1;
            this.mnuCopyClipboardChargeWeight.ImageOptions.DisabledImageIndex = 1;
            this.mnuCopyClipboardChargeWeight.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCopyClipboardChargeWeight.ImageOptions.ImageIndex")));
            this.mnuCopyClipboardChargeWeight.Name = "mnuCopyClipboardChargeWeight";
            this.mnuCopyClipboardChargeWeight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyClipboardChargeWeight_ItemClick);
            // 
            // mnuZoomAllChargeWeight
            // 
            resources.ApplyResources(this.mnuZoomAllChargeWeight, "mnuZoomAllChargeWeight");
            this.mnuZoomAllChargeWeight.CategoryGuid = new System.Guid("aa1b8b99-1210-4ef2-a79a-1382f50603e0");
            this.mnuZoomAllChargeWeight.Id = 2;
            this.mnuZoomAllChargeWeight.ImageOptions.DisabledImageIndex = 5;
            this.mnuZoomAllChargeWeight.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllChargeWeight.ImageOptions.ImageIndex")));
            this.mnuZoomAllChargeWeight.Name = "mnuZoomAllChargeWeight";
            this.mnuZoomAllChargeWeight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuZoomAllChargeWeight_ItemClick);
            // 
            // mnuCheckHoleLabelsChargeWeight
            // 
            resources.ApplyResources(this.mnuCheckHoleLabelsChargeWeight, "mnuCheckHoleLabelsChargeWeight");
            this.mnuCheckHoleLabelsChargeWeight.CategoryGuid = new System.Guid("aa1b8b99-1210-4ef2-a79a-1382f50603e0");
            this.mnuCheckHoleLabelsChargeWeight.Edit = this.repositoryItemCheckEdit1;
            this.mnuCheckHoleLabelsChargeWeight.EditValue = false;
            this.mnuCheckHoleLabelsChargeWeight.Id = 3;
            this.mnuCheckHoleLabelsChargeWeight.Name = "mnuCheckHoleLabelsChargeWeight";
            this.mnuCheckHoleLabelsChargeWeight.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.CheckedChanged += new System.EventHandler(this.repositoryItemCheckEdit1_CheckedChanged);
            // 
            // bar5
            // 
            this.bar5.BarName = "Custom 6";
            this.bar5.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.bar5.DockCol = 0;
            this.bar5.DockRow = 0;
            this.bar5.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar5.FloatLocation = new System.Drawing.Point(457, 516);
            this.bar5.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintSeedWaveform),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopySeedWaveform),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllSeedWaveform)});
            this.bar5.OptionsBar.AllowDelete = true;
            this.bar5.OptionsBar.AllowQuickCustomization = false;
            this.bar5.OptionsBar.DisableClose = true;
            this.bar5.OptionsBar.DisableCustomization = true;
            this.bar5.OptionsBar.UseWholeRow = true;
            this.bar5.StandaloneBarDockControl = this.standaloneBarDockControl3;
            resources.ApplyResources(this.bar5, "bar5");
            // 
            // mnuPrintSeedWaveform
            // 
            resources.ApplyResources(this.mnuPrintSeedWaveform, "mnuPrintSeedWaveform");
            this.mnuPrintSeedWaveform.CategoryGuid = new System.Guid("6dcc325d-6e77-4c24-bb53-92fd01f4877d");
            this.mnuPrintSeedWaveform.Id = 9;
            this.mnuPrintSeedWaveform.ImageOptions.DisabledImageIndex = 3;
            this.mnuPrintSeedWaveform.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrintSeedWaveform.ImageOptions.ImageIndex")));
            this.mnuPrintSeedWaveform.Name = "mnuPrintSeedWaveform";
            this.mnuPrintSeedWaveform.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPrintSeedWaveform_ItemClick);
            // 
            // mnuCopySeedWaveform
            // 
            resources.ApplyResources(this.mnuCopySeedWaveform, "mnuCopySeedWaveform");
            this.mnuCopySeedWaveform.CategoryGuid = new System.Guid("6dcc325d-6e77-4c24-bb53-92fd01f4877d");
            this.mnuCopySeedWaveform.Id = 10;
            this.mnuCopySeedWaveform.ImageOptions.DisabledImageIndex = 1;
            this.mnuCopySeedWaveform.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCopySeedWaveform.ImageOptions.ImageIndex")));
            this.mnuCopySeedWaveform.Name = "mnuCopySeedWaveform";
            this.mnuCopySeedWaveform.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopySeedWaveform_ItemClick);
            // 
            // mnuZoomAllSeedWaveform
            // 
            resources.ApplyResources(this.mnuZoomAllSeedWaveform, "mnuZoomAllSeedWaveform");
            this.mnuZoomAllSeedWaveform.CategoryGuid = new System.Guid("6dcc325d-6e77-4c24-bb53-92fd01f4877d");
            this.mnuZoomAllSeedWaveform.Id = 11;
            this.mnuZoomAllSeedWaveform.ImageOptions.DisabledImageIndex = 5;
            this.mnuZoomAllSeedWaveform.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllSeedWaveform.ImageOptions.ImageIndex")));
            this.mnuZoomAllSeedWaveform.Name = "mnuZoomAllSeedWaveform";
            this.mnuZoomAllSeedWaveform.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuZoomAllSeedWaveform_ItemClick);
            // 
            // standaloneBarDockControl3
            // 
            this.standaloneBarDockControl3.CausesValidation = false;
            resources.ApplyResources(this.standaloneBarDockControl3, "standaloneBarDockControl3");
            this.standaloneBarDockControl3.Manager = this.barManager1;
            this.standaloneBarDockControl3.Name = "standaloneBarDockControl3";
            // 
            // bar6
            // 
            this.bar6.BarName = "Custom 7";
            this.bar6.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.bar6.DockCol = 0;
            this.bar6.DockRow = 0;
            this.bar6.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar6.FloatLocation = new System.Drawing.Point(199, 395);
            this.bar6.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintCumulativeMean),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyCumulativeMean),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllCumulativeMean)});
            this.bar6.OptionsBar.AllowCollapse = true;
            this.bar6.OptionsBar.AllowDelete = true;
            this.bar6.OptionsBar.AllowQuickCustomization = false;
            this.bar6.OptionsBar.DisableClose = true;
            this.bar6.OptionsBar.DisableCustomization = true;
            this.bar6.OptionsBar.UseWholeRow = true;
            this.bar6.StandaloneBarDockControl = this.standaloneBarDockControl4;
            resources.ApplyResources(this.bar6, "bar6");
            // 
            // mnuPrintCumulativeMean
            // 
            resources.ApplyResources(this.mnuPrintCumulativeMean, "mnuPrintCumulativeMean");
            this.mnuPrintCumulativeMean.CategoryGuid = new System.Guid("a925d363-d568-4ba0-bc3d-e83a8563b4a4");
            this.mnuPrintCumulativeMean.Id = 12;
            this.mnuPrintCumulativeMean.ImageOptions.DisabledImageIndex = 3;
            this.mnuPrintCumulativeMean.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrintCumulativeMean.ImageOptions.ImageIndex")));
            this.mnuPrintCumulativeMean.Name = "mnuPrintCumulativeMean";
            this.mnuPrintCumulativeMean.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPrintCumulativeMean_ItemClick);
            // 
            // mnuCopyCumulativeMean
            // 
            resources.ApplyResources(this.mnuCopyCumulativeMean, "mnuCopyCumulativeMean");
            this.mnuCopyCumulativeMean.CategoryGuid = new System.Guid("a925d363-d568-4ba0-bc3d-e83a8563b4a4");
            this.mnuCopyCumulativeMean.Id = 13;
            this.mnuCopyCumulativeMean.ImageOptions.DisabledImageIndex = 1;
            this.mnuCopyCumulativeMean.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCopyCumulativeMean.ImageOptions.ImageIndex")));
            this.mnuCopyCumulativeMean.Name = "mnuCopyCumulativeMean";
            this.mnuCopyCumulativeMean.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyCumulativeMean_ItemClick);
            // 
            // mnuZoomAllCumulativeMean
            // 
            resources.ApplyResources(this.mnuZoomAllCumulativeMean, "mnuZoomAllCumulativeMean");
            this.mnuZoomAllCumulativeMean.CategoryGuid = new System.Guid("a925d363-d568-4ba0-bc3d-e83a8563b4a4");
            this.mnuZoomAllCumulativeMean.Id = 14;
            this.mnuZoomAllCumulativeMean.ImageOptions.DisabledImageIndex = 5;
            this.mnuZoomAllCumulativeMean.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllCumulativeMean.ImageOptions.ImageIndex")));
            this.mnuZoomAllCumulativeMean.Name = "mnuZoomAllCumulativeMean";
            this.mnuZoomAllCumulativeMean.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuZoomAllCumulativeMean_ItemClick);
            // 
            // standaloneBarDockControl4
            // 
            this.standaloneBarDockControl4.CausesValidation = false;
            resources.ApplyResources(this.standaloneBarDockControl4, "standaloneBarDockControl4");
            this.standaloneBarDockControl4.Manager = this.barManager1;
            this.standaloneBarDockControl4.Name = "standaloneBarDockControl4";
            // 
            // bar7
            // 
            this.bar7.BarName = "Custom 8";
            this.bar7.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.bar7.DockCol = 0;
            this.bar7.DockRow = 0;
            this.bar7.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar7.FloatLocation = new System.Drawing.Point(388, 407);
            this.bar7.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintBlastWaveform),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyBlastWaveform),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllBlastWaveform)});
            this.bar7.OptionsBar.AllowCollapse = true;
            this.bar7.OptionsBar.AllowDelete = true;
            this.bar7.OptionsBar.AllowQuickCustomization = false;
            this.bar7.OptionsBar.DisableClose = true;
            this.bar7.OptionsBar.DisableCustomization = true;
            this.bar7.OptionsBar.UseWholeRow = true;
            this.bar7.StandaloneBarDockControl = this.standaloneBarDockControl5;
            resources.ApplyResources(this.bar7, "bar7");
            // 
            // mnuPrintBlastWaveform
            // 
            resources.ApplyResources(this.mnuPrintBlastWaveform, "mnuPrintBlastWaveform");
            this.mnuPrintBlastWaveform.CategoryGuid = new System.Guid("d51894d9-a8ef-46c6-a71c-90dbb5d68cc9");
            this.mnuPrintBlastWaveform.Id = 15;
            this.mnuPrintBlastWaveform.ImageOptions.DisabledImageIndex = 3;
            this.mnuPrintBlastWaveform.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrintBlastWaveform.ImageOptions.ImageIndex")));
            this.mnuPrintBlastWaveform.Name = "mnuPrintBlastWaveform";
            this.mnuPrintBlastWaveform.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPrintBlastWaveform_ItemClick);
            // 
            // mnuCopyBlastWaveform
            // 
            resources.ApplyResources(this.mnuCopyBlastWaveform, "mnuCopyBlastWaveform");
            this.mnuCopyBlastWaveform.CategoryGuid = new System.Guid("d51894d9-a8ef-46c6-a71c-90dbb5d68cc9");
            this.mnuCopyBlastWaveform.Id = 16;
            this.mnuCopyBlastWaveform.ImageOptions.DisabledImageIndex = 1;
            this.mnuCopyBlastWaveform.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCopyBlastWaveform.ImageOptions.ImageIndex")));
            this.mnuCopyBlastWaveform.Name = "mnuCopyBlastWaveform";
            this.mnuCopyBlastWaveform.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyBlastWaveform_ItemClick);
            // 
            // mnuZoomAllBlastWaveform
            // 
            resources.ApplyResources(this.mnuZoomAllBlastWaveform, "mnuZoomAllBlastWaveform");
            this.mnuZoomAllBlastWaveform.CategoryGuid = new System.Guid("d51894d9-a8ef-46c6-a71c-90dbb5d68cc9");
            this.mnuZoomAllBlastWaveform.Id = 17;
            this.mnuZoomAllBlastWaveform.ImageOptions.DisabledImageIndex = 5;
            this.mnuZoomAllBlastWaveform.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllBlastWaveform.ImageOptions.ImageIndex")));
            this.mnuZoomAllBlastWaveform.Name = "mnuZoomAllBlastWaveform";
            this.mnuZoomAllBlastWaveform.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuZoomAllBlastWaveform_ItemClick);
            // 
            // standaloneBarDockControl5
            // 
            this.standaloneBarDockControl5.CausesValidation = false;
            resources.ApplyResources(this.standaloneBarDockControl5, "standaloneBarDockControl5");
            this.standaloneBarDockControl5.Manager = this.barManager1;
            this.standaloneBarDockControl5.Name = "standaloneBarDockControl5";
            // 
            // bar8
            // 
            this.bar8.BarName = "Custom 9";
            this.bar8.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.bar8.DockCol = 0;
            this.bar8.DockRow = 0;
            this.bar8.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar8.FloatLocation = new System.Drawing.Point(389, 405);
            this.bar8.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintResults),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyResults),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllResults)});
            this.bar8.OptionsBar.AllowCollapse = true;
            this.bar8.OptionsBar.AllowDelete = true;
            this.bar8.OptionsBar.AllowQuickCustomization = false;
            this.bar8.OptionsBar.DisableClose = true;
            this.bar8.OptionsBar.DisableCustomization = true;
            this.bar8.OptionsBar.UseWholeRow = true;
            this.bar8.StandaloneBarDockControl = this.standaloneBarDockControl6;
            resources.ApplyResources(this.bar8, "bar8");
            // 
            // mnuPrintResults
            // 
            resources.ApplyResources(this.mnuPrintResults, "mnuPrintResults");
            this.mnuPrintResults.CategoryGuid = new System.Guid("16459fe6-b67d-4429-ae63-87c8249530b2");
            this.mnuPrintResults.Id = 18;
            this.mnuPrintResults.ImageOptions.DisabledImageIndex = 3;
            this.mnuPrintResults.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrintResults.ImageOptions.ImageIndex")));
            this.mnuPrintResults.Name = "mnuPrintResults";
            this.mnuPrintResults.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPrintResults_ItemClick);
            // 
            // mnuCopyResults
            // 
            resources.ApplyResources(this.mnuCopyResults, "mnuCopyResults");
            this.mnuCopyResults.CategoryGuid = new System.Guid("16459fe6-b67d-4429-ae63-87c8249530b2");
            this.mnuCopyResults.Id = 19;
            this.mnuCopyResults.ImageOptions.DisabledImageIndex = 1;
            this.mnuCopyResults.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCopyResults.ImageOptions.ImageIndex")));
            this.mnuCopyResults.Name = "mnuCopyResults";
            this.mnuCopyResults.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyResults_ItemClick);
            // 
            // mnuZoomAllResults
            // 
            resources.ApplyResources(this.mnuZoomAllResults, "mnuZoomAllResults");
            this.mnuZoomAllResults.CategoryGuid = new System.Guid("16459fe6-b67d-4429-ae63-87c8249530b2");
            this.mnuZoomAllResults.Id = 20;
            this.mnuZoomAllResults.ImageOptions.DisabledImageIndex = 5;
            this.mnuZoomAllResults.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllResults.ImageOptions.ImageIndex")));
            this.mnuZoomAllResults.Name = "mnuZoomAllResults";
            this.mnuZoomAllResults.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuZoomAllResults_ItemClick);
            // 
            // standaloneBarDockControl6
            // 
            this.standaloneBarDockControl6.CausesValidation = false;
            resources.ApplyResources(this.standaloneBarDockControl6, "standaloneBarDockControl6");
            this.standaloneBarDockControl6.Manager = this.barManager1;
            this.standaloneBarDockControl6.Name = "standaloneBarDockControl6";
            // 
            // bar9
            // 
            this.bar9.BarName = "Custom 10";
            this.bar9.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.bar9.DockCol = 0;
            this.bar9.DockRow = 0;
            this.bar9.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar9.FloatLocation = new System.Drawing.Point(264, 404);
            this.bar9.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintSpectrum),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopySpectrum),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllSpectrum)});
            this.bar9.OptionsBar.AllowQuickCustomization = false;
            this.bar9.OptionsBar.AllowRename = true;
            this.bar9.OptionsBar.DisableClose = true;
            this.bar9.OptionsBar.DisableCustomization = true;
            this.bar9.OptionsBar.UseWholeRow = true;
            this.bar9.StandaloneBarDockControl = this.standaloneBarDockControl7;
            resources.ApplyResources(this.bar9, "bar9");
            // 
            // mnuPrintSpectrum
            // 
            resources.ApplyResources(this.mnuPrintSpectrum, "mnuPrintSpectrum");
            this.mnuPrintSpectrum.CategoryGuid = new System.Guid("0db436fe-2275-4d19-beac-a51eb77125b2");
            this.mnuPrintSpectrum.Id = 21;
            this.mnuPrintSpectrum.ImageOptions.DisabledImageIndex = 3;
            this.mnuPrintSpectrum.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrintSpectrum.ImageOptions.ImageIndex")));
            this.mnuPrintSpectrum.Name = "mnuPrintSpectrum";
            this.mnuPrintSpectrum.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPrintSpectrum_ItemClick);
            // 
            // mnuCopySpectrum
            // 
            resources.ApplyResources(this.mnuCopySpectrum, "mnuCopySpectrum");
            this.mnuCopySpectrum.CategoryGuid = new System.Guid("0db436fe-2275-4d19-beac-a51eb77125b2");
            this.mnuCopySpectrum.Id = 22;
            this.mnuCopySpectrum.ImageOptions.DisabledImageIndex = 1;
            this.mnuCopySpectrum.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCopySpectrum.ImageOptions.ImageIndex")));
            this.mnuCopySpectrum.Name = "mnuCopySpectrum";
            this.mnuCopySpectrum.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopySpectrum_ItemClick);
            // 
            // mnuZoomAllSpectrum
            // 
            resources.ApplyResources(this.mnuZoomAllSpectrum, "mnuZoomAllSpectrum");
            this.mnuZoomAllSpectrum.CategoryGuid = new System.Guid("0db436fe-2275-4d19-beac-a51eb77125b2");
            this.mnuZoomAllSpectrum.Id = 23;
            this.mnuZoomAllSpectrum.ImageOptions.DisabledImageIndex = 5;
            this.mnuZoomAllSpectrum.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllSpectrum.ImageOptions.ImageIndex")));
            this.mnuZoomAllSpectrum.Name = "mnuZoomAllSpectrum";
            this.mnuZoomAllSpectrum.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuZoomAllSpectrum_ItemClick);
            // 
            // standaloneBarDockControl7
            // 
            this.standaloneBarDockControl7.CausesValidation = false;
            resources.ApplyResources(this.standaloneBarDockControl7, "standaloneBarDockControl7");
            this.standaloneBarDockControl7.Manager = this.barManager1;
            this.standaloneBarDockControl7.Name = "standaloneBarDockControl7";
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
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Copy.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Copy_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_Print.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_Print_disabled.png");
            this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_ZoomArea.png");
            this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_ZoomArea_disabled.png");
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // TSSeedWaveform
            // 
            this.TSSeedWaveform.Controls.Add(this.chartSeedWaveform);
            this.TSSeedWaveform.Controls.Add(this.panelControl4);
            this.TSSeedWaveform.Controls.Add(this.panelControl3);
            this.TSSeedWaveform.Name = "TSSeedWaveform";
            resources.ApplyResources(this.TSSeedWaveform, "TSSeedWaveform");
            // 
            // chartSeedWaveform
            // 
            this.chartSeedWaveform.AppearanceNameSerializable = "Light";
            this.chartSeedWaveform.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartSeedWaveform.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            swiftPlotDiagram1.AxisX.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font2")));
            swiftPlotDiagram1.AxisX.Title.Text = resources.GetString("resource.Text2");
            swiftPlotDiagram1.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram1.AxisY.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font3")));
            swiftPlotDiagram1.AxisY.Title.Text = resources.GetString("resource.Text3");
            swiftPlotDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram1.EnableAxisXScrolling = true;
            swiftPlotDiagram1.EnableAxisXZooming = true;
            swiftPlotDiagram1.EnableAxisYScrolling = true;
            swiftPlotDiagram1.EnableAxisYZooming = true;
            this.chartSeedWaveform.Diagram = swiftPlotDiagram1;
            resources.ApplyResources(this.chartSeedWaveform, "chartSeedWaveform");
            this.chartSeedWaveform.Legend.Name = "Default Legend";
            this.chartSeedWaveform.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartSeedWaveform.Name = "chartSeedWaveform";
            this.chartSeedWaveform.PaletteName = "Oriel";
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            resources.ApplyResources(series2, "series2");
            series2.View = swiftPlotSeriesView1;
            this.chartSeedWaveform.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series2};
            this.chartSeedWaveform.SeriesTemplate.View = swiftPlotSeriesView2;
            resources.ApplyResources(chartTitle2, "chartTitle2");
            this.chartSeedWaveform.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle2});
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.standaloneBarDockControl3);
            resources.ApplyResources(this.panelControl4, "panelControl4");
            this.panelControl4.Name = "panelControl4";
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.labelWaveformTimeStep);
            this.panelControl3.Controls.Add(this.btnCalculateStep);
            this.panelControl3.Controls.Add(this.btnSelectWaveformFile);
            this.panelControl3.Controls.Add(this.labelSeedWaveFormFileName);
            this.panelControl3.Controls.Add(this.labelControl4);
            this.panelControl3.Controls.Add(this.labelControl3);
            resources.ApplyResources(this.panelControl3, "panelControl3");
            this.panelControl3.Name = "panelControl3";
            // 
            // labelWaveformTimeStep
            // 
            this.labelWaveformTimeStep.Appearance.Options.UseTextOptions = true;
            this.labelWaveformTimeStep.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelWaveformTimeStep, "labelWaveformTimeStep");
            this.labelWaveformTimeStep.Name = "labelWaveformTimeStep";
            // 
            // btnCalculateStep
            // 
            resources.ApplyResources(this.btnCalculateStep, "btnCalculateStep");
            this.btnCalculateStep.Name = "btnCalculateStep";
            this.btnCalculateStep.Click += new System.EventHandler(this.btnCalculateStep_Click);
            // 
            // btnSelectWaveformFile
            // 
            resources.ApplyResources(this.btnSelectWaveformFile, "btnSelectWaveformFile");
            this.btnSelectWaveformFile.Name = "btnSelectWaveformFile";
            this.btnSelectWaveformFile.Click += new System.EventHandler(this.btnSetWaveformFile_Click);
            // 
            // labelSeedWaveFormFileName
            // 
            this.labelSeedWaveFormFileName.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.labelSeedWaveFormFileName.Appearance.Options.UseForeColor = true;
            this.labelSeedWaveFormFileName.Appearance.Options.UseTextOptions = true;
            this.labelSeedWaveFormFileName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelSeedWaveFormFileName, "labelSeedWaveFormFileName");
            this.labelSeedWaveFormFileName.Name = "labelSeedWaveFormFileName";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // TSCumulativeMean
            // 
            this.TSCumulativeMean.Controls.Add(this.chartCumulativeMean);
            this.TSCumulativeMean.Controls.Add(this.panelControl5);
            this.TSCumulativeMean.Name = "TSCumulativeMean";
            resources.ApplyResources(this.TSCumulativeMean, "TSCumulativeMean");
            // 
            // chartCumulativeMean
            // 
            this.chartCumulativeMean.AppearanceNameSerializable = "Light";
            this.chartCumulativeMean.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartCumulativeMean.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            swiftPlotDiagram2.AxisX.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font4")));
            swiftPlotDiagram2.AxisX.Title.Text = resources.GetString("resource.Text4");
            swiftPlotDiagram2.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram2.AxisX.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram2.AxisY.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font5")));
            swiftPlotDiagram2.AxisY.Title.Text = resources.GetString("resource.Text5");
            swiftPlotDiagram2.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram2.AxisY.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram2.EnableAxisXScrolling = true;
            swiftPlotDiagram2.EnableAxisXZooming = true;
            swiftPlotDiagram2.EnableAxisYScrolling = true;
            swiftPlotDiagram2.EnableAxisYZooming = true;
            this.chartCumulativeMean.Diagram = swiftPlotDiagram2;
            resources.ApplyResources(this.chartCumulativeMean, "chartCumulativeMean");
            this.chartCumulativeMean.Legend.Name = "Default Legend";
            this.chartCumulativeMean.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartCumulativeMean.Name = "chartCumulativeMean";
            this.chartCumulativeMean.PaletteName = "Opulent";
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            resources.ApplyResources(series3, "series3");
            series3.View = swiftPlotSeriesView3;
            this.chartCumulativeMean.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series3};
            swiftPlotSeriesView4.LineStyle.Thickness = 2;
            this.chartCumulativeMean.SeriesTemplate.View = swiftPlotSeriesView4;
            resources.ApplyResources(chartTitle3, "chartTitle3");
            this.chartCumulativeMean.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle3});
            // 
            // panelControl5
            // 
            this.panelControl5.Controls.Add(this.standaloneBarDockControl4);
            resources.ApplyResources(this.panelControl5, "panelControl5");
            this.panelControl5.Name = "panelControl5";
            // 
            // TSBlastWaveform
            // 
            this.TSBlastWaveform.Controls.Add(this.chartBlastWaveform);
            this.TSBlastWaveform.Controls.Add(this.panelControl11);
            this.TSBlastWaveform.Controls.Add(this.panelControl6);
            this.TSBlastWaveform.Name = "TSBlastWaveform";
            resources.ApplyResources(this.TSBlastWaveform, "TSBlastWaveform");
            // 
            // chartBlastWaveform
            // 
            this.chartBlastWaveform.AppearanceNameSerializable = "Light";
            this.chartBlastWaveform.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartBlastWaveform.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            swiftPlotDiagram3.AxisX.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font6")));
            swiftPlotDiagram3.AxisX.Title.Text = resources.GetString("resource.Text6");
            swiftPlotDiagram3.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram3.AxisX.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram3.AxisY.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font7")));
            swiftPlotDiagram3.AxisY.Title.Text = resources.GetString("resource.Text7");
            swiftPlotDiagram3.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram3.AxisY.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram3.EnableAxisXScrolling = true;
            swiftPlotDiagram3.EnableAxisXZooming = true;
            swiftPlotDiagram3.EnableAxisYScrolling = true;
            swiftPlotDiagram3.EnableAxisYZooming = true;
            this.chartBlastWaveform.Diagram = swiftPlotDiagram3;
            resources.ApplyResources(this.chartBlastWaveform, "chartBlastWaveform");
            this.chartBlastWaveform.Legend.Name = "Default Legend";
            this.chartBlastWaveform.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartBlastWaveform.Name = "chartBlastWaveform";
            this.chartBlastWaveform.PaletteName = "Opulent";
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            resources.ApplyResources(series4, "series4");
            series4.View = swiftPlotSeriesView5;
            series5.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            resources.ApplyResources(series5, "series5");
            series5.View = swiftPlotSeriesView6;
            series6.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            resources.ApplyResources(series6, "series6");
            series6.View = swiftPlotSeriesView7;
            this.chartBlastWaveform.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series4,
        series5,
        series6};
            swiftPlotSeriesView8.LineStyle.Thickness = 2;
            this.chartBlastWaveform.SeriesTemplate.View = swiftPlotSeriesView8;
            resources.ApplyResources(chartTitle4, "chartTitle4");
            this.chartBlastWaveform.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle4});
            // 
            // panelControl11
            // 
            this.panelControl11.Controls.Add(this.groupControl2);
            this.panelControl11.Controls.Add(this.checkBlastWaveformLegend);
            resources.ApplyResources(this.panelControl11, "panelControl11");
            this.panelControl11.Name = "panelControl11";
            // 
            // groupControl2
            // 
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Controls.Add(this.checkBlastWaveformMaxEnvelope);
            this.groupControl2.Controls.Add(this.checkBlastWaveformAvgEnvelope);
            this.groupControl2.Controls.Add(this.checkBlastWaveformFirstSimulation);
            this.groupControl2.Name = "groupControl2";
            // 
            // checkBlastWaveformMaxEnvelope
            // 
            resources.ApplyResources(this.checkBlastWaveformMaxEnvelope, "checkBlastWaveformMaxEnvelope");
            this.checkBlastWaveformMaxEnvelope.MenuManager = this.barManager1;
            this.checkBlastWaveformMaxEnvelope.Name = "checkBlastWaveformMaxEnvelope";
            this.checkBlastWaveformMaxEnvelope.Properties.Caption = resources.GetString("checkBlastWaveformMaxEnvelope.Properties.Caption");
            this.checkBlastWaveformMaxEnvelope.CheckedChanged += new System.EventHandler(this.checkBlastWaveformMaxEnvelope_CheckedChanged);
            // 
            // checkBlastWaveformAvgEnvelope
            // 
            resources.ApplyResources(this.checkBlastWaveformAvgEnvelope, "checkBlastWaveformAvgEnvelope");
            this.checkBlastWaveformAvgEnvelope.MenuManager = this.barManager1;
            this.checkBlastWaveformAvgEnvelope.Name = "checkBlastWaveformAvgEnvelope";
            this.checkBlastWaveformAvgEnvelope.Properties.Caption = resources.GetString("checkBlastWaveformAvgEnvelope.Properties.Caption");
            this.checkBlastWaveformAvgEnvelope.CheckedChanged += new System.EventHandler(this.checkBlastWaveformAvgEnvelope_CheckedChanged);
            // 
            // checkBlastWaveformFirstSimulation
            // 
            resources.ApplyResources(this.checkBlastWaveformFirstSimulation, "checkBlastWaveformFirstSimulation");
            this.checkBlastWaveformFirstSimulation.MenuManager = this.barManager1;
            this.checkBlastWaveformFirstSimulation.Name = "checkBlastWaveformFirstSimulation";
            this.checkBlastWaveformFirstSimulation.Properties.Caption = resources.GetString("checkBlastWaveformFirstSimulation.Properties.Caption");
            this.checkBlastWaveformFirstSimulation.CheckedChanged += new System.EventHandler(this.checkBlastWaveformVectorSum_CheckedChanged);
            // 
            // checkBlastWaveformLegend
            // 
            resources.ApplyResources(this.checkBlastWaveformLegend, "checkBlastWaveformLegend");
            this.checkBlastWaveformLegend.MenuManager = this.barManager1;
            this.checkBlastWaveformLegend.Name = "checkBlastWaveformLegend";
            this.checkBlastWaveformLegend.Properties.Caption = resources.GetString("checkBlastWaveformLegend.Properties.Caption");
            this.checkBlastWaveformLegend.CheckedChanged += new System.EventHandler(this.checkBlastWaveformLegend_CheckedChanged);
            // 
            // panelControl6
            // 
            this.panelControl6.Controls.Add(this.standaloneBarDockControl5);
            resources.ApplyResources(this.panelControl6, "panelControl6");
            this.panelControl6.Name = "panelControl6";
            // 
            // TSResultsGraph
            // 
            this.TSResultsGraph.Controls.Add(this.chartResults);
            this.TSResultsGraph.Controls.Add(this.panelControl12);
            this.TSResultsGraph.Controls.Add(this.panelControl7);
            this.TSResultsGraph.Name = "TSResultsGraph";
            resources.ApplyResources(this.TSResultsGraph, "TSResultsGraph");
            this.TSResultsGraph.VisibleChanged += new System.EventHandler(this.TSResultsGraph_VisibleChanged);
            // 
            // chartResults
            // 
            this.chartResults.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartResults.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            xyDiagram2.AxisX.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font8")));
            xyDiagram2.AxisX.Title.Text = resources.GetString("resource.Text8");
            xyDiagram2.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram2.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram2.AxisY.Label.TextPattern = "{V:F0}";
            xyDiagram2.AxisY.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font9")));
            xyDiagram2.AxisY.Title.Text = resources.GetString("resource.Text9");
            xyDiagram2.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram2.AxisY.VisibleInPanesSerializable = "-1";
            this.chartResults.Diagram = xyDiagram2;
            resources.ApplyResources(this.chartResults, "chartResults");
            this.chartResults.Legend.Name = "Default Legend";
            this.chartResults.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartResults.Name = "chartResults";
            sideBySideBarSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series7.Label = sideBySideBarSeriesLabel1;
            series7.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series7, "series7");
            pointSeriesLabel3.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series8.Label = pointSeriesLabel3;
            series8.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series8, "series8");
            lineSeriesView1.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series8.View = lineSeriesView1;
            series8.Visible = false;
            series9.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel4.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series9.Label = pointSeriesLabel4;
            series9.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series9, "series9");
            lineSeriesView2.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series9.View = lineSeriesView2;
            series9.Visible = false;
            this.chartResults.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series7,
        series8,
        series9};
            sideBySideBarSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartResults.SeriesTemplate.Label = sideBySideBarSeriesLabel2;
            resources.ApplyResources(chartTitle5, "chartTitle5");
            this.chartResults.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle5});
            // 
            // panelControl12
            // 
            this.panelControl12.Controls.Add(this.radioGroupPressureDisplay);
            this.panelControl12.Controls.Add(this.groupHistogramType);
            this.panelControl12.Controls.Add(this.groupControl3);
            this.panelControl12.Controls.Add(this.groupControl5);
            resources.ApplyResources(this.panelControl12, "panelControl12");
            this.panelControl12.Name = "panelControl12";
            // 
            // radioGroupPressureDisplay
            // 
            resources.ApplyResources(this.radioGroupPressureDisplay, "radioGroupPressureDisplay");
            this.radioGroupPressureDisplay.MenuManager = this.barManager1;
            this.radioGroupPressureDisplay.Name = "radioGroupPressureDisplay";
            this.radioGroupPressureDisplay.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupPressureDisplay.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupPressureDisplay.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupPressureDisplay.Properties.Columns = 1;
            this.radioGroupPressureDisplay.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupPressureDisplay.Properties.Items"), resources.GetString("radioGroupPressureDisplay.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupPressureDisplay.Properties.Items2"), resources.GetString("radioGroupPressureDisplay.Properties.Items3"))});
            this.radioGroupPressureDisplay.SelectedIndexChanged += new System.EventHandler(this.radioGroupPressureDisplay_SelectedIndexChanged);
            // 
            // groupHistogramType
            // 
            resources.ApplyResources(this.groupHistogramType, "groupHistogramType");
            this.groupHistogramType.Controls.Add(this.checkResultsLine);
            this.groupHistogramType.Controls.Add(this.checkResultsHistogram);
            this.groupHistogramType.Name = "groupHistogramType";
            // 
            // checkResultsLine
            // 
            resources.ApplyResources(this.checkResultsLine, "checkResultsLine");
            this.checkResultsLine.MenuManager = this.barManager1;
            this.checkResultsLine.Name = "checkResultsLine";
            this.checkResultsLine.Properties.Caption = resources.GetString("checkResultsLine.Properties.Caption");
            this.checkResultsLine.CheckedChanged += new System.EventHandler(this.checkResultsLine_CheckedChanged);
            // 
            // checkResultsHistogram
            // 
            resources.ApplyResources(this.checkResultsHistogram, "checkResultsHistogram");
            this.checkResultsHistogram.MenuManager = this.barManager1;
            this.checkResultsHistogram.Name = "checkResultsHistogram";
            this.checkResultsHistogram.Properties.Caption = resources.GetString("checkResultsHistogram.Properties.Caption");
            this.checkResultsHistogram.CheckedChanged += new System.EventHandler(this.checkResultsHistogram_CheckedChanged);
            // 
            // groupControl3
            // 
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.Controls.Add(this.spinCustomBinResolution);
            this.groupControl3.Controls.Add(this.rgBinResolution);
            this.groupControl3.Name = "groupControl3";
            // 
            // spinCustomBinResolution
            // 
            resources.ApplyResources(this.spinCustomBinResolution, "spinCustomBinResolution");
            this.spinCustomBinResolution.MenuManager = this.barManager1;
            this.spinCustomBinResolution.Name = "spinCustomBinResolution";
            this.spinCustomBinResolution.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinCustomBinResolution.Properties.DisplayFormat.FormatString = "f3";
            this.spinCustomBinResolution.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinCustomBinResolution.Properties.EditFormat.FormatString = "f3";
            this.spinCustomBinResolution.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinCustomBinResolution.Properties.Mask.EditMask = resources.GetString("spinCustomBinResolution.Properties.Mask.EditMask");
            this.spinCustomBinResolution.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.spinCustomBinResolution.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.spinCustomBinResolution.EditValueChanged += new System.EventHandler(this.spinCustomBinResolution_EditValueChanged);
            // 
            // rgBinResolution
            // 
            resources.ApplyResources(this.rgBinResolution, "rgBinResolution");
            this.rgBinResolution.MenuManager = this.barManager1;
            this.rgBinResolution.Name = "rgBinResolution";
            this.rgBinResolution.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgBinResolution.Properties.Appearance.Options.UseBackColor = true;
            this.rgBinResolution.Properties.Columns = 1;
            this.rgBinResolution.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgBinResolution.Properties.Items"), resources.GetString("rgBinResolution.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgBinResolution.Properties.Items2"), resources.GetString("rgBinResolution.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgBinResolution.Properties.Items4"), resources.GetString("rgBinResolution.Properties.Items5")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgBinResolution.Properties.Items6"), resources.GetString("rgBinResolution.Properties.Items7")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgBinResolution.Properties.Items8"), resources.GetString("rgBinResolution.Properties.Items9")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgBinResolution.Properties.Items10"), resources.GetString("rgBinResolution.Properties.Items11")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgBinResolution.Properties.Items12"), resources.GetString("rgBinResolution.Properties.Items13"))});
            this.rgBinResolution.SelectedIndexChanged += new System.EventHandler(this.rgBinResolution_SelectedIndexChanged);
            // 
            // groupControl5
            // 
            resources.ApplyResources(this.groupControl5, "groupControl5");
            this.groupControl5.Controls.Add(this.radioGraphView);
            this.groupControl5.Name = "groupControl5";
            // 
            // radioGraphView
            // 
            resources.ApplyResources(this.radioGraphView, "radioGraphView");
            this.radioGraphView.MenuManager = this.barManager1;
            this.radioGraphView.Name = "radioGraphView";
            this.radioGraphView.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGraphView.Properties.Appearance.Options.UseBackColor = true;
            this.radioGraphView.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGraphView.Properties.Columns = 1;
            this.radioGraphView.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGraphView.Properties.Items"), resources.GetString("radioGraphView.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGraphView.Properties.Items2"), resources.GetString("radioGraphView.Properties.Items3"))});
            this.radioGraphView.SelectedIndexChanged += new System.EventHandler(this.radioGraphView_SelectedIndexChanged);
            // 
            // panelControl7
            // 
            this.panelControl7.Controls.Add(this.standaloneBarDockControl6);
            resources.ApplyResources(this.panelControl7, "panelControl7");
            this.panelControl7.Name = "panelControl7";
            // 
            // TSSpectrum
            // 
            this.TSSpectrum.Controls.Add(this.chartSpectrum);
            this.TSSpectrum.Controls.Add(this.panelControl8);
            this.TSSpectrum.Name = "TSSpectrum";
            resources.ApplyResources(this.TSSpectrum, "TSSpectrum");
            // 
            // chartSpectrum
            // 
            this.chartSpectrum.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartSpectrum.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            swiftPlotDiagram4.AxisX.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font10")));
            swiftPlotDiagram4.AxisX.Title.Text = resources.GetString("resource.Text10");
            swiftPlotDiagram4.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram4.AxisX.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram4.AxisY.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font11")));
            swiftPlotDiagram4.AxisY.Title.Text = resources.GetString("resource.Text11");
            swiftPlotDiagram4.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram4.AxisY.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram4.EnableAxisXScrolling = true;
            swiftPlotDiagram4.EnableAxisXZooming = true;
            swiftPlotDiagram4.EnableAxisYScrolling = true;
            swiftPlotDiagram4.EnableAxisYZooming = true;
            this.chartSpectrum.Diagram = swiftPlotDiagram4;
            resources.ApplyResources(this.chartSpectrum, "chartSpectrum");
            this.chartSpectrum.Legend.Name = "Default Legend";
            this.chartSpectrum.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartSpectrum.Name = "chartSpectrum";
            series10.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            resources.ApplyResources(series10, "series10");
            series10.View = swiftPlotSeriesView9;
            this.chartSpectrum.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series10};
            swiftPlotSeriesView10.LineStyle.Thickness = 2;
            this.chartSpectrum.SeriesTemplate.View = swiftPlotSeriesView10;
            resources.ApplyResources(chartTitle6, "chartTitle6");
            this.chartSpectrum.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle6});
            // 
            // panelControl8
            // 
            this.panelControl8.Controls.Add(this.standaloneBarDockControl7);
            resources.ApplyResources(this.panelControl8, "panelControl8");
            this.panelControl8.Name = "panelControl8";
            // 
            // TSError
            // 
            this.TSError.Controls.Add(this.labelErrorReason);
            this.TSError.Controls.Add(this.labelControl14);
            this.TSError.Controls.Add(this.labelControl13);
            this.TSError.Name = "TSError";
            resources.ApplyResources(this.TSError, "TSError");
            // 
            // labelErrorReason
            // 
            this.labelErrorReason.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelErrorReason.Appearance.Font")));
            this.labelErrorReason.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.labelErrorReason.Appearance.Options.UseFont = true;
            this.labelErrorReason.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.labelErrorReason, "labelErrorReason");
            this.labelErrorReason.Name = "labelErrorReason";
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl14.Appearance.Font")));
            this.labelControl14.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl14, "labelControl14");
            this.labelControl14.Name = "labelControl14";
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl13.Appearance.Font")));
            this.labelControl13.Appearance.Options.UseFont = true;
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl13.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelControl13, "labelControl13");
            this.labelControl13.Name = "labelControl13";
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
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // labelReadingDataStatus
            // 
            this.labelReadingDataStatus.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelReadingDataStatus.Appearance.Font")));
            this.labelReadingDataStatus.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelReadingDataStatus, "labelReadingDataStatus");
            this.labelReadingDataStatus.Name = "labelReadingDataStatus";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelReadingDataStatus);
            this.panelControl1.Controls.Add(this.btnClose);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // panelControl10
            // 
            this.panelControl10.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl10.Controls.Add(this.xtraTabControl1);
            resources.ApplyResources(this.panelControl10, "panelControl10");
            this.panelControl10.Name = "panelControl10";
            // 
            // frmLocalAirblastPrediction
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl10);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLocalAirblastPrediction";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLocalAirblastPrediction_FormClosing);
            this.Load += new System.EventHandler(this.frmLocalAirblastPrediction_Load);
            this.Shown += new System.EventHandler(this.frmLocalAirblastPrediction_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.TSSetup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelMonitorPointData)).EndInit();
            this.panelMonitorPointData.ResumeLayout(false);
            this.panelMonitorPointData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkDelayScatter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinDesignSpacing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinCoefVariation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinPWaveVelocity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinChargeScalingB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinChargeScalingA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinNumSimulations.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboMonitorPoint.Properties)).EndInit();
            this.TSChargeWeight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartChargeWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl9)).EndInit();
            this.panelControl9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            this.TSSeedWaveform.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartSeedWaveform)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            this.TSCumulativeMean.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCumulativeMean)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            this.TSBlastWaveform.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartBlastWaveform)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl11)).EndInit();
            this.panelControl11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastWaveformMaxEnvelope.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastWaveformAvgEnvelope.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastWaveformFirstSimulation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastWaveformLegend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            this.panelControl6.ResumeLayout(false);
            this.TSResultsGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl12)).EndInit();
            this.panelControl12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupPressureDisplay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupHistogramType)).EndInit();
            this.groupHistogramType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkResultsLine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkResultsHistogram.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinCustomBinResolution.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgBinResolution.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGraphView.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
            this.panelControl7.ResumeLayout(false);
            this.TSSpectrum.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartSpectrum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
            this.panelControl8.ResumeLayout(false);
            this.TSError.ResumeLayout(false);
            this.TSError.PerformLayout();
            this.TSCalculating.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoCalculating.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelCalculating)).EndInit();
            this.panelCalculating.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl10)).EndInit();
            this.panelControl10.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
