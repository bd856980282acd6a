/*
 * Runs a local blast vibration prediction for one monitor point of a blast and shows its inputs
 * and results on tabs. Execute attaches the blast and shows the form modally. Load checks the
 * blast's complexity and sets unit labels. Shown fills the monitor point list, plots charge weight
 * and scaled distance against firing time, reads the seed waveform and chooses the working folder.
 * Before a calculation, SaveScreenData copies the on-screen parameters into the monitor point's
 * model data, SetupCalculation deletes old text files and checks for the engine, and
 * WriteDataFiles writes LINKLIST, BPARAMS and SEEDS into that folder. UpdateEnableState and
 * CalculationError keep the tabs in line with the state flags.
 */
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Application = System.Windows.Forms.Application;

namespace Galmevo.SPCommon.Vibration
{
    public partial class frmLocalVibrationPrediction : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Always returns true, whatever the user does in the dialog. The blast must be assigned
        /// before ShowDialog because the Load handler dereferences _Blast without a null check. The
        /// using block disposes the form once the dialog closes.
        /// </summary>
        public static bool Execute(IWin32Window owner, SPBlast blast, bool writeAllWaveforms)
        {
            //Show the Vibration Predicition form
            using (frmLocalVibrationPrediction dlg = new frmLocalVibrationPrediction())
            {
                dlg._Blast = blast;
                dlg._WriteAllWaveforms = writeAllWaveforms;
                dlg.ShowDialog(owner);

                return true;
            }
        }

        /// <summary>
        /// There are 304.8 mm in a foot, so multiplying 304.8 by this factor gives 1.0.
        /// </summary>
        private const double MMToFT = 1.0 / 304.8;  //Convert mm to ft/s
        /// <summary>
        /// Feet per metre, so 10 m times this factor gives about 32.81 ft.
        /// </summary>
        private const double MToFT = 3.280839895013124; //Convert m to ft
        /// <summary>
        /// Pounds per kilogram, so 10 kg times this factor gives 22.05 lb.
        /// </summary>
        private const double KGToLB = 2.205;
        private const double ISDToImp = 0.452605;

        /// <summary>
        /// Shown sets this to the executable's folder plus SUBFOLDER. SetupCalculation looks for
        /// VIBMONTE.EXE here.
        /// </summary>
        private string _VibApplicationDir = "";
        /// <summary>
        /// Folder that receives the engine's input and result files. It always ends with a path
        /// delimiter, because the file names are appended to it directly.
        /// </summary>
        private string _WorkingDir = "";
        /// <summary>
        /// The trailing backslash lets this be appended to a folder path and still yield a folder
        /// path.
        /// </summary>
        private readonly string SUBFOLDER = "VibCalc\\";
        private const int MAX_HISTOGRAM_BINS = 50;

