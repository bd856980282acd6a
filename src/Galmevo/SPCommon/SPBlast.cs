/*
 * Holds the state of a single blast design: its row, group, baseline, surface, survey station,
 * monitor point and encoder link collections, plus a set of calculation objects and settings. Both
 * constructors build the supporting managers in a fixed order, because later objects take earlier
 * ones as arguments. They register settings modules and attach the calculations, with some
 * calculations depending on feature flags. The parameterless constructor and the attach=true path
 * also make the new instance the global blast context. The remaining members expose this state,
 * build the report header lazily, and merge imported hole and deck measurements into the holes.
 * Hole measurement histories can also be written out to a CSV file.
 */
using System;
using System.Collections.Generic;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using C5;
using Cosmos.Holes.Contracts.Get;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.AVM;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.Fragmentation;
using Galmevo.SPCommon.MSW;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using QuateLio;
using System.Linq;
using avm_classes = Galmevo.SPReporting.Classes;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Class that contains business logic relating to a blast design
	/// </summary>
	[Calnoza.Utils.IO.XSerializable]
	public partial class SPBlast : SPBaseBlast, ITieOwner, IBlastContext, Galmevo.RMLibrary.IBaseBlastContext, IModuleAppSettings, IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner, Vibration.IMSWVibrationProvider
	{
		#region Public and internal declarations
		/// <summary>
		/// Stored without a dot; the filter and dotted forms below are built from it, so changing
		/// this value changes all three.
		/// </summary>
		public const string DEFAULT_EXTENSION = "spf";
		public const string DEFAULT_EXTENSION_FILTER = "*." + DEFAULT_EXTENSION;
		public const string DEFAULT_EXTENSION_WITHDOT = "." + DEFAULT_EXTENSION;

		public MSW.frmMSWCalc frmMSWCalc { get; set; }

		public bool OldFileFormat;
		#endregion

		#region Private declarations
		private SPUserSettings _UserSettings = null;

		private int _ActiveHorizon = 0;
		private int _ActiveChargeNum = 0;

		private SPSurfaceMgr _SurfaceMgr = null;
		private SPBlastOutcomes _BlastOutcomes = null;
		private int _LinkListHorizon = 0;
		private double _BlastBearing = 0;
		/// <summary>
		/// Only the BlastBearing setter sets this flag, so callers can tell a bearing of zero from
		/// no bearing at all.
		/// </summary>
		private bool _UseBlastBearing = false;
		private ReferencePointClass _ReferencePoint;
		private MwdRockStrataDefinition _RockStrataDefinition = new MwdRockStrataDefinition();

		private RMResourceCostMgr _ResourceCostMgr = new RMResourceCostMgr();

		/// <summary>
		/// These calculation objects are created even when a feature flag stops them being
		/// attached, so their properties never return null.
		/// </summary>
		private readonly SPVolumeCalc _VolumeCalc = new SPVolumeCalc();
		private readonly SPStrataInterceptCalc _StrataCalc = new SPStrataInterceptCalc();
		private readonly SPStrataSurfaceCalc _StrataSurfaceCalc = new SPStrataSurfaceCalc();
		private readonly SPDrillingCalc _DrillingCalc = new SPDrillingCalc();
		private readonly SPMarkoutDelaunayCalc _MarkoutDelaunayCalc = new SPMarkoutDelaunayCalc();
		private readonly SPBurdenDistanceCalc _BurdenDistanceCalc = new SPBurdenDistanceCalc();

		/// <summary>
		/// C5's HashedArrayList keeps insertion order and also indexes items by hash, so each item
		/// can appear at most once in a collection.
		/// </summary>
		private readonly HashedArrayList<SPRow> _Rows = new HashedArrayList<SPRow>();
		private readonly HashedArrayList<SPHoleGroup> _Groups = new HashedArrayList<SPHoleGroup>();
		private readonly HashedArrayList<BaseBaseline> _Baselines = new HashedArrayList<BaseBaseline>();
		private readonly HashedArrayList<BaseSurface> _Surfaces = new HashedArrayList<BaseSurface>();
		private readonly HashedArrayList<SPSurveyStationClass> _SurveyStations = new HashedArrayList<SPSurveyStationClass>();
		private readonly HashedArrayList<SPMonitorPointClass> _MonitorPoints = new HashedArrayList<SPMonitorPointClass>();
		private readonly HashedArrayList<SPEncoderLink> _EncoderLinks = new HashedArrayList<SPEncoderLink>();

		/// <summary>
		/// Built on demand by MakeReportItem the first time ReportData is read while this is null;
		/// assigning null through the setter makes the next read build it again.
		/// </summary>
		private avm_classes.RPTHeader _ReportData = null;
		private ReportDataCollection _DeckLoadingData = null;
		private ReportDataCollection _ConsumptionData = null;

		private ReportDataCollection _DesignDataData = null;
		private ReportDataCollection _EnvSummaryData = null;
		private ReportDataCollection _BlastSummaryData = null;
		private ReportDataCollection _InterceptData = null;
		private ReportDataCollection _BoretrackData = null;
		private ReportDataCollection _BoretrackSummaryData = null;
		private ReportDataCollection _SurveySummaryData = null;
		private ReportDataCollection _DipHistoryData = null;
		private ReportDataCollection _DipHistogramData = null;
		private ReportDataCollection _AsLoadedData = null;
		private ReportDataCollection _ReportImages = null;
		private ReportDataCollection _HoleProximity = null;
		private ReportDataCollection _HoleMeasurementsData = null;
		private ReportDataCollection _ActualInitiatorsData = null;
		private ReportDataCollection _BlastFragmentation = null;

		private SPMSWModel _MSWModel;

		private AvmDomain _AvmDomain = null;
		private EnvironmentalModelling _EnvironmentalModelling;
		private FragmentationModelling _FragmentationModelling;
		private FlyrockCalculator _FlyrockCalculator = null;

		private CosmosPlanNoteMgr _CosmosPlanNoteMgr = new CosmosPlanNoteMgr();
		private CosmosPlanLevelAccessories _CosmosPlanLevelAccessories = new CosmosPlanLevelAccessories();

		/// <summary>
		/// Exception thresholds and switches are only stored and exposed here. Collar accuracy
		/// starts as a minimum check (true), and every numeric value starts at zero.
		/// </summary>
		private double _ExceptionCollarAccuracyAtDepth = 0;
		private double _ExceptionCollarAccuracyThreshold = 0;
		private bool _ExceptionCollarAccuracyIsMinimum = true;
		private double _ExceptionMwdElevation = 0;
		private bool _ExceptionDrillingAccuracyShowVariance = false;
		public List<Exception_DrillTo_Name> Exception_DrillTo_Names = new List<Exception_DrillTo_Name>();

		/// <summary>
		/// Encoding and horizon filters start at -1 while the charge filter starts at 0. All three
		/// are exposed read-only further down and are not set anywhere in the code shown.
		/// </summary>
		private int _EncodingFilter = -1;
		private int _HorizonFilter = -1;
		private int _ChargeFilter;
		#endregion

		/// <summary>
		/// Empty constructor
		/// </summary>
		public SPBlast() : base()
		{
			// Set first, so that anything built below which reads BlastContext.Context finds this
			// blast.
			BlastContext.Context = this;

			_RMSelectorMgr = new RMSelectorMgr();
			// Binds the delegate to the selector manager created on the line above, so the
			// selector manager must exist before this line and before the pick list manager that
			// shares it.
			this.CheckForSiteResources = new CheckForSiteResourceHandler(_RMSelectorMgr.ContainsSiteProductGRID);
			_PickListMgr = new RMPickListMgr(_RMSelectorMgr);
			// DataFileSave becomes the data file manager's save callback. The same manager is then
			// handed to the attachment manager.
			_DataFileMgr = new DataFileMgr(AppUtils.MainForm, DataFileSave);
			_AttachmentMgr.DataFileMgr = _DataFileMgr;
			_FileHeader = new FileHeader();
			_FileAttachments = new Galmevo.CommonDesign.Attachments();
			_BlastHeader = new BlastHeader();
			_Defaults = new DefaultValues();
			_UserSettings = new SPUserSettings();

			_EBSUtils = new SPEBSUtils(this);

			//Register settings system
			AppSettingsMgr.RegisterModule(_Defaults);
			_UIDefaults = new UIDefaultValues();
			_DesignData = new DesignData();
			AppSettingsMgr.RegisterModule(_DesignData);
			// The 'as' cast gives null when LoadingRules is not an OldHoleLoadingRules, and that
			// null is what gets passed to RegisterModule.
			AppSettingsMgr.RegisterModule(_DesignData.LoadingRules as OldHoleLoadingRules);

			_SurfaceMgr = new SPSurfaceMgr();
			_BlastOutcomes = new SPBlastOutcomes();
			_EnvironmentalModelling = new EnvironmentalModelling();
			_FragmentationModelling = new FragmentationModelling();
			// Takes _UserSettings, so the user settings must be created earlier in the
			// constructor, which they are.
			_FlyrockCalculator = new FlyrockCalculator(_UserSettings);
			AppSettingsMgr.RegisterModule(_UserSettings);
			// Registers the blast itself, because it also implements IModuleAppSettings and
			// carries settings of its own.
			AppSettingsMgr.RegisterModule(this); //for additional settings

			//Attach calculations
			AttachCalculation(_EBSTimingCalc);
			// Calculations are attached in this order. The strata and strata surface calculations
			// need the AdvLoadingRules flag, and the drilling calculation needs AdvDrilling.
			AttachCalculation(_TimingCalc);
			AttachCalculation(_ISDelaunayCalc);
			AttachCalculation(_ConsumptionCalc);
			if (SPFeatures.AdvLoadingRules)
			{
				AttachCalculation(_StrataSurfaceCalc);
				AttachCalculation(_StrataCalc);
			}
			if (SPFeatures.AdvDrilling)
			{
				AttachCalculation(_DrillingCalc);
			}
			AttachCalculation(_ProximityCalc);
			AttachCalculation(_VolumeCalc);
			AttachCalculation(_MarkoutDelaunayCalc);
			AttachCalculation(_BurdenDistanceCalc);

			LayerManager.DefaultLayer = LayerManager.LayerByID(1);

			// Runs last, after the settings objects and managers above exist.
			SetDefaultBackfillRID();
		}

		/// <summary>
		/// Constructor with attach property
		/// </summary>
		/// <param name="attach"></param>
		public SPBlast(bool attach) : base()
		{
			// With attach false the blast does not become the global context, gets no save
			// callback and registers no settings modules. It still builds the same managers and
			// attaches the same calculations.
			if (attach)
			{
				BlastContext.Context = this;
			}

			_RMSelectorMgr = new RMSelectorMgr();
			this.CheckForSiteResources = new CheckForSiteResourceHandler(_RMSelectorMgr.ContainsSiteProductGRID);
			_PickListMgr = new RMPickListMgr(_RMSelectorMgr);
			// A null save callback is passed when the blast is not attached.
			_DataFileMgr = new DataFileMgr(AppUtils.MainForm, attach ? new DataFileMgrSaveEvent(DataFileSave) : null);
			_AttachmentMgr.DataFileMgr = _DataFileMgr;
			_FileHeader = new FileHeader();
			_FileAttachments = new Attachments();
			_BlastHeader = new BlastHeader();
			_Defaults = new DefaultValues();
			_UserSettings = new SPUserSettings();

			_EBSUtils = new SPEBSUtils(this);

			//Register settings system
			if (attach)
			{
				AppSettingsMgr.RegisterModule(_Defaults);
			}
			_UIDefaults = new UIDefaultValues();
			_DesignData = new DesignData();
			if (attach)
			{
				AppSettingsMgr.RegisterModule(_DesignData);
			}
			if (attach)
			{
				AppSettingsMgr.RegisterModule(_DesignData.LoadingRules as OldHoleLoadingRules);
			}

			_SurfaceMgr = new SPSurfaceMgr();
			_BlastOutcomes = new SPBlastOutcomes();
			_EnvironmentalModelling = new EnvironmentalModelling();
			_FragmentationModelling = new FragmentationModelling();
			_FlyrockCalculator = new FlyrockCalculator(_UserSettings);
			if (attach)
			{
				AppSettingsMgr.RegisterModule(_UserSettings);
				AppSettingsMgr.RegisterModule(this); //for additional settings
			}

			//Attach calculations
			AttachCalculation(_EBSTimingCalc);
			AttachCalculation(_TimingCalc);
			AttachCalculation(_ISDelaunayCalc);
			AttachCalculation(_ConsumptionCalc);
			if (SPFeatures.AdvLoadingRules)
			{
				AttachCalculation(_StrataSurfaceCalc);
				AttachCalculation(_StrataCalc);
			}
			if (SPFeatures.AdvDrilling)
			{
				AttachCalculation(_DrillingCalc);
			}
			AttachCalculation(_ProximityCalc);
			AttachCalculation(_VolumeCalc);
			AttachCalculation(_MarkoutDelaunayCalc);
			AttachCalculation(_BurdenDistanceCalc);

			LayerManager.DefaultLayer = LayerManager.LayerByID(1);

			SetDefaultBackfillRID();
		}

		/// <summary>
		/// User Settings property
		/// </summary>
		public SPUserSettings UserSettings
		{
			get { return _UserSettings; }
		}

		/// <summary>
		/// Surface Manager property
		/// </summary>
		public override ISurfaceMgr SurfaceMgr
		{
			get { return _SurfaceMgr; }
		}

		/// <summary>
		/// Active Horizon property
		/// </summary>
		public int ActiveHorizon
		{
			get { return _ActiveHorizon; }
			set { _ActiveHorizon = value; }
		}

		/// <summary>
		/// Active Charge property
		/// </summary>
		public int ActiveChargeNum
		{
			get { return _ActiveChargeNum; }
			set { _ActiveChargeNum = value; }
		}

		/// <summary>
		/// Surfaces property
		/// </summary>
		public HashedArrayList<BaseSurface> Surfaces
		{
			get { return _Surfaces; }
		}

		/// <summary>
		/// Rows property
		/// </summary>
		public HashedArrayList<SPRow> Rows
		{
			get { return _Rows; }
		}

		/// <summary>
		/// Groups property
		/// </summary>
		public HashedArrayList<SPHoleGroup> Groups
		{
			get { return _Groups; }
		}

		/// <summary>
		/// Baselines property
		/// </summary>
		public HashedArrayList<BaseBaseline> Baselines
		{
			get { return _Baselines; }
		}

		/// <summary>
		/// Survey Stations property
		/// </summary>
		public HashedArrayList<SPSurveyStationClass> SurveyStations
		{
			get { return _SurveyStations; }
		}

		/// <summary>
		/// Monitor Points property
		/// </summary>
		public HashedArrayList<SPMonitorPointClass> MonitorPoints
		{
			get { return _MonitorPoints; }
		}

		/// <summary>
		/// Encoder Links property
		/// </summary>
		public HashedArrayList<SPEncoderLink> EncoderLinks
		{
			get { return _EncoderLinks; }
		}

		/// <summary>
		/// Proximity Calculation property
		/// </summary>
		public SPHoleProximityCalc ProximityCalc
		{
			get { return _ProximityCalc; }
		}

		/// <summary>
		/// Volume Calculation property
		/// </summary>
		public SPVolumeCalc VolumeCalc
		{
			get { return _VolumeCalc; }
		}

		/// <summary>
		/// Burden Distance Calculation property
		/// </summary>
		public SPBurdenDistanceCalc BurdenDistanceCalc
		{
			get { return _BurdenDistanceCalc; }
		}

		/// <summary>
		/// Markout Calculation property
		/// </summary>
		public SPMarkoutDelaunayCalc MarkoutDelaunayCalc
		{
			get { return _MarkoutDelaunayCalc; }
		}

		/// <summary>
		/// Blast Outcomes property
		/// </summary>
		public SPBlastOutcomes BlastOutcomes
		{
			get { return _BlastOutcomes; }
		}

		/// <summary>
		/// LinkList Horizon property
		/// </summary>
		public int LinkListHorizon
		{
			get { return _LinkListHorizon; }
			set { _LinkListHorizon = value; }
		}

		/// <summary>
		/// MSW Model
		/// </summary>
		public SPMSWModel MSWModel
		{
			get { return _MSWModel; }
			set { _MSWModel = value; }
		}

		public double ExceptionCollarAccuracyAtDepth
		{
			get { return _ExceptionCollarAccuracyAtDepth; }
			set { _ExceptionCollarAccuracyAtDepth = value; }
		}
		public double ExceptionCollarAccuracyThreshold
		{
			get { return _ExceptionCollarAccuracyThreshold; }
			set { _ExceptionCollarAccuracyThreshold = value; }
		}
		public bool ExceptionCollarAccuracyIsMinimum
		{
			get { return _ExceptionCollarAccuracyIsMinimum; }
			set { _ExceptionCollarAccuracyIsMinimum = value; }
		}
		public double ExceptionMwdElevation
		{
			get { return _ExceptionMwdElevation; }
			set { _ExceptionMwdElevation = value; }
		}
		public bool ExceptionDrillingAccuracyShowVariance
		{
			get { return _ExceptionDrillingAccuracyShowVariance; }
			set { _ExceptionDrillingAccuracyShowVariance = value; }
		}

		public int ExceptionLoadingDeckIndex { get; set; }

		public double BlastBearing
		{
			get { return _BlastBearing; }
			// Assigning a bearing also turns on UseBlastBearing. Nothing in this class turns it
			// off again.
			set { _BlastBearing = value; _UseBlastBearing = true; }
		}

		public bool UseBlastBearing
		{
			get { return _UseBlastBearing; }
		}

		public EnvironmentalModelling EnvironmentalModelling
		{
			get { return _EnvironmentalModelling; }
		}

		public FragmentationModelling FragmentationModelling
		{
			get { return _FragmentationModelling; }
		}

		public ReferencePointClass ReferencePoint
		{
			get { return _ReferencePoint; }
		}

		public MwdRockStrataDefinition RockStrataDefinition
		{
			get { return _RockStrataDefinition; }
		}

		public RMResourceCostMgr ResourceCostMgr
		{
			get { return _ResourceCostMgr; }
		}

		public AvmDomain AvmDomain
		{
			get { return _AvmDomain; }
		}

		public FlyrockCalculator FlyrockCalculator
		{
			get { return _FlyrockCalculator; }
		}

		public EVSpatialTransform SpatialTransform
		{
			get { return _SpatialTransform; }
		}

		public CosmosPlanNoteMgr CosmosPlanNoteMgr
		{
			get { return _CosmosPlanNoteMgr; }
		}

		public CosmosPlanLevelAccessories CosmosPlanLevelAccessories
		{
			get { return _CosmosPlanLevelAccessories; }
		}

		public string GIDName => SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.G4 ? "BID" : "BID";

		public avm_classes.RPTHeader ReportData
		{
			get
			{
				if (_ReportData == null)
				{
					MakeReportItem();
				}
				return _ReportData;
			}
			set
			{
				_ReportData = value;
			}
		}

		/// <summary>
		/// Perform Coordinate transformation on all selected holes
		/// </summary>
		/// <param name="origin">Destination point</param>
		public override void TransformCoordinates(T3DVector origin)
		{
			// Selected holes that already hold actual blasthole data only produce a warning. The
			// transform still runs once the message box is closed.
			if (Selected()
				.OfType<SPHole>()
				.Any(x => x.HasActualBlastholeData()))
			{
				XtraMessageBox.Show(StrResources.stTransformHolesHaveActuals);
			}

			base.TransformCoordinates(origin);
		}

		/// <summary>
		/// Averages DrillDiameter over the hole design defaults; for example, defaults of 150 and
		/// 200 give 175. With no defaults it uses the first hole's Diameter, and with no holes
		/// either it returns 150.
		/// </summary>
		public override double AverageDiameter
		{
			get
			{
				int numHoles = 0;
				double dia = 0;

				foreach (HoleDesignData hd in _DesignData.HoleDefaults)
				{
					numHoles++;
					dia += hd.DrillDiameter;
				}

				if (numHoles == 0)
				{
					// The loop returns on its first pass, so only the first hole from Holes() is
					// used.
					foreach (var hole in Holes())
					{
						return hole.Diameter;
					}

					return 150;
				}

				return dia / numHoles;
			}
		}

		/// <summary>
		/// Returns the distinct HoleType values among SPHole nodes in ascending order, not their
		/// counts. For example, holes of types 3, 1 and 3 give [1, 3], and a blast with no holes
		/// gives an empty array.
		/// </summary>
		public int[] NumActiveHoleTypes()
		{
			return _Nodes.OfType<SPHole>()
				.GroupBy(x => x.HoleType, x => x, (key, count) => new
				{
					HoleType = key,
					Count = count.Count()
				})
				.Where(x => x.Count > 0)
				.OrderBy(x => x.HoleType)
				.Select(x => x.HoleType)
				.ToArray();
		}

		public int EncoderFilter => _EncodingFilter;
		public int HorizonFilter => _HorizonFilter;
		public int ChargeFilter => _ChargeFilter;

		public double? MinMWDValue { get; set; }
		public double? MaxMWDValue { get; set; }

		/// <summary>
		/// Gathers the DataName of every gamma log trace across holes that have a GammaLog, with
		/// duplicates removed and names sorted.
		/// </summary>
		public List<string> GammaTraceNames => Holes()
			.OfType<SPHole>()
			.Where(x => x.GammaLog != null)
			.SelectMany(x => x.SPGammaLog.LogData)
			.Select(x => x.DataName)
			.Distinct()
			.OrderBy(x => x)
			.ToList();

		/// <summary>
		/// Reads the header of whichever blast is the global context. For an instance built with
		/// attach false, that may be a different blast from this one.
		/// </summary>
		public Guid? SiteCosmosId => BlastContext.Context.BlastHeader.CosmosSettings?.SiteID;

		public CheckForSiteResourceHandler CheckForSiteResources { get; set; }

		/// <summary>
		/// Merges imported measurements into every hole and returns true if at least one hole's
		/// merge reported a change. Holes with a Cosmos GUID are matched by HoleId; all other holes
		/// are matched by name against HoleID.
		/// </summary>
		public bool ImportHoleMeasurements(HoleMeasurementArray importedHoleMeasurements)
		{
			bool resultOK = false;

			foreach (SPHole hole in _Nodes.OfType<SPHole>())
			{
				// Inside an open undo transaction every hole is marked for undo, whether or not
				// its merge then changes anything.
				if (this.UndoManager.InTransaction())
				{
					UndoManager.MarkForEditUndo(hole);
				}


				if (hole.CosmosGuid.HasValue)
				{
					// The Where query is deferred, so the filter over the imported measurements is
					// evaluated inside MergeMeasurements.
					var measurements = importedHoleMeasurements.Measurements.Where(x => x.HoleId == hole.CosmosGuid);

					if (hole.CosmosMeasurements.MergeMeasurements(measurements))
					{
						resultOK = true;
					}
				}
				else
				{
					var measurements = importedHoleMeasurements.Measurements.Where(x => x.HoleName == hole.HoleID);
					if (hole.CosmosMeasurements.MergeMeasurements(measurements))
					{
						resultOK = true;
					}
				}
			}

			// The full update time is recorded even when no hole changed and the method returns
			// false.
			BlastHeader.CosmosSettings.LastFullUpdateUtc = DateTime.UtcNow;
			return resultOK;
		}

		/// <summary>
		/// Works like ImportHoleMeasurements, but merges deck measurements and records the deck
		/// history update time instead.
		/// </summary>
		public bool ImportDeckMeasurements(DeckMeasurementArray importedDeckMeasurements)
		{
			bool resultOK = false;

			foreach (SPHole hole in _Nodes.OfType<SPHole>())
			{
				if (this.UndoManager.InTransaction())
				{
					UndoManager.MarkForEditUndo(hole);
				}


				if (hole.CosmosGuid.HasValue)
				{
					var measurements = importedDeckMeasurements.Measurements.Where(x => x.HoleId == hole.CosmosGuid);

					if (hole.CosmosMeasurements.MergeDeckMeasurements(measurements))
					{
						resultOK = true;
					}
				}
				else
				{
					var measurements = importedDeckMeasurements.Measurements.Where(x => x.HoleName == hole.HoleID);

					if (hole.CosmosMeasurements.MergeDeckMeasurements(measurements))
					{
						resultOK = true;
					}
				}
			}

			BlastHeader.CosmosSettings.LastDeckHistoryUpdateUtc = DateTime.UtcNow;
			return resultOK;
		}

		/// <summary>
		/// Writes a header row of six localized column names, then one row per stored hole
		/// measurement, in hole order. The using block disposes the writer even if a write throws.
		/// </summary>
		public void ExportHoleHistories(string filename)
		{
			using (CSVWriter csvWriter = new CSVWriter(filename, false))
			{
				csvWriter.WriteItem(StrResources.stHoleId);
				csvWriter.WriteItem(StrResources.stProperty);
				csvWriter.WriteItem(StrResources.stValue);
				csvWriter.WriteItem(StrResources.stTimeOccurred);
				csvWriter.WriteItem(StrResources.stDeviceName);
				csvWriter.WriteItem(StrResources.stEquipmentName);
				csvWriter.NewLine();

				foreach (SPHole hole in _Nodes.OfType<SPHole>())
				{
					// Holes that have no measurement object or no measurement list add no rows.
					if (hole?.CosmosMeasurements?.HoleMeasurements != null)
					{
						foreach (SPCosmosHoleMeasurement measurement in hole.CosmosMeasurements.HoleMeasurements)
						{
							csvWriter.WriteItem(measurement.HoleName);
							// Casting to object chooses the object overload of WriteItem for these
							// values.
							csvWriter.WriteItem((object)measurement.Property);
							csvWriter.WriteItem(measurement.Value);
							csvWriter.WriteItem((object)measurement.TimeOccurred);
							csvWriter.WriteItem(measurement.DeviceName);
							csvWriter.WriteItem(measurement.EquipmentName);
							csvWriter.NewLine();
						}
					}
				}
			}
		}
	}
}
