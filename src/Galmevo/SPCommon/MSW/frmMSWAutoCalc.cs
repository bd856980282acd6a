using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using SHOTPlus.Services;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts.Printing;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.WinForms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.MSW
{
    public partial class frmMSWAutoCalc : XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        /// <summary>
        /// Feet per millimetre. Example: 1000 mm × 0.00328084 ≈ 3.28 ft.
        /// </summary>
        private const double MMToFT = 0.0032808398950131237;
        private const double IMP_SCALING = 1.0;
        private const string CALC_SUBFOLDER = "MSWCalc\\";
        private const string FILENAME_MSWEXE = "MSW_Vib_Model.exe";
        private const string STOP_FILENAME = "stop.dat";
        private const string PROGRESS_FILE = "standard_out.txt";
        private const string MSW_MCOORD_FILE = "mcord_site_param.txt";
        private const string MSW_SEED_INFO_FILE = "seed_inf.txt";
        private const string MSW_LINKLIST_FILE = "LINKLIST.TXT";
        private const string MSW_OUTWAVE_FILE = "out_wave.txt";
        private const string MSW_OUTSPEC_FILE = "out_wave_power_spectrum.txt";
        private const string MSW_OUTSTATS_FILE = "vib_statistics.txt";

        /// <summary>
        /// Fourier settings run from 10 to 90 in steps of 10, which gives nine values.
        /// </summary>
        private const int MIN_FOURIER = 10;
        private const int MAX_FOURIER = 90;
        private const int FOURIER_STEP = 10;

        /// <summary>
        /// Distances start at 200 and rise in steps of 200, capped at 2500.
        /// </summary>
        private const double MIN_DISTANCE = 200;
        private const double MAX_DISTANCE = 2500;
        private const double DISTANCE_STEP = 200;

        Rectangle _LastMappingBounds = new Rectangle();

        public static void Execute(IWin32Window parent, IMSWVibrationProvider blast)
        {
            // The calculation is only offered for an EBS blast that has an opening point. Both
            // checks run before the form is built, so a refused call never shows the dialog.
            if (!((SPBaseBlast)blast).IsEBS())
            {
                XtraMessageBox.Show(StrResources.stMswAutoWarning1);
                return;
            }
            if (!((SPBaseBlast)blast).HasOpeningPoint())
            {
                XtraMessageBox.Show(StrResources.stMswAutoWarning2);
                return;
            }

            using (frmMSWAutoCalc frm = new frmMSWAutoCalc())
            {
                // A blast that has no model yet gets an empty one, so the form never has to test
                // _MSW for null on this path.
                if (blast.MSWModel == null)
                    blast.MSWModel = new SPMSWModel();

                frm._MSW = blast.MSWModel;

                frm._OpeningPoint = ((SPBaseBlast)blast).GetOpeningPoint();
                //Clone off the openingpoint so if they cancel the dialog then we can carry on
                frm._SaveOpeningPoint = (SPEBSOpeningPoint)frm._OpeningPoint.Clone();

                foreach (SPMonitorPointClass mon in blast.MonitorPointsEnum)
                {
                    frm._Monitors.Add(mon);
                }

                frm._Filename = blast.FileName;
                frm._Blast = blast;
                // ShowDialog returns once the form hides itself in FormClosing, so everything
                // below runs however the dialog was left.
                frm.ShowDialog(parent);
                //restore the opening point
                frm._OpeningPoint.AssignData(frm._SaveOpeningPoint);

                ((SPBaseBlast)blast).Invalidate(SPInvalidationSet.INVLD_EBSTIMINGOBJ);
                ((SPBaseBlast)blast).RefreshViews(false);
                // The blast is marked modified in every case, because MSWModel may have been
                // created above and the seeds or settings edited in the dialog.
                blast.SetModified();
            }
        }


        // Calculations
        private bool _Setup = true;
        private string _VibApplicationDir = "";
        private string _WorkingDir = "";
        private bool _TransCheck;
        private bool _WasCancelled;

        public string _Filename;
        public IMSWVibrationProvider _Blast;
        public SPMSWModel _MSW;
        public List<SPMonitorPointClass> _Monitors = new List<SPMonitorPointClass>();
        MSWSeed _Seed;
        SPEBSOpeningPoint _OpeningPoint;
        SPEBSOpeningPoint _SaveOpeningPoint;

        private System.Windows.Forms.TextBox _MemoTextBox;

        private readonly List<MSWResult> _Results = new List<MSWResult>();
        private readonly List<MSWResult> _FourierResults = new List<MSWResult>();
        private readonly List<MSWResult> _DistanceResults = new List<MSWResult>();
        private readonly Calnoza.WinForms.UserInterfacePrefsMgr _UIPrefs;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabsMSW;
        private DevExpress.XtraTab.XtraTabPage TSSeedFiles;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl3;
        private DevExpress.XtraEditors.CheckEdit checkLegend;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit checkVertical;
        private DevExpress.XtraEditors.CheckEdit checkTransverse;
        private DevExpress.XtraEditors.CheckEdit checkRadial;
        private DevExpress.XtraEditors.CheckEdit checkVectorSum;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.SimpleButton btnAddSeed;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraCharts.ChartControl chartSeedWaveform;
        private DevExpress.XtraTab.XtraTabPage TSParameters;
        private DevExpress.XtraEditors.ComboBoxEdit cbxSeeds;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnRemoveSeed;
        private DevExpress.XtraBars.BarButtonItem mnuPrintGraph;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAll;
        private DevExpress.XtraBars.BarButtonItem mnuCopy;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraEditors.SimpleButton btnLoadSettings;
        private DevExpress.XtraEditors.SimpleButton btnSaveSettings;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        public DevExpress.XtraEditors.SpinEdit editPWaveErr;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        public DevExpress.XtraEditors.SpinEdit editScreen;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        public DevExpress.XtraEditors.SpinEdit editSpacing;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        public DevExpress.XtraEditors.SpinEdit editPwave;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.RadioGroup rgpSeedMethod;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.SpinEdit editOffset;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.SpinEdit editElevation;
        private DevExpress.XtraEditors.LabelControl labelControl35;
        private DevExpress.XtraEditors.SpinEdit editDistance;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.ComboBoxEdit cbxScaleUnits;
        private System.Windows.Forms.OpenFileDialog openSeedFile;
        private System.Windows.Forms.SaveFileDialog saveFileExport;
        private System.Windows.Forms.OpenFileDialog openFileSettings;
        private System.Windows.Forms.SaveFileDialog saveFileSettings;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit cbxSeedUnits;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SpinEdit editSampleSize;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraTab.XtraTabPage TSCalculate;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.SpinEdit spinMaxIntervalCharge;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.SpinEdit spinMaxIntra;
        private DevExpress.XtraEditors.SpinEdit spinMinIntra;
        private DevExpress.XtraEditors.SpinEdit spinMaxInter;
        private DevExpress.XtraEditors.SpinEdit spinMinInter;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.ComboBoxEdit comboRockType;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit cbxMonitorPts;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.SimpleButton btnCalculate;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraTab.XtraTabPage TSResults;
        private DevExpress.XtraGrid.GridControl gridResults;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewResults;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDominantFrequency;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnInterRowTiming;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIntraRowTiming;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPPV;
        private DevExpress.XtraEditors.ComboBoxEdit comboMonitorPointResult;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.CheckEdit checkCheckMaxCharge;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMonitorPoint;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.SpinEdit spinInterval;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        public DevExpress.XtraEditors.SpinEdit editNumRuns;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.SimpleButton btnExportResults;
        private DevExpress.XtraTab.XtraTabPage TSFourierMap;
        private DevExpress.XtraEditors.PanelControl panelControl5;
        private DevExpress.XtraEditors.SimpleButton btnGenerateFourierMap;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.SpinEdit spinFourierInterRow;
        private DevExpress.XtraEditors.SpinEdit spinFourierIntraRow;
        private DevExpress.XtraEditors.ComboBoxEdit comboFourierMonitors;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.CheckEdit checkCommonScale;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        public DevExpress.XtraEditors.SpinEdit editScaleExpUB;
        public DevExpress.XtraEditors.SpinEdit editScaleBUB;
        public DevExpress.XtraEditors.SpinEdit editScaleAUB;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        public DevExpress.XtraEditors.SpinEdit editScaleExp;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.SpinEdit spinSiteLawB;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.CheckEdit checkSiteLawAvailable;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.SpinEdit spinSiteLawA;
        private DevExpress.XtraEditors.SpinEdit editInterIncrement;
        private DevExpress.XtraEditors.LabelControl labelControl42;
        private DevExpress.XtraEditors.SpinEdit editIntraIncrement;
        private Galmevo.WinForms.HeatmapControl heatmapControl1;
        private DevExpress.XtraEditors.RadioGroup radioGroupHeatmapData;
        private DevExpress.XtraTab.XtraTabControl xtraTabFourier;
        private DevExpress.XtraTab.XtraTabPage TSFourierResults;
        private DevExpress.XtraTab.XtraTabPage TSDistanceResults;
        private DevExpress.XtraCharts.ChartControl chartDistance;
        private DevExpress.XtraEditors.SimpleButton btnCopyFourierToClipbaord;
        private DevExpress.XtraEditors.LabelControl labelFourierHelp;
        private DevExpress.XtraEditors.LabelControl labelControl38;
        private DevExpress.XtraEditors.RadioGroup rgpChargeSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="frmMSWAutoCalc" /> class.
        /// </summary>
        public frmMSWAutoCalc()
        {
            InitializeComponent();
            _UIPrefs = new Calnoza.WinForms.UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Determines a L scale factor to convert from either feet or m.
        /// </summary>
        private double Lscale => _MSW.ScaleDistUnits != 1 ? 0.3048 : 1.0;

        /// <summary>
        /// Determines a W scale factor to convert from either lbs or kgs.
        /// </summary>
        private double Wscale => _MSW.ScaleDistUnits != 1 ? 0.453592 : 1.0;

        /// <summary>
        /// Handles the Shown event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void frmMSWCalc_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
            // A translation-check run stops after tracking, so no preferences, paths or controls
            // are set up.
            if (_TransCheck)
                return;

            _UIPrefs.RememberForm(Calnoza.WinForms.UIPrefsFormResize.PositionAndSize);

            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.SP_DELAY4);

            // The grid binds to the results list itself, so later calls refresh it in place rather
            // than rebinding.
            gridResults.DataSource = _Results;

            SetupControls();
            UpdateControlStates();

            // The model files and the help file are looked for in an MSWCalc folder next to the
            // executable. Intermediate work goes to the user's temp folder.
            _VibApplicationDir = Path.GetDirectoryName(Application.ExecutablePath) + "\\MSWCalc\\";
            _WorkingDir = Path.GetTempPath();

            // The memo's inner TextBox is kept so output can be written to it directly.
            _MemoTextBox = InternalTextBox(memoEdit1);

            UpdateEnableState();
        }

        /// <summary>
        /// Handles the FormClosing event of the frmMSWCalc control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void frmMSWCalc_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel the close and only hide the form, so the instance and its results survive
            // until Execute disposes it through the using block. The UI preferences are saved on
            // every close attempt.
            e.Cancel = true;

            _UIPrefs.Save();

            Hide();
        }

        /// <summary>
        /// Handles the Click event of the btnCalculate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            // Index 1 means actual charges are used. Every hole must then be in Designed mode and
            // have non-empty actual loading. A single hole that fails either test stops the
            // calculation.
            if(rgpChargeSource.SelectedIndex == 1) //use actual loading 
            {
                // This cast assumes the provider is an SPBlast. Any other provider gives null
                // here.
                var areActuals = _Blast as SPBlast;
                if(areActuals.Nodes.OfType<SPHole>().Any(x=>x.DesignMode != DesignModeType.Design || x.ActualLoading.IsEmpty))
                {
                    XtraMessageBox.Show(StrResources.stVibComplexity15);
                    return;
                }
            }
            DoCalculateAll();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cbxSeeds control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbxSeeds_SelectedIndexChanged(object sender, EventArgs e)
        {
            // _Setup stops handlers from writing control values back into the model while the
            // controls are being filled. Setting it around UpdateSeed stops the seed fields from
            // firing editOffset_EditValueChanged as they load.
            if (_Setup || _MSW == null)
                return;

            _Setup = true;
            UpdateSeed();
            _Setup = false;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cbxSeedUnits control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbxSeedUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Setup || _MSW == null)
                return;

            // Changing the PPV units changes what existing results mean, so they are cleared.
            _MSW.PPVUnits = cbxSeedUnits.SelectedIndex;
            UpdateUnits();
            ClearAllResults();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the rgpSeedMethod control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rgpSeedMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Setup || _MSW == null)
                return;

            _MSW.SeedSelect = rgpSeedMethod.SelectedIndex;
            ClearAllResults();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cbxScaleUnits control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbxScaleUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Setup || _MSW == null)
                return;

            // Changing the distance units changes Lscale and Wscale, so the unit labels are
            // updated and the results cleared.
            _MSW.ScaleDistUnits = cbxScaleUnits.SelectedIndex;
            UpdateUnits();
            ClearAllResults();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkLegend control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkLegend_CheckedChanged(object sender, EventArgs e)
        {
            chartSeedWaveform.Legend.Visibility = checkLegend.Checked ? DefaultBoolean.True : DefaultBoolean.False;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkTransverse, checkRadial, checkVertical and checkVectorSum checkboxes.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkVectorSum_CheckedChanged(object sender, EventArgs e)
        {
            // Series indices are fixed: 0 is radial, 1 transverse, 2 vertical and 3 the vector
            // sum. Reordering the chart series breaks these checkboxes.
            chartSeedWaveform.Series[0].Visible = checkRadial.Checked;
            chartSeedWaveform.Series[1].Visible = checkTransverse.Checked;
            chartSeedWaveform.Series[2].Visible = checkVertical.Checked;
            chartSeedWaveform.Series[3].Visible = checkVectorSum.Checked;
        }

        /// <summary>
        /// Handles the Click event of the btnSelectWaveformFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnSelectWaveformFile_Click(object sender, EventArgs e)
        {
            if (_Setup || _MSW == null)
                return;

            if (openSeedFile.ShowDialog(this) == DialogResult.OK)
            {
                // Add files to library and to seeds list
                foreach (string file in openSeedFile.FileNames)
                {
                    // CheckName is tested first, so LoadSeed only runs for a name it accepts. The
                    // combo only gets entries for files that loaded, which keeps it aligned with
                    // the model's seed list.
                    if (_MSW.CheckName(file) && LoadSeed(file))
                        cbxSeeds.Properties.Items.Add(Path.GetFileName(file));
                }

                // Select the last seed in the model, which is the newest one added. If the model
                // is empty this sets the index to -1.
                cbxSeeds.SelectedIndex = _MSW.Count - 1;
                UpdateControlStates();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnRemoveSeed control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnRemoveSeed_Click(object sender, EventArgs e)
        {
            if (cbxSeeds.SelectedIndex < 0 || _MSW == null)
                return;

            // Both removals are bounds-checked on their own, because the combo and the seed list
            // can differ in length.
            if (cbxSeeds.SelectedIndex < _MSW.Seeds.Count)
                _MSW.Seeds.RemoveAt(cbxSeeds.SelectedIndex);

            if (cbxSeeds.SelectedIndex < cbxSeeds.Properties.Items.Count)
                cbxSeeds.Properties.Items.RemoveAt(cbxSeeds.SelectedIndex);

            // Selection falls back to the first seed after a removal. UpdateSeed is called
            // directly because _Setup may suppress the change handler.
            cbxSeeds.SelectedIndex = 0;
            UpdateSeed();
            UpdateControlStates();
        }

        /// <summary>
        /// Handles the EditValueChanged event of the editOffset control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void editOffset_EditValueChanged(object sender, EventArgs e)
        {
            if (_Setup || _MSW == null)
                return;

            // Offset, distance and elevation belong to the selected seed. Edits are dropped while
            // no seed is selected.
            if (_Seed != null)
            {
                // The three seed fields are written together from their editors, so one handler
                // can serve all three controls.
                _Seed.OffsetTime = Convert.ToDouble(editOffset.Value);
                _Seed.Distance = Convert.ToDouble(editDistance.Value);
                _Seed.Elevation = Convert.ToDouble(editElevation.Value);

                SetupSeedChart();
                ClearAllResults();
            }
        }

        /// <summary>
        /// Handles the EditValueChanged event of the editSampleSize control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void editSampleSize_EditValueChanged(object sender, EventArgs e)
        {
            if (_Setup || _MSW == null)
                return;

            // The sample size only sets the model time step. Unlike the other inputs, it does not
            // clear existing results.
            _MSW.TimeStep = Convert.ToDouble(editSampleSize.Value);
        }

        /// <summary>
        /// Handles the ItemClick event of the mnuPrintGraph control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void mnuPrintGraph_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartSeedWaveform.OptionsPrint.SizeMode = PrintSizeMode.Zoom;
            chartSeedWaveform.ShowPrintPreview();
        }

        /// <summary>
        /// Handles the ItemClick event of the mnuZoomAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void mnuZoomAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            (chartSeedWaveform.Diagram as DevExpress.XtraCharts.SwiftPlotDiagram).AxisX.VisualRange.Auto = true;
            (chartSeedWaveform.Diagram as DevExpress.XtraCharts.SwiftPlotDiagram).AxisY.VisualRange.Auto = true;

            (chartSeedWaveform.Diagram as DevExpress.XtraCharts.SwiftPlotDiagram).AxisX.WholeRange.Auto = true;
            (chartSeedWaveform.Diagram as DevExpress.XtraCharts.SwiftPlotDiagram).AxisY.WholeRange.Auto = true;
        }

        /// <summary>
        /// Handles the ItemClick event of the mnuCopy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void mnuCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The bitmap is sized to the chart, so DrawToBitmap captures its full client area for
            // the clipboard.
            Bitmap bmp = new Bitmap(chartSeedWaveform.Width, chartSeedWaveform.Height);
            chartSeedWaveform.DrawToBitmap(bmp, chartSeedWaveform.ClientRectangle);
            Clipboard.SetImage(bmp);
        }

        /// <summary>
        /// Handles the EditValueChanged event of the editNumRuns control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void editNumRuns_EditValueChanged(object sender, EventArgs e)
        {
            if (_Setup || _MSW == null)
                return;

            _MSW.NumRuns = Convert.ToInt32(editNumRuns.Value);
            ClearAllResults();
        }

        /// <summary>
        /// Handles the EditValueChanged event of the editPwave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void editPwave_EditValueChanged(object sender, EventArgs e)
        {
            if (_Setup || _MSW == null)
                return;

            // A single handler reads every parameter spin, so a change to any one of them rewrites
            // them all into the model and clears the results.
            _MSW.MSW_PWAVE = Convert.ToDouble(editPwave.Value);
            _MSW.MSW_PWAV_DEV = Convert.ToDouble(editPWaveErr.Value);
            _MSW.MSW_SCALEA = Convert.ToDouble(spinSiteLawA.Value);
            _MSW.MSW_SCALEB = Convert.ToDouble(spinSiteLawB.Value);
            _MSW.MSW_SCALEG = Convert.ToDouble(editScaleExp.Value);
            _MSW.MSW_SCALEA_DEV = Convert.ToDouble(editScaleAUB.Value);
            _MSW.MSW_SCALEB_DEV = Convert.ToDouble(editScaleBUB.Value);
            _MSW.MSW_SCALEG_DEV = Convert.ToDouble(editScaleExpUB.Value);
            // Rock Q is always written as 0 here, whatever the model held before.
            _MSW.MSW_ROCKQ = 0;
            _MSW.MSW_SCREEN_DIST = Convert.ToDouble(editSpacing.Value);
            _MSW.MSW_SCREEN_L = Convert.ToDouble(editScreen.Value);

            ClearAllResults();
        }

        /// <summary>
        /// Handles the Click event of the btnLoadSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnLoadSettings_Click(object sender, EventArgs e)
        {
            if (openFileSettings.ShowDialog(this) == DialogResult.OK)
            {
                _MSW.LoadFromFile(openFileSettings.FileName);
                SetupControls();
                UpdateControlStates();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSaveSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            if (saveFileSettings.ShowDialog(this) == DialogResult.OK)
                _MSW.SaveToFile(saveFileSettings.FileName);
        }

        /// <summary>
        /// Handles the Click event of the btnExportResults control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnExportResults_Click(object sender, EventArgs e)
        {
            // Results are sorted by ID before the dialog opens, so the in-memory list stays sorted
            // even if the export is cancelled.
            _Results.Sort(new DynamicComparer<MSWResult>("ID ASC"));

            if (saveFileExport.ShowDialog(this) == DialogResult.OK)
            {
                using (CSVWriter wt = new CSVWriter(saveFileExport.FileName, true))
                {
                    //Write the headers out
                    wt.WriteItem("ID");
                    wt.WriteItem("Inter delay");
                    wt.WriteItem("Intra delay");
                    // ScaleDistUnits 0 labels the scaled distance column m/kg^.5. Any other value
                    // labels it lb/ft^.5.
                    if (_MSW.ScaleDistUnits == 0)
                        wt.WriteItem("MSD m/kg^.5");
                    else
                        wt.WriteItem("MSD lb/ft^.5");
                    // PPVUnits 0 labels the PPV column mm/s. Any other value labels it in/s.
                    if (_MSW.PPVUnits == 0)
                    {
                        wt.WriteItem("PPV mean mm/s");
                    }
                    else
                    {
                        wt.WriteItem("PPV mean in/s");
                    }
                    wt.WriteItem("PPV error");
                    wt.WriteItem("PPY 97% bound");
                    wt.WriteItem("MDF mean");
                    wt.WriteItem("MDF error");
                    wt.NewLine();
                    // Each row must write its values in the same order as the nine headers above.
                    // Delays use no decimals and the other columns use two.
                    foreach (var item in _Results)
                    {
                        wt.WriteItem(item.ID);
                        wt.WriteItem(item.InterRowDelay, @"{0:F0}");
                        wt.WriteItem(item.IntraRowDelay, @"{0:F0}");
                        wt.WriteItem(item.MSD, @"{0:F2}");
                        wt.WriteItem(item.PPVMean, @"{0:F2}");
                        wt.WriteItem(item.PPVerror, @"{0:F2}");
                        wt.WriteItem(item.PPVUpper, @"{0:F2}");
                        wt.WriteItem(item.DMFMean, @"{0:F2}");
                        wt.WriteItem(item.DMFerror, @"{0:F2}");
                        wt.NewLine();
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnHelp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(_VibApplicationDir + "MSW_Help.pdf");
        }

        /// <summary>
        /// Handles the Click event of the simpleButton1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process prc = new System.Diagnostics.Process();
            prc.EnableRaisingEvents = false;
            // Starting the working directory as the file name lets the shell open that folder.
            prc.StartInfo.FileName = _WorkingDir;
            prc.StartInfo.Arguments = "OPEN";
            prc.Start();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkSiteLawAvailable control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkSiteLawAvailable_CheckedChanged(object sender, EventArgs e)
        {
            ClearAllResults();
            UpdateControlStates();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboMonitorPointResult control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboMonitorPointResult_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refreshing the data source re-runs CustomRowFilter for the newly selected monitor.
            // The heat map follows the same selection.
            gridResults.RefreshDataSource();

            PopulateHeatMap();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkCheckMaxCharge control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkCheckMaxCharge_CheckedChanged(object sender, EventArgs e)
        {
            ClearAllResults();
            UpdateControlStates();
        }

        /// <summary>
        /// Handles the EditValueChanged event of the spinMinInter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void spinMinInter_EditValueChanged(object sender, EventArgs e)
        {
            ClearAllResults();
            UpdateControlStates();
        }

        /// <summary>
        /// Handles filtering for the grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void gridViewResults_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            // Rows are shown by default, so a missing monitor selection, or a selection with no
            // payload, leaves every result visible.
            e.Visible = true;

            if (comboMonitorPointResult.SelectedItem == null)
                return;

            SPMonitorPointClass mon = (comboMonitorPointResult.SelectedItem as ListItemHelper<SPMonitorPointClass>).Payload;
            if (mon == null)
                return;

            // ListSourceRow indexes _Results directly, so the grid's data source must stay that
            // list.
            MSWResult result = _Results[e.ListSourceRow];
            if (result.ID == mon.ID)
                e.Visible = true;
            else
                e.Visible = false;
            // Handled is set only after a monitor is matched. Without it the grid would apply its
            // own filter over this result.
            e.Handled = true;
        }

        /// <summary>
        /// Handles the Validating event of the spinMinInter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void spinMinInter_Validating(object sender, CancelEventArgs e)
        {
            // Both bounds are rounded before they are compared, so the max must still be above the
            // min as whole delays. Example: 10.4 and 10.6 round to 10 and 11 and pass. 10.4 and
            // 10.5 both round to 10, because Math.Round rounds halves to even, so focus is kept.
            double min = Math.Round(Convert.ToDouble(spinMinInter.Value));
            double max = Math.Round(Convert.ToDouble(spinMaxInter.Value));

            if (max <= min)
                e.Cancel = true;
        }

        /// <summary>
        /// Handles the Validating event of the spinMaxInter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void spinMaxInter_Validating(object sender, CancelEventArgs e)
        {
            // Same rule as spinMinInter_Validating. The check is repeated on both controls so that
            // leaving either one enforces it.
            double min = Math.Round(Convert.ToDouble(spinMinInter.Value));
            double max = Math.Round(Convert.ToDouble(spinMaxInter.Value));

            if (max <= min)
                e.Cancel = true;
        }

        /// <summary>
        /// Handles the Validating event of the spinMinIntra control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void spinMinIntra_Validating(object sender, CancelEventArgs e)
        {
            // Intra-row bounds follow the same rounded max-above-min rule as the inter-row pair.
            double min = Math.Round(Convert.ToDouble(spinMinIntra.Value));
            double max = Math.Round(Convert.ToDouble(spinMaxIntra.Value));

            if (max <= min)
                e.Cancel = true;
        }

        /// <summary>
        /// Handles the Validating event of the spinMaxIntra control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void spinMaxIntra_Validating(object sender, CancelEventArgs e)
        {
            double min = Math.Round(Convert.ToDouble(spinMinIntra.Value));
            double max = Math.Round(Convert.ToDouble(spinMaxIntra.Value));

            if (max <= min)
                e.Cancel = true;
        }

        /// <summary>
        /// Handles the CustomPaint event of the chartSeedWaveform control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraCharts.CustomPaintEventArgs"/> instance containing the event data.</param>
        private void chartSeedWaveform_CustomPaint(object sender, DevExpress.XtraCharts.CustomPaintEventArgs e)
        {
            // Nothing is drawn until a seed is selected and the chart has a diagram.
            if (_Seed == null || chartSeedWaveform.Diagram == null)
                return;

            // The plot bounds are kept each paint so the marker line spans the current diagram
            // area.
            _LastMappingBounds = GetDiagramDimensions((DevExpress.XtraCharts.XYDiagram2D)chartSeedWaveform.Diagram);
            // Map the seed's offset time on the X axis to a screen point, and draw a vertical line
            // there to mark the offset.
            DevExpress.XtraCharts.ControlCoordinates tLoc = (chartSeedWaveform.Diagram as DevExpress.XtraCharts.XYDiagram2D).DiagramToPoint(_Seed.OffsetTime, 0);
            e.Graphics.DrawLine(Pens.Blue, tLoc.Point.X, _LastMappingBounds.Bottom, tLoc.Point.X, _LastMappingBounds.Top);

        }
    }
}