        /// <summary>
        /// Set by Execute before the form is shown. Load, CalculateChargeWeight and WriteDataFiles
        /// all read it.
        /// </summary>
        private SPBlast _Blast;
        /// <summary>
        /// Stays null when the blast has no monitor points. SaveScreenData then does nothing,
        /// CalculateChargeWeight plots no scaled distances, and the scaled distance and seed
        /// waveform tabs are hidden.
        /// </summary>
        private SPMonitorPointClass _SelectedMonitorPoint;
        /// <summary>
        /// When false, UpdateEnableState hides the cumulative mean, blast waveform, results and
        /// spectrum tabs. CalculationError clears it.
        /// </summary>
        private bool _CalculationsOK;
        /// <summary>
        /// While true, the blast waveform tab stays hidden even if the calculations succeeded.
        /// </summary>
        private bool _Refreshing;
        /// <summary>
        /// When true, both Load and Shown return before touching the blast or the charts.
        /// </summary>
        private bool _TransCheck;
        private string _QuantityName = "vppv";
        /// <summary>
        /// Written as the last field of BPARAMS.TXT with six decimals and saved as VIB_SeedStep by
        /// SaveScreenData.
        /// </summary>
        private double _WaveformTimeStep = 0;
        private double _PPScale = 1.0;
        /// <summary>
        /// Load replaces this with "mm/s" or "ft/s" depending on the unit system.
        /// </summary>
        private string _UnitPPStr = "mm/s";
        private double _PredictedAvePPV = 0;
        private double _PredictedStdDev = 0;
        private List<double> _MonteResultArray; 
        private double _MonteMinValue;
        private double _MonteMaxValue;
        private List<double> _MonteCumulArray;
        private List<WaveformRecord> _BlastWaveform;
        private List<SpectrumRecord> _SpectrumResults;
        /// <summary>
        /// Created in Load around memoCalculating, so text written through it appears on the
        /// calculating tab.
        /// </summary>
        private TextBoxStreamWriter _ConsoleOut;
        private System.IO.TextWriter _StdOut;
        /// <summary>
        /// Created in the constructor. Load uses it to remember the form's position and size.
        /// </summary>
        private readonly UserInterfacePrefsMgr _UIPrefs;
        private bool _WarnedLongSeed;
        /// <summary>
        /// Set by Execute from its writeAllWaveforms argument.
        /// </summary>
        private bool _WriteAllWaveforms;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage TSSetup;
        private DevExpress.XtraTab.XtraTabPage TSChargeWeight;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraTab.XtraTabPage TSScaleDistance;
        private DevExpress.XtraTab.XtraTabPage TSSeedWaveform;
        private DevExpress.XtraTab.XtraTabPage TSCumulativeMean;
        private DevExpress.XtraTab.XtraTabPage TSBlastWaveform;
        private DevExpress.XtraTab.XtraTabPage TSResultsGraph;
        private DevExpress.XtraTab.XtraTabPage TSSpectrum;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem mnuPrintChargeWeight;
        private DevExpress.XtraBars.BarButtonItem mnuCopyClipboardChargeWeight;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllChargeWeight;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.LabelControl labelPPVResult;
        private DevExpress.XtraEditors.LabelControl labelResult;
        private DevExpress.XtraEditors.PanelControl panelMonitorPointData;
        private DevExpress.XtraEditors.SimpleButton btnCalculate;
        private DevExpress.XtraEditors.SimpleButton btnSpacingFromBlast;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        public DevExpress.XtraEditors.CheckEdit checkBlastholeScreening;
        public DevExpress.XtraEditors.CheckEdit checkRandomFluctuation;
        public DevExpress.XtraEditors.CheckEdit checkDelayScatter;
        public DevExpress.XtraEditors.SpinEdit spinDesignSpacing;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        public DevExpress.XtraEditors.SpinEdit spinCoefVariation;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        public DevExpress.XtraEditors.SpinEdit spinPWaveVelocity;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        public DevExpress.XtraEditors.SpinEdit spinChargeScalingB;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        public DevExpress.XtraEditors.SpinEdit spinChargeScalingA;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        public DevExpress.XtraEditors.SpinEdit spinNumSimulations;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.ComboBoxEdit comboMonitorPoint;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraBars.BarEditItem mnuCheckHoleLabelsChargeWeight;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl2;
        private DevExpress.XtraBars.Bar bar4;
        private DevExpress.XtraBars.BarButtonItem mnuPrintScaleDistance;
        private DevExpress.XtraBars.BarButtonItem mnuCopyScaleDistance;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllScaleDistance;
        private DevExpress.XtraBars.BarEditItem mnuHoleLabelsScaleDistance;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.LabelControl labelSeedWaveFormFileName;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl3;
        private DevExpress.XtraEditors.CheckEdit checkLegend;
        private DevExpress.XtraBars.Bar bar5;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit checkVertical;
        private DevExpress.XtraEditors.CheckEdit checkTransverse;
        private DevExpress.XtraEditors.CheckEdit checkRadial;
        private DevExpress.XtraEditors.CheckEdit checkVectorSum;
        private DevExpress.XtraBars.BarButtonItem mnuPrintSeedWaveform;
        private DevExpress.XtraBars.BarButtonItem mnuCopySeedWaveform;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllSeedWaveform;
        private DevExpress.XtraEditors.SimpleButton btnCalculateStep;
        private DevExpress.XtraEditors.SimpleButton btnSelectWaveformFile;
        private DevExpress.XtraBars.Bar bar6;
        private DevExpress.XtraBars.BarButtonItem mnuPrintCumulativeMean;
        private DevExpress.XtraBars.BarButtonItem mnuCopyCumulativeMean;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllCumulativeMean;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl4;
        private DevExpress.XtraCharts.ChartControl chartCumulativeMean;
        private DevExpress.XtraEditors.PanelControl panelControl5;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl5;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private DevExpress.XtraBars.Bar bar7;
        private DevExpress.XtraBars.BarButtonItem mnuPrintBlastWaveform;
        private DevExpress.XtraBars.BarButtonItem mnuCopyBlastWaveform;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllBlastWaveform;
        private DevExpress.XtraEditors.CheckEdit checkBlastWaveformLegend;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.CheckEdit checkBlastWaveformVertical;
        private DevExpress.XtraEditors.CheckEdit checkBlastWaveformTransverse;
        private DevExpress.XtraEditors.CheckEdit checkBlastWaveformRadial;
        private DevExpress.XtraEditors.CheckEdit checkBlastWaveformVectorSum;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckEdit checkBlastWaveformMaxEnvelope;
        private DevExpress.XtraEditors.CheckEdit checkBlastWaveformAvgEnvelope;
        private DevExpress.XtraEditors.PanelControl panelControl7;
        private DevExpress.XtraCharts.ChartControl chartSpectrum;
        private DevExpress.XtraEditors.PanelControl panelControl8;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl6;
        private DevExpress.XtraBars.Bar bar8;
        private DevExpress.XtraBars.BarButtonItem mnuPrintResults;
        private DevExpress.XtraBars.BarButtonItem mnuCopyResults;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllResults;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        /// <summary>
        /// Its selected index is saved as VIB_BinSize. Index 6 enables spinCustomBinResolution.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup rgBinResolution;
        private DevExpress.XtraEditors.GroupControl groupHistogramType;
        private DevExpress.XtraEditors.CheckEdit checkResultsLine;
        private DevExpress.XtraEditors.CheckEdit checkResultsHistogram;
        private DevExpress.XtraEditors.SpinEdit spinCustomBinResolution;
        private DevExpress.XtraBars.Bar bar9;
        private DevExpress.XtraBars.BarButtonItem mnuPrintSpectrum;
        private DevExpress.XtraBars.BarButtonItem mnuCopySpectrum;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllSpectrum;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl7;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.RadioGroup radioGraphView;
        /// <summary>
        /// Shown with hidden tab headers when the blast fails the complexity check, and hidden
        /// otherwise.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage TSError;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelErrorReason;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelUnitStr3;
        private DevExpress.XtraEditors.LabelControl labelUnitStr4;
        private DevExpress.XtraEditors.LabelControl labelWaveformTimeStep;
        /// <summary>
        /// Only index 0 enables the model parameter inputs in UpdateEnableState.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup radioFileGenerationMode;
        public DevExpress.XtraEditors.SpinEdit spinDamageParameter;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        public DevExpress.XtraEditors.SpinEdit spinScreeningAngle;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        public DevExpress.XtraEditors.SpinEdit spinScreeningParameter;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelReadingDataStatus;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevExpress.XtraEditors.SimpleButton btnExportBlastWaveform;
        private DevExpress.XtraEditors.LabelControl labelImperialWarning1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraTab.XtraTabPage TSCalculating;
        /// <summary>
        /// Target of _ConsoleOut.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit memoCalculating;
        private DevExpress.XtraEditors.PanelControl panelCalculating;
        private DevExpress.XtraEditors.SimpleButton btnCloseCalculating;
        private DevExpress.XtraCharts.ChartControl chartScaleDistance;
        private DevExpress.XtraEditors.PanelControl panelControl9;
        private DevExpress.XtraCharts.ChartControl chartChargeWeight;
        private DevExpress.XtraEditors.PanelControl panelControl10;
        private DevExpress.XtraCharts.ChartControl chartSeedWaveform;
        private DevExpress.XtraEditors.PanelControl panelControl11;
        private DevExpress.XtraCharts.ChartControl chartBlastWaveform;
        private DevExpress.XtraEditors.PanelControl panelControl12;
        private DevExpress.XtraCharts.ChartControl chartResults;
        private DevExpress.XtraEditors.PanelControl panelControl13;

