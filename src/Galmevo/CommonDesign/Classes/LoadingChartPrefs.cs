/*
 * Holds the loading chart display options: seven on/off flags, four LoadDiaShowPosition values and
 * two font sizes. Every new instance fills these thirteen values from the user preference store.
 * Each key there is a node name plus an item name, and the static DEF_ values are the fallbacks.
 * ReadXml and WriteXml then move the same thirteen values to and from named XML elements, so a
 * saved document can override what the preferences supplied. Clone builds a fresh instance, which
 * loads preferences itself, and then passes it to AssignData with this instance as the source.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Calnoza.Utils.IO;
using static Calnoza.WinForms.AppUtils;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Properties;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// Loading chart display options, starting from the user's saved preferences and overridable
    /// from XML.
    /// </summary>
    [XSerializable]
    public class LoadingChartPrefs : IXmlSerializable, ICloneable
    {
        #region Fields

        /// <summary>
        /// Preference names and defaults are public static fields so that other code can read and
        /// write the same keys.
        /// </summary>
        public const string OPTION_PAGE_SETTINGS = @"LoadingChartPrefs";

        /// <summary>
        /// Each preference key is this node name, then "/", then the item name; for example
        /// "LoadingChart/ShowWater".
        /// </summary>
        public static string PREF_NODENAME = @"LoadingChart";

        /// <summary>
        /// Item names for the seven flags; PREF_ShowHoleID ends in a capital D while the property
        /// and XML element use ShowHoleId, so the stored key and the XML name are spelled
        /// differently.
        /// </summary>
        public static string PREF_ShowActual = @"ShowActual";
        public static string PREF_ShowDiameter = @"ShowDiameter";
        public static string PREF_ShowGrade = @"ShowGrade";
        public static string PREF_ShowHoleID = @"ShowHoleID";
        public static string PREF_ShowPowderFactor = @"ShowPowderFactor";
        public static string PREF_ShowWater = @"ShowWater";
        public static string PREF_ShowInferredValues = @"ShowInferredValues";

        /// <summary>
        /// Item names for the positions and font sizes; these are not the XML element names, for
        /// example the InitSys value is stored under InitSysPosition but written to XML as InitSys.
        /// </summary>
        public static string PREF_InitSysPosition = @"InitSysPosition";
        public static string PREF_ExplPosition = @"ExplPosition";
        public static string PREF_InterceptPosition = @"InterceptPosition";
        public static string PREF_RLPosition = @"RLPosition";
        public static string PREF_PrintFontSize = @"PrintFontSize";
        public static string PREF_FONTSIZE = @"FontSize";

        /// <summary>
        /// Fallbacks used by the field initialisers, SetDefaults and SetFromPreferences; because
        /// they are static and writable, changing one alters the fallback for every instance
        /// created afterwards.
        /// </summary>
        public static bool DEF_ShowActual = false;
        public static bool DEF_ShowDiameter = true;
        public static bool DEF_ShowGrade = true;
        public static bool DEF_ShowHoleId = true;
        public static bool DEF_ShowPowderFactor = true;
        public static bool DEF_ShowWater = true;
        public static bool DEF_ShowInferredValues = false;

        /// <summary>
        /// InitSys and Intercepts default to ShowOnLeft, while Explos and RelLevel default to
        /// ShowOnRight.
        /// </summary>
        public static LoadDiaShowPosition DEF_InitSys = LoadDiaShowPosition.ShowOnLeft;
        public static LoadDiaShowPosition DEF_Explos = LoadDiaShowPosition.ShowOnRight;
        public static LoadDiaShowPosition DEF_Intercepts = LoadDiaShowPosition.ShowOnLeft;
        public static LoadDiaShowPosition DEF_RelLevel = LoadDiaShowPosition.ShowOnRight;
        /// <summary>
        /// The screen font defaults to 16 and the print font to 20; both are floats, while the
        /// preference store and the XML reader hand back doubles that are cast down.
        /// </summary>
        public static float DEF_FONTSIZE = 16.0f;
        public static float DEF_PrintFontSize = 20.0f;


        #endregion

        #region Attributes

        /// <summary>
        /// The initialisers give each field its DEF_ value first, but the constructor's
        /// SetFromPreferences call overwrites all thirteen, so the stored preference or its
        /// fallback is what a new instance actually holds.
        /// </summary>
        private bool _ShowActual = DEF_ShowActual;
        private bool _ShowDiameter = DEF_ShowDiameter;
        private bool _ShowGrade = DEF_ShowGrade;
        private bool _ShowHoleId = DEF_ShowHoleId;
        private bool _ShowPowderFactor = DEF_ShowPowderFactor;
        private bool _ShowWater = DEF_ShowWater;
        private bool _ShowInferredValues = DEF_ShowInferredValues;

        private LoadDiaShowPosition _InitSys = DEF_InitSys;
        private LoadDiaShowPosition _Explos = DEF_Explos;
        private LoadDiaShowPosition _Intercepts = DEF_Intercepts;
        private LoadDiaShowPosition _RelLevel = DEF_RelLevel;
        private float _PrintFontSize = DEF_PrintFontSize;
        private float _FontSize = DEF_FONTSIZE;
        #endregion

        #region Properties
        /// <summary>
        /// Every property below is a plain pass-through with no checks; any enum value or font
        /// size, including zero or a negative size, is stored as given.
        /// </summary>
        public bool ShowActual
        {
            get { return _ShowActual; }
            set { _ShowActual = value; }
        }

        public bool ShowDiameter
        {
            get { return _ShowDiameter; }
            set { _ShowDiameter = value; }
        }

        public bool ShowGrade
        {
            get { return _ShowGrade; }
            set { _ShowGrade = value; }
        }

        public bool ShowHoleId
        {
            get { return _ShowHoleId; }
            set { _ShowHoleId = value; }
        }

        public bool ShowPowderFactor
        {
            get { return _ShowPowderFactor; }
            set { _ShowPowderFactor = value; }
        }

        public bool ShowWater
        {
            get { return _ShowWater; }
            set { _ShowWater = value; }
        }

        public bool ShowInferredValues
        {
            get { return _ShowInferredValues; }
            set { _ShowInferredValues = value; }
        }

        public LoadDiaShowPosition InitSys
        {
            get { return (_InitSys); }
            set { _InitSys = value; }
        }

        public LoadDiaShowPosition Explos
        {
            get { return (_Explos); }
            set { _Explos = value; }
        }

        public LoadDiaShowPosition Intercepts
        {
            get { return (_Intercepts); }
            set { _Intercepts = value; }
        }

        public LoadDiaShowPosition RelLevel
        {
            get { return (_RelLevel); }
            set { _RelLevel = value; }
        }

        public float PrintFontSize
        {
            get { return (_PrintFontSize); }
            set { _PrintFontSize = value; }
        }
        public float FontSize
        {
            get { return (_FontSize); }
            set { _FontSize = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// New instances, clones included, start from the stored user preferences rather than the
        /// DEF_ values.
        /// </summary>
        public LoadingChartPrefs()
        {
            // This runs on every construction, Clone included, so each new instance reads the
            // preference store again.
            SetFromPreferences();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Restores all thirteen values to the DEF_ fallbacks without reading the preference store;
        /// the font sizes are set through their fields and the rest through properties, which has
        /// the same effect because the setters only assign.
        /// </summary>
        private void SetDefaults()
        {
            ShowActual = DEF_ShowActual;
            ShowDiameter = DEF_ShowDiameter;
            ShowGrade = DEF_ShowGrade;
            ShowHoleId = DEF_ShowHoleId;
            ShowPowderFactor = DEF_ShowPowderFactor;
            ShowWater = DEF_ShowWater;
            ShowInferredValues = DEF_ShowInferredValues;
            InitSys = DEF_InitSys;
            Explos = DEF_Explos;
            Intercepts = DEF_Intercepts;
            RelLevel = DEF_RelLevel;
            _PrintFontSize = DEF_PrintFontSize;
            _FontSize = DEF_FONTSIZE;
        }

        /// <summary>
        /// Each value falls back to its DEF_ value when no preference is stored.
        /// </summary>
        private void SetFromPreferences()
        {
            // Keys are node + "/" + item: PREF_NODENAME "LoadingChart" with PREF_ShowActual
            // "ShowActual" gives "LoadingChart/ShowActual", and with nothing stored the value is
            // DEF_ShowActual, false.
            _ShowActual = UserData.asBool(PREF_NODENAME + @"/" + PREF_ShowActual, DEF_ShowActual);
            _ShowDiameter = UserData.asBool(PREF_NODENAME + @"/" + PREF_ShowDiameter, DEF_ShowDiameter);
            _ShowGrade = UserData.asBool(PREF_NODENAME + @"/" + PREF_ShowGrade, DEF_ShowGrade);
            _ShowHoleId = UserData.asBool(PREF_NODENAME + @"/" + PREF_ShowHoleID, DEF_ShowHoleId);
            _ShowPowderFactor = UserData.asBool(PREF_NODENAME + @"/" + PREF_ShowPowderFactor, DEF_ShowPowderFactor);
            _ShowWater = UserData.asBool(PREF_NODENAME + @"/" + PREF_ShowWater, DEF_ShowWater);
            _ShowInferredValues = UserData.asBool(PREF_NODENAME + @"/" + PREF_ShowInferredValues, DEF_ShowInferredValues);

            // The four position values are read into their fields, falling back to their DEF_
            // values.
            _InitSys = (LoadDiaShowPosition)UserData.asEnum(PREF_NODENAME + @"/" + PREF_InitSysPosition, typeof(LoadDiaShowPosition),
                                                                                DEF_InitSys);
            _Explos = (LoadDiaShowPosition)UserData.asEnum(PREF_NODENAME + @"/" + PREF_ExplPosition, typeof(LoadDiaShowPosition),
                                                                                DEF_Explos);
            _Intercepts = (LoadDiaShowPosition)UserData.asEnum(PREF_NODENAME + @"/" + PREF_InterceptPosition, typeof(LoadDiaShowPosition),
                                                                                DEF_Intercepts);
            _RelLevel = (LoadDiaShowPosition)UserData.asEnum(PREF_NODENAME + @"/" + PREF_RLPosition, typeof(LoadDiaShowPosition),
                                                                                DEF_RelLevel);
            // The stored number comes back as a double and is narrowed to float; with nothing
            // stored, DEF_PrintFontSize 20.0f is widened, returned and narrowed back to 20.0f
            // unchanged.
            _PrintFontSize = (float)UserData.asDouble(PREF_NODENAME + @"/" + PREF_PrintFontSize, DEF_PrintFontSize);
            // This key is joined with a resource string rather than "/", unlike every other key
            // here.
            _FontSize = (float)UserData.asDouble(PREF_NODENAME + StrResources.stInferredValuePlaceholder + PREF_FONTSIZE, DEF_FONTSIZE);
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Property representing the data for an item 
        /// Schema isn't required for serialisation
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Deserialise the object from XML using ExtendedReader
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            // Expects an XmlExtendedReader; the booleans and font sizes fall back to their current
            // values when absent.
            XmlExtendedReader exReader = reader as XmlExtendedReader;

            // The element is named ShowActuals, with an s, and WriteXml writes the same name, so
            // the two must be changed together.
            _ShowActual = exReader.ReadBool(@"ShowActuals", _ShowActual);
            // The values already in the fields came from the preference store in the constructor,
            // so a document that lacks one of these elements leaves that flag at the user's stored
            // choice rather than at its DEF_ value.
            _ShowDiameter = exReader.ReadBool(@"ShowDiameter", _ShowDiameter);
            _ShowGrade = exReader.ReadBool(@"ShowGrade", _ShowGrade);
            _ShowHoleId = exReader.ReadBool(@"ShowHoleId", _ShowHoleId);
            _ShowPowderFactor = exReader.ReadBool(@"ShowPowderFactor", _ShowPowderFactor);
            _ShowWater = exReader.ReadBool(@"ShowWater", _ShowWater);

            // Enum positions are read with no fallback value, unlike the booleans.
            _InitSys = (LoadDiaShowPosition)exReader.ReadEnum(@"InitSys", typeof(LoadDiaShowPosition));
            _Explos = (LoadDiaShowPosition)exReader.ReadEnum(@"Explos", typeof(LoadDiaShowPosition));
            _Intercepts = (LoadDiaShowPosition)exReader.ReadEnum(@"Intercepts", typeof(LoadDiaShowPosition));
            _RelLevel = (LoadDiaShowPosition)exReader.ReadEnum(@"RelLevel", typeof(LoadDiaShowPosition));
            // The read order follows WriteXml's write order, with ShowInferredValues after the
            // four positions rather than next to the other flags.
            _ShowInferredValues = exReader.ReadBool(@"ShowInferredValues", _ShowInferredValues);
            // Both font sizes pass through double and are narrowed to float, the same way
            // SetFromPreferences reads them.
            _PrintFontSize = (float)exReader.ReadDouble(@"PrintFontSize", _PrintFontSize);
            _FontSize = (float)exReader.ReadDouble(@"FontSize", _FontSize);
        }

        /// <summary>
        /// Serialise the object to XML using ExtendedWriter
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // The element names written here must match those ReadXml reads, including ShowActuals
            // for ShowActual.
            XmlExtendedWriter exWriter = writer as XmlExtendedWriter;
            exWriter.WriteValue(@"ShowActuals", _ShowActual);
            exWriter.WriteValue(@"ShowDiameter", _ShowDiameter);
            exWriter.WriteValue(@"ShowGrade", _ShowGrade);
            exWriter.WriteValue(@"ShowHoleId", _ShowHoleId);
            exWriter.WriteValue(@"ShowPowderFactor", _ShowPowderFactor);
            exWriter.WriteValue(@"ShowWater", _ShowWater);
            // Positions are written as LoadDiaShowPosition values and read back by ReadEnum with
            // the same enum type.
            exWriter.WriteValue(@"InitSys", _InitSys);
            exWriter.WriteValue(@"Explos", _Explos);
            exWriter.WriteValue(@"Intercepts", _Intercepts);
            exWriter.WriteValue(@"RelLevel", _RelLevel);
            exWriter.WriteValue(@"ShowInferredValues", _ShowInferredValues);
            exWriter.WriteValue(@"PrintFontSize", _PrintFontSize);
            exWriter.WriteValue(@"FontSize", _FontSize);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Fields come from the constructor's preference load, since AssignData copies nothing.
        /// </summary>
        public object Clone()
        {
            LoadingChartPrefs clonedObj = new LoadingChartPrefs();
            // AssignData does not read its assignType argument, so passing AssignDataType.Clone
            // makes no difference to what it does.
            clonedObj.AssignData(this, AssignDataType.Clone);
            return (clonedObj);
        }

        public void AssignData(Object anObj, AssignDataType assignType)
        {
            LoadingChartPrefs lcp = anObj as LoadingChartPrefs;
            if (anObj == null)
            {
                // This throws only when anObj is null; Clone always passes this, so it never
                // reaches here.
                throw new ArgumentException(@"LoadingChartPrefs.AssignData() argument is not a LoadingChartPrefs object");
            }
        }
        #endregion

        #endregion

    }
}
