/*
 * Holds one user's settings for survey heights, movement steps, volumes, the summary block,
 * dipping, exceptions, import and export, and exclusion zones, and moves them between the per-user
 * preference store, an in-memory instance and a document's XML. Construction reads each stored key
 * as node name, a slash and key name, so a value is found only while both parts keep their text.
 * ReadXml then overwrites nearly every field from seven wrapped sections, taken strictly in the
 * order WriteXml writes them. A few XML reads fall back to the field's current value, so ReadXml
 * relies on the constructor having run first. All option pages edit this same instance, and
 * SetDefaultExceptionValues copies part of the exception group back to the preference store.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors;

using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

using Cosmos.Holes;

using QuateLio;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon {
	/// <summary>
	/// This class holds one user's settings. The constructor fills them from the preference store,
	/// falling back to the DEF_ values, and they then travel with a document through ReadXml and
	/// WriteXml. Fields that the constructor does not load start from their initialiser.
	/// </summary>
	[XSerializable]
	public class SPUserSettings : IModuleAppSettings, IXmlSerializable {
		// ----------------------------------------
		public static string OPTION_PAGE_SURVEYSETTINGS = "SurveySettings";
		/// <summary>
		/// Each page name is a static field that CreateSettingsPage and GetSettingPageNames both
		/// read when they are called. The name a page is listed under and the name it is matched on
		/// therefore come from the same field and stay in step.
		/// </summary>
		public static string OPTION_PAGE_VOLUMES = "Volumes";
		public static string OPTION_PAGE_BLASTIQ = "BlastIQ";
		/// <summary>
		/// The page name "SummmaryBlock" is used as it stands. CreateSettingsPage compares against
		/// this constant, so callers must pass the constant rather than a typed literal.
		/// </summary>
		public static string OPTION_PAGE_SUMMARYBLOCK = "SummmaryBlock";
		/// <summary>
		/// This text is the same as PREF_NODENAME5 and as the XML section name written by WriteXml,
		/// but the three are separate strings. Changing one leaves the other two as they are, so a
		/// rename has to be made in each place on purpose.
		/// </summary>
		public static string OPTION_PAGE_EXCLUSIONAREA = "ExclusionArea";

		// ----------------------------------------
		public static string PREF_NODENAME = "Surveying";
		/// <summary>
		/// Keys are joined to their node with a slash, so this one is looked up as
		/// "Surveying/TargetHeight1". The store matches on the key text, not on the constant's
		/// name, so changing the text strands values that users have already stored.
		/// </summary>
		public static string PREF_TargetHeight1 = "TargetHeight1";
		public static string PREF_TargetHeight2 = "TargetHeight2";
		public static string PREF_TargetHeight3 = "TargetHeight3";
		public static string PREF_PerimeterOverbreak = "PerimeterOverbreak";
		public static string PREF_MoveDelta = "MoveDelta";
		public static string PREF_AngleDelta = "AngleDelta";
		public static string PREF_MoveDeltaLarge = "MoveDeltaLarge";
		public static string PREF_AngleDeltaLarge = "AngleDeltaLarge";
		public static string PREF_BearingDelta = "BearingDelta";
		public static string PREF_StepDownHole = "StepDownHole";
		public static string PREF_MarkoutSearch = "MarkoutSearch";
		public static string PREF_MarkoutBlastHoleBottom = "MarkoutBlastHoleBottom";
		public static string PREF_BackBreak = "BackBreak";
		public static string PREF_SideBreak = "SideBreak";
		public static string PREF_ProfileSearch = "ProfileSearch";
		/// <summary>
		/// The stored key text is "UseDesignBurSp", while ReadXml and WriteXml use the element
		/// "UseDesignBurSP". The two differ in the case of one letter and belong to different
		/// stores, so each must keep its own spelling.
		/// </summary>
		public static string PREF_USEDESIGNBURSP = "UseDesignBurSp";
		/// <summary>
		/// The stored key is "IncludeSubdrill", the property is UseSubDrillInVolumes and the XML
		/// element is "UseSubDrill". All three lead to the one field _UseSubdrillInVol, so a search
		/// by any one name alone does not find every use.
		/// </summary>
		public static string PREF_USESUBDRILLINVOL = "IncludeSubdrill";
		public static string PREF_FLOORELEVATION = "FloorElevation";
		public static string PREF_ROCKDENSITY = "RockDensity";
		public static string PREF_MANUALBLASTVOLUME = "ManualBlastVolume";
		public static string PREF_MANUALEXCAVATIONVOLUME = "ManualExcavationVolume";
		public static string PREF_SummaryBlockVolumeCalculation = "SummaryBlockVolumeCalculation";
		public static string PREF_SummaryBlockShowAsWeight = "SummaryBlockShowAsWeight";
		public static string PREF_SummaryBlockPosition = "SummaryBlockPosition";
		public static string PREF_SummaryBlockShowVolumes = "SummaryBlockShowVolumes";
		public static string PREF_SummaryBlockShowTonnage = "SummaryBlockShowTonnage";
		public static string PREF_SummaryBlockVolumeManualEntry = "SummaryBlockVolumeManualEntry";
		public static string PREF_SummaryBlockFrontRowType = "SummaryBlockFrontRowType";
		public static string PREF_SummaryBlockBodyHoleType = "SummaryBlockBodyHoleType";
		public static string PREF_SummaryBlockShowHoleTypeData = "SummaryBlockShowHoleTypeData";
		public static string PREF_SummaryBlockShowDesignChargeWeight = "SummaryBlockShowDesignChargeWeight";
		public static string PREF_SummaryBlockShowAverageBenchHeight = "SummaryBlockShowAverageBenchHeight";
		public static string PREF_SummaryBlockShowAverageDesignHoleLength = "SummaryBlockShowAverageDesignHoleLength";
		public static string PREF_SummaryBlockShowAverageActualHoleLength = "SummaryBlockShowAverageActualHoleLength";
		public static string PREF_SummaryBlockShowNumHoles = "SummaryBlockShowNumHoles";
		public static string PREF_SummaryBlockShowDrilledMetres = "SummaryBlockShowDrilledMetres";
		/// <summary>
		/// The hole-type flags are stored as one integer, the bitwise OR of
		/// SummaryBlockHoleTypeDataType members. For example, Diameter with Angle is stored as 1 +
		/// 32 = 33, and the default set is stored as 30.
		/// </summary>
		public static string PREF_SummaryBlockHoleTypeData = "SummaryBlockHoleTypeData";

		public static string PREF_VolumesShowVolumes = "VolumesShowVolumes";
		public static string PREF_VolumesShowTonnage = "VolumesShowTonnage";
		/// <summary>
		/// The key text is "VolumesStabHoleMode", without the plural s, while the XML element is
		/// "VolumesStabHolesMode". Each spelling belongs to its own store and must be kept, or
		/// previously saved values are no longer found.
		/// </summary>
		public static string PREF_VolumesStabHolesMode = "VolumesStabHoleMode";
		/// <summary>
		/// Unlike the other keys, this one is probed with DoesPathExist in the constructor. Any
		/// stored value, even one equal to the default, stops the fallback to the older
		/// UseDesignBurSp preference.
		/// </summary>
		public static string PREF_VolumesCalculationMode = "VolumesCalculationMode";
		
		// ----------------------------------------
		public static string PREF_NODENAME2 = "DipPlus";
		/// <summary>
		/// ReleaseDipped is stored and read as an integer in both stores, so its meaning comes from
		/// the code that interprets the number rather than from a named enum.
		/// </summary>
		public static string PREF_ReleaseDipped = "ReleaseDipped";
		public static string PREF_TemperatureWarm = "TemperatureWarm";
		public static string PREF_TemperatureHot = "TemperatureHot";
		public static string PREF_TemperatureExtreme = "TemperatureExtreme";
		public static string PREF_TemperatureColdColor = "TemperatureColdColor";
		public static string PREF_TemperatureWarmColor = "TemperatureWarmColor";
		public static string PREF_TemperatureHotColor = "TemperatureHotColor";
		public static string PREF_TemperatureExtremeColor = "TemperatureExtremeColor";
		/// <summary>
		/// The stored key text "ColrCodeCollars" must stay as it is, or existing preferences stop
		/// being found. The XML element uses a different name, "ColorCodeCollar".
		/// </summary>
		public static string PREF_CollarCode = "ColrCodeCollars";
		public static string PREF_BMLDisableReleased = "BMLDisableReleased";
		public static string PREF_BMLReleaseUnDipped = "BMLReleaseUnDipped";
		public static string PREF_DipHistogramBinWidth = "DipHistogramBinWidth";
		public static string PREF_DipResourceExportOption = "DipResourceExportOption";
		public static string PREF_DipDewateringTrigger = "DipDewateringTrigger";
		public static string PREF_DipImportHoleComment = "DipImportHoleComment";
		/// <summary>
		/// The key text "DipAllHoles" is shorter than the constant's name, while the XML element is
		/// "DipExportAllHoles". The value is an integer option, not a flag, in both stores.
		/// </summary>
		public static string PREF_DipExportAllHoles = "DipAllHoles";

		// ----------------------------------------
		public static string PREF_NODENAME3 = "Exceptions";
		/// <summary>
		/// Exception keys sit under the "Exceptions" node, for example
		/// "Exceptions/ExceptionRechargeMin". SetDefaultExceptionValues writes to many of these
		/// same paths, so changing a key text affects both the constructor's reads and that
		/// method's writes.
		/// </summary>
		public static string PREF_ExceptionRechargeMin = "ExceptionRechargeMin";
		public static string PREF_ExceptionRechargeMax = "ExceptionRechargeMax";
		public static string PREF_ExceptionPowderFactorMin = "ExceptionPowderFactorMin";
		public static string PREF_ExceptionPowderFactorMax = "ExceptionPowderFactorMax";
		public static string PREF_ExceptionPowderFactorMode = "ExceptionPowderFactorMode";
		public static string PREF_ExceptionEnergyFactorMin = "ExceptionEnergyFactorMin";
		public static string PREF_ExceptionEnergyFactorMax = "ExceptionEnergyFactorMax";
		public static string PREF_ExceptionEnergyFactorMode = "ExceptionEnergyFactorMode";
		public static string PREF_ExceptionPenetrationRateMin = "ExceptionPenetrationRateMin";
		public static string PREF_ExceptionPenetrationRateMax = "ExceptionPenetrationRateMax";
		public static string PREF_ExceptionRechargeInDays = "ExceptionRechargeInDays";
		public static string PREF_ExceptionLoadingTolerance = "ExceptionLoadingTolerance";
		public static string PREF_ExceptionLoadingShowTols = "ExceptionLoadingShowTols";
		public static string PREF_ExceptionLoadingShowHorzTols = "ExceptionLoadingShowHorzTols";
		public static string PREF_ExceptionIndicatorSize = "ExceptionIndicatorSize";
		public static string PREF_ExceptionDrillDepthMin = "ExceptionDrillDepthMin";
		public static string PREF_ExceptionDrillDepthMax = "ExceptionDrillDepthMax";
		public static string PREF_ExceptionDrillDepthCompareIndex = "ExceptionDrillDepthCompareIndex";
		public static string PREF_ExceptionDrillingVariance = "ExceptionDrillingVariance";
		public static string PREF_ExceptionDrillingVarianceCollar = "ExceptionDrillingVarianceCollar";
		public static string PREF_ExceptionDrillingVarianceUseTolerances = "ExceptionDrillingVarianceUseTolerances";
		public static string PREF_ExceptionDrillingAccuracyMode = "ExceptionDrillingAccuracyMode";
		public static string PREF_ExceptionDrillingAccuracyType = "ExceptionDrillingAccuracyType";
		public static string PREF_ExceptionDrillingAccuracyShow = "ExceptionDrillingAccuracyShow";

		// ----------------------------------------
		public static string PREF_NODENAME4 = "BlastIQ";
		/// <summary>
		/// These import keys are read in the constructor from node PREF_NODENAME4. No method of
		/// this class writes them back to the preference store, so an edit made on the settings
		/// page lasts only as long as this instance and its document.
		/// </summary>
		public static string PREF_ApplyRulesAfterImport = "ApplyRulesAfterImport";
		public static string PREF_ImportLoadingRules = "ImportLoadingRules";
		public static string PREF_ImportTolerances = "ImportTolerances";
		public static string PREF_ImportMaterialTypes = "ImportMaterialTypes";
		public static string PREF_ImportActuals = "ImportActuals";
		public static string PREF_ImportRemoveHoles = "ImportRemoveHoles";
		public static string PREF_ImportOnlyHolesWithoutActuals = "ImportOnlyHolesWithoutActuals";
		public static string PREF_ImportRemoveAllHoles = "ImportRemoveAllHoles";

		/// <summary>
		/// Export keys share node PREF_NODENAME4 with the import keys, and WriteXml mirrors this by
		/// writing both groups into one XML section.
		/// </summary>
		public static string PREF_ExportTolerances = "ExportTolerances";
		public static string PREF_ExportLoadingRules = "ExportLoadingRules";
		public static string PREF_ExportBlastDetails = "ExportBlastDetails";
		public static string PREF_ExportSurfaceTieUp = "ExportSurfaceTieUp";
		public static string PREF_ExportDeckActuals = "ExportDeckActuals";
		public static string PREF_EvaluateRulesWetStateTolerance = "EvaluateRulesWetStateTolerance";

		// ----------------------------------------
		public static string PREF_NODENAME5 = "ExclusionArea";
		public static string PREF_BlastOptimizerBackRowStartRow = "BlastOptimizerBackRowStartRow";

		// ----------------------------------------
		public static double DEF_TargetHeight1 = 1.5;
		/// <summary>
		/// The three target heights default to 1.5, 3.0 and 1.5. The constructor and ReadXml both
		/// fall back to these values whenever a value is absent.
		/// </summary>
		public static double DEF_TargetHeight2 = 3.0;
		public static double DEF_TargetHeight3 = 1.5;
		public static double DEF_PerimeterOverbreak = 10;
		public static double DEF_MoveDelta = 0.1; // metres
		/// <summary>
		/// 2.5 degrees in radians is about 0.043633.
		/// </summary>
		public static double DEF_AngleDelta = 2.5 * (Math.PI / 180); // radians
		/// <summary>
		/// This is five times the move step: 5 × 0.1 = 0.5.
		/// </summary>
		public static double DEF_MoveDeltaLarge = 5 * DEF_MoveDelta;
		/// <summary>
		/// This is five times the angle step: 12.5 degrees, about 0.21817 radians.
		/// </summary>
		public static double DEF_AngleDeltaLarge = 5 * DEF_AngleDelta;
		/// <summary>
		/// 1 degree in radians is about 0.017453.
		/// </summary>
		public static double DEF_BearingDelta = 1.0 * (Math.PI / 180); // radians
		/// <summary>
		/// StepDownHole, MarkoutSearch and MarkoutBlastHoleBottom default to 0.5, 2.0 and 0.25.
		/// They are read from the Surveying preference node but are written to XML in the Wizards
		/// section.
		/// </summary>
		public static double DEF_StepDownHole = 0.50;
		public static double DEF_MarkoutSearch = 2.0;
		public static double DEF_MarkoutBlastHoleBottom = 0.25;
		public static double DEF_BackBreak = 0.10;
		public static double DEF_SideBreak = 0.1;
		/// <summary>
		/// With this default and a hole whose maximum burden is 4, the threshold surface view
		/// searches 4 × 5 = 20 around the hole. The view falls back to this same constant when
		/// neither the owning blast nor the context blast supplies settings.
		/// </summary>
		public static double DEF_ProfileSearch = 5;
		public static bool DEF_UseDesignBurSp = false;
		public static bool DEF_UseSubdrillInVol = false;
		public static double DEF_FloorElevation = 0.0;
		public static double DEF_RockDensity = 4d;
		public static double DEF_ManualBlastVolume = 0d;
		/// <summary>
		/// A default of 0 means that a file without the SummaryBlockVolumeCalculation element is
		/// converted as if volumes were hidden. ReadXml then sets SummaryBlockShowVolumes to false,
		/// even though DEF_SummaryBlockShowVolumes is true.
		/// </summary>
		public static int DEF_SummaryBlockVolumeCalculation = 0;
		public static bool DEF_SummaryBlockShowVolumes = true;
		public static bool DEF_SummaryBlockShowTonnage = true;
		public static bool DEF_SummaryBlockVolumeManualEntry = false;
		public static bool DEF_SummaryBlockShowAsWeight = false;
		public static int DEF_SummaryBlockPosition = 0;
		public static int DEF_SummaryBlockFrontRowType = 0;
		public static int DEF_SummaryBlockBodyHoleType = 1;
		public static bool DEF_SummaryBlockShowHoleTypeData = true;
		public static bool DEF_SummaryBlockShowDesignChargeWeight = true;
		public static bool DEF_SummaryBlockShowAverageBenchHeight = false;
		public static bool DEF_SummaryBlockShowAverageDesignHoleLength = false;
		public static bool DEF_SummaryBlockShowAverageActualHoleLength = false;
		public static bool DEF_SummaryBlockShowNumHoles = true;
		public static bool DEF_SummaryBlockShowDrilledMetres = true;
		/// <summary>
		/// The default combination is 2 + 4 + 8 + 16 = 30 when stored as an integer.
		/// </summary>
		public static SummaryBlockHoleTypeDataType DEF_SummaryBlockHoleTypeData = SummaryBlockHoleTypeDataType.Burden | SummaryBlockHoleTypeDataType.Spacing | SummaryBlockHoleTypeDataType.Subdrill | SummaryBlockHoleTypeDataType.Stemming;

		public static bool DEF_VolumesShowVolumes = true;
		public static bool DEF_VolumesShowTonnage = true;
		public static int DEF_VolumesStabHolesMode = 0;
		/// <summary>
		/// Mode 1 makes UseDesignBurdenSpacing false. This agrees with DEF_UseDesignBurSp being
		/// false, which the constructor also maps to 1 when no mode key is stored, so both routes
		/// give the same starting mode.
		/// </summary>
		public static int DEF_VolumesCalculationMode = 1;

		public static int DEF_ReleaseDipped = 0;
		/// <summary>
		/// The default thresholds ascend: warm 45, then hot 55, then extreme 100. Each has a
		/// matching colour field below.
		/// </summary>
		public static double DEF_DipTemperatureWarm = 45;
		public static double DEF_DipTemperatureHot = 55;
		public static double DEF_DipTemperatureExtreme = 100;
		public static Color DEF_DipTemperatureColdColor = Color.FromArgb(173, 219, 238);
		public static Color DEF_DipTemperatureWarmColor = Color.FromArgb(106, 193, 123);
		public static Color DEF_DipTemperatureHotColor = Color.FromArgb(251, 197, 38);
		public static Color DEF_DipTemperatureExtremeColor = Color.FromArgb(221, 57, 38);

		/// <summary>
		/// These trend defaults have no preference keys. New instances always start from these
		/// values until XML overrides them.
		/// </summary>
		public static int DEF_ExceptionTemperatureTrendPeriod = 3;
		public static double DEF_ExceptionTemperatureTrendDegrees = 10;
		/// <summary>
		/// After a trip through preferences or XML these colours come back from Color.FromArgb.
		/// They then compare unequal to Color.Gold and the other named colours with ==, even though
		/// ToArgb matches, so comparisons should use ToArgb.
		/// </summary>
		public static Color DEF_ExceptionTemperatureTrendAmbientColor = Color.Gold;
		public static Color DEF_ExceptionTemperatureTrendStableColor = Color.Green;
		public static Color DEF_ExceptionTemperatureTrendUnstableColor = Color.Red;
		public static int DEF_ExceptionTemperatureTrendMinMeasurements = 3;
		public static bool DEF_ExceptionTemperatureTrendIsAbsoluteTemp = true;
		public static double DEF_ExceptionTemperatureTrendAbsoluteTemp = 65;
		public static double DEF_ExceptionTemperatureTrendRelativeTemp = 10;

		public static bool DEF_DipCollarCode = true;
		public static int DEF_DipResourceExportOption = 0;
		public static double DEF_DipDewateringTrigger = 0.5;
		public static double DEF_DipHistogramBinWidth = 0.25;
		public static bool DEF_BMLReleaseUnDipped = false;
		public static bool DEF_BMLDisableReleased = true;
		public static bool DEF_DipImportHoleComment = true;
		public static int DEF_DipExportAllHoles = 0;

		public static double DEF_ExceptionRechargeMin = 1.0;
		public static double DEF_ExceptionRechargeMax = 20.0;
		public static double DEF_ExceptionPowderFactorMin = 0.2;
		public static double DEF_ExceptionPowderFactorMax = 1.2;
		public static int DEF_ExceptionPowderFactorMode = 1;
		public static double DEF_ExceptionEnergyFactorMin = 0.2;
		public static double DEF_ExceptionEnergyFactorMax = 2.5;
		public static int DEF_ExceptionEnergyFactorMode = 0;
		public static double DEF_ExceptionPenetrationRateMin = 14;
		public static double DEF_ExceptionPenetrationRateMax = 70;
		public static bool DEF_ExceptionRechargeInDays = true;
		public static double DEF_ExceptionLoadingTolerancePc = 0.1;
		public static double DEF_ExceptionLoadingToleranceKg = 50;
		public static double DEF_ExceptionIndicatorSize = 2.5;
		/// <summary>
		/// These two indicator sizes have no preference key and no XML element. Each instance
		/// starts them at 1.0, and a value set through their properties is neither saved with a
		/// document nor kept in the preference store.
		/// </summary>
		public static double DEF_HoleFlagsIndicatorSize = 1.0;
		public static double DEF_FragmentationIndicatorSize = 1.0;
		/// <summary>
		/// The default band runs from -0.3 to +0.3, so the minimum is negative.
		/// </summary>
		public static double DEF_ExceptionDrillDepthMin = -0.3;
		public static double DEF_ExceptionDrillDepthMax = 0.3;
		public static int DEF_ExceptionDrillDepthCompareIndex = 1;
		public static double DEF_ExceptionDrillingVariance = 1.0;
		public static bool DEF_ExceptionDrillingVarianceCollar = true;
		public static bool DEF_ExceptionDrillingVarianceUseTolerances = false;
		/// <summary>
		/// Accuracy mode, type and show are integers with defaults 1, 0 and 0. Each is read from
		/// preferences, round-tripped through XML and written back by SetDefaultExceptionValues.
		/// </summary>
		public static int DEF_ExceptionDrillingAccuracyMode = 1;
		public static int DEF_ExceptionDrillingAccuracyType = 0;
		public static int DEF_ExceptionDrillingAccuracyShow = 0;

		public static bool DEF_ApplyRulesAfterImport = false;
		public static bool DEF_ImportLoadingRules = false;
		public static bool DEF_ImportTolerances = false;
		public static bool DEF_ImportMaterialTypes = false;
		public static bool DEF_ImportActuals = true;
		public static bool DEF_ImportRemoveHoles = true;
		public static bool DEF_ImportOnlyHolesWithoutActuals = true;
		public static bool DEF_ImportRemoveAllHoles = false;

		public static bool DEF_ExportTolerances = true;
		public static bool DEF_ExportLoadingRules = true;
		public static bool DEF_ExportBlastDetails = false;
		public static bool DEF_ExportSurfaceTieUp = false;
		public static bool DEF_ExportDeckActuals = true;
		public static bool DEF_EvaluateRulesWetStateTolerance = false;

		// ----------------------------------------
		// Exceptions
		private bool _ExceptionLoadingShowTols = false;
		/// <summary>
		/// These five flags have no DEF_ value and no preference key. ShowTols and ShowHorzTols
		/// travel in XML, while IsDesign, HorizonIsDesign and UserTolerances are written neither by
		/// WriteXml nor by SetDefaultExceptionValues, so each new instance starts them at false.
		/// </summary>
		private bool _ExceptionLoadingShowHorzTols = false;
		private bool _ExceptionLoadingIsDesign = false;
		private bool _ExceptionHorizonIsDesign = false;
		private bool _ExceptionLoadingUserTolerances = false;

		// ----------------------------------------
		private double _TargetHeight1 = DEF_TargetHeight1;
		/// <summary>
		/// This setter and the ones below store the value as given and enforce no range or sign.
		/// Any check on a value, such as a positive height, has to be made by the caller before it
		/// is set.
		/// </summary>
		public double TargetHeight1 {
			get { return _TargetHeight1; }
			set {
				_TargetHeight1 = value;
			}
		}
		private double _TargetHeight2 = DEF_TargetHeight2;
		public double TargetHeight2 {
			get { return _TargetHeight2; }
			set {
				_TargetHeight2 = value;
			}
		}
		private double _TargetHeight3 = DEF_TargetHeight3;
		public double TargetHeight3 {
			get { return _TargetHeight3; }
			set {
				_TargetHeight3 = value;
			}
		}
		private double _PerimeterOverbreak = DEF_PerimeterOverbreak;
		public double PerimeterOverbreak {
			get { return _PerimeterOverbreak; }
			set {
				_PerimeterOverbreak = value;
			}
		}
		private double _MoveDelta = DEF_MoveDelta;
		public double MoveDelta {
			get { return _MoveDelta; }
			set {
				_MoveDelta = value;
			}
		}
		/// <summary>
		/// AngleDelta and the other angle steps are held in radians. A page that shows degrees has
		/// to convert both ways, for example 0.043633 radians back to 2.5 degrees.
		/// </summary>
		private double _AngleDelta = DEF_AngleDelta;
		public double AngleDelta {
			get { return _AngleDelta; }
			set { _AngleDelta = value; }
		}

		/// <summary>
		/// MoveDeltaLarge is its own field, not computed from MoveDelta. Setting MoveDelta to 0.2
		/// therefore leaves the large step where it was, which is 0.5 by default, rather than
		/// raising it to 1.0.
		/// </summary>
		private double _MoveDeltaLarge = DEF_MoveDeltaLarge;
		public double MoveDeltaLarge {
			get { return _MoveDeltaLarge; }
			set { _MoveDeltaLarge = value; }
		}

		private double _AngleDeltaLarge = DEF_AngleDeltaLarge;
		public double AngleDeltaLarge {
			get { return _AngleDeltaLarge; }
			set { _AngleDeltaLarge = value; }
		}

		private double _BearingDelta = DEF_BearingDelta;
		public double BearingDelta {
			get { return _BearingDelta; }
			set {
				_BearingDelta = value;
			}
		}

		private double _StepDownHole = DEF_StepDownHole;
		public double StepDownHole {
			get { return _StepDownHole; }
			set {
				_StepDownHole = value;
			}
		}

		private double _MarkoutSearch = DEF_MarkoutSearch;
		public double MarkoutSearch {
			get { return _MarkoutSearch; }
			set {
				_MarkoutSearch = value;
			}
		}

		private double _MarkoutBlastHoleBottom = DEF_MarkoutBlastHoleBottom;
		public double MarkoutBlastHoleBottom {
			get { return _MarkoutBlastHoleBottom; }
			set { _MarkoutBlastHoleBottom = value; }
		}

		private double _BackBreak = DEF_BackBreak;
		public double BackBreak {
			get { return _BackBreak; }
			set {
				_BackBreak = value;
			}
		}

		private double _SideBreak = DEF_SideBreak;
		public double SideBreak {
			get { return _SideBreak; }
			set {
				_SideBreak = value;
			}
		}

		/// <summary>
		/// The threshold surface view reads this through the owning blast's UserSettings, then
		/// tries the current context blast, and then DEF_ProfileSearch. A change here shows in that
		/// view only once it builds its distance table again.
		/// </summary>
		private double _ProfileSearch = DEF_ProfileSearch;
		public double ProfileSearch {
			get { return _ProfileSearch; }
			set {
				_ProfileSearch = value;
			}
		}

		/// <summary>
		/// This is read-only and derived. It is true exactly when VolumesCalculationMode is 0, so
		/// changing the mode is the only way to change it.
		/// </summary>
		public bool UseDesignBurdenSpacing {
			get {
				return this._VolumesCalculationMode == 0;
			}
		}

		private bool _UseSubdrillInVol = DEF_UseSubdrillInVol;
		public bool UseSubDrillInVolumes {
			get { return _UseSubdrillInVol; }
			set { _UseSubdrillInVol = value; }
		}

		/// <summary>
		/// FloorElevation is read from the Surveying preference node and written to the Surveying
		/// XML section. It is the only value in that section besides the three target heights.
		/// </summary>
		private double _FloorElevation = DEF_FloorElevation;
		public double FloorElevation {
			get { return _FloorElevation; }
			set { _FloorElevation = value; }
		}

		private double _RockDensity = DEF_RockDensity;
		public double RockDensity {
			get { return _RockDensity; }
			set { _RockDensity = value; }
		}

		private double _ManualBlastVolume = DEF_ManualBlastVolume;
		public double ManualBlastVolume {
			get { return _ManualBlastVolume; }
			set { _ManualBlastVolume = value; }
		}

		/// <summary>
		/// This field has no public property. It is used only while reading XML, to convert the old
		/// combined value into SummaryBlockShowVolumes and SummaryBlockVolumeManualEntry.
		/// </summary>
		private int _SummaryBlockVolumeCalculation = DEF_SummaryBlockVolumeCalculation;

		private bool _SummaryBlockShowAsWeight = DEF_SummaryBlockShowAsWeight;
		public bool SummaryBlockShowAsWeight {
			get { return _SummaryBlockShowAsWeight; }
			set { _SummaryBlockShowAsWeight = value; }
		}

		private int _SummaryBlockPosition = DEF_SummaryBlockPosition;
		public int SummaryBlockPosition {
			get { return _SummaryBlockPosition; }
			set { _SummaryBlockPosition = value; }
		}

		private int _SummaryBlockFrontRowType = DEF_SummaryBlockFrontRowType;
		public int SummaryBlockFrontRowType {
			get { return _SummaryBlockFrontRowType; }
			set { _SummaryBlockFrontRowType = value; }
		}

		private int _SummaryBlockBodyHoleType = DEF_SummaryBlockBodyHoleType;
		public int SummaryBlockBodyHoleType {
			get { return _SummaryBlockBodyHoleType; }
			set { _SummaryBlockBodyHoleType = value; }
		}

		private bool _SummaryBlockShowVolumes = DEF_SummaryBlockShowVolumes;
		public bool SummaryBlockShowVolumes {
			get { return _SummaryBlockShowVolumes; }
			set { _SummaryBlockShowVolumes = value; }
		}

		private bool _SummaryBlockShowTonnage = DEF_SummaryBlockShowTonnage;
		public bool SummaryBlockShowTonnage {
			get { return _SummaryBlockShowTonnage; }
			set { _SummaryBlockShowTonnage = value; }
		}

		private bool _SummaryBlockVolumeManualEntry = DEF_SummaryBlockVolumeManualEntry;
		public bool SummaryBlockVolumeManualEntry {
			get { return _SummaryBlockVolumeManualEntry; }
			set { _SummaryBlockVolumeManualEntry = value; }
		}

		private bool _SummaryBlockShowHoleTypeData = DEF_SummaryBlockShowHoleTypeData;
		public bool SummaryBlockShowHoleTypeData {
			get { return _SummaryBlockShowHoleTypeData; }
			set { _SummaryBlockShowHoleTypeData = value; }
		}

		private bool _SummaryBlockShowDesignChargeWeight = DEF_SummaryBlockShowDesignChargeWeight;
		public bool SummaryBlockShowDesignChargeWeight {
			get { return _SummaryBlockShowDesignChargeWeight; }
			set { _SummaryBlockShowDesignChargeWeight = value; }
		}

		private bool _SummaryBlockShowAverageBenchHeight = DEF_SummaryBlockShowAverageBenchHeight;
		public bool SummaryBlockShowAverageBenchHeight {
			get { return _SummaryBlockShowAverageBenchHeight; }
			set { _SummaryBlockShowAverageBenchHeight = value; }
		}

		private bool _SummaryBlockShowAverageDesignHoleLength = DEF_SummaryBlockShowAverageDesignHoleLength;
		public bool SummaryBlockShowAverageDesignHoleLength {
			get { return _SummaryBlockShowAverageDesignHoleLength; }
			set { _SummaryBlockShowAverageDesignHoleLength = value; }
		}

		private bool _SummaryBlockShowAverageActualHoleLength = DEF_SummaryBlockShowAverageActualHoleLength;
		public bool SummaryBlockShowAverageActualHoleLength {
			get { return _SummaryBlockShowAverageActualHoleLength; }
			set { _SummaryBlockShowAverageActualHoleLength = value; }
		}

		private bool _SummaryBlockShowNumHoles = DEF_SummaryBlockShowNumHoles;
		public bool SummaryBlockShowNumHoles {
			get { return _SummaryBlockShowNumHoles; }
			set { _SummaryBlockShowNumHoles = value; }
		}

		private bool _SummaryBlockShowDrilledMetres = DEF_SummaryBlockShowDrilledMetres;
		public bool SummaryBlockShowDrilledMetres {
			get { return _SummaryBlockShowDrilledMetres; }
			set { _SummaryBlockShowDrilledMetres = value; }
		}

		private SummaryBlockHoleTypeDataType _SummaryBlockHoleTypeData = DEF_SummaryBlockHoleTypeData;
		public SummaryBlockHoleTypeDataType SummaryBlockHoleTypeData {
			get { return _SummaryBlockHoleTypeData; }
			set { _SummaryBlockHoleTypeData = value; }
		}

		/// <summary>
		/// Each member is a distinct power of two so that they combine with bitwise OR. Stored
		/// files hold the integer sum, so existing values must not be renumbered, and a new member
		/// would take 256.
		/// </summary>
		[Flags]
		public enum SummaryBlockHoleTypeDataType {
			/// <summary>
			/// None is the empty combination. Enum.HasFlag(None) returns true for every value, so a
			/// test for no bits set has to compare with None or with zero instead.
			/// </summary>
			None = 0,
			Diameter = 1,
			Burden = 2,
			Spacing = 4,
			Subdrill = 8,
			Stemming = 16,
			Angle = 32,
			NumHoles = 64,
			/// <summary>
			/// DrillMetres is the highest member. With every member set, the stored integer is 1 +
			/// 2 + 4 + 8 + 16 + 32 + 64 + 128 = 255.
			/// </summary>
			DrillMetres = 128
		}

		private bool _VolumesShowVolumes = DEF_VolumesShowVolumes;
		public bool VolumesShowVolumes {
			get { return _VolumesShowVolumes; }
			set { _VolumesShowVolumes = value; }
		}

		private bool _VolumesShowTonnage = DEF_VolumesShowTonnage;
		public bool VolumesShowTonnage {
			get { return _VolumesShowTonnage; }
			set { _VolumesShowTonnage = value; }
		}

		private int _VolumesStabHolesMode = DEF_VolumesStabHolesMode;
		public int VolumesStabHolesMode {
			get { return _VolumesStabHolesMode; }
			set { _VolumesStabHolesMode = value; }
		}

		/// <summary>
		/// The setter accepts any integer. Only 0 makes UseDesignBurdenSpacing true, so 1, 2, or
		/// any other value including a negative one, reads as false there.
		/// </summary>
		private int _VolumesCalculationMode = DEF_VolumesCalculationMode;
		public int VolumesCalculationMode {
			get { return _VolumesCalculationMode; }
			set { _VolumesCalculationMode = value; }
		}

		/// <summary>
		/// This is stored as an integer both in preferences and in XML, under "ReleaseDipped".
		/// </summary>
		private int _ReleaseDipped = DEF_ReleaseDipped;

		// ----------------------------------------
		private double _DipTemperatureWarm = DEF_DipTemperatureWarm;
		/// <summary>
		/// The warm, hot and extreme thresholds are set independently, and nothing here keeps warm
		/// below hot below extreme. Code that sorts a temperature into bands by these thresholds
		/// must not assume that order.
		/// </summary>
		public double DipTemperatureWarm {
			get { return _DipTemperatureWarm; }
			set {
				_DipTemperatureWarm = value;
			}
		}

		private double _DipTemperatureHot = DEF_DipTemperatureHot;
		public double DipTemperatureHot {
			get { return _DipTemperatureHot; }
			set {
				_DipTemperatureHot = value;
			}
		}

		private double _DipTemperatureExtreme = DEF_DipTemperatureExtreme;
		public double DipTemperatureExtreme {
			get { return _DipTemperatureExtreme; }
			set {
				_DipTemperatureExtreme = value;
			}
		}

		/// <summary>
		/// The four temperature colours are saved as ARGB integers in both stores, so an alpha set
		/// through these properties survives a save and a load.
		/// </summary>
		private Color _DipTemperatureColdColor = DEF_DipTemperatureColdColor;
		public Color DipTemperatureColdColor {
			get { return _DipTemperatureColdColor; }
			set {
				_DipTemperatureColdColor = value;
			}
		}

		private Color _DipTemperatureWarmColor = DEF_DipTemperatureWarmColor;
		public Color DipTemperatureWarmColor {
			get { return _DipTemperatureWarmColor; }
			set {
				_DipTemperatureWarmColor = value;
			}
		}

		private Color _DipTemperatureHotColor = DEF_DipTemperatureHotColor;
		public Color DipTemperatureHotColor {
			get { return _DipTemperatureHotColor; }
			set {
				_DipTemperatureHotColor = value;
			}
		}

		private Color _DipTemperatureExtremeColor = DEF_DipTemperatureExtremeColor;
		public Color DipTemperatureExtremeColor {
			get { return _DipTemperatureExtremeColor; }
			set {
				_DipTemperatureExtremeColor = value;
			}
		}

		/// <summary>
		/// These trend members are public fields alongside their properties, so they can be set
		/// directly, bypassing the setter.
		/// </summary>
		public int _ExceptionTemperatureTrendPeriod = DEF_ExceptionTemperatureTrendPeriod;
		/// <summary>
		/// The trend period and the minimum measurement count are integers with default 3. They are
		/// read only from XML, in the DipPlus section, and fall back to their defaults when absent.
		/// </summary>
		public int ExceptionTemperatureTrendPeriod {
			get { return _ExceptionTemperatureTrendPeriod; }
			set {
				_ExceptionTemperatureTrendPeriod = value;
			}
		}

		public double _ExceptionTemperatureTrendDegrees = DEF_ExceptionTemperatureTrendDegrees;
		public double ExceptionTemperatureTrendDegrees {
			get { return _ExceptionTemperatureTrendDegrees; }
			set {
				_ExceptionTemperatureTrendDegrees = value;
			}
		}

		public Color _ExceptionTemperatureTrendAmbientColor = DEF_ExceptionTemperatureTrendAmbientColor;
		public Color ExceptionTemperatureTrendAmbientColor {
			get { return _ExceptionTemperatureTrendAmbientColor; }
			set {
				_ExceptionTemperatureTrendAmbientColor = value;
			}
		}

		public Color _ExceptionTemperatureTrendStableColor = DEF_ExceptionTemperatureTrendStableColor;
		public Color ExceptionTemperatureTrendStableColor {
			get { return _ExceptionTemperatureTrendStableColor; }
			set {
				_ExceptionTemperatureTrendStableColor = value;
			}
		}

		public Color _ExceptionTemperatureTrendUnstableColor = DEF_ExceptionTemperatureTrendUnstableColor;
		public Color ExceptionTemperatureTrendUnstableColor {
			get { return _ExceptionTemperatureTrendUnstableColor; }
			set {
				_ExceptionTemperatureTrendUnstableColor = value;
			}
		}

		public int _ExceptionTemperatureTrendMinMeasurements = DEF_ExceptionTemperatureTrendMinMeasurements;
		public int ExceptionTemperatureTrendMinMeasurements {
			get { return _ExceptionTemperatureTrendMinMeasurements; }
			set {
				_ExceptionTemperatureTrendMinMeasurements = value;
			}
		}

		public bool _ExceptionTemperatureTrendIsAbsoluteTemp = DEF_ExceptionTemperatureTrendIsAbsoluteTemp;
		public bool ExceptionTemperatureTrendIsAbsoluteTemp {
			get { return _ExceptionTemperatureTrendIsAbsoluteTemp; }
			set {
				_ExceptionTemperatureTrendIsAbsoluteTemp = value;
			}
		}

		public double _ExceptionTemperatureTrendAbsoluteTemp = DEF_ExceptionTemperatureTrendAbsoluteTemp;
		public double ExceptionTemperatureTrendAbsoluteTemp {
			get { return _ExceptionTemperatureTrendAbsoluteTemp; }
			set {
				_ExceptionTemperatureTrendAbsoluteTemp = value;
			}
		}

		public double _ExceptionTemperatureTrendRelativeTemp = DEF_ExceptionTemperatureTrendRelativeTemp;
		public double ExceptionTemperatureTrendRelativeTemp {
			get { return _ExceptionTemperatureTrendRelativeTemp; }
			set {
				_ExceptionTemperatureTrendRelativeTemp = value;
			}
		}

		/// <summary>
		/// These dip and BML fields have no public property. They are loaded and saved only by this
		/// class.
		/// </summary>
		private bool _DipCollarCode = DEF_DipCollarCode;

		/// <summary>
		/// DipResourceExportOption and the integer, trigger and collar fields near it have no
		/// property. They are kept in step between the preference store and XML, but nothing
		/// outside this class can read them.
		/// </summary>
		private int _DipResourceExportOption = DEF_DipResourceExportOption;

		private bool _DipImportHoleComment = DEF_DipImportHoleComment;
		public bool DipImportHoleComment {
			get { return _DipImportHoleComment; }
			set { _DipImportHoleComment = value; }
		}

		private int _DipExportAllHoles = DEF_DipExportAllHoles;

		private double _DipDewateringTrigger = DEF_DipDewateringTrigger;

		/// <summary>
		/// DipHistogramBinWidth is loaded neither by the constructor nor by ReadXml, and WriteXml
		/// does not store it. It therefore holds 0.25 unless it is set through this property during
		/// the instance's life.
		/// </summary>
		private double _DipHistogramBinWidth = DEF_DipHistogramBinWidth;
		public double DipHistogramBinWidth {
			get { return _DipHistogramBinWidth; }
			set { _DipHistogramBinWidth = value; }
		}

		/// <summary>
		/// The two BML flags are private and have no property. They are set only from the DipPlus
		/// preference node and the DipPlus XML section.
		/// </summary>
		private bool _BMLDisableReleased = DEF_BMLDisableReleased;
		private bool _BMLReleaseUnDipped = DEF_BMLReleaseUnDipped;

		// ----------------------------------------
		private double _ExceptionRechargeMin = DEF_ExceptionRechargeMin;
		public double ExceptionRechargeMin {
			get { return _ExceptionRechargeMin; }
			set {
				_ExceptionRechargeMin = value;
			}
		}

		private double _ExceptionRechargeMax = DEF_ExceptionRechargeMax;
		public double ExceptionRechargeMax {
			get { return _ExceptionRechargeMax; }
			set {
				_ExceptionRechargeMax = value;
			}
		}

		private double _ExceptionPowderFactorMin = DEF_ExceptionPowderFactorMin;
		public double ExceptionPowderFactorMin {
			get { return _ExceptionPowderFactorMin; }
			set {
				_ExceptionPowderFactorMin = value;
			}
		}

		private double _ExceptionPowderFactorMax = DEF_ExceptionPowderFactorMax;
		public double ExceptionPowderFactorMax {
			get { return _ExceptionPowderFactorMax; }
			set {
				_ExceptionPowderFactorMax = value;
			}
		}

		private int _ExceptionPowderFactorMode = DEF_ExceptionPowderFactorMode;
		public int ExceptionPowderFactorMode {
			get { return _ExceptionPowderFactorMode; }
			set {
				_ExceptionPowderFactorMode = value;
			}
		}

		private double _ExceptionEnergyFactorMin = DEF_ExceptionEnergyFactorMin;
		public double ExceptionEnergyFactorMin {
			get { return _ExceptionEnergyFactorMin; }
			set {
				_ExceptionEnergyFactorMin = value;
			}
		}

		private double _ExceptionEnergyFactorMax = DEF_ExceptionEnergyFactorMax;
		public double ExceptionEnergyFactorMax {
			get { return _ExceptionEnergyFactorMax; }
			set {
				_ExceptionEnergyFactorMax = value;
			}
		}

		private int _ExceptionEnergyFactorMode = DEF_ExceptionEnergyFactorMode;
		public int ExceptionEnergyFactorMode {
			get { return _ExceptionEnergyFactorMode; }
			set {
				_ExceptionEnergyFactorMode = value;
			}
		}

		private double _ExceptionPenetrationRateMin = DEF_ExceptionPenetrationRateMin;
		public double ExceptionPenetrationRateMin {
			get { return _ExceptionPenetrationRateMin; }
			set { _ExceptionPenetrationRateMin = value; }
		}

		private double _ExceptionPenetrationRateMax = DEF_ExceptionPenetrationRateMax;
		public double ExceptionPenetrationRateMax {
			get { return _ExceptionPenetrationRateMax; }
			set { _ExceptionPenetrationRateMax = value; }
		}

		/// <summary>
		/// Changing this flag does not rescale the stored minimum and maximum. It changes only how
		/// the InDays properties read them, so a stored 2 reads as 2 with the flag true and as 48
		/// with it false.
		/// </summary>
		private bool _ExceptionRechargeInDays = DEF_ExceptionRechargeInDays;
		public bool ExceptionRechargeInDays {
			get { return _ExceptionRechargeInDays; }
			set {
				_ExceptionRechargeInDays = value;
			}
		}
		/// <summary>
		/// When ExceptionRechargeInDays is false, the stored limit is multiplied by 24. With the
		/// defaults, false turns 1.0 into 24 and 20.0 into 480. When it is true, the value passes
		/// through unchanged.
		/// </summary>
		public double ExceptionRechargeMinInDays {
			get {
				return _ExceptionRechargeInDays ? _ExceptionRechargeMin : _ExceptionRechargeMin * 24;
			}
		}
		/// <summary>
		/// This uses the same rule as ExceptionRechargeMinInDays. For example, a stored 20 gives
		/// 480 when the flag is false.
		/// </summary>
		public double ExceptionRechargeMaxInDays {
			get {
				return _ExceptionRechargeInDays ? _ExceptionRechargeMax : _ExceptionRechargeMax * 24;
			}
		}

		private double _ExceptionLoadingToleranceKg = DEF_ExceptionLoadingToleranceKg;
		public double ExceptionLoadingToleranceKg {
			get { return _ExceptionLoadingToleranceKg; }
			set { _ExceptionLoadingToleranceKg = value; }
		}

		private double _ExceptionLoadingTolerancePc = DEF_ExceptionLoadingTolerancePc;
		public double ExceptionLoadingTolerancePc {
			get { return _ExceptionLoadingTolerancePc; }
			set { _ExceptionLoadingTolerancePc = value; }
		}

		/// <summary>
		/// These properties expose the exception flags declared near the top of the class without a
		/// DEF_ pair. That is why their backing fields are initialised to false there rather than
		/// from a constant.
		/// </summary>
		public bool ExceptionLoadingShowTols {
			get { return _ExceptionLoadingShowTols; }
			set { _ExceptionLoadingShowTols = value; }
		}

		public bool ExceptionLoadingIsDesign {
			get { return _ExceptionLoadingIsDesign; }
			set { _ExceptionLoadingIsDesign = value; }
		}

		public bool ExceptionHorizonIsDesign {
			get { return _ExceptionHorizonIsDesign; }
			set { _ExceptionHorizonIsDesign = value; }
		}

		public bool ExceptionLoadingUserTolerances {
			get { return _ExceptionLoadingUserTolerances; }
			set { _ExceptionLoadingUserTolerances = value; }
		}

		public bool ExceptionLoadingShowHorzTols {
			get { return _ExceptionLoadingShowHorzTols; }
			set { _ExceptionLoadingShowHorzTols = value; }
		}

		/// <summary>
		/// ExceptionIndicatorSize defaults to 2.5, larger than the 1.0 of HoleFlagsIndicatorSize
		/// and FragmentationIndicatorSize. Unlike those two, it has both a preference key and an
		/// XML element.
		/// </summary>
		private double _ExceptionIndicatorSize = DEF_ExceptionIndicatorSize;
		public double ExceptionIndicatorSize {
			get { return _ExceptionIndicatorSize; }
			set { _ExceptionIndicatorSize = value; }
		}

		private double _ExceptionDrillDepthMin = DEF_ExceptionDrillDepthMin;
		public double ExceptionDrillDepthMin {
			get { return _ExceptionDrillDepthMin; }
			set { _ExceptionDrillDepthMin = value; }
		}

		private double _ExceptionDrillDepthMax = DEF_ExceptionDrillDepthMax;
		public double ExceptionDrillDepthMax {
			get { return _ExceptionDrillDepthMax; }
			set { _ExceptionDrillDepthMax = value; }
		}

		private int _ExceptionDrillDepthCompareIndex = DEF_ExceptionDrillDepthCompareIndex;
		public int ExceptionDrillDepthCompareIndex {
			get { return _ExceptionDrillDepthCompareIndex; }
			set { _ExceptionDrillDepthCompareIndex = value; }
		}

		private double _ExceptionDrillingVariance = DEF_ExceptionDrillingVariance;
		public double ExceptionDrillingVariance {
			get { return _ExceptionDrillingVariance; }
			set { _ExceptionDrillingVariance = value; }
		}

		private bool _ExceptionDrillingVarianceCollar = DEF_ExceptionDrillingVarianceCollar;
		public bool ExceptionDrillingVarianceCollar {
			get { return _ExceptionDrillingVarianceCollar; }
			set { _ExceptionDrillingVarianceCollar = value; }
		}

		private bool _ExceptionDrillingVarianceUseTolerances = DEF_ExceptionDrillingVarianceUseTolerances;
		public bool ExceptionDrillingVarianceUseTolerances {
			get { return _ExceptionDrillingVarianceUseTolerances; }
			set { _ExceptionDrillingVarianceUseTolerances = value; }
		}

		private int _ExceptionDrillingAccuracyMode = DEF_ExceptionDrillingAccuracyMode;
		public int ExceptionDrillingAccuracyMode {
			get { return _ExceptionDrillingAccuracyMode; }
			set { _ExceptionDrillingAccuracyMode = value; }
		}

		private int _ExceptionDrillingAccuracyType = DEF_ExceptionDrillingAccuracyType;
		public int ExceptionDrillingAccuracyType {
			get { return _ExceptionDrillingAccuracyType; }
			set { _ExceptionDrillingAccuracyType = value; }
		}

		private int _ExceptionDrillingAccuracyShow = DEF_ExceptionDrillingAccuracyShow;
		public int ExceptionDrillingAccuracyShow {
			get { return _ExceptionDrillingAccuracyShow; }
			set { _ExceptionDrillingAccuracyShow = value; }
		}

		private double _HoleFlagsIndicatorSize = DEF_HoleFlagsIndicatorSize;
		public double HoleFlagsIndicatorSize {
			get { return _HoleFlagsIndicatorSize; }
			set { _HoleFlagsIndicatorSize = value; }
		}

		private double _FragmentationIndicatorSize = DEF_FragmentationIndicatorSize;
		public double FragmentationIndicatorSize {
			get { return _FragmentationIndicatorSize; }
			set { _FragmentationIndicatorSize = value; }
		}

		// ----------------------------------------
		private bool _ApplyRulesAfterImport = DEF_ApplyRulesAfterImport;
		/// <summary>
		/// The import and export flags below are pass-through properties. They persist through the
		/// constructor's reads from node PREF_NODENAME4 and through the matching XML section, with
		/// no write back to preferences in this class.
		/// </summary>
		public bool ApplyRulesAfterImport {
			get { return _ApplyRulesAfterImport; }
			set { _ApplyRulesAfterImport = value; }
		}

		private bool _ImportLoadingRules = DEF_ImportLoadingRules;
		public bool ImportLoadingRules {
			get { return _ImportLoadingRules; }
			set { _ImportLoadingRules = value; }
		}

		private bool _ImportTolerances = DEF_ImportTolerances;
		public bool ImportTolerances {
			get { return _ImportTolerances; }
			set { _ImportTolerances = value; }
		}

		private bool _ImportMaterialTypes = DEF_ImportMaterialTypes;
		public bool ImportMaterialTypes {
			get { return _ImportMaterialTypes; }
			set { _ImportMaterialTypes = value; }
		}

		private bool _ImportActuals = DEF_ImportActuals;
		public bool ImportActuals {
			get { return _ImportActuals; }
			set { _ImportActuals = value; }
		}

		private bool _ImportRemoveHoles = DEF_ImportRemoveHoles;
		public bool ImportRemoveHoles {
			get { return _ImportRemoveHoles; }
			set { _ImportRemoveHoles = value; }
		}

		private bool _ImportOnlyHolesWithoutActuals = DEF_ImportOnlyHolesWithoutActuals;
		public bool ImportOnlyHolesWithoutActuals {
			get { return _ImportOnlyHolesWithoutActuals; }
			set { _ImportOnlyHolesWithoutActuals = value; }
		}

		private bool _ImportRemoveAllHoles = DEF_ImportRemoveAllHoles;
		public bool ImportRemoveAllHoles {
			get { return _ImportRemoveAllHoles; }
			set { _ImportRemoveAllHoles = value; }
		}

		private bool _ExportTolerances = DEF_ExportTolerances;
		public bool ExportTolerances {
			get { return _ExportTolerances; }
			set { _ExportTolerances = value; }
		}

		private bool _ExportLoadingRules = DEF_ExportLoadingRules;
		public bool ExportLoadingRules {
			get { return _ExportLoadingRules; }
			set { _ExportLoadingRules = value; }
		}

		private bool _ExportBlastDetails = DEF_ExportBlastDetails;
		public bool ExportBlastDetails {
			get { return _ExportBlastDetails; }
			set { _ExportBlastDetails = value; }
		}

		private bool _ExportSurfaceTieUp = DEF_ExportSurfaceTieUp;
		public bool ExportSurfaceTieUp {
			get { return _ExportSurfaceTieUp; }
			set { _ExportSurfaceTieUp = value; }
		}

		private bool _ExportDeckActuals = DEF_ExportDeckActuals;
		public bool ExportDeckActuals {
			get { return _ExportDeckActuals; }
			set { _ExportDeckActuals = value; }
		}

		private bool _EvaluateRulesWetStateTolerance = DEF_EvaluateRulesWetStateTolerance;
		public bool EvaluateRulesWetStateTolerance {
			get { return _EvaluateRulesWetStateTolerance; }
			set { _EvaluateRulesWetStateTolerance = value; }
		}

		// ----------------------------------------
		private ExclusionZoneSettings _ExclusionZoneSettings = new ExclusionZoneSettings();
		/// <summary>
		/// There is no setter. ReadXml replaces the instance, so code that holds the old reference
		/// keeps the stale object after a load.
		/// </summary>
		public ExclusionZoneSettings ExclusionZoneSettings {
			get { return _ExclusionZoneSettings; }
		}

		// ---------------------------------------- 

		public SPUserSettings() {
			// ----------------------------------------
			_TargetHeight1 = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_TargetHeight1, DEF_TargetHeight1);
			_TargetHeight2 = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_TargetHeight2, DEF_TargetHeight2);
			_TargetHeight3 = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_TargetHeight3, DEF_TargetHeight3);
			_PerimeterOverbreak = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_PerimeterOverbreak, DEF_PerimeterOverbreak);
			// Each read passes the matching DEF_ value as its fallback, so a user with no stored
			// preferences gets the same values as the field initialisers.
			_MoveDelta = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_MoveDelta, DEF_MoveDelta);
			_AngleDelta = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_AngleDelta, DEF_AngleDelta);
			// The large step has its own key. When only MoveDelta is stored, say as 0.2, this
			// still falls back to DEF_MoveDeltaLarge, 0.5, and not to five times the stored 0.2.
			_MoveDeltaLarge = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_MoveDeltaLarge, DEF_MoveDeltaLarge);
			_AngleDeltaLarge = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_AngleDeltaLarge, DEF_AngleDeltaLarge);
			_BearingDelta = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_BearingDelta, DEF_BearingDelta);
			_StepDownHole = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_StepDownHole, DEF_StepDownHole);
			_MarkoutSearch = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_MarkoutSearch, DEF_MarkoutSearch);
			_MarkoutBlastHoleBottom = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_MarkoutBlastHoleBottom, DEF_MarkoutBlastHoleBottom);
			_BackBreak = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_BackBreak, DEF_BackBreak);
			_SideBreak = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_SideBreak, DEF_SideBreak);

			// The dip and BML values are read from the DipPlus node. BML values use the same node
			// under their own keys.
			_ReleaseDipped = PreferenceMgr.UserData.asInteger(PREF_NODENAME2 + "/" + PREF_ReleaseDipped, DEF_ReleaseDipped);
			// The thresholds come from keys under "DipPlus", so the stored key for the warm
			// threshold is "DipPlus/TemperatureWarm".
			_DipTemperatureWarm = PreferenceMgr.UserData.asDouble(PREF_NODENAME2 + "/" + PREF_TemperatureWarm, DEF_DipTemperatureWarm);
			_DipTemperatureHot = PreferenceMgr.UserData.asDouble(PREF_NODENAME2 + "/" + PREF_TemperatureHot, DEF_DipTemperatureHot);
			_DipTemperatureExtreme = PreferenceMgr.UserData.asDouble(PREF_NODENAME2 + "/" + PREF_TemperatureExtreme, DEF_DipTemperatureExtreme);
			// Colours are stored as the signed 32-bit ARGB integer from ToArgb, so alpha is kept.
			// The defaults are built with FromArgb(r, g, b) and so have alpha 255, which makes
			// their stored integers negative.
			_DipTemperatureColdColor = Color.FromArgb(PreferenceMgr.UserData.asInteger(PREF_NODENAME2 + "/" + PREF_TemperatureColdColor, DEF_DipTemperatureColdColor.ToArgb()));
			_DipTemperatureWarmColor = Color.FromArgb(PreferenceMgr.UserData.asInteger(PREF_NODENAME2 + "/" + PREF_TemperatureWarmColor, DEF_DipTemperatureWarmColor.ToArgb()));
			_DipTemperatureHotColor = Color.FromArgb(PreferenceMgr.UserData.asInteger(PREF_NODENAME2 + "/" + PREF_TemperatureHotColor, DEF_DipTemperatureHotColor.ToArgb()));
			_DipTemperatureExtremeColor = Color.FromArgb(PreferenceMgr.UserData.asInteger(PREF_NODENAME2 + "/" + PREF_TemperatureExtremeColor, DEF_DipTemperatureExtremeColor.ToArgb()));

			// The key text differs from the XML element name; both must stay as they are.
			_DipCollarCode = PreferenceMgr.UserData.asBool(PREF_NODENAME2 + "/" + PREF_CollarCode, DEF_DipCollarCode);
			// ReadXml reads these same dip options from the DipPlus XML section, where they come
			// after the four colours.
			_DipResourceExportOption = PreferenceMgr.UserData.asInteger(PREF_NODENAME2 + "/" + PREF_DipResourceExportOption, DEF_DipResourceExportOption);
			_DipDewateringTrigger = PreferenceMgr.UserData.asDouble(PREF_NODENAME2 + "/" + PREF_DipDewateringTrigger, DEF_DipDewateringTrigger);

			_DipImportHoleComment = PreferenceMgr.UserData.asBool(PREF_NODENAME2 + "/" + PREF_DipImportHoleComment, DEF_DipImportHoleComment);
			_DipExportAllHoles = PreferenceMgr.UserData.asInteger(PREF_NODENAME2 + "/" + PREF_DipExportAllHoles, DEF_DipExportAllHoles);
			// The path is built from PREF_ProfileSearch twice, not from PREF_NODENAME like its
			// neighbours, so the key it reads is "ProfileSearch/ProfileSearch".
			_ProfileSearch = PreferenceMgr.UserData.asDouble(PREF_ProfileSearch + "/" + PREF_ProfileSearch, DEF_ProfileSearch);
			// useOldBurden is consulted only when no VolumesCalculationMode key is stored, further
			// down in this constructor.
			bool useOldBurden = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_USEDESIGNBURSP, DEF_UseDesignBurSp);
			// Loading this here is what lets ReadXml keep the preference value when a document has
			// no "UseSubDrill" element.
			_UseSubdrillInVol = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_USESUBDRILLINVOL, DEF_UseSubdrillInVol);
			_FloorElevation = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_FLOORELEVATION, DEF_FloorElevation);
			// RockDensity and ManualBlastVolume fall back to 4 and 0 when absent. In XML they
			// belong to the Volumes section rather than to Surveying.
			_RockDensity = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_ROCKDENSITY, DEF_RockDensity);
			_ManualBlastVolume = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_MANUALBLASTVOLUME, DEF_ManualBlastVolume);
			// This value is loaded but then used only by ReadXml's conversion, which rereads it
			// from the file.
			_SummaryBlockVolumeCalculation = PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_SummaryBlockVolumeCalculation, DEF_SummaryBlockVolumeCalculation);
			_SummaryBlockShowAsWeight = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockShowAsWeight, DEF_SummaryBlockShowAsWeight);
			_SummaryBlockPosition = PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_SummaryBlockPosition, DEF_SummaryBlockPosition);
			_SummaryBlockFrontRowType = PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_SummaryBlockFrontRowType, DEF_SummaryBlockFrontRowType);
			_SummaryBlockBodyHoleType = PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_SummaryBlockBodyHoleType, DEF_SummaryBlockBodyHoleType);
			_SummaryBlockShowVolumes = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockShowVolumes, DEF_SummaryBlockShowVolumes);
			_SummaryBlockShowTonnage = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockShowTonnage, DEF_SummaryBlockShowTonnage);
			_SummaryBlockVolumeManualEntry = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockVolumeManualEntry, DEF_SummaryBlockVolumeManualEntry);
			_SummaryBlockShowHoleTypeData = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockShowHoleTypeData, DEF_SummaryBlockShowHoleTypeData);
			_SummaryBlockShowDesignChargeWeight = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockShowDesignChargeWeight, DEF_SummaryBlockShowDesignChargeWeight);
			_SummaryBlockShowAverageBenchHeight = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockShowAverageBenchHeight, DEF_SummaryBlockShowAverageBenchHeight);
			_SummaryBlockShowAverageDesignHoleLength = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockShowAverageDesignHoleLength, DEF_SummaryBlockShowAverageDesignHoleLength);
			_SummaryBlockShowAverageActualHoleLength = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockShowAverageActualHoleLength, DEF_SummaryBlockShowAverageActualHoleLength);
			_SummaryBlockShowNumHoles = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockShowNumHoles, DEF_SummaryBlockShowNumHoles);
			_SummaryBlockShowDrilledMetres = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_SummaryBlockShowDrilledMetres, DEF_SummaryBlockShowDrilledMetres);
			// Any stored integer is accepted by this cast. Bits that match no
			// SummaryBlockHoleTypeDataType member are kept, not dropped.
			_SummaryBlockHoleTypeData = (SummaryBlockHoleTypeDataType)PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_SummaryBlockHoleTypeData, (Int32)DEF_SummaryBlockHoleTypeData);

			_VolumesShowVolumes = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_VolumesShowVolumes, DEF_VolumesShowVolumes);
			_VolumesShowTonnage = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_VolumesShowTonnage, DEF_VolumesShowTonnage);
			_VolumesStabHolesMode = PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_VolumesStabHolesMode, DEF_VolumesStabHolesMode);

			// The stored mode wins when its key exists. Otherwise it is derived from the older
			// UseDesignBurSp preference read above: true gives 0 and false gives 1, so existing
			// users keep their behaviour.
			if (PreferenceMgr.UserData.DoesPathExist(PREF_NODENAME + "/" + PREF_VolumesCalculationMode)) {
				// When the key exists, its value wins even if it is 1 and useOldBurden is true,
				// and the old preference is then ignored.
				_VolumesCalculationMode = PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_VolumesCalculationMode, DEF_VolumesCalculationMode);
			} else {
				// 0 is the design burden and spacing mode that UseDesignBurdenSpacing tests for.
				_VolumesCalculationMode = useOldBurden ? 0 : 1;
			}

			// These sit in the DipPlus node even though their names start with BML.
			_BMLDisableReleased = PreferenceMgr.UserData.asBool(PREF_NODENAME2 + "/" + PREF_BMLDisableReleased, DEF_BMLDisableReleased);
			_BMLReleaseUnDipped = PreferenceMgr.UserData.asBool(PREF_NODENAME2 + "/" + PREF_BMLReleaseUnDipped, DEF_BMLReleaseUnDipped);

			// ----------------------------------------
			_ExceptionRechargeMin = PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + "/" + PREF_ExceptionRechargeMin, DEF_ExceptionRechargeMin);
			// The recharge limits are read as stored. ExceptionRechargeInDays, read a few lines
			// below, decides later how they are scaled, so the order of these reads does not
			// affect the result.
			_ExceptionRechargeMax = PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + "/" + PREF_ExceptionRechargeMax, DEF_ExceptionRechargeMax);
			_ExceptionPenetrationRateMin = PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + "/" + PREF_ExceptionPenetrationRateMin, DEF_ExceptionPenetrationRateMin);
			_ExceptionPenetrationRateMax = PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + "/" + PREF_ExceptionPenetrationRateMax, DEF_ExceptionPenetrationRateMax);
			// Only the powder and energy factor modes are read here. Their minimum and maximum
			// limits keep their DEF_ initialiser values until a document's XML replaces them.
			_ExceptionPowderFactorMode = PreferenceMgr.UserData.asInteger(PREF_NODENAME3 + "/" + PREF_ExceptionPowderFactorMode, DEF_ExceptionPowderFactorMode);
			_ExceptionEnergyFactorMode = PreferenceMgr.UserData.asInteger(PREF_NODENAME3 + "/" + PREF_ExceptionEnergyFactorMode, DEF_ExceptionEnergyFactorMode);
			_ExceptionRechargeInDays = PreferenceMgr.UserData.asBool(PREF_NODENAME3 + "/" + PREF_ExceptionRechargeInDays, DEF_ExceptionRechargeInDays);
			// The key "ExceptionLoadingTolerance" feeds the percentage field.
			// ExceptionLoadingToleranceKg has no preference key and comes only from its
			// initialiser or from XML.
			_ExceptionLoadingTolerancePc = PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + "/" + PREF_ExceptionLoadingTolerance, DEF_ExceptionLoadingTolerancePc);
			_ExceptionIndicatorSize = PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + "/" + PREF_ExceptionIndicatorSize, DEF_ExceptionIndicatorSize);
			_ExceptionDrillingVariance = PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingVariance, DEF_ExceptionDrillingVariance);
			_ExceptionDrillingVarianceCollar = PreferenceMgr.UserData.asBool(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingVarianceCollar, DEF_ExceptionDrillingVarianceCollar);
			_ExceptionDrillingVarianceUseTolerances = PreferenceMgr.UserData.asBool(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingVarianceUseTolerances, DEF_ExceptionDrillingVarianceUseTolerances);
			_ExceptionDrillingAccuracyMode = PreferenceMgr.UserData.asInteger(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingAccuracyMode, DEF_ExceptionDrillingAccuracyMode);
			_ExceptionDrillingAccuracyType = PreferenceMgr.UserData.asInteger(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingAccuracyType, DEF_ExceptionDrillingAccuracyType);
			_ExceptionDrillingAccuracyShow = PreferenceMgr.UserData.asInteger(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingAccuracyShow, DEF_ExceptionDrillingAccuracyShow);

			// ----------------------------------------
			_ApplyRulesAfterImport = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ApplyRulesAfterImport, DEF_ApplyRulesAfterImport);
			_ImportLoadingRules = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ImportLoadingRules, DEF_ImportLoadingRules);
			_ImportTolerances = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ImportTolerances, DEF_ImportTolerances);
			_ImportMaterialTypes = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ImportMaterialTypes, DEF_ImportMaterialTypes);
			_ImportActuals = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ImportActuals, DEF_ImportActuals);
			_ImportRemoveHoles = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ImportRemoveHoles, DEF_ImportRemoveHoles);
			_ImportOnlyHolesWithoutActuals = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ImportOnlyHolesWithoutActuals, DEF_ImportOnlyHolesWithoutActuals);
			_ImportRemoveAllHoles = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ImportRemoveAllHoles, DEF_ImportRemoveAllHoles);
			_ExportTolerances = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ExportTolerances, DEF_ExportTolerances);
			_ExportLoadingRules = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ExportLoadingRules, DEF_ExportLoadingRules);
			_ExportBlastDetails = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ExportBlastDetails, DEF_ExportBlastDetails);
			_ExportSurfaceTieUp = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ExportSurfaceTieUp, DEF_ExportSurfaceTieUp);
			_ExportDeckActuals = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_ExportDeckActuals, DEF_ExportDeckActuals);
			// Loading this here lets ReadXml, which falls back to the current value, keep it for
			// documents that lack the element.
			_EvaluateRulesWetStateTolerance = PreferenceMgr.UserData.asBool(PREF_NODENAME4 + "/" + PREF_EvaluateRulesWetStateTolerance, DEF_EvaluateRulesWetStateTolerance);
		}

		/// <summary>
		/// This returns null for any name that is not one of the OPTION_PAGE_ constants, so callers
		/// must handle a null page. Comparison uses ordinal string equality.
		/// </summary>
		public IModuleAppSettingsPage CreateSettingsPage(string name) {
			// Each matching call creates a new page control, so calling twice with the same name
			// gives two separate instances that both edit this one settings object.
			if (name == OPTION_PAGE_SURVEYSETTINGS) {
				return new Forms.ucSurveySettings();
			} else if (name == OPTION_PAGE_VOLUMES) {
				return new Forms.ucVolumesPrefs();
			} else if (name == OPTION_PAGE_BLASTIQ) {
				return new Forms.ucBlastIqPrefs();
			} else if (name == OPTION_PAGE_SUMMARYBLOCK) {
				return new Forms.ucSummaryBlockPrefs();
			} else if (name == OPTION_PAGE_EXCLUSIONAREA) {
				return new Forms.ucExclusionAreaPrefs();
			}
			// null signals an unknown page name.
			return null;
		}

		/// <summary>
		/// Pages appear in this order. Volumes and SummaryBlock are offered only when AdvHoleLayout
		/// is enabled, and SurveySettings only when BlastSurvey is enabled. BlastIQ and
		/// ExclusionArea are always offered. Every page shares this instance as its data container,
		/// so edits on one page are visible to the others.
		/// </summary>
		public ModuleAppSettingsItem[] GetSettingPageNames() {
			// The list is built again on each call, so a feature that is switched between calls
			// changes the pages offered.
			List<ModuleAppSettingsItem> items = new List<ModuleAppSettingsItem>();
			// Both pages depend on the same feature.
			if (SPFeatures.AdvHoleLayout) {
				items.Add(new ModuleAppSettingsItem() { PageName = OPTION_PAGE_VOLUMES, DataContainer = this });
				items.Add(new ModuleAppSettingsItem() { PageName = OPTION_PAGE_SUMMARYBLOCK, DataContainer = this });
			}
			if (SPFeatures.BlastSurvey)
				items.Add(new ModuleAppSettingsItem() { PageName = OPTION_PAGE_SURVEYSETTINGS, DataContainer = this });
			// This page is added regardless of features.
			items.Add(new ModuleAppSettingsItem() { PageName = OPTION_PAGE_BLASTIQ, DataContainer = this });
			// ExclusionArea is added last, so it is always the final page in the returned array.
			items.Add(new ModuleAppSettingsItem() { PageName = OPTION_PAGE_EXCLUSIONAREA, DataContainer = this });
			// The caller gets an array built for this call, so adding to it or reordering it does
			// not change what a later call returns.
			return items.ToArray();
		}

		/// <summary>
		/// Returning null is the usual answer for IXmlSerializable. The layout is defined by
		/// ReadXml and WriteXml.
		/// </summary>
		public XmlSchema GetSchema() { return null; }

		/// <summary>
		/// Almost every field is overwritten. A missing element falls back to its DEF_ value, not
		/// to the value the constructor loaded from preferences, so loading a document that lacks
		/// an element resets the user's preference for it. UseSubDrill and
		/// EvaluateRulesWetStateTolerance are the exceptions: both keep their current value.
		/// </summary>
		public void ReadXml(System.Xml.XmlReader reader) {
			// This expects an XmlExtendedReader. Any other XmlReader gives null here, and the
			// first call below then throws NullReferenceException.
			XmlExtendedReader xmlR = reader as XmlExtendedReader;
			// ReadWrapper takes no section name, so the sections are taken in the order WriteXml
			// writes them: Surveying, Wizards, Volumes, DipPlus, Exceptions, BlastIQ,
			// ExclusionArea. Adding or moving a section means changing both methods the same way.
			xmlR.ReadWrapper();
			_TargetHeight1 = xmlR.ReadDouble("TargetHeight1", DEF_TargetHeight1);
			_TargetHeight2 = xmlR.ReadDouble("TargetHeight2", DEF_TargetHeight2);
			_TargetHeight3 = xmlR.ReadDouble("TargetHeight3", DEF_TargetHeight3);
			_FloorElevation = xmlR.ReadDouble("FloorElevation", DEF_FloorElevation);
			// Each EndWrapper closes the section opened by the matching ReadWrapper. Dropping one
			// shifts every later section onto the wrong data.
			xmlR.EndWrapper();

			xmlR.ReadWrapper();
			// The Wizards section holds the move, angle, bearing, step and markout values and
			// ProfileSearch. The two large steps come last here because they come last in
			// WriteXml.
			_MoveDelta = xmlR.ReadDouble("MoveDelta", DEF_MoveDelta);
			// Angles here are in radians, like the DEF_ values.
			_AngleDelta = xmlR.ReadDouble("AngleDelta", DEF_AngleDelta);
			_BearingDelta = xmlR.ReadDouble("BearingDelta", DEF_BearingDelta);
			_StepDownHole = xmlR.ReadDouble("StepDownHole", DEF_StepDownHole);
			_MarkoutSearch = xmlR.ReadDouble("MarkoutSearch", DEF_MarkoutSearch);
			_MarkoutBlastHoleBottom = xmlR.ReadDouble("MarkoutBlastHoleBottom", DEF_MarkoutBlastHoleBottom);
			// ProfileSearch from a document replaces the preference value. With no element it
			// becomes DEF_ProfileSearch, 5, so the threshold view then searches five maximum
			// burdens around each hole.
			_ProfileSearch = xmlR.ReadDouble("ProfileSearch", DEF_ProfileSearch);
			_MoveDeltaLarge = xmlR.ReadDouble("MoveDeltaLarge", DEF_MoveDeltaLarge);
			_AngleDeltaLarge = xmlR.ReadDouble("AngleDeltaLarge", DEF_AngleDeltaLarge);
			xmlR.EndWrapper();

			xmlR.ReadWrapper();

			// This is read only as a fallback for VolumesCalculationMode in files that lack that
			// element. WriteXml always writes false here, so a file written by this class never
			// uses this path.
			bool useOldBurden = xmlR.ReadBool("UseDesignBurSP", false);
			// The fallback is the current field value, already loaded from preferences in the
			// constructor, rather than DEF_UseSubdrillInVol. A file without this element therefore
			// keeps the user's preference.
			_UseSubdrillInVol = xmlR.ReadBool("UseSubDrill", _UseSubdrillInVol);
			// PerimeterOverbreak, BackBreak and SideBreak are read from the Surveying preference
			// node but belong to the Volumes section in XML.
			_PerimeterOverbreak = xmlR.ReadDouble("PerimeterOverbreak", DEF_PerimeterOverbreak);
			_BackBreak = xmlR.ReadDouble("BackBreak", DEF_BackBreak);
			_SideBreak = xmlR.ReadDouble("SideBreak", DEF_SideBreak);
			_RockDensity = xmlR.ReadDouble("RockDensity", DEF_RockDensity);
			_ManualBlastVolume = xmlR.ReadDouble("ManualBlastVolume", DEF_ManualBlastVolume);
			// Read before the two flags it may override, a few lines below.
			_SummaryBlockVolumeCalculation = xmlR.ReadInt("SummaryBlockVolumeCalculation", DEF_SummaryBlockVolumeCalculation);
			_SummaryBlockShowAsWeight = xmlR.ReadBool("SummaryBlockShowAsWeight", DEF_SummaryBlockShowAsWeight);
			_SummaryBlockPosition = xmlR.ReadInt("SummaryBlockPosition", DEF_SummaryBlockPosition);
			_SummaryBlockFrontRowType = xmlR.ReadInt("SummaryBlockFrontRowType", DEF_SummaryBlockFrontRowType);
			_SummaryBlockBodyHoleType = xmlR.ReadInt("SummaryBlockBodyHoleType", DEF_SummaryBlockBodyHoleType);
			_SummaryBlockShowVolumes = xmlR.ReadBool("SummaryBlockShowVolumes", DEF_SummaryBlockShowVolumes);
			_SummaryBlockVolumeManualEntry = xmlR.ReadBool("SummaryBlockVolumeManualEntry", DEF_SummaryBlockVolumeManualEntry);
			_SummaryBlockShowTonnage = xmlR.ReadBool("SummaryBlockShowTonnage", DEF_SummaryBlockShowTonnage);
			_SummaryBlockShowHoleTypeData = xmlR.ReadBool("SummaryBlockShowHoleTypeData", DEF_SummaryBlockShowHoleTypeData);
			// WriteXml always stores -1 for SummaryBlockVolumeCalculation, so this block runs only
			// for files that hold another value, or no value at all. A missing element reads as
			// the default 0. In that case the old single setting is turned into the two flags read
			// just above and overrides them: 0 gives ShowVolumes false and ManualEntry false, 1
			// gives true and false, and 2 gives true and true.
			if (_SummaryBlockVolumeCalculation != -1) {
				// 0 means volumes are hidden, and any other value except -1 shows them.
				_SummaryBlockShowVolumes = (_SummaryBlockVolumeCalculation != 0);
				// Only 2 turns on manual entry.
				_SummaryBlockVolumeManualEntry = (_SummaryBlockVolumeCalculation == 2);
			}
			// The conversion above changes only the SummaryBlock pair of flags. VolumesShowVolumes
			// and VolumesShowTonnage are read as stored, whatever the combined value was.
			_VolumesShowVolumes = xmlR.ReadBool("VolumesShowVolumes", DEF_VolumesShowVolumes);
			_VolumesShowTonnage = xmlR.ReadBool("VolumesShowTonnage", DEF_VolumesShowTonnage);
			_VolumesStabHolesMode = xmlR.ReadInt("VolumesStabHolesMode", DEF_VolumesStabHolesMode);
			// These four summary flags are read after the volumes flags, not next to the other
			// summary flags, because that is where WriteXml places them.
			_SummaryBlockShowDesignChargeWeight = xmlR.ReadBool("SummaryBlockShowDesignChargeWeight", DEF_SummaryBlockShowDesignChargeWeight);
			_SummaryBlockShowAverageBenchHeight = xmlR.ReadBool("SummaryBlockShowAverageBenchHeight", DEF_SummaryBlockShowAverageBenchHeight);
			_SummaryBlockShowAverageDesignHoleLength = xmlR.ReadBool("SummaryBlockShowAverageDesignHoleLength", DEF_SummaryBlockShowAverageDesignHoleLength);
			_SummaryBlockShowAverageActualHoleLength = xmlR.ReadBool("SummaryBlockShowAverageActualHoleLength", DEF_SummaryBlockShowAverageActualHoleLength);
			// This cast is the same as in the constructor: unknown bits survive a read followed by
			// a write.
			_SummaryBlockHoleTypeData = (SummaryBlockHoleTypeDataType)xmlR.ReadInt("SummaryBlockHoleTypeData", (Int32)DEF_SummaryBlockHoleTypeData);
			_SummaryBlockShowNumHoles = xmlR.ReadBool("SummaryBlockShowNumHoles", DEF_SummaryBlockShowNumHoles);
			_SummaryBlockShowDrilledMetres = xmlR.ReadBool("SummaryBlockShowDrilledMetres", DEF_SummaryBlockShowDrilledMetres);
			// VolumesCalculationMode is the last element of the Volumes section, so it is read
			// last, just before the Found check that depends on it.
			_VolumesCalculationMode = xmlR.ReadInt("VolumesCalculationMode", DEF_VolumesCalculationMode);
			// Found reports on the most recent read, so this check must stay directly after the
			// VolumesCalculationMode read. When the element is absent, the mode comes from the old
			// UseDesignBurSP flag: true maps to 0 and false maps to 1.
			if (!xmlR.Found) {
				_VolumesCalculationMode = useOldBurden ? 0 : 1;
			}
			xmlR.EndWrapper();

			// The temperature trend exception values are stored in this DipPlus section, not in
			// Exceptions. Both methods must keep them here.
			xmlR.ReadWrapper();
			_ReleaseDipped = xmlR.ReadInt("ReleaseDipped", DEF_ReleaseDipped);
			_DipTemperatureWarm = xmlR.ReadDouble("TemperatureWarm", DEF_DipTemperatureWarm);
			_DipTemperatureHot = xmlR.ReadDouble("TemperatureHot", DEF_DipTemperatureHot);
			_DipCollarCode = xmlR.ReadBool("ColorCodeCollar", DEF_DipCollarCode);
			// The XML names drop the BML prefix that the preference keys keep, but they load the
			// same two private fields.
			_BMLDisableReleased = xmlR.ReadBool("DisableReleased", DEF_BMLDisableReleased);
			_BMLReleaseUnDipped = xmlR.ReadBool("ReleaseUndipped", DEF_BMLReleaseUnDipped);

			// TemperatureExtreme is read after the BML flags, not next to the warm and hot
			// thresholds, because that is where WriteXml writes it.
			_DipTemperatureExtreme = xmlR.ReadDouble("TemperatureExtreme", DEF_DipTemperatureExtreme);
			// These use the same ARGB integer form as the preference store. A stored value that
			// has alpha 0 gives a fully transparent colour.
			_DipTemperatureColdColor = Color.FromArgb(xmlR.ReadInt("TemperatureColdColor", DEF_DipTemperatureColdColor.ToArgb()));
			_DipTemperatureWarmColor = Color.FromArgb(xmlR.ReadInt("TemperatureWarmColor", DEF_DipTemperatureWarmColor.ToArgb()));
			_DipTemperatureHotColor = Color.FromArgb(xmlR.ReadInt("TemperatureHotColor", DEF_DipTemperatureHotColor.ToArgb()));
			_DipTemperatureExtremeColor = Color.FromArgb(xmlR.ReadInt("TemperatureExtremeColor", DEF_DipTemperatureExtremeColor.ToArgb()));

			_DipResourceExportOption = xmlR.ReadInt("DipResourceExportOption", DEF_DipResourceExportOption);
			_DipDewateringTrigger = xmlR.ReadDouble("DipDewateringTrigger", DEF_DipDewateringTrigger);
			_DipImportHoleComment = xmlR.ReadBool("DipImportHoleComment", DEF_DipImportHoleComment);
			_DipExportAllHoles = xmlR.ReadInt("DipExportAllHoles", DEF_DipExportAllHoles);

			// The read order within a section follows WriteXml, and new elements are added at the
			// end in both methods.
			_ExceptionTemperatureTrendPeriod = xmlR.ReadInt("ExceptionTemperatureTrendPeriod", DEF_ExceptionTemperatureTrendPeriod);
			_ExceptionTemperatureTrendDegrees = xmlR.ReadDouble("ExceptionTemperatureTrendDegrees", DEF_ExceptionTemperatureTrendDegrees);
			// The stable and unstable colours are read before MinMeasurements and the ambient
			// colour after it, matching WriteXml element by element.
			_ExceptionTemperatureTrendStableColor = Color.FromArgb(xmlR.ReadInt("ExceptionTemperatureTrendStableColor", DEF_ExceptionTemperatureTrendStableColor.ToArgb()));
			_ExceptionTemperatureTrendUnstableColor = Color.FromArgb(xmlR.ReadInt("ExceptionTemperatureTrendUnstableColor", DEF_ExceptionTemperatureTrendUnstableColor.ToArgb()));
			_ExceptionTemperatureTrendMinMeasurements = xmlR.ReadInt("ExceptionTemperatureTrendMinMeasurements", DEF_ExceptionTemperatureTrendMinMeasurements);
			_ExceptionTemperatureTrendAmbientColor  = Color.FromArgb(xmlR.ReadInt("ExceptionTemperatureTrendAmbientColor", DEF_ExceptionTemperatureTrendAmbientColor.ToArgb()));
			_ExceptionTemperatureTrendIsAbsoluteTemp = xmlR.ReadBool("ExceptionTemperatureTrendIsAbsoluteTemp", DEF_ExceptionTemperatureTrendIsAbsoluteTemp);
			_ExceptionTemperatureTrendAbsoluteTemp = xmlR.ReadDouble("ExceptionTemperatureTrendAbsoluteTemp", DEF_ExceptionTemperatureTrendAbsoluteTemp);
			_ExceptionTemperatureTrendRelativeTemp = xmlR.ReadDouble("ExceptionTemperatureTrendRelativeTemp", DEF_ExceptionTemperatureTrendRelativeTemp);
			xmlR.EndWrapper();

			// This section must match the Exceptions section in WriteXml.
			xmlR.ReadWrapper();
			_ExceptionRechargeMin = xmlR.ReadDouble("ExceptionRechargeMin", DEF_ExceptionRechargeMin);
			_ExceptionRechargeMax = xmlR.ReadDouble("ExceptionRechargeMax", DEF_ExceptionRechargeMax);
			// RechargeInDays is read right after the limits that it scales. A missing element
			// makes it true, so the stored limits are then used unscaled.
			_ExceptionRechargeInDays = xmlR.ReadBool("ExceptionRechargeInDays", DEF_ExceptionRechargeInDays);
			_ExceptionPowderFactorMin = xmlR.ReadDouble("ExceptionPowderFactorMin", DEF_ExceptionPowderFactorMin);
			_ExceptionPowderFactorMax = xmlR.ReadDouble("ExceptionPowderFactorMax", DEF_ExceptionPowderFactorMax);
			// The element "ExceptionLoadingTolerance" carries the percentage value. The kilogram
			// value has its own element further down.
			_ExceptionLoadingTolerancePc = xmlR.ReadDouble("ExceptionLoadingTolerance", DEF_ExceptionLoadingTolerancePc);
			_ExceptionIndicatorSize = xmlR.ReadDouble("ExceptionIndicatorSize", DEF_ExceptionIndicatorSize);
			_ExceptionDrillDepthMin = xmlR.ReadDouble("ExceptionDrillDepthMin", DEF_ExceptionDrillDepthMin);
			_ExceptionDrillDepthMax = xmlR.ReadDouble("ExceptionDrillDepthMax", DEF_ExceptionDrillDepthMax);
			_ExceptionDrillDepthCompareIndex = xmlR.ReadInt("ExceptionDrillDepthCompareIndex", DEF_ExceptionDrillDepthCompareIndex);
			_ExceptionDrillingVariance = xmlR.ReadDouble("ExceptionDrillingVariance", DEF_ExceptionDrillingVariance);
			_ExceptionDrillingVarianceCollar = xmlR.ReadBool("ExceptionDrillingVarianceCollar", DEF_ExceptionDrillingVarianceCollar);
			// PowderFactorMode is read between the drilling variance values and the energy factor
			// values, the same place WriteXml gives it.
			_ExceptionPowderFactorMode = xmlR.ReadInt("ExceptionPowderFactorMode", DEF_ExceptionPowderFactorMode);
			_ExceptionEnergyFactorMin = xmlR.ReadDouble("ExceptionEnergyFactorMin", DEF_ExceptionEnergyFactorMin);
			_ExceptionEnergyFactorMax = xmlR.ReadDouble("ExceptionEnergyFactorMax", DEF_ExceptionEnergyFactorMax);
			_ExceptionEnergyFactorMode = xmlR.ReadInt("ExceptionEnergyFactorMode", DEF_ExceptionEnergyFactorMode);
			_ExceptionDrillingVarianceUseTolerances = xmlR.ReadBool("ExceptionDrillingVarianceUseTolerances", DEF_ExceptionDrillingVarianceUseTolerances);
			_ExceptionDrillingAccuracyMode = xmlR.ReadInt("ExceptionDrillingAccuracyMode", DEF_ExceptionDrillingAccuracyMode);
			_ExceptionDrillingAccuracyType = xmlR.ReadInt("ExceptionDrillingAccuracyType", DEF_ExceptionDrillingAccuracyType);
			// The default false matches the field initialiser. These two flags have no preference
			// key, so XML is their only source.
			_ExceptionLoadingShowTols = xmlR.ReadBool("ExceptionLoadingShowTols", false);
			_ExceptionLoadingShowHorzTols = xmlR.ReadBool("ExceptionLoadingShowHorzTols", false);
			_ExceptionDrillingAccuracyShow = xmlR.ReadInt("ExceptionDrillingAccuracyShow", DEF_ExceptionDrillingAccuracyShow);
			// The kilogram tolerance is read near the end of the section. A file without it falls
			// back to 50, not to the percentage value read earlier.
			_ExceptionLoadingToleranceKg = xmlR.ReadDouble("ExceptionLoadingToleranceKg", DEF_ExceptionLoadingToleranceKg);
			_ExceptionPenetrationRateMin = xmlR.ReadDouble("ExceptionPenetrationRateMin", DEF_ExceptionPenetrationRateMin);
			_ExceptionPenetrationRateMax = xmlR.ReadDouble("ExceptionPenetrationRateMax", DEF_ExceptionPenetrationRateMax);
			
			xmlR.EndWrapper();

			// This section must match the BlastIQ section in WriteXml.
			xmlR.ReadWrapper();
			// The import and export flags fall back to their DEF_ values when absent, apart from
			// the last one, so a document that lacks them resets them.
			_ApplyRulesAfterImport = xmlR.ReadBool("ApplyRulesAfterImport", DEF_ApplyRulesAfterImport);
			_ImportLoadingRules = xmlR.ReadBool("ImportLoadingRules", DEF_ImportLoadingRules);
			_ImportTolerances = xmlR.ReadBool("ImportTolerances", DEF_ImportTolerances);
			_ImportMaterialTypes = xmlR.ReadBool("ImportMaterialTypes", DEF_ImportMaterialTypes);
			_ImportActuals = xmlR.ReadBool("ImportActuals", DEF_ImportActuals);
			_ImportRemoveHoles = xmlR.ReadBool("ImportRemoveHoles", DEF_ImportRemoveHoles);
			_ImportOnlyHolesWithoutActuals = xmlR.ReadBool("ImportOnlyHolesWithoutActuals", DEF_ImportOnlyHolesWithoutActuals);
			_ImportRemoveAllHoles = xmlR.ReadBool("ImportRemoveAllHoles", DEF_ImportRemoveAllHoles);
			_ExportTolerances = xmlR.ReadBool("ExportTolerances", DEF_ExportTolerances);
			_ExportLoadingRules = xmlR.ReadBool("ExportLoadingRules", DEF_ExportLoadingRules);
			_ExportBlastDetails = xmlR.ReadBool("ExportBlastDetails", DEF_ExportBlastDetails);
			_ExportSurfaceTieUp = xmlR.ReadBool("ExportSurfaceTieUp", DEF_ExportSurfaceTieUp);
			_ExportDeckActuals = xmlR.ReadBool("ExportDeckActuals", DEF_ExportDeckActuals);
			// As with UseSubDrill, a missing element keeps the current value instead of resetting
			// to the default.
			_EvaluateRulesWetStateTolerance = xmlR.ReadBool("EvaluateRulesWetStateTolerance", _EvaluateRulesWetStateTolerance);

			xmlR.EndWrapper();

			// This section must match the ExclusionArea section in WriteXml.
			xmlR.ReadWrapper();

			// The flat exclusion values are read before the nested object. This lets files that
			// carry only the flat form still fill ExclusionZoneSettings. In files written by
			// WriteXml they hold zeros, and they are used only when the object below is null.
			double _BurdenKF = xmlR.ReadDouble("ExclusionKFactorBurden", ExclusionZoneSettings.DEF_ExclusionKFactorBurden);
			// Each flat value falls back to the matching ExclusionZoneSettings DEF_ constant when
			// its element is missing.
			double _EjectionKF = xmlR.ReadDouble("ExclusionKFactorEjection", ExclusionZoneSettings.DEF_ExclusionKFactorEjection);
			double _CrateringKF = xmlR.ReadDouble("ExclusionKFactorCratering", ExclusionZoneSettings.DEF_ExclusionKFactorCratering);
			double _DipersionAngle = xmlR.ReadDouble("ExclusionCrateringDispersionAngle", ExclusionZoneSettings.DEF_ExclusionCrateringDispersionAngle);
			double _ThrowDirection = xmlR.ReadDouble("ExclusionDirectionOfThrow", ExclusionZoneSettings.DEF_ExclusionDirectionOfThrow);
			double _SafetyFactor = xmlR.ReadDouble("ExclusionSafetyFactor", ExclusionZoneSettings.DEF_ExclusionSafetyFactor);
			double _MaxHorizontal = xmlR.ReadDouble("ExclusionMaxHorizontalDistance", ExclusionZoneSettings.DEF_ExclusionMaxHorizontalDistance);
			double _MaxVertical = xmlR.ReadDouble("ExclusionMaxVerticalDistance", ExclusionZoneSettings.DEF_ExclusionMaxVerticalDistance);
			// A null result means the file has no nested object. The settings are then rebuilt
			// from the flat values read above, which fall back to the ExclusionZoneSettings DEF_
			// values when absent.
			_ExclusionZoneSettings = (ExclusionZoneSettings)xmlR.ReadObjectValue("ExclusionZoneSettings");
			// A null object means an older file layout.
			if (_ExclusionZoneSettings == null) {
				// The new object starts from its own defaults before the flat values are copied
				// in.
				_ExclusionZoneSettings = new ExclusionZoneSettings();
				// If a file has the flat elements but no object, their values are used as they
				// stand, zeros included, and they replace the new object's own starting values for
				// all eight properties.
				_ExclusionZoneSettings.ExclusionKFactorBurden = _BurdenKF;
				_ExclusionZoneSettings.ExclusionKFactorEjection = _EjectionKF;
				_ExclusionZoneSettings.ExclusionKFactorCratering = _CrateringKF;
				_ExclusionZoneSettings.ExclusionCrateringDispersionAngle = _DipersionAngle;
				_ExclusionZoneSettings.ExclusionDirectionOfThrow = _ThrowDirection;
				_ExclusionZoneSettings.ExclusionMaxHorizontalDistance = _MaxHorizontal;
				_ExclusionZoneSettings.ExclusionMaxVerticalDistance = _MaxVertical;
				_ExclusionZoneSettings.ExclusionSafetyFactor = _SafetyFactor;
			}
			// This EndWrapper closes the last section, and nothing is read after it.
			xmlR.EndWrapper();
		}

		/// <summary>
		/// Sections and elements are written in the order ReadXml reads them. IsDesign,
		/// HorizonIsDesign, UserTolerances, DipHistogramBinWidth and the two 1.0 indicator sizes
		/// are not written at all.
		/// </summary>
		public void WriteXml(System.Xml.XmlWriter writer) {
			// This expects an XmlExtendedWriter. Any other writer gives null here, and the first
			// call throws.
			XmlExtendedWriter xmlW = writer as XmlExtendedWriter;
			// These section names and element names form the file format read by ReadXml. They are
			// separate from the PREF_ preference keys, so renaming one does not rename the other.
			xmlW.WriteWrapper("Surveying");
			xmlW.WriteValue("TargetHeight1", _TargetHeight1);
			xmlW.WriteValue("TargetHeight2", _TargetHeight2);
			xmlW.WriteValue("TargetHeight3", _TargetHeight3);
			// FloorElevation closes the Surveying section, and ReadXml reads it fourth, after the
			// three target heights.
			xmlW.WriteValue("FloorElevation", _FloorElevation);
			xmlW.EndWrapper();
			// ----------------------------------------
			xmlW.WriteWrapper("Wizards");
			xmlW.WriteValue("MoveDelta", _MoveDelta);
			xmlW.WriteValue("AngleDelta", _AngleDelta);
			xmlW.WriteValue("BearingDelta", _BearingDelta);
			xmlW.WriteValue("StepDownHole", _StepDownHole);
			xmlW.WriteValue("MarkoutSearch", _MarkoutSearch);
			xmlW.WriteValue("MarkoutBlastHoleBottom", _MarkoutBlastHoleBottom);
			// ProfileSearch is written in Wizards rather than with the survey heights, and ReadXml
			// takes it from the same place.
			xmlW.WriteValue("ProfileSearch", _ProfileSearch);
			xmlW.WriteValue("MoveDeltaLarge", _MoveDeltaLarge);
			xmlW.WriteValue("AngleDeltaLarge", _AngleDeltaLarge);
			xmlW.EndWrapper();
			// ----------------------------------------
			xmlW.WriteWrapper("Volumes");
			// This is always false. The real choice lives in VolumesCalculationMode, and false
			// keeps readers that still look at this flag on mode 1.
			xmlW.WriteValue("UseDesignBurSP", false);
			xmlW.WriteValue("UseSubDrill", _UseSubdrillInVol);
			xmlW.WriteValue("PerimeterOverbreak", _PerimeterOverbreak);
			xmlW.WriteValue("BackBreak", _BackBreak);
			xmlW.WriteValue("SideBreak", _SideBreak);
			xmlW.WriteValue("RockDensity", _RockDensity);
			xmlW.WriteValue("ManualBlastVolume", _ManualBlastVolume);
			// The -1 here marks the file as using the separate SummaryBlockShowVolumes and
			// SummaryBlockVolumeManualEntry flags, so ReadXml skips the conversion from the
			// combined value. Writing the field value instead would make ReadXml overwrite the two
			// flags on load.
			xmlW.WriteValue("SummaryBlockVolumeCalculation", -1);
			xmlW.WriteValue("SummaryBlockShowAsWeight", _SummaryBlockShowAsWeight);
			xmlW.WriteValue("SummaryBlockPosition", _SummaryBlockPosition);
			xmlW.WriteValue("SummaryBlockFrontRowType", _SummaryBlockFrontRowType);
			xmlW.WriteValue("SummaryBlockBodyHoleType", _SummaryBlockBodyHoleType);
			xmlW.WriteValue("SummaryBlockShowVolumes", _SummaryBlockShowVolumes);
			xmlW.WriteValue("SummaryBlockVolumeManualEntry", _SummaryBlockVolumeManualEntry);
			xmlW.WriteValue("SummaryBlockShowTonnage", _SummaryBlockShowTonnage);
			xmlW.WriteValue("SummaryBlockShowHoleTypeData", _SummaryBlockShowHoleTypeData);
			xmlW.WriteValue("VolumesShowVolumes", _VolumesShowVolumes);
			xmlW.WriteValue("VolumesShowTonnage", _VolumesShowTonnage);
			xmlW.WriteValue("VolumesStabHolesMode", _VolumesStabHolesMode);
			xmlW.WriteValue("SummaryBlockShowDesignChargeWeight", _SummaryBlockShowDesignChargeWeight);
			xmlW.WriteValue("SummaryBlockShowAverageBenchHeight", _SummaryBlockShowAverageBenchHeight);
			xmlW.WriteValue("SummaryBlockShowAverageDesignHoleLength", _SummaryBlockShowAverageDesignHoleLength);
			xmlW.WriteValue("SummaryBlockShowAverageActualHoleLength", _SummaryBlockShowAverageActualHoleLength);
			// The flags are written as their integer sum. For example, the default Burden,
			// Spacing, Subdrill and Stemming gives 2 + 4 + 8 + 16 = 30.
			xmlW.WriteValue("SummaryBlockHoleTypeData", (int)_SummaryBlockHoleTypeData);

			xmlW.WriteValue("SummaryBlockShowNumHoles", _SummaryBlockShowNumHoles);
			xmlW.WriteValue("SummaryBlockShowDrilledMetres", _SummaryBlockShowDrilledMetres);
			// Writing the mode here is what lets ReadXml find the element and skip the
			// UseDesignBurSP fallback. Without it every saved document would load as mode 1,
			// because UseDesignBurSP is always written as false.
			xmlW.WriteValue("VolumesCalculationMode", _VolumesCalculationMode);
			xmlW.EndWrapper();
			// ----------------------------------------
			xmlW.WriteWrapper("DipPlus");
			// This order defines the read order in ReadXml: release, thresholds, collar code, BML
			// flags, extreme threshold, colours, dip options, then the trend values.
			xmlW.WriteValue("ReleaseDipped", _ReleaseDipped);
			xmlW.WriteValue("TemperatureWarm", _DipTemperatureWarm);
			xmlW.WriteValue("TemperatureHot", _DipTemperatureHot);
			xmlW.WriteValue("ColorCodeCollar", _DipCollarCode);
			xmlW.WriteValue("DisableReleased", _BMLDisableReleased);
			xmlW.WriteValue("ReleaseUndipped", _BMLReleaseUnDipped);			
			
			xmlW.WriteValue("TemperatureExtreme", _DipTemperatureExtreme);
			// Colours are written as ARGB integers to match the int reads in ReadXml.
			xmlW.WriteValue("TemperatureColdColor", _DipTemperatureColdColor.ToArgb());
			xmlW.WriteValue("TemperatureWarmColor", _DipTemperatureWarmColor.ToArgb());
			xmlW.WriteValue("TemperatureHotColor", _DipTemperatureHotColor.ToArgb());
			xmlW.WriteValue("TemperatureExtremeColor", _DipTemperatureExtremeColor.ToArgb());
			
			xmlW.WriteValue("DipResourceExportOption", _DipResourceExportOption);
			xmlW.WriteValue("DipDewateringTrigger", _DipDewateringTrigger);
			xmlW.WriteValue("DipImportHoleComment", _DipImportHoleComment);
			xmlW.WriteValue("DipExportAllHoles", _DipExportAllHoles);

			// The trend values are written after the dip options in DipPlus, and ReadXml expects
			// them there even though their names start with Exception.
			xmlW.WriteValue("ExceptionTemperatureTrendPeriod", _ExceptionTemperatureTrendPeriod);
			xmlW.WriteValue("ExceptionTemperatureTrendDegrees", _ExceptionTemperatureTrendDegrees);
			xmlW.WriteValue("ExceptionTemperatureTrendStableColor", _ExceptionTemperatureTrendStableColor.ToArgb());
			xmlW.WriteValue("ExceptionTemperatureTrendUnstableColor", _ExceptionTemperatureTrendUnstableColor.ToArgb());
			xmlW.WriteValue("ExceptionTemperatureTrendMinMeasurements", _ExceptionTemperatureTrendMinMeasurements);
			xmlW.WriteValue("ExceptionTemperatureTrendAmbientColor", _ExceptionTemperatureTrendAmbientColor.ToArgb());
			xmlW.WriteValue("ExceptionTemperatureTrendIsAbsoluteTemp", _ExceptionTemperatureTrendIsAbsoluteTemp);
			xmlW.WriteValue("ExceptionTemperatureTrendAbsoluteTemp", _ExceptionTemperatureTrendAbsoluteTemp);
			xmlW.WriteValue("ExceptionTemperatureTrendRelativeTemp", _ExceptionTemperatureTrendRelativeTemp);
			xmlW.EndWrapper();

			// ----------------------------------------
			xmlW.WriteWrapper("Exceptions");
			// This section writes the percentage loading tolerance under the element
			// "ExceptionLoadingTolerance" and the kilogram value near its end under its own name.
			xmlW.WriteValue("ExceptionRechargeMin", _ExceptionRechargeMin);
			xmlW.WriteValue("ExceptionRechargeMax", _ExceptionRechargeMax);
			xmlW.WriteValue("ExceptionRechargeInDays", _ExceptionRechargeInDays);
			xmlW.WriteValue("ExceptionPowderFactorMin", _ExceptionPowderFactorMin);
			xmlW.WriteValue("ExceptionPowderFactorMax", _ExceptionPowderFactorMax);
			xmlW.WriteValue("ExceptionLoadingTolerance", _ExceptionLoadingTolerancePc);
			xmlW.WriteValue("ExceptionIndicatorSize", _ExceptionIndicatorSize);
			xmlW.WriteValue("ExceptionDrillDepthMin", _ExceptionDrillDepthMin);
			xmlW.WriteValue("ExceptionDrillDepthMax", _ExceptionDrillDepthMax);
			xmlW.WriteValue("ExceptionDrillDepthCompareIndex", _ExceptionDrillDepthCompareIndex);
			xmlW.WriteValue("ExceptionDrillingVariance", _ExceptionDrillingVariance);
			xmlW.WriteValue("ExceptionDrillingVarianceCollar", _ExceptionDrillingVarianceCollar);
			xmlW.WriteValue("ExceptionPowderFactorMode", _ExceptionPowderFactorMode);
			xmlW.WriteValue("ExceptionEnergyFactorMin", _ExceptionEnergyFactorMin);
			xmlW.WriteValue("ExceptionEnergyFactorMax", _ExceptionEnergyFactorMax);
			xmlW.WriteValue("ExceptionEnergyFactorMode", _ExceptionEnergyFactorMode);
			xmlW.WriteValue("ExceptionDrillingVarianceUseTolerances", _ExceptionDrillingVarianceUseTolerances);
			xmlW.WriteValue("ExceptionDrillingAccuracyMode", _ExceptionDrillingAccuracyMode);
			xmlW.WriteValue("ExceptionDrillingAccuracyType", _ExceptionDrillingAccuracyType);
			// These two flags come from fields that have no preference key, so a document is the
			// only place they are kept.
			xmlW.WriteValue("ExceptionLoadingShowTols", _ExceptionLoadingShowTols);
			xmlW.WriteValue("ExceptionLoadingShowHorzTols", _ExceptionLoadingShowHorzTols);
			xmlW.WriteValue("ExceptionDrillingAccuracyShow", _ExceptionDrillingAccuracyShow);
			xmlW.WriteValue("ExceptionLoadingToleranceKg", _ExceptionLoadingToleranceKg);
			xmlW.WriteValue("ExceptionPenetrationRateMin", _ExceptionPenetrationRateMin);
			xmlW.WriteValue("ExceptionPenetrationRateMax", _ExceptionPenetrationRateMax);
			xmlW.EndWrapper();
			// ----------------------------------------
			xmlW.WriteWrapper("BlastIQ");
			xmlW.WriteValue("ApplyRulesAfterImport", _ApplyRulesAfterImport);
			xmlW.WriteValue("ImportLoadingRules", _ImportLoadingRules);
			xmlW.WriteValue("ImportTolerances", _ImportTolerances);
			xmlW.WriteValue("ImportMaterialTypes", _ImportMaterialTypes);
			xmlW.WriteValue("ImportActuals", _ImportActuals);
			xmlW.WriteValue("ImportRemoveHoles", _ImportRemoveHoles);
			xmlW.WriteValue("ImportOnlyHolesWithoutActuals", _ImportOnlyHolesWithoutActuals);
			xmlW.WriteValue("ImportRemoveAllHoles", _ImportRemoveAllHoles);
			xmlW.WriteValue("ExportTolerances", _ExportTolerances);
			xmlW.WriteValue("ExportLoadingRules", _ExportLoadingRules);
			xmlW.WriteValue("ExportBlastDetails", _ExportBlastDetails);
			xmlW.WriteValue("ExportSurfaceTieUp", _ExportSurfaceTieUp);
			xmlW.WriteValue("ExportDeckActuals", _ExportDeckActuals);
			// EvaluateRulesWetStateTolerance is the last element of its section, matching where
			// ReadXml reads it with the current value as fallback.
			xmlW.WriteValue("EvaluateRulesWetStateTolerance", _EvaluateRulesWetStateTolerance);

			xmlW.EndWrapper();

			// This section is written last and is read last by ReadXml.
			xmlW.WriteWrapper("ExclusionArea");
			// Zeros keep the flat element names present for readers that expect them. The real
			// values travel in the ExclusionZoneSettings object written last. ReadXml uses these
			// flat values only when that object is missing.
			xmlW.WriteValue("ExclusionKFactorBurden", 0);
			xmlW.WriteValue("ExclusionKFactorEjection", 0);
			xmlW.WriteValue("ExclusionKFactorCratering", 0);
			xmlW.WriteValue("ExclusionCrateringDispersionAngle", 0);
			xmlW.WriteValue("ExclusionDirectionOfThrow", 0);
			xmlW.WriteValue("ExclusionSafetyFactor", 0);
			xmlW.WriteValue("ExclusionMaxHorizontalDistance", 0);
			xmlW.WriteValue("ExclusionMaxVerticalDistance", 0);
			// This must stay after the flat values, matching the order in which ReadXml reads
			// them.
			xmlW.WriteValue("ExclusionZoneSettings", _ExclusionZoneSettings);
			xmlW.EndWrapper();
		}

		/// <summary>
		/// This writes the current values back to the user preference store, so later new instances
		/// start from them. Only the keys listed here are stored. Other exception fields, such as
		/// the powder factor and energy factor limits and the penetration rate limits, are not
		/// written by this method.
		/// </summary>
		public void SetDefaultExceptionValues() {
			// Each value is written to the preference store as soon as it is set here. A
			// SPUserSettings created after this call starts from these values, for the keys that
			// the constructor reads.
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionRechargeMin, _ExceptionRechargeMin);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionRechargeMax, _ExceptionRechargeMax);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionPowderFactorMode, _ExceptionPowderFactorMode);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionEnergyFactorMode, _ExceptionEnergyFactorMode);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionRechargeInDays, _ExceptionRechargeInDays);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionLoadingTolerance, _ExceptionLoadingTolerancePc);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionIndicatorSize, _ExceptionIndicatorSize);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionDrillDepthMin, _ExceptionDrillDepthMin);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionDrillDepthMax, _ExceptionDrillDepthMax);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionDrillDepthCompareIndex, _ExceptionDrillDepthCompareIndex);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingVariance, _ExceptionDrillingVariance);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingVarianceCollar, _ExceptionDrillingVarianceCollar);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingVarianceUseTolerances, _ExceptionDrillingVarianceUseTolerances);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingAccuracyMode, _ExceptionDrillingAccuracyMode);
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingAccuracyType, _ExceptionDrillingAccuracyType);
			// DrillingAccuracyShow is the last key written. Like the others, it replaces any value
			// stored earlier under the same path.
			PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + "/" + PREF_ExceptionDrillingAccuracyShow, _ExceptionDrillingAccuracyShow);
		}
	}
}