        public frmLocalVibrationPrediction()
        {
            //Constructor
            InitializeComponent();
            // Needs InitializeComponent to have run first, because it is given the fully built
            // form.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmLocalVibrationPrediction_Load(object sender, EventArgs e)
        {
            //Initialize some of the forms elements
            if (_TransCheck) return; //DTQ

            // Restores and later stores the form's position and size between sessions.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            _ConsoleOut = new TextBoxStreamWriter(memoCalculating);

            string reason;
            // When the blast is too complex, the error tab is selected with the reason. Its
            // headers are hidden, so the user cannot switch to the input tabs.
            if (!_Blast.CheckBlastComplexity(true, out reason))
            {
                xtraTabControl1.SelectedTabPage = TSError;
                labelErrorReason.Text = reason;
                xtraTabControl1.ShowTabHeader = DefaultBoolean.False;
            }
            else
                TSError.PageVisible = false;

            // Only this display string depends on the unit system. The stored model values stay in
            // internal units.
            if (UnitsMgr.IsMetric)
                _UnitPPStr = "mm/s";
            else
                _UnitPPStr = "ft/s";

            // The P-wave velocity and design spacing inputs are in display units, and
            // SaveScreenData and WriteDataFiles convert them back with ConvertExternal.
            labelUnitStr1.Text = "(" + UnitsMgr.UnitStr(UnitType.PWaveVelocity) + ")";
            labelUnitStr3.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";

            (chartChargeWeight.Diagram as XYDiagram).AxisY.Title.Text = string.Format(StrResources.stVibPredictionChargeWeightYAxis, UnitsMgr.UnitStr(UnitType.DeckWeight));
            (chartScaleDistance.Diagram as XYDiagram).AxisY.Title.Text = string.Format(StrResources.stVibPredictionScaledDistYAxis, UnitsMgr.UnitStr(UnitType.ScaledDist));

            // Shown only for imperial units.
            labelImperialWarning1.Visible = !UnitsMgr.IsMetric;
        }

        private void frmLocalVibrationPrediction_Shown(object sender, EventArgs e)
        {
            //Fill the monitor points, charts and working folders
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);

            // The form view is tracked before this check, so it is recorded even when _TransCheck
            // is set.
            if (_TransCheck) return; //DTQ

            // The first monitor point is selected and cached. Otherwise _SelectedMonitorPoint
            // stays null and no seed data is read.
            FillMonitorCombo();
            if (comboMonitorPoint.Properties.Items.Count > 0)
            {
                comboMonitorPoint.SelectedIndex = 0;
                _SelectedMonitorPoint = (comboMonitorPoint.SelectedItem as ListItemHelper<SPMonitorPointClass>).Payload;
            }
            // Runs even with no monitor point, so the charge weight chart is still filled.
            CalculateChargeWeight();
            if (_SelectedMonitorPoint != null)
                ReadSeedData(_SelectedMonitorPoint.VibSeedData);

            // For example, an executable in C:\App gives C:\App\VibCalc\.
            _VibApplicationDir = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + SUBFOLDER;
            // An unsaved blast (empty file name) uses the application subfolder. A saved blast
            // uses the folder of its file, with a trailing delimiter added.
            if (BlastContext.Context.FileName == "")
                _WorkingDir = _VibApplicationDir;
            else
                _WorkingDir = CalnozaUtils.IncludeTrailingPathDelimiter(Path.GetDirectoryName(BlastContext.Context.FileName));
        }

