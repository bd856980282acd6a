/*
 * Holds the user's blast-design defaults and the EBS hardware rules, and reads each value from
 * PreferenceMgr.UserData under "DefaultValues/<key>" when constructed. ReadXml can then overwrite
 * those values from a saved document, and WriteXml stores them back in the same element order.
 * ReadXml tops up the name lists and substitutes new objects for absent nested preference objects,
 * so a short document still leaves the name lists at full length. The EBS methods map the stored
 * blaster model, a logger type or a logger number onto limits, names and labels. AssignData and
 * Clone copy one instance into another for undo, while GetSettingPageNames and CreateSettingsPage
 * hand this instance to the options dialog pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils.IO;
using Calnoza.WinForms;

using Galmevo.CommonDesign.Forms;
using Galmevo.CommonDesign.Properties;
using Galmevo.EVLibrary.Classes;
using QuateLio;

namespace Galmevo.CommonDesign
{
    [XSerializable]
    public partial class DefaultValues : IXmlSerializable, ICloneable, IUndoDataObject, IDefaultsContext, IModuleAppSettings, IAppSettingsController
    {
        #region Constants

        /// <summary>
        /// Preference paths are built as PREF_NODENAME + "/" + key, for example
        /// "DefaultValues/AutoFlipTies", and the numbered list keys append a 1-based index, as in
        /// "DefaultValues/MaterialType3". PREF_EBSUSENOTIONALCOORDS and PREF_AUTOCONNECTDIST are
        /// also used as XML element names, so renaming them changes both the preference path and
        /// the saved document format.
        /// </summary>
        public const string PREF_NODENAME = "DefaultValues";
        public const string PREF_MATTYPE = "MaterialType";
        public const string PREF_INTERCEPTNAME = "Intercept";
        public const string PREF_HORIZONNAME = "Horizon";
        public const string PREF_AUTOFLIP = "AutoFlipTies";
        public const string PREF_MULTICONNECT = "AllowMultiTieConnect";
        public const string PREF_AUTOCONNECT = "AutoTieConnect";
        public const string PREF_VISCOLLAR = "VisualizeAtCollar";
        public const string PREF_COLORTIES = "UseColorTies";
        public const string PREF_AUTOCONNECTDIST = "AutoConnectDist";
        public const string PREF_EBSUSENOTIONALCOORDS = "EBSUseNotionalCoords";

        /// <summary>
        /// Declared static rather than const, unlike the keys above; both the field initializer on
        /// _EnableWetSidesLoading and the constructor use DEF_EnableWetSidesLoading as the
        /// fallback.
        /// </summary>
        public static string PREF_EnableWetSidesLoading = "EnableWetSidesLoading";
        public static bool DEF_EnableWetSidesLoading = false;

        /// <summary>
        /// PREF_USELAYERCOLOR, the two marker IDs, PREF_DEFAULTCOLLARRL, PREF_GAMMA_MAXX and
        /// PREF_HORIZON_ISCOAL double as XML element names in ReadXml and WriteXml, while the two
        /// colour keys are preference paths handed to LoadColours.
        /// </summary>
        public const string
            PREF_LEFTMARKERID = "LeftMarkerID",
            PREF_RIGHTMARKERID = "RightMarkerID",
            PREF_USELAYERCOLOR = "UseLayerColor",
            PREF_EBSMODEL = "EBSModel",
            PREF_DEFAULTCOLLARRL = "DefaultCollarRL",
            PREF_GAMMA_MAXX = "GammaChartMaxScaleValue",
            PREF_STRATA_COLOURS = "StrataInterceptColours",
            PREF_HORIZON_COLOURS = "HorizonColours",
            PREF_HORIZON_ISCOAL = "HorizonIsCoal";

        // EBS Model types
        public const double
            MAX_UNITRONIC_TIME = 10000.0, // 10000ms
            MAX_IKON_TIME = 30000.0;      // 30000ms

        /// <summary>
        /// Per-hole detonator limits returned by EBSMaxDetsInHole; the Unitronic value is also
        /// returned for the UNI_SCANNER logger and for any Unitronic blaster whatever the logger.
        /// </summary>
        public const int
            // Detonators per Hole
            MAX_UNITRONIC_DETPERHOLE = 100,
            MAX_DRAGONDET_DETPERHOLE = 19,
            MAX_IKON_DETPERHOLE = 9,
            MAX_IKONII_DETPERHOLE = 19,
            MAX_RDI_DETPERHOLE = 19;

        public const int DEF_EBS_BLASTER = 4;
        public const bool DEF_EBS_USENOTIONALCOORDS = false;

        /// <summary>
        /// Fallbacks passed to the constructor's preference reads for DefaultCollarRL and
        /// GammaChartMaxScaleValue when nothing is stored.
        /// </summary>
        public const double DEF_DEFAULTCOLLAR_RL = 20.0;
        public const double DEF_GAMMA_MAXX = 300.0;

        // Options menu pages
        public const string
            OPTION_PAGE_STRATA = "Strata",
            OPTION_PAGE_MATTYPES = "MaterialTypes",
            OPTION_PAGE_HOLELOGGING = "HoleLogging",
            OPTION_PAGE_EBS = "EBS";

        #endregion

        #region Private Attributes

        /// <summary>
        /// The four name lists are created once in the constructor; ReadXml reads into them and
        /// AssignData refills them in place, so a reference taken from a property keeps tracking
        /// this instance unless a property setter swaps the list.
        /// </summary>
        List<string> _MaterialTypes;
        List<string> _InterceptNames;
        List<string> _HorizonNames;
        List<string> _LogDataNames;

        CDDefinitions.EBSBlasterType _EBSBlasterModel;
        bool _AutoFlipTies;
        bool _AllowMultiTieConnect;
        bool _AutoTieConnect;
        bool _VisualizeAtCollar;
        bool _UseColorTies;
        double _AutoConnectDist;
        bool _EBSUseNotionalCoords;
        string _LeftMarkerID;
        string _RightMarkerID;
        double _DefaultCollarRL;
        /// <summary>
        /// Starts at 0 in the constructor and is set only by ReadXml or the setter; it is not read
        /// from preferences.
        /// </summary>
        int _HoleLogDataSource;
        bool _UseLayerColor;
        bool _HolesAreVertical;
        double _GammaChartMaxScaleValue;
        /// <summary>
        /// Created by field initializers; ReadXml replaces each with the document's object, or with
        /// a new default instance when the document has none.
        /// </summary>
        Classes.LoadingChartPrefs _LoadingChartPrefs = new Galmevo.CommonDesign.Classes.LoadingChartPrefs();
        Classes.LoadingVisualisationPrefs _LoadingVisualisationPrefs = new Galmevo.CommonDesign.Classes.LoadingVisualisationPrefs();
        /// <summary>
        /// Sized for MAX_STRATA and MAX_HORIZONS blue entries; the constructor then loads the saved
        /// colours and re-applies its own defaults only if the loaded list is empty.
        /// </summary>
        Galmevo.EVLibrary.Classes.UserDefinedColours _StrataDefinedColours = new UserDefinedColours(CDDefinitions.MAX_STRATA, Color.Blue);
        Galmevo.EVLibrary.Classes.UserDefinedColours _HorizonDefinedColours = new UserDefinedColours(CDDefinitions.MAX_HORIZONS, Color.Blue);

        /// <summary>
        /// One flag per horizon index, true for a coal horizon and false for a rock type, filled in
        /// the constructor from a comma-separated preference string.
        /// </summary>
        List<bool> _HorizonIsCoal = new List<bool>();
        bool _EnableWetSidesLoading = DEF_EnableWetSidesLoading;
        /// <summary>
        /// Grows on demand through GetQuantitiesIncludeBlastLevel and
        /// SetQuantitiesIncludeBlastLevel; readonly, so ReadList and WriteList always work on this
        /// same list instance.
        /// </summary>
        readonly List<bool> _QuantitiesIncludeBlastLevel = new List<bool>();

        #endregion Private Attributes

        #region Construction

        /// <summary>
        /// Reads every default from PreferenceMgr.UserData, with a built-in fallback for each key
        /// that has no stored value. Clone runs this constructor too, so each clone reads the
        /// preference store before AssignData overwrites most of its fields.
        /// </summary>
        public DefaultValues()
        {
            // Not used as a count: the value is cast below to the default EBSBlasterType when no
            // model is stored, giving enum value 7 when AllowLoggerII is set and 4 otherwise.
            int maxChildren = SPFeatures.AllowLoggerII ? 7 : 4;

            _MaterialTypes = new List<string>();
            // Keys run from 1 to MAX_MATERIAL_TYPES inclusive; a missing key k falls back to the
            // material type resource text, a space and k.
            for (int k = 1; k <= Galmevo.CommonDesign.CDDefinitions.MAX_MATERIAL_TYPES; k++)
            {
                _MaterialTypes.Add(PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_MATTYPE + k.ToString(), StrResources.stMaterialType + " " + k.ToString()));
            }

            _InterceptNames = new List<string>();
            for (int k = 1; k <= Galmevo.CommonDesign.CDDefinitions.MAX_INTERCEPTS; k++)
            {
                // Default intercept names use letters: 65 + k - 1 is the character code, so k = 1
                // gives "A", k = 2 gives "B", and so on.
                _InterceptNames.Add(PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_INTERCEPTNAME + k.ToString(), StrResources.stIntercept + " " + System.Convert.ToString(System.Convert.ToChar(65 + k - 1))));
            }

            _HorizonNames = new List<string>();
            for (int k = 1; k <= Galmevo.CommonDesign.CDDefinitions.MAX_HORIZONS; k++)
            {
                _HorizonNames.Add(PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_HORIZONNAME + k.ToString(), StrResources.stHorizon + " " + k.ToString()));
            }

            _LogDataNames = new List<string>();
            // Log data names always start as these six resource strings, not preference values;
            // ReadXml restores the same six when the document's list comes back empty.
            _LogDataNames.Add(StrResources.stMWDRockIndex);
            _LogDataNames.Add(StrResources.stHoleLogGamma);
            _LogDataNames.Add(StrResources.stHoleLogDensity1);
            _LogDataNames.Add(StrResources.stHoleLogDensity2);
            _LogDataNames.Add(StrResources.stHoleLogMagSus);
            _LogDataNames.Add(StrResources.stHoleLogResist);


            // The tie and display flags default to true and the auto-connect distance to 1.0 when
            // nothing is stored; EBSUseNotionalCoords alone defaults to false.
            _AutoFlipTies = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_AUTOFLIP, true);
            _AllowMultiTieConnect = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_MULTICONNECT, true);
            _AutoTieConnect = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_AUTOCONNECT, true);
            _VisualizeAtCollar = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_VISCOLLAR, true);
            _UseColorTies = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_COLORTIES, true);
            _UseLayerColor = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_USELAYERCOLOR, true);
            _AutoConnectDist = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_AUTOCONNECTDIST, 1.0);
            _EBSUseNotionalCoords = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_EBSUSENOTIONALCOORDS, false);

            _LeftMarkerID = PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_LEFTMARKERID, "LM");
            _RightMarkerID = PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_RIGHTMARKERID, "RM");
            // The stored integer is cast directly to EBSBlasterType, and the marker IDs above fall
            // back to "LM" and "RM".
            _EBSBlasterModel = (CDDefinitions.EBSBlasterType)PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_EBSMODEL, maxChildren);
            _DefaultCollarRL = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_DEFAULTCOLLARRL, DEF_DEFAULTCOLLAR_RL);

            // The hole log source and the vertical-hole flag get fixed starting values here
            // instead of preference reads; ReadXml can replace both.
            _HoleLogDataSource = 0;

            _HolesAreVertical = true;

            _GammaChartMaxScaleValue = PreferenceMgr.UserData.asDouble(PREF_NODENAME + "/" + PREF_GAMMA_MAXX, DEF_GAMMA_MAXX);

            // Strata Colouring defaults and load from preferences.
            _StrataDefinedColours.LoadColours(PREF_NODENAME + "/" + PREF_STRATA_COLOURS);
            if (_StrataDefinedColours.Colors.Count == 0)
            {
                // If no strata are defined, use blue as the default colour
                _StrataDefinedColours.ResetToColor(CDDefinitions.MAX_STRATA, Color.Blue);
            }

            // Horizon Colour defaults and load from preferences
            _HorizonDefinedColours.LoadColours(PREF_NODENAME + "/" + PREF_HORIZON_COLOURS);
            // The horizon default is one 192,192,192 entry followed by MAX_HORIZONS / 2 pairs of
            // 64,64,64 and 192,192,192. Because of integer division, the count equals MAX_HORIZONS
            // when that constant is odd and is one more when it is even; for example, 9 gives 1 +
            // 4 * 2 = 9 entries.
            if (_HorizonDefinedColours.Colors.Count == 0)
            {
                // If no horizons are defined, use as the default colours
                _HorizonDefinedColours.Colors.Add(Color.FromArgb(192, 192, 192));
                for (int i = 0; i < CDDefinitions.MAX_HORIZONS / 2; i++)
                {
                    _HorizonDefinedColours.Colors.Add(Color.FromArgb(64, 64, 64));
                    _HorizonDefinedColours.Colors.Add(Color.FromArgb(192, 192, 192));
                }
            }

            // Horizon Is Coal defaults and load from preferences
            string val = PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_HORIZON_ISCOAL, "");
            // An empty string means no flags are stored, so the defaults are built: index 0 is
            // false, then MAX_HORIZONS / 2 pairs of true then false, the same positions that get
            // the 64,64,64 and 192,192,192 colours above.
            if (val == "")
            {
                _HorizonIsCoal.Clear();
                _HorizonIsCoal.Add(false); // "No Data" is always a Rock Type horizon
                for (int i = 0; i < CDDefinitions.MAX_HORIZONS / 2; i++)
                {
                    _HorizonIsCoal.Add(true);  // These horizons by default are coal
                    _HorizonIsCoal.Add(false); // These horizons by default are not coal
                }
            }
            else
            {
                _HorizonIsCoal.Clear();
                // Only the exact text "1" counts as true, so "0", "true" or " 1" all read as
                // false; entries beyond MAX_HORIZONS are ignored.
                string[] valList = val.Split(',');
                for (int i = 0; i < Math.Min(valList.Length, CDDefinitions.MAX_HORIZONS); i++)
                {
                    if (valList[i] == "1")
                    {
                        _HorizonIsCoal.Add(true);
                    }
                    else
                    {
                        _HorizonIsCoal.Add(false);
                    }
                }
                // Missing trailing entries are padded by index parity, not by the default pattern:
                // even indexes become true and odd ones false. With MAX_HORIZONS = 5 and "0,1"
                // stored, the list is false, true, then true, false, true for indexes 2 to 4.
                if (valList.Length < CDDefinitions.MAX_HORIZONS)
                {
                    for (int i = valList.Length; i < CDDefinitions.MAX_HORIZONS; i++)
                    {
                        if (i % 2 == 0)
                        {
                            _HorizonIsCoal.Add(true);
                        }
                        else
                        {
                            _HorizonIsCoal.Add(false);
                        }
                    }
                }
            }

            _EnableWetSidesLoading = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_EnableWetSidesLoading, DEF_EnableWetSidesLoading);
        }
        #endregion

        #region Properties

        /// <summary>
        /// The setter replaces the list object itself, so later AssignData and ReadXml calls fill
        /// the new list, and a reference to the old one no longer tracks this instance.
        /// </summary>
        public List<string> MaterialTypes
        {
            get { return _MaterialTypes; }
            set { _MaterialTypes = value; }
        }

        public List<string> InterceptNames
        {
            get { return _InterceptNames; }
            set { _InterceptNames = value; }
        }

        public List<string> HorizonNames
        {
            get { return _HorizonNames; }
            set { _HorizonNames = value; }
        }

        public List<string> LogDataNames
        {
            get { return _LogDataNames; }
            set { _LogDataNames = value; }
        }

        public Galmevo.CommonDesign.CDDefinitions.EBSBlasterType EBSBlasterModel
        {
            get { return _EBSBlasterModel; }
            set { _EBSBlasterModel = value; }

        }

        public bool AutoFlipTies
        {
            get { return _AutoFlipTies; }
            set { _AutoFlipTies = value; }

        }

        public bool AllowMultiTieConnect
        {
            get { return _AllowMultiTieConnect; }
            set { _AllowMultiTieConnect = value; }

        }

        public bool AutoTieConnect
        {
            get { return _AutoTieConnect; }
            set { _AutoTieConnect = value; }

        }

        public bool VisualizeAtCollar
        {
            get { return _VisualizeAtCollar; }
            set { _VisualizeAtCollar = value; }

        }

        public bool UseColorTies
        {
            get { return _UseColorTies; }
            set { _UseColorTies = value; }

        }

        public double AutoConnectDist
        {
            get { return _AutoConnectDist; }
            set { _AutoConnectDist = value; }

        }


        public bool EBSUseNotionalCoords
        {
            get { return _EBSUseNotionalCoords; }
            set { _EBSUseNotionalCoords = value; }

        }

        public string LeftMarkerID
        {
            get { return _LeftMarkerID; }
            set { _LeftMarkerID = value; }
        }

        public string RightMarkerID
        {
            get { return _RightMarkerID; }
            set { _RightMarkerID = value; }
        }

        /// <summary>
        /// Gets or Sets the DefaultCollarRL for bulk adding holes
        /// </summary>
        /// <remarks>Introduced for Bulk add holes</remarks>
        public double DefaultCollarRL
        {
            get { return _DefaultCollarRL; }
            set { _DefaultCollarRL = value; }
        }

        /// <summary>
        /// Gets or Sets the Data Source to be used for hole logging data.
        /// </summary>
        /// <remarks>Introduced for Pre/Post Detonation Hole Logging</remarks>
        public int HoleLogDataSource
        {
            get { return (int)_HoleLogDataSource; }
            set { _HoleLogDataSource = value; }
        }

        /// <summary>
        /// Gets or Sets the UseLayerColor also known as Use Layer Color for Nitro display of multi firing surface
        /// </summary>
        public bool UseLayerColor
        {
            get { return _UseLayerColor; }
            set { _UseLayerColor = value; }
        }

        /// <summary>
        /// HolesAreVertical is an indicator that blasts would be for Vertical holes
        /// when HolesAreVertical is false Global Surfaces can be calculated
        /// </summary>
        public bool HolesAreVertical
        {
            get { return _HolesAreVertical; }
            set { _HolesAreVertical = value; }
        }

        /// <summary>
        /// Hole Logging Data colours etc.
        /// </summary>
        public Galmevo.CommonDesign.Classes.LoadingChartPrefs LoadingChartPrefs { get { return _LoadingChartPrefs; } }

        /// <summary>
        /// Loading Visualisation defaults and settings
        /// </summary>
        public Galmevo.CommonDesign.Classes.LoadingVisualisationPrefs LoadingVisualisationPrefs { get { return _LoadingVisualisationPrefs; } }

        /// <summary>
        /// Maximum X for Gamma Scatter Chart
        /// </summary>
        public double GammaChartMaxScaleValue
        {
            get { return _GammaChartMaxScaleValue; }
            set { _GammaChartMaxScaleValue = value; }
        }

        /// <summary>
        /// User Defined Strata/Intercept Colours
        /// </summary>
        public UserDefinedColours StrataDefinedColours
        {
            // AssignData and ReadXml replace this object instead of filling it, so callers should
            // re-read the property after either call rather than keep an earlier reference.
            get { return _StrataDefinedColours; }
            set { _StrataDefinedColours = value; }
        }

        /// <summary>
        /// User Defined Horizon Colours
        /// </summary>
        public UserDefinedColours HorizonDefinedColours
        {
            get { return _HorizonDefinedColours; }
            set { _HorizonDefinedColours = value; }
        }

        /// <summary>
        /// List of bool values indicating which horzions are for Coal and which are Rock Types.
        /// </summary>
        public List<bool> HorizonIsCoal
        {
            // AssignData gives this field a new list copy, unlike the name lists, so a reference
            // taken before AssignData no longer reflects this instance.
            get { return _HorizonIsCoal; }
            set { _HorizonIsCoal = value; }
        }

        public bool EnableWetSidesLoading
        {
            get { return _EnableWetSidesLoading; }
            set { _EnableWetSidesLoading = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tests the stored model only; EBSLoggerAbbrev uses it to pick the "S" prefix, and the
        /// three per-logger limit methods repeat the same two-model test inline.
        /// </summary>
        public bool IsUnitronic()
        {
            return _EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC || _EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2;
        }

        /// <summary>
        /// In EBSLoggerAbbrev a true result gives labels of the form "B" followed by the logger
        /// number.
        /// </summary>
        public bool IsDragonDet()
        {
            return _EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_EB400 || _EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_EB400S;
        }

        public bool IsWireless()
        {
            return _EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100 || _EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200;
        }

        public bool IsIkonDigital()
        {
            return _EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000_RDI;
        }

        /// <summary>
        /// Works from the model passed in, not the stored one. Unitronic models give
        /// MAX_UNITRONIC_TIME, the two WEBGEN models a fixed 16000.0, and every other model,
        /// including values outside the enum, MAX_IKON_TIME.
        /// </summary>
        public double EBSMaxDelayTime(CDDefinitions.EBSBlasterType ebsBlasterModel)
        {
            switch (ebsBlasterModel)
            {
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC:
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2:
                    return MAX_UNITRONIC_TIME;
                case CDDefinitions.EBSBlasterType.WEBGEN_200:
                case CDDefinitions.EBSBlasterType.WEBGEN_100:
                    return 16000.0;
                default:
                    return MAX_IKON_TIME;
            }
        }

        /// <summary>
        /// A Unitronic stored model returns MAX_UNITRONIC_DETPERHOLE whatever the logger type;
        /// otherwise the logger type decides. Logger types with no case, such as IKON_LOGGER_II_NS
        /// and IKON_LOGGER_NEWGEN, fall to MAX_IKON_DETPERHOLE.
        /// </summary>
        public int EBSMaxDetsInHole(CDDefinitions.EBSLoggerType logger)
        {
            if (_EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC ||
                _EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2)
            {
                return MAX_UNITRONIC_DETPERHOLE;
            }
            else
            {
                switch (logger)
                {
                    case CDDefinitions.EBSLoggerType.UNI_SCANNER:
                    {
                        return MAX_UNITRONIC_DETPERHOLE;
                    }
                    case CDDefinitions.EBSLoggerType.IKON_LOGGER_II:
                    case CDDefinitions.EBSLoggerType.IKON_LOGGER_522D:
                    case CDDefinitions.EBSLoggerType.WEBGEN_100_ENCODER:
                    {
                        return MAX_IKONII_DETPERHOLE;
                    }
                    case CDDefinitions.EBSLoggerType.LOGGER_3000_RDI:
                    {
                        return MAX_RDI_DETPERHOLE;
                    }
                    case CDDefinitions.EBSLoggerType.DRAGONDET:
                    {
                        return MAX_DRAGONDET_DETPERHOLE;
                    }
                    default:
                    {
                        return MAX_IKON_DETPERHOLE;
                    }
                }
            }
        }
        /// <summary>
        /// Same Unitronic override as EBSMaxDetsInHole, returning 800 for any logger; otherwise a
        /// per-logger table applies. WEBGEN_100_ENCODER returns int.MaxValue, so adding to that
        /// result wraps under unchecked arithmetic.
        /// </summary>
        public int EBSMaxDetsPerLogger(CDDefinitions.EBSLoggerType logger)
        {
            if (_EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC ||
                _EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2)
            {
                return 800;
            }
            else switch (logger)
                {
                    case CDDefinitions.EBSLoggerType.UNI_SCANNER: return 800;
                    case CDDefinitions.EBSLoggerType.IKON_LOGGER_II:
                    case CDDefinitions.EBSLoggerType.IKON_LOGGER_II_NS: return 500;
                    case CDDefinitions.EBSLoggerType.IKON_LOGGER_522D: return 200;
                    case CDDefinitions.EBSLoggerType.LOGGER_3000_RDI: return 500;
                    case CDDefinitions.EBSLoggerType.IKON_LOGGER_NEWGEN: return 200;
                    case CDDefinitions.EBSLoggerType.WEBGEN_100_ENCODER: return int.MaxValue;
                    case CDDefinitions.EBSLoggerType.DRAGONDET: return 400;
                    default: return 200;
                }
        }

        /// <summary>
        /// A parallel table to EBSMaxDetsPerLogger with higher limits for several loggers:
        /// IKON_LOGGER_II and IKON_LOGGER_II_NS give 700 instead of 500, IKON_LOGGER_522D and
        /// IKON_LOGGER_NEWGEN give 210 instead of 200, and LOGGER_3000_RDI gives 510 instead of
        /// 500. The Unitronic override, UNI_SCANNER, DRAGONDET and WEBGEN_100_ENCODER return the
        /// same values as there.
        /// </summary>
        public int EBSMaxDetsPerLoggerWithMissing(CDDefinitions.EBSLoggerType logger)
        {

            if (_EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC ||
                _EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2)
            {
                return 800;
            }
            switch (logger)
            {
                case CDDefinitions.EBSLoggerType.UNI_SCANNER: return 800;
                case CDDefinitions.EBSLoggerType.IKON_LOGGER_II:
                case CDDefinitions.EBSLoggerType.IKON_LOGGER_II_NS: return 700;
                case CDDefinitions.EBSLoggerType.IKON_LOGGER_522D: return 210;
                case CDDefinitions.EBSLoggerType.LOGGER_3000_RDI: return 510;
                case CDDefinitions.EBSLoggerType.IKON_LOGGER_NEWGEN: return 210;
                case CDDefinitions.EBSLoggerType.WEBGEN_100_ENCODER: return int.MaxValue;
                case CDDefinitions.EBSLoggerType.DRAGONDET: return 400;
                default: return 210;
            }

        }

        /// <summary>
        /// The model argument is not consulted; every call returns MAX_IKON_TIME, whereas
        /// EBSMaxDelayTime varies by model.
        /// </summary>
        public static double MaxEBSHardwareTime(CDDefinitions.EBSBlasterType ebsBlasterModel)
        {
            return MAX_IKON_TIME;
        }

        /// <summary>
        /// Matches EBSLoggersPerBlaster for every model except BLASTER_3000, which gives 12 * 7 =
        /// 84 here against 12 there; 84 equals that table's 12 times MaxEBSSupportedBlasters' 7 for
        /// the same model.
        /// </summary>
        public static int MaxEBSHardwareLoggers(CDDefinitions.EBSBlasterType ebsBlasterModel)
        {
            switch (ebsBlasterModel)
            {
                case CDDefinitions.EBSBlasterType.BLASTER_1600: return 8;
                case CDDefinitions.EBSBlasterType.BLASTER_1600MS: return 16;
                case CDDefinitions.EBSBlasterType.BLASTER_2400MS: return 24;
                case CDDefinitions.EBSBlasterType.BLASTER_400: return 2;
                case CDDefinitions.EBSBlasterType.BLASTER_3000: return 12 * 7;
                case CDDefinitions.EBSBlasterType.BLASTER_3000_RDI: return 12;
                case CDDefinitions.EBSBlasterType.BLASTER_SURBS: return 12;
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC: return 12;
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2: return 12;
                case CDDefinitions.EBSBlasterType.WEBGEN_100: return 10;
                case CDDefinitions.EBSBlasterType.WEBGEN_200: return 10;
                case CDDefinitions.EBSBlasterType.BLASTER_EB400: return 1;
                case CDDefinitions.EBSBlasterType.BLASTER_EB400S: return 25;
                case CDDefinitions.EBSBlasterType.BLASTER_DIGITAL: return 6;
                default: return 8;
            }
        }

        /// <summary>
        /// Applies the static table to the stored model; MaxEBSSupportedLoggers returns the same
        /// value through the same call.
        /// </summary>
        public int MaxEBSHardwareLoggers()
        {
            return MaxEBSHardwareLoggers(this._EBSBlasterModel);
        }

        //   Method: EBSLoggersPerBlaster
        //   the maximum number of logger that can be attached to a single blaster
        public static int EBSLoggersPerBlaster(CDDefinitions.EBSBlasterType ebsBlasterModel)
        {
            switch (ebsBlasterModel)
            {
                case CDDefinitions.EBSBlasterType.BLASTER_1600: return 8;
                case CDDefinitions.EBSBlasterType.BLASTER_1600MS: return 16;
                case CDDefinitions.EBSBlasterType.BLASTER_2400MS: return 24;
                case CDDefinitions.EBSBlasterType.BLASTER_400: return 2;
                case CDDefinitions.EBSBlasterType.BLASTER_3000: return 12;
                case CDDefinitions.EBSBlasterType.BLASTER_3000_RDI: return 12;
                case CDDefinitions.EBSBlasterType.BLASTER_SURBS: return 12;
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC: return 12;
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2: return 12;
                case CDDefinitions.EBSBlasterType.WEBGEN_100: return 10;
                case CDDefinitions.EBSBlasterType.WEBGEN_200: return 10;
                case CDDefinitions.EBSBlasterType.BLASTER_EB400: return 1;
                case CDDefinitions.EBSBlasterType.BLASTER_EB400S: return 25;
                case CDDefinitions.EBSBlasterType.BLASTER_DIGITAL: return 6;
                default: return 8;
            }
        }

        public int EBSLoggersPerBlaster()
        {
            return EBSLoggersPerBlaster(this._EBSBlasterModel);
        }

        /// <summary>
        /// System-wide detonator limit per model; the WEBGEN models return int.MaxValue, and
        /// unlisted values fall back to 400.
        /// </summary>
        public static int MaxEBSDets(CDDefinitions.EBSBlasterType ebsBlasterModel)
        {
            switch (ebsBlasterModel)
            {
                case CDDefinitions.EBSBlasterType.BLASTER_1600: return 1600;
                case CDDefinitions.EBSBlasterType.BLASTER_1600MS: return 3200;
                case CDDefinitions.EBSBlasterType.BLASTER_2400MS: return 4800;
                case CDDefinitions.EBSBlasterType.BLASTER_400: return 400;
                case CDDefinitions.EBSBlasterType.BLASTER_3000: return 3000;
                case CDDefinitions.EBSBlasterType.BLASTER_3000_RDI: return 3000;
                case CDDefinitions.EBSBlasterType.BLASTER_SURBS: return 2400;
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC: return 8000;
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2: return 8000;
                case CDDefinitions.EBSBlasterType.WEBGEN_100: return int.MaxValue;
                case CDDefinitions.EBSBlasterType.WEBGEN_200: return int.MaxValue;
                case CDDefinitions.EBSBlasterType.BLASTER_EB400: return 400;
                case CDDefinitions.EBSBlasterType.BLASTER_EB400S: return 10000;
                case CDDefinitions.EBSBlasterType.BLASTER_DIGITAL: return 36000;
                default: return 400;
            }
        }
        public int MaxEBSSupportedLoggers()
        {
            return MaxEBSHardwareLoggers(this._EBSBlasterModel);
        }

        //   Method: MaxEBSSupportedBlasters
        //   Description: constant
        public static int MaxEBSSupportedBlasters(CDDefinitions.EBSBlasterType ebsBlasterModel)
        {
            // BLASTER_DIGITAL allows 30 blasters and both BLASTER_3000 variants allow 7; WEBGEN
            // models return int.MaxValue, and every other or unlisted model allows 1.
            switch (ebsBlasterModel)
            {
                case CDDefinitions.EBSBlasterType.BLASTER_1600: return 1;
                case CDDefinitions.EBSBlasterType.BLASTER_1600MS: return 2;
                case CDDefinitions.EBSBlasterType.BLASTER_2400MS: return 2;
                case CDDefinitions.EBSBlasterType.BLASTER_400: return 1;
                case CDDefinitions.EBSBlasterType.BLASTER_3000: return 7;
                case CDDefinitions.EBSBlasterType.BLASTER_3000_RDI: return 7;
                case CDDefinitions.EBSBlasterType.BLASTER_SURBS: return 1;
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC: return 1;
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2: return 1;
                case CDDefinitions.EBSBlasterType.WEBGEN_100: return int.MaxValue;
                case CDDefinitions.EBSBlasterType.WEBGEN_200: return int.MaxValue;
                case CDDefinitions.EBSBlasterType.BLASTER_EB400: return 1;
                case CDDefinitions.EBSBlasterType.BLASTER_EB400S: return 1;
                case CDDefinitions.EBSBlasterType.BLASTER_DIGITAL: return 30;
                default: return 1;
            }
        }

        public int MaxEBSSupportedBlasters()
        {
            return MaxEBSSupportedBlasters(this._EBSBlasterModel);
        }

        public int MaxEBSDets()
        {
            return MaxEBSDets(this._EBSBlasterModel);

        }

        public string EBSBlasterModelName()
        {
            return EBSBlasterModelNames(_EBSBlasterModel);
        }

        /// <summary>
        /// Unlisted values fall back to the BLASTER_1600 name, so an out-of-range model cast from
        /// preferences still gets a display name.
        /// </summary>
        public static string EBSBlasterModelNames(CDDefinitions.EBSBlasterType model)
        {

            switch (model)
            {
                case CDDefinitions.EBSBlasterType.BLASTER_1600:
                    return StrResources.stBlaster1600;
                case CDDefinitions.EBSBlasterType.BLASTER_1600MS:
                    return StrResources.stBlaster1600MS;
                case CDDefinitions.EBSBlasterType.BLASTER_2400MS:
                    return StrResources.stBlaster2400;
                case CDDefinitions.EBSBlasterType.BLASTER_400:
                    return StrResources.stBlaster400;
                case CDDefinitions.EBSBlasterType.BLASTER_3000:
                    return StrResources.stBlaster3000;
                case CDDefinitions.EBSBlasterType.BLASTER_3000_RDI:
                    return StrResources.stBlaster3000RDI;
                case CDDefinitions.EBSBlasterType.BLASTER_SURBS:
                    return StrResources.stBlasterSURBS;
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC:
                    return StrResources.stBlasterUni1;
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2:
                    return StrResources.stBlasterUni2;
                case CDDefinitions.EBSBlasterType.WEBGEN_100:
                    return StrResources.stWebGen100;
                case CDDefinitions.EBSBlasterType.WEBGEN_200:
                    return StrResources.stWebGen200;
                case CDDefinitions.EBSBlasterType.BLASTER_EB400:
                    return StrResources.stEB400;
                case CDDefinitions.EBSBlasterType.BLASTER_EB400S:
                    return StrResources.stEB400S;
                case CDDefinitions.EBSBlasterType.BLASTER_DIGITAL:
                    return StrResources.stBlasterDigital;
                default:
                    return StrResources.stBlaster1600;
            }
        }

        /// <summary>
        /// Logger types without a case return the stIkonLoggerOld text.
        /// </summary>
        public static string EBSLoggerModelNames(CDDefinitions.EBSLoggerType model)
        {

            switch (model)
            {
                case CDDefinitions.EBSLoggerType.UNI_SCANNER:
                    return StrResources.stUniScanner;
                case CDDefinitions.EBSLoggerType.IKON_LOGGER_II_NS:
                    return StrResources.stIkonLoggerIIns;
                case CDDefinitions.EBSLoggerType.IKON_LOGGER_II:
                    return StrResources.stIkonLoggerII;
                case CDDefinitions.EBSLoggerType.IKON_LOGGER_NEWGEN:
                    return StrResources.stIkonLoggerNew;
                case CDDefinitions.EBSLoggerType.IKON_LOGGER_522D:
                    return StrResources.stIkonLogger;
                case CDDefinitions.EBSLoggerType.LOGGER_3000_RDI:
                    return StrResources.stIkonLoggerRDI;
                case CDDefinitions.EBSLoggerType.WEBGEN_100_ENCODER:
                    return StrResources.stWebGen100Encoder;
                case CDDefinitions.EBSLoggerType.DRAGONDET:
                    return StrResources.stDragonDetLogger;
                case CDDefinitions.EBSLoggerType.BLASTER_DIGITAL_PATH:
                    return StrResources.stBlasterDigitalPath;
                default:
                    return StrResources.stIkonLoggerOld;
            }
        }

        /// <summary>
        /// The WEBGEN models add 1 to the number, so logger 0 gives 1. For both BLASTER_3000 models
        /// the result cycles every 12: logger 13 gives 1 and logger 24 gives 12. BLASTER_1600MS
        /// subtracts 8 above 8, BLASTER_2400MS subtracts 12 above 12, and BLASTER_DIGITAL subtracts
        /// 6 above 6, each a single subtraction, so logger 14 on BLASTER_DIGITAL gives 8.
        /// </summary>
        public static int BlasterNumber(CDDefinitions.EBSBlasterType EBSBlasterModel, int logger)
        {
            // Calculate the Blaster number that the logger is connect to

            if (EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100 || EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
            {
                return logger + 1;
            }
            else if (EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000)
            {
                // Normal loggers
                return ((logger - 1) % 12) + 1;
            }
            else if (EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000_RDI)
            {
                // Normal loggers
                return ((logger - 1) % 12) + 1;
            }
            else if (EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_1600MS)
            {
                // logger only range 1..8
                if (logger > 8)
                {
                    return logger - 8;
                }
                else
                {
                    return logger;
                }
            }
            else if (EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_2400MS)
            {
                // logger only range 1..12 (range is +12 for the slave units)
                if (logger > 12)
                {
                    return logger - 12;
                }
                else
                {
                    return logger;
                }
            }
            else if (EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_DIGITAL)
            {
                if (logger > 6)
                {
                    return logger - 6;
                }
                else
                {
                    return logger;
                }
            }
            else
            {
                // Normal loggers
                return logger;
            }

        }

        /// <summary>
        /// Builds the short logger label from the stored model. WEBGEN models join the context's
        /// GIDName with logger + 1, DragonDet models give "B" plus the number, and all others start
        /// with "L", or "S" for a Unitronic model.
        /// </summary>
        public string EBSLoggerAbbrev(int logger)
        {
            if (EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100 || EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
            {
                return string.Format("{0}{1}", BlastContext.Context.GIDName, logger + 1);
            }
            else if (IsDragonDet())
            {
                return "B" + logger;
            }
            else
            {
                string pre = "L";
                if (IsUnitronic()) pre = "S";

                // Two-digit position within each group of 12, then "B" and the group number:
                // logger 14 gives "L02B2" and logger 12 gives "L12B1".
                if (EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000)
                {
                    // Normal loggers
                    return pre + (((logger - 1) % 12) + 1).ToString("D2") + "B" + (((logger - 1) / 12) + 1);
                }
                else if (EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000_RDI)
                {
                    // Normal loggers
                    return "R" + (((logger - 1) % 12) + 1).ToString("D2") + "B" + (((logger - 1) / 12) + 1);
                }
                else if (EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_1600MS)
                {
                    // logger only range 1..8, plus S and M for master and slave 
                    if (logger > 8)
                    {
                        // Numbers above 8 become slave labels, so logger 10 gives "L2S"; numbers
                        // up to 8 keep their value with "M", so logger 3 gives "L3M".
                        return pre + (logger - 8).ToString() + "S";
                    }
                    else
                    {
                        return pre + logger.ToString() + "M";
                    }
                }
                else if (EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_2400MS)
                {
                    // logger only range 1..12, plus S and M for master and slave 
                    if (logger > 12)
                    {
                        return pre + (logger - 12).ToString() + "S";
                    }
                    else
                    {
                        return pre + logger.ToString() + "M";
                    }
                }
                else if (EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_DIGITAL)
                {
                    // Groups of 6 instead of 12: logger 7 gives "R01B2" and logger 6 gives
                    // "R06B1".
                    return "R" + (((logger - 1) % 6) + 1).ToString("D2") + "B" + (((logger - 1) / 6) + 1);
                }
                else
                {
                    return pre + logger.ToString();
                }
            }
        }

        /// <summary>
        /// A longer display name than EBSLoggerAbbrev. The WEBGEN, EB400 and Unitronic models join
        /// a resource word with the logger number unchanged, whereas EBSLoggerAbbrev adds 1 for
        /// WEBGEN.
        /// </summary>
        public string EBSLoggerName(int logger)
        {
            string res = StrResources.stLogger + " ";
            switch (EBSBlasterModel)
            {
                case CDDefinitions.EBSBlasterType.WEBGEN_100:
                case CDDefinitions.EBSBlasterType.WEBGEN_200:
                    return string.Format("{0} {1}", StrResources.stEncoder, logger);

                case CDDefinitions.EBSBlasterType.BLASTER_EB400:
                case CDDefinitions.EBSBlasterType.BLASTER_EB400S:
                    return string.Format("{0} {1}", StrResources.stBlaster, logger);

                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC:
                case CDDefinitions.EBSBlasterType.BLASTER_UNITRONIC2:
                    return string.Format("{0} {1}", StrResources.stScanner, logger);

                case CDDefinitions.EBSBlasterType.BLASTER_3000:
                    // With res holding the logger resource word and a space, logger 14 gives that
                    // word followed by "02B2"; the RDI case uses "RDI " instead, giving "RDI
                    // 02B2".
                    return res + (((logger - 1) % 12) + 1).ToString("D2") + "B" + (((logger - 1) / 12) + 1);

                case CDDefinitions.EBSBlasterType.BLASTER_3000_RDI:
                    return "RDI " + (((logger - 1) % 12) + 1).ToString("D2") + "B" + (((logger - 1) / 12) + 1);

                case CDDefinitions.EBSBlasterType.BLASTER_DIGITAL:
                    // Uses a one-digit position and no logger word: logger 7 gives "R1B2" here,
                    // against "R01B2" from EBSLoggerAbbrev.
                    return ("R" + (((logger - 1) % 6) + 1).ToString("D1")) + ("B" + (((logger - 1) / 6) + 1));

                case CDDefinitions.EBSBlasterType.BLASTER_1600MS:
                    if (logger > 8) return res + (logger - 8).ToString() + "S";
                    else return res + logger.ToString() + "M";

                case CDDefinitions.EBSBlasterType.BLASTER_2400MS:
                    if (logger > 12) return res + (logger - 12).ToString() + "S";
                    else return res + logger.ToString() + "M";

                default:
                    return res + logger.ToString();
            }
        }



        /// <summary>
        /// Reading an index past the end grows the list with false entries up to that index, so a
        /// get changes the list, and WriteXml writes the added entries. On an empty list, index 3
        /// adds four false entries and returns false; a negative index returns false and leaves the
        /// list unchanged.
        /// </summary>
        public bool GetQuantitiesIncludeBlastLevel(int index)
        {
            // Note will set up default of false if not set.
            if (index < 0)
                return false;
            while (index >= _QuantitiesIncludeBlastLevel.Count)
                _QuantitiesIncludeBlastLevel.Add(false);
            return (_QuantitiesIncludeBlastLevel[index]);
        }
        /// <summary>
        /// Pads the same way before assigning, so setting index 5 on an empty list leaves entries 0
        /// to 4 false and entry 5 as given; a negative index is ignored.
        /// </summary>
        public void SetQuantitiesIncludeBlastLevel(int index, bool value)
        {
            // Note will set up default of false if not set.
            if (index < 0)
                return;
            while (index >= _QuantitiesIncludeBlastLevel.Count)
                _QuantitiesIncludeBlastLevel.Add(false);
            _QuantitiesIncludeBlastLevel[index] = value;
        }

        #endregion

        #region IXmlSerializable Members

        // This region implements IXmlSerializable interface

        public XmlSchema GetSchema()
        {
            // No schema is supplied; the element layout is defined only by ReadXml and WriteXml.
            return (null);
        }


        /// <summary>
        /// Requires an XmlExtendedReader, which Debug.Assert checks only in debug builds. The five
        /// unnamed wrappers must be read in the order WriteXml writes them (General, Holes, EBS,
        /// Initiation, Layout), followed by the loose values in WriteXml's order. Most reads fall
        /// back to the current field, which holds the constructor's preference value when the
        /// element is absent.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xr = reader as XmlExtendedReader;
            Debug.Assert(xr != null);

            xr.ReadWrapper();

            // Intercept and horizon names are read into the existing lists; the top-up loops after
            // the last wrapper fill any shortfall.
            xr.ReadList("InterceptNames", _InterceptNames);
            xr.ReadList("HorizonNames", _HorizonNames);
            _UseLayerColor = xr.ReadBool(PREF_USELAYERCOLOR, true);

            xr.EndWrapper();

            xr.ReadWrapper();

            xr.ReadList("MaterialTypes", _MaterialTypes);
            xr.ReadList("LogDataNames", _LogDataNames);
            _HoleLogDataSource = xr.ReadInt("HoleLogDataSource", _HoleLogDataSource);

            xr.EndWrapper();

            xr.ReadWrapper();

            // Unlike the surrounding reads, this one passes no fallback value.
            _EBSBlasterModel = (Galmevo.CommonDesign.CDDefinitions.EBSBlasterType)xr.ReadEnum("EBSBlaster", typeof(Galmevo.CommonDesign.CDDefinitions.EBSBlasterType));
            _EBSUseNotionalCoords = xr.ReadBool(PREF_EBSUSENOTIONALCOORDS, _EBSUseNotionalCoords);

            xr.EndWrapper();

            xr.ReadWrapper();

            _AutoFlipTies = xr.ReadBool("AutoFlip", _AutoFlipTies);
            _AllowMultiTieConnect = xr.ReadBool("MultiConnect", _AllowMultiTieConnect);
            _VisualizeAtCollar = xr.ReadBool("CollarVisualize", _VisualizeAtCollar);
            _UseColorTies = xr.ReadBool("ColorTies", _UseColorTies);

            // Read and then discarded; WriteXml still writes a fixed 1.0 under the same name.
            double _HoleTargetRadius = xr.ReadDouble("HoleTargetRadius", 1.0); // reading it - no longer used.

            _AutoConnectDist = xr.ReadDouble(PREF_AUTOCONNECTDIST, _AutoConnectDist);
            _AutoTieConnect = xr.ReadBool("AutoConnect", _AutoTieConnect);

            xr.EndWrapper();

            xr.ReadWrapper();
            _LeftMarkerID = xr.ReadString(PREF_LEFTMARKERID, _LeftMarkerID);
            _RightMarkerID = xr.ReadString(PREF_RIGHTMARKERID, _RightMarkerID);
            _DefaultCollarRL = xr.ReadDouble(PREF_DEFAULTCOLLARRL, _DefaultCollarRL);
            xr.EndWrapper();


            // Tops each list up to its maximum with the same preference-or-default names the
            // constructor uses, starting after the last entry present; a list already at or above
            // its maximum is left as it is.
            for (int k = _MaterialTypes.Count + 1; k <= Galmevo.CommonDesign.CDDefinitions.MAX_MATERIAL_TYPES; k++)
            {
                _MaterialTypes.Add(PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_MATTYPE + k.ToString(), StrResources.stMaterialType + " " + k.ToString()));
            }

            for (int k = _InterceptNames.Count + 1; k <= Galmevo.CommonDesign.CDDefinitions.MAX_INTERCEPTS; k++)
            {
                _InterceptNames.Add(PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_INTERCEPTNAME + k.ToString(), StrResources.stIntercept + " " + System.Convert.ToString(System.Convert.ToChar(65 + k - 1))));
            }

            for (int k = _HorizonNames.Count + 1; k <= Galmevo.CommonDesign.CDDefinitions.MAX_HORIZONS; k++)
            {
                _HorizonNames.Add(PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_HORIZONNAME + k.ToString(), StrResources.stHorizon + " " + k.ToString()));
            }

            // Blank horizon names are replaced by the numbered default. This loop indexes up to
            // MAX_HORIZONS - 1, which relies on the top-up above having made the list at least
            // that long.
            for (int k = 0; k < CDDefinitions.MAX_HORIZONS; k++)
            {
                if (string.IsNullOrWhiteSpace(_HorizonNames[k]))
                {
                    _HorizonNames[k] = StrResources.stHorizon + " " + (k + 1).ToString();
                }
            }

            if (_LogDataNames.Count == 0)
            {
                _LogDataNames.Add(StrResources.stMWDRockIndex);
                _LogDataNames.Add(StrResources.stHoleLogGamma);
                _LogDataNames.Add(StrResources.stHoleLogDensity1);
                _LogDataNames.Add(StrResources.stHoleLogDensity2);
                _LogDataNames.Add(StrResources.stHoleLogMagSus);
                _LogDataNames.Add(StrResources.stHoleLogResist);
            }

            // The values from here on sit outside any wrapper, so they follow the Layout wrapper
            // in both methods and must keep the same relative order.
            _HolesAreVertical = xr.ReadBool("HolesAreVertical", _HolesAreVertical);

            // A missing element gives null, which is replaced by a new default instance so the
            // property never exposes null after this call.
            _LoadingChartPrefs = (Galmevo.CommonDesign.Classes.LoadingChartPrefs)xr.ReadObjectValue("LoadingChartPrefs");
            if (_LoadingChartPrefs == null)
                _LoadingChartPrefs = new Galmevo.CommonDesign.Classes.LoadingChartPrefs();

            _GammaChartMaxScaleValue = xr.ReadDouble(PREF_GAMMA_MAXX, _GammaChartMaxScaleValue);

            // Colours of Strata and Intercept Colours reading... if no colours are defined then add the defaults
            _StrataDefinedColours = (UserDefinedColours)xr.ReadObjectValue("StrataDefinedColours");
            // A null read gives an empty set, which then takes the MAX_STRATA blue defaults.
            if (_StrataDefinedColours == null)
                _StrataDefinedColours = new UserDefinedColours();
            if (_StrataDefinedColours.Colors.Count == 0)
            {
                // If no strata are defined, use blue as the default colour
                _StrataDefinedColours.ResetToColor(CDDefinitions.MAX_STRATA, Color.Blue);
            }

            // Colours of Horizon Colours reading... if no colours are defined then add the defaults
            _HorizonDefinedColours = (UserDefinedColours)xr.ReadObjectValue("HorizonDefinedColours");
            // A null read gives an empty set, which then takes the same grey pattern the
            // constructor builds.
            if (_HorizonDefinedColours == null)
                _HorizonDefinedColours = new UserDefinedColours();
            if (_HorizonDefinedColours.Colors.Count == 0)
            {
                // If no horizons are defined, use as the default colours
                _HorizonDefinedColours.Colors.Add(Color.FromArgb(192, 192, 192));
                for (int i = 0; i < CDDefinitions.MAX_HORIZONS / 2; i++)
                {
                    _HorizonDefinedColours.Colors.Add(Color.FromArgb(64, 64, 64));
                    _HorizonDefinedColours.Colors.Add(Color.FromArgb(192, 192, 192));
                }
            }

            // Horizon is Coal Colours reading... if no colours are defined then add the defaults
            xr.ReadList(PREF_HORIZON_ISCOAL, _HorizonIsCoal);

            // Quantity types which include the blast level
            xr.ReadList("QuantitiesIncludeBlastLevel", _QuantitiesIncludeBlastLevel);

            // Loading Visualisation defaults
            _LoadingVisualisationPrefs = (Galmevo.CommonDesign.Classes.LoadingVisualisationPrefs)xr.ReadObjectValue("LoadingVisualisationPrefs");
            if (_LoadingVisualisationPrefs == null)
                _LoadingVisualisationPrefs = new Galmevo.CommonDesign.Classes.LoadingVisualisationPrefs();

            _EnableWetSidesLoading = xr.ReadBool("EnableWetSidesLoading", _EnableWetSidesLoading);
        }

        //   Method: WriteXml
        //   Description: Writes out itself to a xml document
        public void WriteXml(XmlWriter writer)
        {
            // Requires an XmlExtendedWriter, which Debug.Assert checks only in debug builds. Each
            // value added here must be read back at the matching point in ReadXml, because the
            // reader follows this exact sequence.
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            Debug.Assert(xw != null);

            xw.WriteWrapper("General");

            xw.WriteList("InterceptNames", _InterceptNames);
            xw.WriteList("HorizonNames", _HorizonNames);
            xw.WriteValue(PREF_USELAYERCOLOR, _UseLayerColor);

            xw.EndWrapper();


            xw.WriteWrapper("Holes");


            xw.WriteList("MaterialTypes", _MaterialTypes);
            xw.WriteList("LogDataNames", _LogDataNames);
            xw.WriteValue("HoleLogDataSource", _HoleLogDataSource);

            xw.EndWrapper();

            xw.WriteWrapper("EBS");

            xw.WriteValue("EBSBlaster", _EBSBlasterModel);
            xw.WriteValue(PREF_EBSUSENOTIONALCOORDS, _EBSUseNotionalCoords);

            xw.EndWrapper();

            xw.WriteWrapper("Initiation");


            xw.WriteValue("AutoFlip", _AutoFlipTies);
            xw.WriteValue("MultiConnect", _AllowMultiTieConnect);
            xw.WriteValue("CollarVisualize", _VisualizeAtCollar);
            xw.WriteValue("ColorTies", _UseColorTies);

            // Keeps the element in the Initiation wrapper that ReadXml reads there.
            const double _HoleTargetRadius = 1.0; // currently not used.

            xw.WriteValue("HoleTargetRadius", _HoleTargetRadius);

            xw.WriteValue(PREF_AUTOCONNECTDIST, _AutoConnectDist);
            xw.WriteValue("AutoConnect", _AutoTieConnect);

            xw.EndWrapper();

            xw.WriteWrapper("Layout");
            xw.WriteValue(PREF_LEFTMARKERID, _LeftMarkerID);
            xw.WriteValue(PREF_RIGHTMARKERID, _RightMarkerID);
            xw.WriteValue(PREF_DEFAULTCOLLARRL, _DefaultCollarRL);
            xw.EndWrapper();

            xw.WriteValue("HolesAreVertical", _HolesAreVertical);

            xw.WriteValue("LoadingChartPrefs", _LoadingChartPrefs);

            xw.WriteValue(PREF_GAMMA_MAXX, _GammaChartMaxScaleValue);
            xw.WriteValue("StrataDefinedColours", _StrataDefinedColours);
            xw.WriteValue("HorizonDefinedColours", _HorizonDefinedColours);

            xw.WriteList(PREF_HORIZON_ISCOAL, _HorizonIsCoal);

            xw.WriteList("QuantitiesIncludeBlastLevel", _QuantitiesIncludeBlastLevel);

            xw.WriteValue("LoadingVisualisationPrefs", _LoadingVisualisationPrefs);

            xw.WriteValue("EnableWetSidesLoading", _EnableWetSidesLoading);
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            DefaultValues dValues = new DefaultValues();
            // The constructor has already read preferences into the new instance; AssignData then
            // overwrites the rest, but the hole log source stays 0 and QuantitiesIncludeBlastLevel
            // stays empty because AssignData copies neither.
            dValues.AssignData(this, UndoManager.AssignDataType.Clone);
            return dValues;
        }

        #endregion

        #region IUndoDataObject Members

        public IList Collection
        {
            get { return null; }
        }

        /// <summary>
        /// Copies another DefaultValues into this one for undo and Clone. The four name lists are
        /// refilled in place, so other references to them stay attached. Hole log source and
        /// QuantitiesIncludeBlastLevel are not copied here, so those keep whatever this instance
        /// loaded from preferences.
        /// </summary>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            // Throws ArgumentException for null or any object that is not a DefaultValues; the
            // assignType argument does not change what is copied.
            DefaultValues objValues = anObj as DefaultValues;
            if (objValues == null)
                throw new ArgumentException("DefaultValues.AssignData() argument is not a DefaultValues object");

            _MaterialTypes.Clear();
            _MaterialTypes.AddRange(objValues._MaterialTypes);

            _InterceptNames.Clear();
            _InterceptNames.AddRange(objValues._InterceptNames);

            _HorizonNames.Clear();
            _HorizonNames.AddRange(objValues._HorizonNames);

            _LogDataNames.Clear();
            _LogDataNames.AddRange(objValues._LogDataNames);

            _EBSBlasterModel = objValues._EBSBlasterModel;
            _AutoFlipTies = objValues._AutoFlipTies;
            _AllowMultiTieConnect = objValues._AllowMultiTieConnect;
            _AutoTieConnect = objValues._AutoTieConnect;
            _VisualizeAtCollar = objValues._VisualizeAtCollar;
            _UseColorTies = objValues._UseColorTies;
            _AutoConnectDist = objValues._AutoConnectDist;
            _EBSUseNotionalCoords = objValues._EBSUseNotionalCoords;
            _DefaultCollarRL = objValues._DefaultCollarRL;
            _LeftMarkerID = objValues._LeftMarkerID;
            _RightMarkerID = objValues._RightMarkerID;
            // A new list copy, not an in-place refill like the name lists above.
            _HorizonIsCoal = new List<bool>(objValues._HorizonIsCoal);
            _EnableWetSidesLoading = objValues._EnableWetSidesLoading;
            _UseLayerColor = objValues.UseLayerColor;
            _HolesAreVertical = objValues.HolesAreVertical;
            _GammaChartMaxScaleValue = objValues._GammaChartMaxScaleValue;
            // This instance receives the objects returned by the source's Clone calls, not the
            // source's own colour and preference objects.
            _StrataDefinedColours = (UserDefinedColours)objValues._StrataDefinedColours.Clone();
            _HorizonDefinedColours = (UserDefinedColours)objValues._HorizonDefinedColours.Clone();
            _LoadingChartPrefs = (Galmevo.CommonDesign.Classes.LoadingChartPrefs)objValues._LoadingChartPrefs.Clone();
            _LoadingVisualisationPrefs = (Galmevo.CommonDesign.Classes.LoadingVisualisationPrefs)objValues._LoadingVisualisationPrefs.Clone();
        }

        public void Link()
        {

        }

        public void Unlink()
        {

        }

        public void MarkEdit()
        {

        }

        public void Invalidate(UndoOperation.UndoOperationType utype)
        {

        }

        public int UndoSize()
        {
            return (1);
        }
        #endregion IUndoDataObject Members


        #region IModuleAppSettings Members

        /// <summary>
        /// Maps a page name to a new settings control and returns null for any other name, so each
        /// page name that GetSettingPageNames can return needs a case here.
        /// </summary>
        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            switch (name)
            {
                case OPTION_PAGE_EBS:
                    return new ucEBSPrefs();
                case OPTION_PAGE_STRATA:
                    return new ucStrataPrefs();
                case OPTION_PAGE_MATTYPES:
                    return new ucMaterialTypesPrefs();
                case OPTION_PAGE_HOLELOGGING:
                    return new ucHoleLoggingPrefs();
                case Classes.LoadingChartPrefs.OPTION_PAGE_SETTINGS:
                    return new ucLoadingChartPrefs();
                case Classes.LoadingVisualisationPrefs.OPTION_PAGE_SETTINGS:
                    return new ucLoadingVisualisationPrefs();
            }
            return null;
        }

        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            List<ModuleAppSettingsItem> items = new List<ModuleAppSettingsItem>();
            // The EBS, strata, material type and hole logging pages are offered only when their
            // feature flags allow them, while the two loading pages are always listed, giving six
            // items with every flag on and two with none. Each item passes this instance as its
            // DataContainer.
            if (!SPFeatures.PyrotechnicsOnly) // Unit only has Elec type detonators.
            {
                items.Add(new ModuleAppSettingsItem
                    {
                        PageName = OPTION_PAGE_EBS,
                        DataContainer = this
                    });
            }

            if (SPFeatures.UseHorizons)
            {
                items.Add(new ModuleAppSettingsItem
                    {
                        PageName = OPTION_PAGE_STRATA,
                        DataContainer = this
                    });
            }

            if (SPFeatures.UseMaterialType)
            {
                items.Add(new ModuleAppSettingsItem
                    {
                        PageName = OPTION_PAGE_MATTYPES,
                        DataContainer = this
                    });
            }

            if (SPFeatures.UseMWD)
            {
                items.Add(new ModuleAppSettingsItem
                {
                    PageName = OPTION_PAGE_HOLELOGGING,
                    DataContainer = this
                });
            }

            items.Add(new ModuleAppSettingsItem
            {
                PageName = Classes.LoadingChartPrefs.OPTION_PAGE_SETTINGS,
                DataContainer = this
            });
            items.Add(new ModuleAppSettingsItem
            {
                PageName = Classes.LoadingVisualisationPrefs.OPTION_PAGE_SETTINGS,
                DataContainer = this
            });
            return items.ToArray();
        }

        #endregion

    }
}
