/*
 * Predicts airblast at a chosen monitor point for one blast by running a Monte Carlo calculation
 * through text files in a working folder. On load the form checks the blast, fills the monitor
 * point list and draws a chart of charge weight against firing time. It also plots the selected
 * point's seed pressure waveform. A run writes the timing linked list, the parameters and the seed
 * samples as text files. ReadResults then waits for MONTE.TXT, WAVE.TXT and MeanPSD.TXT and reads
 * them into fields and charts. UpdateScreenData and SaveScreenData move values between the editors
 * and the point's model data, and _CalculationsOK decides which result tabs UpdateEnableState
 * shows.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using C5;
using QuateLio;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.SPCommon.Properties;
using SHOTPlus.Services;

namespace Galmevo.SPCommon.Vibration
{
	public partial class frmLocalAirblastPrediction : XtraForm, IFormTranslationCheck
	{
		#region Constants
		/// <summary>
		/// Millimetres to feet; multiplying by 1000 below gives about 3.2808 feet per metre.
		/// </summary>
		private const Double MMToFT = 0.0032808398950131236220472440944882; // feet
		private const Double MToFT = MMToFT * 1000.0; // feet
		private const Double KGToLB = 2.205; // lb
		private const Double ISDToImp = 0.452605; // impulse - lb-ms/in2
		/// <summary>
		/// UpdateScreenData loads this into the P-wave editor, converted to display length units,
		/// in place of the point's stored AB_PWave.
		/// </summary>
		private const Double AIR_VELOCITY = 340.0; // m/s
		private const int MAX_HISTOGRAM_BINS = 50;
		#endregion Constants

		#region Fields
		private SPBlast _Blast = null;
		private SPMonitorPointClass _SelectedMonitorPoint = null;

		/// <summary>
		/// Set true only at the end of ReadResults, once every output file has been read, and reset
		/// by CalculationError; it shows the result tabs and allows the dB result text.
		/// </summary>
		private bool _CalculationsOK = false;
		/// <summary>
		/// When true, the Load handler returns at once and skips all data setup.
		/// </summary>
		private bool _TransCheck = false;
		/// <summary>
		/// Spacing between seed samples. ReadSeedData uses it to build the time axis, and it is
		/// written to BPARAMS.TXT and saved as AB_SeedStep.
		/// </summary>
		private double _WaveformTimeStep = 0.0;

		/// <summary>
		/// Shown in the result label only while _CalculationsOK is true and this value is non-zero;
		/// otherwise the label reads "not calculated".
		/// </summary>
		private double _PredictedAveDB = 0.0;
		private double _PredictedStdDevDB = 0.0;
		private double _PredictedAvePa = 0.0;
		private double _PredictedStdDevPa = 0.0;
		private List<double> _MonteResultArray;

		private double _MonteMinValue = 0.0;
		private double _MonteMaxValue = 0.0;
		private List<double> _MonteCumulArray;

		// Console output redirect to a text box
		private TextBoxStreamWriter _ConsoleOut;
		private TextWriter _StdOut;

		// Preferences
		private UserInterfacePrefsMgr _UIPrefs;
		#endregion Fields

		#region Controls
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage TSSetup;
		private DevExpress.XtraTab.XtraTabPage TSChargeWeight;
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
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
		private DevExpress.XtraEditors.PanelControl panelControl4;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraEditors.LabelControl labelSeedWaveFormFileName;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl3;
		private DevExpress.XtraBars.Bar bar5;
		private DevExpress.XtraBars.BarButtonItem mnuPrintSeedWaveform;
		private DevExpress.XtraBars.BarButtonItem mnuCopySeedWaveform;
		private DevExpress.XtraBars.BarButtonItem mnuZoomAllSeedWaveform;
		private DevExpress.XtraEditors.SimpleButton btnCalculateStep;
		private DevExpress.XtraEditors.SimpleButton btnSelectWaveformFile;
		private DevExpress.XtraCharts.ChartControl chartSeedWaveform;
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
		private DevExpress.XtraEditors.CheckEdit checkBlastWaveformFirstSimulation;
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
		private DevExpress.XtraTab.XtraTabPage TSError;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private DevExpress.XtraEditors.LabelControl labelErrorReason;
		private DevExpress.XtraEditors.LabelControl labelControl14;
		private DevExpress.XtraEditors.LabelControl labelUnitStr3;
		private DevExpress.XtraEditors.LabelControl labelWaveformTimeStep;
		private DevExpress.XtraEditors.RadioGroup radioGroupPressureDisplay;
		private DevExpress.XtraTab.XtraTabPage TSCalculating;
		private DevExpress.XtraEditors.PanelControl panelCalculating;
		private DevExpress.XtraEditors.SimpleButton btnCloseCalculating;
		private DevExpress.XtraEditors.MemoEdit memoCalculating;
		private DevExpress.XtraEditors.PanelControl panelControl9;
		private DevExpress.XtraEditors.PanelControl panelControl10;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.LabelControl labelReadingDataStatus;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private DevExpress.XtraCharts.ChartControl chartChargeWeight;
		private DevExpress.XtraCharts.ChartControl chartBlastWaveform;
		private DevExpress.XtraEditors.PanelControl panelControl11;
		private DevExpress.XtraCharts.ChartControl chartResults;
		private DevExpress.XtraEditors.PanelControl panelControl12;
		#endregion Controls

		/// <summary>
		/// Always returns true. The blast is assigned before ShowDialog so the Load handler can
		/// read it, and the using block disposes the form after it closes.
		/// </summary>
		public static bool Execute(IWin32Window owner, SPBlast blast)
		{
			using (var frm = new frmLocalAirblastPrediction())
			{
				frm._Blast = blast;
				frm.ShowDialog(owner);
				return true;
			}
		}

		#region Form
		private string _VibApplicationDir = "";
		private string _WorkingDir = "";
		/// <summary>
		/// Relative folder under the executable's directory that holds the external calculator and
		/// that serves as the working folder for unsaved blasts.
		/// </summary>
		private string SUBFOLDER = "VibCalc\\";

		public frmLocalAirblastPrediction()
		{
			InitializeComponent();
			_UIPrefs = new UserInterfacePrefsMgr(this);
		}
		#endregion Form

		#region Load & Unload
		private void frmLocalAirblastPrediction_Load(object sender, EventArgs e)
		{
			if (_TransCheck)
				return;

			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

			// Redirect Console to memo on form
			_ConsoleOut = new TextBoxStreamWriter(memoCalculating);

			// A failed complexity check selects the error tab and hides the tab headers, so the
			// user cannot reach the other pages; the rest of loading still runs.
			string reason;
			if (!_Blast.CheckBlastComplexity(true, out reason))
			{
				xtraTabControl1.SelectedTabPage = TSError;
				labelErrorReason.Text = reason;
				xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
			}
			else
				TSError.PageVisible = false;

			// different units
			labelUnitStr1.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + "/s)";
			// Design spacing is a plain length, while the P-wave label above shows length per
			// second.
			labelUnitStr3.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";

			((XYDiagram)chartChargeWeight.Diagram).AxisY.Title.Text = string.Format(StrResources.stVibPredictionChargeWeightYAxis, UnitsMgr.UnitStr(UnitType.DeckWeight));

			// The first monitor point is selected by default; its model object is the Payload of
			// the ListItemHelper wrapper.
			FillMonitorCombo();
			if (comboMonitorPoint.Properties.Items.Count > 0)
			{
				comboMonitorPoint.SelectedIndex = 0;
				_SelectedMonitorPoint = (comboMonitorPoint.SelectedItem as ListItemHelper<SPMonitorPointClass>).Payload;
			}

			// Runs even when there is no monitor point; in that case the chart is still filled,
			// but no scaled distances are summed.
			CalculateChargeWeight();

			// The seed waveform chart is filled only when a point is selected, and it uses the
			// _WaveformTimeStep value current at that moment.
			if (_SelectedMonitorPoint != null)
				ReadSeedData(_SelectedMonitorPoint.ABSeedData);

		}

		private void frmLocalAirblastPrediction_Shown(object sender, EventArgs e)
		{
			AnalyticsService.Instance.TrackFormView(this);
		}

		/// <summary>
		/// Builds one deck event for each charge that lies in the linked-list horizon and has a
		/// usable firing time. It plots each event's weight at its time, with the hole ID as point
		/// tag, and averages the scaled distance from each deck to the selected monitor point.
		/// </summary>
		private void CalculateChargeWeight()
		{
			double minLocation;
			double maxLocation;

			var events = new List<VibrationEvent>();

			// calculate the charge weight per ms for all holes
			foreach (BaseHole hole in _Blast.Holes())
			{
				if (hole is SPHole)
				{
					var sphole = hole as SPHole;
					if (hole.HasInHoleFiringEvent())
					{
						// Horizon 0 takes the whole hole, as fractions 0 to 1 from collar to toe.
						// Horizon h is bounded by intercepts h-1 and h divided by hole length; for
						// example, an intercept of 3 on a 10 long hole gives 0.3.
						if (_Blast.LinkListHorizon == 0)
						{
							minLocation = 0;
							maxLocation = 1;
						}
						else
						{
							if (_Blast.LinkListHorizon == 1)
								minLocation = 0;
							else
								minLocation = sphole.Intercepts[_Blast.LinkListHorizon - 1] / sphole.Length;
							// The last horizon, MAX_STRATA + 1, runs to the toe, just as horizon 1
							// starts at the collar.
							if (_Blast.LinkListHorizon == CDDefinitions.MAX_STRATA + 1)
								maxLocation = 1;
							else
								maxLocation = sphole.Intercepts[_Blast.LinkListHorizon] / sphole.Length;
							// check for extreme top & bottom locations and adjust
							if (minLocation < 0) minLocation = 0;
							if (maxLocation > 1) maxLocation = 1;
						}

						for (int j = 0; j < sphole.Charges.Length; j++)
						{
							VibrationEvent dEvent = null;

							// ChargeInHorizonLoc decides from the min and max fractions whether
							// charge j belongs to this horizon.
							if (sphole.ChargeInHorizonLoc(sphole.Charges, j, minLocation, maxLocation))
							{
								// For an EBS charge its own mean time is the absolute firing time,
								// and it is kept only when non-negative. Other charges add their
								// time offset to the hole's mean time, and holes whose time is 9e6
								// or more are left out.
								if (sphole.Charges[j].EBS)
								{
									if (sphole.Charges[j].MeanTime >= 0)
									{
										dEvent = new VibrationEvent();
										dEvent.Time = sphole.Charges[j].MeanTime;
									}
								}
								else
								{
									if (hole.MeanTime < 9e6)
									{
										dEvent = new VibrationEvent();
										dEvent.Time = hole.MeanTime + sphole.Charges[j].MeanTime;
									}
								}
							}

							if (dEvent != null)
							{
								dEvent.EventType = VibrationEventType.DeckBang;
								dEvent.Node = sphole;
								dEvent.Weight = sphole.Charges[j].ExplWeight;
								// The deck position is interpolated between the collar coordinates
								// and the toe point at the charge's mid location.
								dEvent.DeckLoc = T3DVector.FindIntermediate(sphole.Coords, sphole.ToePt, sphole.Charges[j].MidLocation);
								events.Add(dEvent);
							}
						}
					}
				}
			}

			// now add to graph and find the average scaled distance for the blast
			chartChargeWeight.BeginInit();
			chartChargeWeight.Series[0].Points.BeginUpdate();
			chartChargeWeight.Series[0].Points.Clear();

			int count = 0;
			// Despite its name, maxTime holds the largest charge weight, which sets the Y axis
			// range below.
			double maxTime = 0.0;
			double maxSD = 0.0;
			double sumSD = 0.0;
			foreach (VibrationEvent dEvent in events)
			{
				maxTime = Math.Max(maxTime, dEvent.Weight);
				var point = new SeriesPoint(dEvent.Time, new double[] { dEvent.Weight });
				point.Tag = dEvent.Node.HoleID;
				chartChargeWeight.Series[0].Points.Add(point);

				if (dEvent.Weight > 0 && _SelectedMonitorPoint != null)
				{
					// Scaled distance is 3D distance over the square root of the charge weight;
					// for example, 100 to a 25 weight charge gives 100 / 5 = 20. The weight > 0
					// test avoids dividing by zero.
					double scaledDist = T3DVector.Distance3D(dEvent.DeckLoc, _SelectedMonitorPoint.Coords) / Math.Sqrt(dEvent.Weight);
					sumSD += scaledDist;
					count++;
				}
			}
			chartChargeWeight.Series[0].Points.EndUpdate();
			chartChargeWeight.EndInit();

			double aveSD = 0.0;
			// The count guard leaves the average at 0 when no events were scored, for example with
			// no monitor point.
			if (count > 0)
				aveSD = sumSD / count;
			((XYDiagram)chartChargeWeight.Diagram).AxisY.WholeRange.MinValue = 0.0;
			((XYDiagram)chartChargeWeight.Diagram).AxisY.WholeRange.MaxValue = UnitsMgr.Convert(maxTime * 1.1, UnitType.DeckWeight);
		}


		/// <summary>
		/// Copies editor values back into the selected point's model data. Lengths are converted
		/// from display to internal units with ConvertExternal, screening and fluctuations are
		/// always stored as false, and the bin resolution is stored as its radio index.
		/// </summary>
		private void SaveScreenData()
		{
			if (_SelectedMonitorPoint == null)
				return;

			// Explosive-to-monitor seed curve data screen to point
			_SelectedMonitorPoint.VibModelData.AB_Simulations = Convert.ToInt16(spinNumSimulations.Value);
			_SelectedMonitorPoint.VibModelData.AB_ScaleA = Convert.ToDouble(spinChargeScalingA.Value);
			_SelectedMonitorPoint.VibModelData.AB_ScaleB = Convert.ToDouble(spinChargeScalingB.Value);
			_SelectedMonitorPoint.VibModelData.AB_PWave = UnitsMgr.ConvertExternal(Convert.ToDouble(spinPWaveVelocity.Value), UnitType.Length);
			_SelectedMonitorPoint.VibModelData.AB_COV = Convert.ToDouble(spinCoefVariation.Value);
			_SelectedMonitorPoint.VibModelData.AB_Scatter = checkDelayScatter.Checked;
			_SelectedMonitorPoint.VibModelData.AB_Screening = false;
			_SelectedMonitorPoint.VibModelData.AB_Fluctuations = false;
			_SelectedMonitorPoint.VibModelData.VIB_DesignSp = UnitsMgr.ConvertExternal(Convert.ToDouble(spinDesignSpacing.Value), UnitType.Length);
			_SelectedMonitorPoint.VibModelData.AB_SeedStep = _WaveformTimeStep;
			_SelectedMonitorPoint.VibModelData.AB_BinSize = rgBinResolution.SelectedIndex;
		}

		#endregion Load & Unload

		#region Monte Carlo Methods
		/// <summary>
		/// The working folder is the blast file's folder, or the application subfolder while the
		/// blast has no file name. Old input and output files are removed so that a later read
		/// cannot pick up a previous run.
		/// </summary>
		private bool SetupCalculation()
		{
			// Set up file locations (don't need to create folders - will be done by install script)
			_VibApplicationDir = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + SUBFOLDER;
			if (BlastContext.Context.FileName == "")
				_WorkingDir = _VibApplicationDir;
			else
				_WorkingDir = CalnozaUtils.IncludeTrailingPathDelimiter(Path.GetDirectoryName(BlastContext.Context.FileName));

			// A delete that fails, for example on a locked file, shows a message and cancels the
			// run.
			try
			{	// delete all previous calc files
				File.Delete(_WorkingDir + "BPARAMS.TXT");
				File.Delete(_WorkingDir + "LINKLIST.TXT");
				File.Delete(_WorkingDir + "SEED.TXT");
				File.Delete(_WorkingDir + "MONTE.TXT");
				File.Delete(_WorkingDir + "WAVE.TXT");
				File.Delete(_WorkingDir + "MeanPSD.TXT");
			}
			catch
			{
				XtraMessageBox.Show(StrResources.stVibPredictionCannotDeleteFiles);
				return false;
			}

			// The external AIRMONTE.EXE is required only when the old calculator is in use.
			if (VibrationUtils.NEW_CALCULATOR == false && (!File.Exists(_VibApplicationDir + "AIRMONTE.EXE")))
			{
				XtraMessageBox.Show(StrResources.stVibPredictionCannotFindProgram);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Removing the output files ensures the next ReadResults waits for fresh ones. Clearing
		/// _CalculationsOK and calling UpdateEnableState hides the result tabs again.
		/// </summary>
		private void CalculationError()
		{
			_CalculationsOK = false;
			File.Delete(_WorkingDir + "MONTE.TXT");
			File.Delete(_WorkingDir + "WAVE.TXT");
			File.Delete(_WorkingDir + "MeanPSD.TXT");
			labelPPVResult.Text = StrResources.stVibPredictionNotCalculated;
			UpdateEnableState();
		}

		private void UpdateEnableState()
		{
			TSSeedWaveform.PageVisible = _SelectedMonitorPoint != null;
			TSCumulativeMean.PageVisible = _CalculationsOK;
			TSBlastWaveform.PageVisible = _CalculationsOK;
			TSResultsGraph.PageVisible = _CalculationsOK;
			TSSpectrum.PageVisible = _CalculationsOK;

			// Index 6 of the bin resolution radio group is the custom option, and only that
			// enables the custom bin count editor.
			spinCustomBinResolution.Enabled = (rgBinResolution.SelectedIndex == 6 /* Custom Bins */);
		}

		/// <summary>
		/// Writes the calculation inputs into the working folder. Every number is formatted with
		/// the invariant culture, so decimals always use a point whatever the user's locale.
		/// </summary>
		private void WriteDataFiles()
		{
			CultureInfo Culture = CultureInfo.InvariantCulture;

			MemoryStream lDataStream;
			int lListCount, lRowsCount;

			// The timing linked list is serialized into memory first; its list and row counts are
			// needed on the first parameter line.
			_Blast.WriteTimingLinkedList(out lDataStream, out lListCount, out lRowsCount, false, 0, true);
			lDataStream.Position = 0;
			using (FileStream fs = new FileStream(_WorkingDir + "LINKLIST.TXT", FileMode.Create))
			{
				lDataStream.WriteTo(fs);
				fs.Close();
			}

			using (TextWriter paramStream = new StreamWriter(_WorkingDir + "BPARAMS.TXT"))
			{
				// First parameter line: list count, row count, charge scaling A (4 decimals) and B
				// (6 decimals) converted as impulse, a literal 0, and the P-wave velocity and
				// design spacing in internal length units.
				paramStream.WriteLine(String.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}",
					lListCount, lRowsCount,
					UnitsMgr.Convert(System.Convert.ToDouble(spinChargeScalingA.Value), UnitType.Impulse).ToString("f4", Culture),
					UnitsMgr.Convert(System.Convert.ToDouble(spinChargeScalingB.Value), UnitType.Impulse).ToString("f6", Culture),
					"0",
					UnitsMgr.ConvertExternal(System.Convert.ToDouble(spinPWaveVelocity.Value), UnitType.Length).ToString("f3", Culture),
					UnitsMgr.ConvertExternal(System.Convert.ToDouble(spinDesignSpacing.Value), UnitType.Length).ToString("f3", Culture)));
				// Second line: three values written as 1.0, followed by 0.
				paramStream.WriteLine(String.Format("{0},{1},{2},{3}", (1).ToString("f1", Culture), (1).ToString("f1", Culture), (1).ToString("f1", Culture), "0"));
				// Third line: monitor coordinates, the fixed values 250 and 0.5, the delay scatter
				// flag as 1 or 0, the simulation count, 0, the coefficient of variation and the
				// seed time step.
				paramStream.WriteLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
					_SelectedMonitorPoint.Coords.X.ToString("f3", Culture),
					_SelectedMonitorPoint.Coords.Y.ToString("f3", Culture),
					_SelectedMonitorPoint.Coords.Z.ToString("f3", Culture),
					250.ToString("D", Culture),
					0.500.ToString("f1", Culture),
					checkDelayScatter.Checked ? "1" : "0",
					Convert.ToInt16(spinNumSimulations.Value),
					"0",
					Convert.ToDouble(spinCoefVariation.Value).ToString("f4", Culture),
					_WaveformTimeStep.ToString("f6", Culture)));
				paramStream.Close();
			}

			using (TextWriter dataStream = new StreamWriter(_WorkingDir + "SEED.TXT"))
			{
				// SEED.TXT gets one "time,pressure" line per seed sample, each value with 8
				// decimals.
				foreach (AirBlastData item in _SelectedMonitorPoint.ABSeedData._Data)
				{
					dataStream.WriteLine(string.Format("{0},{1}", item._Time.ToString("f8", Culture), item._Pressure.ToString("f8", Culture)));
				}
				dataStream.Close();
			}
		}

		/// <summary>
		/// Does the reverse of SaveScreenData: stored internal lengths are converted to display
		/// units, and the seed step is loaded into _WaveformTimeStep before ReadSeedData uses it.
		/// </summary>
		private void UpdateScreenData()
		{
			if (_SelectedMonitorPoint == null)
				return;

			// Explosive-to-monitor seed curve data screen to point
			spinNumSimulations.EditValue = _SelectedMonitorPoint.VibModelData.AB_Simulations;
			spinChargeScalingA.EditValue = _SelectedMonitorPoint.VibModelData.AB_ScaleA;
			spinChargeScalingB.EditValue = _SelectedMonitorPoint.VibModelData.AB_ScaleB;
			spinPWaveVelocity.EditValue = UnitsMgr.Convert(AIR_VELOCITY, UnitType.Length);
			spinCoefVariation.EditValue = _SelectedMonitorPoint.VibModelData.AB_COV;
			checkDelayScatter.Checked = _SelectedMonitorPoint.VibModelData.AB_Scatter;
			spinDesignSpacing.EditValue = UnitsMgr.Convert(_SelectedMonitorPoint.VibModelData.VIB_DesignSp, UnitType.Length);

			// Seed Data & Waveform
			_WaveformTimeStep = _SelectedMonitorPoint.VibModelData.AB_SeedStep;
			labelWaveformTimeStep.Text = _SelectedMonitorPoint.VibModelData.AB_SeedStep.ToString("f3");
			// When the point has no seed samples, the label shows "no waveform" in place of a file
			// name.
			if (_SelectedMonitorPoint.ABSeedData._Data.Count == 0)
				labelSeedWaveFormFileName.Text = StrResources.stVibPredictionNoWaveform;
			else
				labelSeedWaveFormFileName.Text = _SelectedMonitorPoint.ABSeedFileName;

			if (_CalculationsOK && (_PredictedAveDB != 0))
				labelPPVResult.Text = string.Format("{0} dB ({1} {2} dB)", _PredictedAveDB.ToString("f1"), StrResources.stStdDev, _PredictedStdDevDB.ToString("f1"));
			else
				labelPPVResult.Text = StrResources.stVibPredictionNotCalculated;

			chartSeedWaveform.Refresh();
		}

		/// <summary>
		/// Replots the seed waveform and returns false when the array is empty, after clearing the
		/// chart. Scrolling and zooming are turned off during the update, and the finally block
		/// turns them back on and ends the update even on the early return.
		/// </summary>
		private bool ReadSeedData(AirBlastArray dataArray)
		{
			var diagram = (chartSeedWaveform.Diagram as SwiftPlotDiagram);

			diagram.EnableAxisXScrolling = false;
			diagram.EnableAxisXZooming = false;
			diagram.EnableAxisYScrolling = false;
			diagram.EnableAxisYZooming = false;

			chartSeedWaveform.Series[0].Points.BeginUpdate();
			try
			{
				chartSeedWaveform.Series[0].Points.Clear();
				if (dataArray._Data.Count == 0)
					return false;
				for (int i = 0; i < dataArray._Data.Count; i++)
				{
					// The x value comes from sample index times _WaveformTimeStep, not from the
					// stored _Time; with a step of 0.001, sample 5 plots at 0.005.
					double time = (i) * _WaveformTimeStep;
					chartSeedWaveform.Series[0].Points.Add(new SeriesPoint(time, new double[] { dataArray._Data[i]._Pressure }));
				}
				return true;
			}
			finally
			{
				chartSeedWaveform.Series[0].Points.EndUpdate();
				diagram.EnableAxisXScrolling = true;
				diagram.EnableAxisXZooming = true;
				diagram.EnableAxisYScrolling = true;
				diagram.EnableAxisYZooming = true;
			}
		}

		/// <summary>
		/// Waits for the calculator output, reads it, then shows the results. Only MONTE.TXT is
		/// polled, up to 10 times one second apart, with DoEvents keeping the form responsive. If
		/// any of the three outputs is still missing afterwards, an exception is thrown.
		/// </summary>
		private void ReadResults()
		{
			for (int maxTime = 10; ((maxTime > 0) && (!File.Exists(_WorkingDir + "MONTE.TXT"))); maxTime--)
			{	// VIBCALC may not have finished, give it more time
				Application.DoEvents();
				Thread.Sleep(1000);
			}
			if (!File.Exists(_WorkingDir + "MONTE.TXT") || !File.Exists(_WorkingDir + "WAVE.TXT") || !File.Exists(_WorkingDir + "MeanPSD.TXT"))
				throw new Exception(StrResources.stVibPredictionUnableToFindOutput);

			// The Monte results, PSD output, histogram and wave file are read in this order before
			// the flag is set, so the tabs appear only after every read has succeeded.
			ReadMonteDataFromFile();
			ReadMonteDat();
			ReadPSDOut();
			MakeMonteDatHistogram();
			ReadWaveResultFile();

			_CalculationsOK = true;
			UpdateEnableState();

			UpdateScreenData();

			// The graph view handler is called directly so the charts match the current radio
			// selection without a user click.
			radioGraphView_SelectedIndexChanged(radioGraphView, new EventArgs());
			SetChartResults();
			SetChartTitles();
			this.Focus();
		}

		#endregion Monte Carlo Methods

	}
}