        /// <summary>
        /// Builds one firing event for each charge of each hole that has an in-hole firing event,
        /// keeping only charges inside the selected horizon band. It then plots charge weight and
        /// inverse scaled distance against firing time, and titles the scaled distance chart with
        /// the mean scaled distance. It reads _SelectedMonitorPoint, so it must be called again
        /// after the selection changes.
        /// </summary>
        private void CalculateChargeWeight()
        {
            // Lower and upper limits of the horizon band, as fractions of hole length from 0 to 1.
            double minScreen, maxScreen;

            //Fill the Charge Weight and Scale Distance Chart
            List<VibrationEvent> firingEvents = new List<VibrationEvent>();
            foreach (BaseHole baseHole in _Blast.Holes())
            {
                if (baseHole is SPHole)
                {
                    SPHole hole = baseHole as SPHole;
                    {
                        if (hole.HasInHoleFiringEvent())
                        {
                            // Horizon 0 takes the whole hole, from fraction 0 to fraction 1.
                            if (_Blast.LinkListHorizon == 0)
                            {
                                minScreen = 0;
                                maxScreen = 1;
                            }
                            else
                            {
                                // Intercepts are divided by hole length to give fractions. For
                                // example, with Intercepts {0, 4, 9}, Length 10 and horizon 2,
                                // minScreen = 4/10 = 0.4 and maxScreen = 9/10 = 0.9, unless
                                // horizon 2 equals MAX_STRATA + 1, in which case maxScreen is 1.
                                if (_Blast.LinkListHorizon == 1)
                                    minScreen = 0;  // the 1st in-hole stratum after the ToE, shouldn't skip the collar
                                else
                                    minScreen = hole.Intercepts[_Blast.LinkListHorizon - 1] / hole.Length;  // hole.Intercepts includes a start value of 0 for the ToE, so index for "linklisthorizon - 1" is what we want here
                                if (_Blast.LinkListHorizon == CDDefinitions.MAX_STRATA + 1)
                                    maxScreen = 1;
                                else
                                    maxScreen = hole.Intercepts[_Blast.LinkListHorizon] / hole.Length;
                                // Clamped so that intercepts beyond the hole's ends cannot widen
                                // the band past 0 to 1.
                                if (minScreen < 0) minScreen = 0;
                                if (maxScreen > 1) maxScreen = 1;
                            }
                            for (int i = 0; i < hole.Charges.Length; i++)
                            {
                                VibrationEvent item = null;
                                if (hole.ChargeInHorizonLoc(hole.Charges, i, minScreen, maxScreen))
                                {
                                    // An EBS charge uses its own MeanTime as an absolute time, and
                                    // a negative time drops it. Any other charge adds its delay to
                                    // the hole's time, so hole 25 plus charge 8 gives 33. Holes
                                    // whose MeanTime is 9e6 or more are dropped.
                                    if (hole.Charges[i].EBS)
                                    {
                                        if (hole.Charges[i].MeanTime >= 0.0)
                                        {
                                            item = new VibrationEvent();
                                            item.Time = hole.Charges[i].MeanTime;
                                        }
                                    }
                                    else
                                    {
                                        if ((hole.MeanTime < 9e6))
                                        {
                                            item = new VibrationEvent();
                                            item.Time = hole.MeanTime + hole.Charges[i].MeanTime;
                                        }  
                                    }
                                }
                                // Charges outside the band or dropped by the timing tests leave
                                // item null and produce no event.
                                if (item != null)
                                {
                                    item.EventType = VibrationEventType.DeckBang;
                                    item.Node = hole;
                                    item.Weight = hole.Charges[i].ExplWeight;
                                    // Places the deck between the collar coordinates and the toe
                                    // at the charge's MidLocation. The scaled distance below is
                                    // measured from this point.
                                    item.DeckLoc = T3DVector.FindIntermediate(hole.Coords, hole.ToePt, hole.Charges[i].MidLocation);
                                    firingEvents.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            // Orders events by VibrationEvent's own comparison before they are plotted.
            firingEvents.Sort();

            // Begin calls are matched by the EndUpdate and EndInit calls after the loop. Points
            // are then added in one batch, and the charts redraw once.
            chartChargeWeight.BeginInit();
            chartScaleDistance.BeginInit();
            chartChargeWeight.Series[0].Points.BeginUpdate();
            chartScaleDistance.Series[0].Points.BeginUpdate();
            
            chartChargeWeight.Series[0].Points.Clear();
            chartScaleDistance.Series[0].Points.Clear();

            int summedCount = 0;
            double summedScaleDist = 0;
            double minWeight = double.MaxValue;
            double maxWeight = double.MinValue;
            double minTime = double.MaxValue;
            double maxTime = double.MinValue;
            double minScaleDist = double.MaxValue;
            double maxScaleDist = double.MinValue;
            foreach (VibrationEvent firingEvent in firingEvents)
            {
                minTime = Math.Min(minTime, firingEvent.Time);
                maxTime = Math.Max(maxTime, firingEvent.Time);

                // Only the plotted weight is converted to display units. The scaled distance below
                // uses the unconverted weight.
                double weight = UnitsMgr.Convert(firingEvent.Weight, UnitType.DeckWeight);
                minWeight = Math.Min(minWeight, weight);
                maxWeight = Math.Max(maxWeight, weight);

                //Add and set new chart element
                SeriesPoint seriesPoint = new SeriesPoint(firingEvent.Time, weight);
                // The hole ID tag ties each chart point back to its hole.
                seriesPoint.Tag = firingEvent.Node.HoleID;
                chartChargeWeight.Series[0].Points.Add(seriesPoint);

                // Zero-weight charges are left out of the scaled distance chart and the mean, so
                // sqrt(0) never becomes a divisor.
                if (firingEvent.Weight > 0.0)
                {
                    // Scaled distance is distance over the square root of weight. For example, 100
                    // m from a 25 kg deck gives 100 / 5 = 20. With no monitor point it is 0.
                    double scaleDist = _SelectedMonitorPoint == null ? 0.0 : T3DVector.Distance3D(firingEvent.DeckLoc, _SelectedMonitorPoint.Coords) / Math.Sqrt(firingEvent.Weight);
                    // A zero value is not plotted, because the chart shows its inverse. For
                    // example, 20 is plotted as 1/20 = 0.05 before unit conversion.
                    if (scaleDist != 0.0)
                    {
                        double scaleDistToDisplay = UnitsMgr.Convert(1.0 / scaleDist, UnitType.ScaledDist);
                        minScaleDist = Math.Min(minScaleDist, scaleDistToDisplay);
                        maxScaleDist = Math.Max(maxScaleDist, scaleDistToDisplay);
                        //Add and set new chart element
                        seriesPoint = new SeriesPoint(firingEvent.Time, scaleDistToDisplay);
                        seriesPoint.Tag = firingEvent.Node.HoleID;
                        chartScaleDistance.Series[0].Points.Add(seriesPoint);
                    }

                    // A zero scaled distance is still summed and counted here, so it lowers the
                    // mean even though it is not plotted.
                    summedScaleDist += scaleDist;
                    ++summedCount;
                }
            }

            chartChargeWeight.Series[0].Points.EndUpdate();
            chartScaleDistance.Series[0].Points.EndUpdate();

            chartChargeWeight.EndInit();
            chartScaleDistance.EndInit();
            
            // Stays 0 when no deck had positive weight, so the division is skipped.
            double meanScaleDist = 0;
            if (summedCount > 0)
                meanScaleDist = summedScaleDist / summedCount;

            // The title is only built with a monitor point. It shows the point's ID and the mean
            // scaled distance in display units to two decimals, and replaces any earlier title.
            if (_SelectedMonitorPoint != null)
            {
                ChartTitle title = new ChartTitle();
                title.Text = string.Format(StrResources.stVibChargeWeightChartTitle1, _SelectedMonitorPoint.ID) + Environment.NewLine
                    + string.Format(StrResources.stVibChargeWeightChartTitle2, UnitsMgr.Convert(meanScaleDist, UnitType.ScaledDist).ToString("f2"));
                title.Font = new Font(title.Font.FontFamily, 10.0F);
                chartScaleDistance.Titles.Clear();
                chartScaleDistance.Titles.Add(title);
            }
        }

        /// <summary>
        /// Stores the current inputs in the selected monitor point's model data so they stay with
        /// the blast. P-wave velocity and design spacing are converted from display to internal
        /// units, and the other values are stored as entered. Does nothing when no monitor point is
        /// selected.
        /// </summary>
        private void SaveScreenData()
        {
            if (_SelectedMonitorPoint == null)
                return;

            // Convert.ToInt16 throws OverflowException if the spin value is above 32767.
            _SelectedMonitorPoint.VibModelData.VIB_Simulations = Convert.ToInt16(spinNumSimulations.Value);
            _SelectedMonitorPoint.VibModelData.VIB_ScaleA = Convert.ToDouble(spinChargeScalingA.Value);
            _SelectedMonitorPoint.VibModelData.VIB_ScaleB = Convert.ToDouble(spinChargeScalingB.Value);
            _SelectedMonitorPoint.VibModelData.VIB_PWave = QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinPWaveVelocity.Value), UnitType.PWaveVelocity);
            _SelectedMonitorPoint.VibModelData.VIB_COV = Convert.ToDouble(spinCoefVariation.Value);
            _SelectedMonitorPoint.VibModelData.VIB_DampAr = Convert.ToDouble(spinDamageParameter.Value);
            _SelectedMonitorPoint.VibModelData.VIB_CS = Convert.ToDouble(spinScreeningParameter.Value);
            _SelectedMonitorPoint.VibModelData.VIB_ES = Convert.ToDouble(spinScreeningAngle.Value);
            _SelectedMonitorPoint.VibModelData.VIB_Scatter = checkDelayScatter.Checked;
            _SelectedMonitorPoint.VibModelData.VIB_Screening = checkBlastholeScreening.Checked;
            _SelectedMonitorPoint.VibModelData.VIB_Fluctuations = checkRandomFluctuation.Checked;
            _SelectedMonitorPoint.VibModelData.VIB_DesignSp = QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinDesignSpacing.Value), UnitType.Length);
            _SelectedMonitorPoint.VibModelData.VIB_SeedStep = _WaveformTimeStep;
            // Stores the radio index, not a bin size value.
            _SelectedMonitorPoint.VibModelData.VIB_BinSize = rgBinResolution.SelectedIndex;
        }

        /// <summary>
        /// Returns false after showing a message when old files cannot be deleted or the external
        /// engine is missing. Otherwise returns true. Relies on _WorkingDir and _VibApplicationDir,
        /// which Shown sets.
        /// </summary>
        private bool SetupCalculation()
        {
            //Delete the old configuration files
            try
            {
                // File.Delete does not throw for a missing file. It does throw for a missing
                // folder or a locked file, which the catch turns into a message and false.
                File.Delete(_WorkingDir + "BPARAMS.TXT");
                File.Delete(_WorkingDir + "LINKLIST.TXT");
                File.Delete(_WorkingDir + "SEEDS.TXT");
                File.Delete(_WorkingDir + "MONTE.TXT");
                File.Delete(_WorkingDir + "WAVE.TXT");
                File.Delete(_WorkingDir + "MeanPSD.TXT");
            }
            catch
            {
                XtraMessageBox.Show(StrResources.stVibPredictionCannotDeleteFiles);
                return false;
            }

            //Check that we are in the correct directory
            if (!VibrationUtils.NEW_CALCULATOR && !File.Exists(_VibApplicationDir + "VIBMONTE.EXE"))
            {
                XtraMessageBox.Show(StrResources.stVibPredictionCannotFindProgram);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the result files so that old results cannot be read back, marks the calculations
        /// as failed, resets the result label and hides the result tabs through UpdateEnableState.
        /// </summary>
        private void CalculationError()
        {
            //Delete files and show error message
            _CalculationsOK = false;
            File.Delete(_WorkingDir + "MONTE.TXT");
            File.Delete(_WorkingDir + "WAVE.TXT");
            File.Delete(_WorkingDir + "MeanPSD.TXT");
            labelPPVResult.Text = StrResources.stVibPredictionNotCalculated;
            UpdateEnableState();
        }

        /// <summary>
        /// Tab visibility follows the monitor point selection and the _CalculationsOK and
        /// _Refreshing flags. Model inputs are editable only when the file generation mode index is
        /// 0.
        /// </summary>
        private void UpdateEnableState()
        {
            //update the enable state of the controls based on the status of the calculations
            TSScaleDistance.PageVisible = _SelectedMonitorPoint != null;
            TSSeedWaveform.PageVisible = _SelectedMonitorPoint != null;
            TSCumulativeMean.PageVisible = _CalculationsOK;
            TSBlastWaveform.PageVisible = _CalculationsOK && _Refreshing == false;
            TSResultsGraph.PageVisible = _CalculationsOK;
            TSSpectrum.PageVisible = _CalculationsOK;
            spinNumSimulations.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            spinChargeScalingA.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            spinChargeScalingB.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            spinPWaveVelocity.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            spinCoefVariation.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            spinDesignSpacing.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            spinDamageParameter.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            btnSpacingFromBlast.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            checkBlastholeScreening.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            checkDelayScatter.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            checkRandomFluctuation.Enabled = radioFileGenerationMode.SelectedIndex == 0;
            // Index 6 is the custom choice whose value comes from spinCustomBinResolution.
            spinCustomBinResolution.Enabled = rgBinResolution.SelectedIndex == 6;
        }

        /// <summary>
        /// Needs a selected monitor point and a set _WorkingDir, because both are dereferenced
        /// without checks. Writes the blast's timing linked list, a three-line parameter file and
        /// one seed line per sample. Numbers are formatted with the invariant culture, so the
        /// decimal separator is always '.' whatever the user's locale.
        /// </summary>
        private void WriteDataFiles()
        {
            //Write out the data files required by the calculation engine
            System.Globalization.CultureInfo cultInfo = System.Globalization.CultureInfo.InvariantCulture;
            System.IO.MemoryStream memStream;
            int numDetonators;
            int numMillisecondDels;
            // Fills the memory stream with the timing linked list and returns the detonator and
            // millisecond delay counts, which become the first two BPARAMS fields.
            _Blast.WriteTimingLinkedList(out memStream, out numDetonators, out numMillisecondDels, false, 0, true, false);
            memStream.Position = 0;
            // FileMode.Create replaces any existing LINKLIST.TXT.
            using (System.IO.FileStream fileStream = new System.IO.FileStream(_WorkingDir + "LINKLIST.TXT", System.IO.FileMode.Create))
            {
                memStream.WriteTo(fileStream);
                fileStream.Close();
            }
            using (System.IO.TextWriter commonFile = new System.IO.StreamWriter(_WorkingDir + "BPARAMS.TXT"))
            {
                // First line, ten fields: detonator count, delay count, scaling A and B, screening
                // flag, P-wave velocity, design spacing, damage parameter, screening parameter and
                // screening angle. Velocity and spacing are converted back to internal units.
                commonFile.WriteLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", //10
                    numDetonators,
                    numMillisecondDels,
                    Convert.ToDouble(spinChargeScalingA.Value).ToString("f4", cultInfo),
                    Convert.ToDouble(spinChargeScalingB.Value).ToString("f6", cultInfo),
                    checkBlastholeScreening.Checked ? "1" : "0",
                    QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinPWaveVelocity.Value), UnitType.PWaveVelocity).ToString("f3", cultInfo),
                    QuateLio.UnitsMgr.ConvertExternal(Convert.ToDouble(spinDesignSpacing.Value), UnitType.Length).ToString("f3", cultInfo),
                    Convert.ToDouble(spinDamageParameter.Value).ToString("f3", cultInfo),
                    Convert.ToDouble(spinScreeningParameter.Value).ToString("f3", cultInfo),
                    Convert.ToDouble(spinScreeningAngle.Value).ToString("f3", cultInfo)));
                // Second line is fixed at 1.0, 1.0, 1.0 and 0.
                commonFile.WriteLine(string.Format("{0},{1},{2},{3}", //4
                    1.0.ToString("f1", cultInfo),
                    1.0.ToString("f1", cultInfo),
                    1.0.ToString("f1", cultInfo),
                    0.ToString("D", cultInfo)));
                // Third line, ten fields: monitor X, Y, Z, the fixed values 250 and 0.5, scatter
                // flag, simulation count, fluctuation flag, coefficient of variation and seed time
                // step.
                commonFile.WriteLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", //10
                    _SelectedMonitorPoint.Coords.X.ToString("f3", cultInfo),
                    _SelectedMonitorPoint.Coords.Y.ToString("f3", cultInfo),
                    _SelectedMonitorPoint.Coords.Z.ToString("f3", cultInfo),
                    (250).ToString("D", cultInfo),//.1 Fixed 250,
                    (0.5).ToString("f1", cultInfo), //.2 Fixed 0.5
                    checkDelayScatter.Checked ? "1" : "0",
                    Convert.ToInt16(spinNumSimulations.Value),
                    checkRandomFluctuation.Checked ? "1" : "0",
                    Convert.ToDouble(spinCoefVariation.Value).ToString("f4", cultInfo),
                    _WaveformTimeStep.ToString("f6", cultInfo)));
                commonFile.Close();
            }
            // One line for each seed sample, with time, radial, transverse, vertical and vector
            // sum to eight decimals. An empty seed list yields an empty file.
            using (System.IO.TextWriter seedFile = new System.IO.StreamWriter(_WorkingDir + "SEEDS.TXT"))
            {
                foreach (VibrationData item in _SelectedMonitorPoint.VibSeedData._Data)
                {
                    seedFile.WriteLine(string.Format("{0},{1},{2},{3},{4}",
                         item._Time.ToString("f8", cultInfo),
                         item._Radial.ToString("f8", cultInfo),
                         item._Transverse.ToString("f8", cultInfo),
                         item._Vertical.ToString("f8", cultInfo),
                         item._VectorSum.ToString("f8", cultInfo)));
                }
                
                seedFile.Close();
            }
        }
    }
}
