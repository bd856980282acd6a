/*
 * Keeps the tunnel module's display, scan and exception settings in two places: the user's
 * preference store and the per-instance fields that a settings page and XML documents use. A new
 * instance copies each value out of the preference store through the static User_ properties,
 * which look up a "node/name" key and fall back to the DEF_ constant when nothing is stored.
 * Changing an instance property does not write back to the store; only the User_ setters do that.
 * ReadXml and WriteXml cover only the scan settings and the summary block position, so the other
 * fields keep whatever the constructor or a property setter put there.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.SPTunnels.Forms;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPTunnels.Classes
{
    [XSerializable()]
    public class SPTUserSettings : IModuleAppSettings, IXmlSerializable
    {
        #region Attribute and const definition
        /// <summary>
        /// Page id compared in CreateSettingsPage; it is the only name that produces a page there.
        /// </summary>
        public static string OPTION_PAGE_TUNNELSETTINGS = "TunnelSettings"; // this is the id of our options page
        public static string OPTION_PAGE_EXCEPTION = "Exceptions";

        // Registry keys
        public static string PREF_NODENAME = "Tunnels";
        /// <summary>
        /// Each key is joined to a node name with '/', so PREF_NODENAME and this key give
        /// "Tunnels/ColourCodeCollars".
        /// </summary>
        public static string PREF_ColourCodeCollars = "ColourCodeCollars";
        public static string PREF_ViewHolesVertical = "ViewHolesVertical";
        public static string PREF_ScanSliceWidth = "ScanSliceWidth";
        public static string PREF_ScanHeightFromFloor = "ScanHeightFromFloor";
        public static string PREF_ScanHeightFromFloorVolume = "ScanHeightFromFloorVolume";
        public static string PREF_ScanSectionSmoothness = "ScanSectionSmoothness";
        public static string PREF_ScanFaceOffset = "ScanFaceOffset";
        public static string PREF_ChargeWeightDecimalPlaces = "ChargeWeightDecimalPlaces";
        public static string PREF_DimensionsDecimalPlaces = "DimensionsDecimalPlaces";
        public static string PREF_DisplayAnglesHorizontalVertical = "DisplayAnglesHorizontalVertical";
        /// <summary>
        /// Second node name, used only for the four exception keys, so they are stored as
        /// "Exceptions/ExceptionPowderFactorMin" and so on. Its text matches OPTION_PAGE_EXCEPTION,
        /// but the two are separate fields.
        /// </summary>
        public static string PREF_NODENAME3 = "Exceptions";
        public static string PREF_ExceptionPowderFactorMin = "ExceptionPowderFactorMin";
        public static string PREF_ExceptionPowderFactorMax = "ExceptionPowderFactorMax";
        public static string PREF_ExceptionToeBurdenMin = "ExceptionToeBurdenMin";
        public static string PREF_ExceptionToeBurdenMax = "ExceptionToeBurdenMax";
        /// <summary>
        /// Used by the constructor's inline lookup; there is no User_ property for this key.
        /// </summary>
        public static string PREF_SummaryBlockPosition = "SummaryBlockPosition";

        // Defaults
        public static bool DEF_ColourCodeCollars = true;
        /// <summary>
        /// Defaults are read both by the User_ getters and by ReadXml. They are public static and
        /// writable, so changing one at run time shifts the fallback for every later lookup and
        /// every instance created afterwards.
        /// </summary>
        public static bool DEF_ViewHolesVertical = false;
        public static double DEF_ScanSliceWidth = 0.25; // metres in depth
        public static double DEF_ScanHeightFromFloor = 0; // the height in metres from the floor at which the sectional area is taken
        public static bool DEF_ScanHeightFromFloorVolume = false;
        public static double DEF_ScanSectionSmoothness = 1.7; // The smoothness value (smaller values will result in a more tightly fitted curve)
        /// <summary>
        /// ScanCalcStart and ScanCalcEnd have no preference key; they start at 0 and change only
        /// through their properties or ReadXml.
        /// </summary>
        public static double DEF_ScanCalcStart = 0;
        public static double DEF_ScanCalcEnd = 0;
        public static double DEF_ExceptionPowderFactorMin = 0.5; // kg/m3
        public static double DEF_ExceptionPowderFactorMax = 5.0; // kg/m3
        public static double DEF_ExceptionToeBurdenMin = 0.2; // m
        public static double DEF_ExceptionToeBurdenMax = 1.0; // m
        public static int DEF_SummaryBlockPosition = 0; // no tick, tl, tr, bl, br, 1, 2
        public static double DEF_TunnelHoleMinCloseness = 0.2;
        public static int DEF_ChargeWeightDecimalPlaces = 0;
        public static int DEF_DimensionsDecimalPlaces = 1;
        public static bool DEF_DisplayAnglesHorizontalVertical = false;

        /// <summary>
        /// Field initialisers set the defaults first, and the constructor then overwrites all
        /// sixteen fields, so these values matter only if a field is left out there.
        /// </summary>
        private bool _ColourCodeCollars = DEF_ColourCodeCollars;
        private bool _ViewHolesVertical = DEF_ViewHolesVertical;
        private double _ScanSliceWidth = DEF_ScanSliceWidth;
        private double _ScanHeightFromFloor = DEF_ScanHeightFromFloor;
        private bool _ScanHeightFromFloorVolume = DEF_ScanHeightFromFloorVolume;
        private double _ScanSectionSmoothness = DEF_ScanSectionSmoothness;
        private double _ScanCalcStart = DEF_ScanCalcStart;
        private double _ScanCalcEnd = DEF_ScanCalcEnd;
        private double _ExceptionPowderFactorMin = DEF_ExceptionPowderFactorMin;
        private double _ExceptionPowderFactorMax = DEF_ExceptionPowderFactorMax;
        private double _ExceptionToeBurdenMin = DEF_ExceptionToeBurdenMin;
        private double _ExceptionToeBurdenMax = DEF_ExceptionToeBurdenMax;
        private int _SummaryBlockPosition = DEF_SummaryBlockPosition;
        private int _ChargeWeightDecimalPlaces = DEF_ChargeWeightDecimalPlaces;
        private int _DimensionsDecimalPlaces = DEF_DimensionsDecimalPlaces;
        private bool _DisplayAnglesHorizontalVertical = DEF_DisplayAnglesHorizontalVertical;
        #endregion

        #region Properties
        /// <summary>
        /// Plain field accessors with no range checks and no write to the preference store. A value
        /// set here lasts only for this instance and, for the scan settings and block position, for
        /// the XML it is written to.
        /// </summary>
        public bool ColourCodeCollars { get => _ColourCodeCollars; set => _ColourCodeCollars = value; }
        public bool ViewHolesVertical { get => _ViewHolesVertical; set => _ViewHolesVertical = value; }
        public double ScanSliceWidth { get => _ScanSliceWidth; set => _ScanSliceWidth = value; }
        public double ScanHeightFromFloor { get => _ScanHeightFromFloor; set => _ScanHeightFromFloor = value; }
        public bool ScanHeightFromFloorVolume { get => _ScanHeightFromFloorVolume; set => _ScanHeightFromFloorVolume = value; }
        public double ScanSectionSmoothness { get => _ScanSectionSmoothness; set => _ScanSectionSmoothness = value; }
        public double ScanCalcStart { get => _ScanCalcStart; set => _ScanCalcStart = value; }
        public double ScanCalcEnd { get => _ScanCalcEnd; set => _ScanCalcEnd = value; }
        public double ExceptionPowderFactorMin { get => _ExceptionPowderFactorMin; set => _ExceptionPowderFactorMin = value; }
        public double ExceptionPowderFactorMax { get => _ExceptionPowderFactorMax; set => _ExceptionPowderFactorMax = value; }
        public double ExceptionToeBurdenMin { get => _ExceptionToeBurdenMin; set => _ExceptionToeBurdenMin = value; }
        public double ExceptionToeBurdenMax { get => _ExceptionToeBurdenMax; set => _ExceptionToeBurdenMax = value; }
        public int SummaryBlockPosition { get => _SummaryBlockPosition; set => _SummaryBlockPosition = value; }
        public int ChargeWeightDecimalPlaces { get => _ChargeWeightDecimalPlaces; set => _ChargeWeightDecimalPlaces = value; }
        public int DimensionsDecimalPlaces { get => _DimensionsDecimalPlaces; set => _DimensionsDecimalPlaces = value; }
        public bool DisplayAnglesHorizontalVertical { get => _DisplayAnglesHorizontalVertical; set => _DisplayAnglesHorizontalVertical = value; }
        #endregion

        #region Application Settings stuff

        /// <summary>
        /// Each assignment reads the preference store, so a new instance reflects the stored values
        /// at that moment; later changes to the store do not reach it.
        /// </summary>
        public SPTUserSettings()
        {
            _ColourCodeCollars = User_ColourCodeCollars;
            _ViewHolesVertical = User_ViewHolesVertical;
            _ScanSliceWidth = User_ScanSliceWidth;
            _ScanHeightFromFloor = User_ScanHeightFromFloor;
            _ScanHeightFromFloorVolume = User_ScanHeightFromFloorVolume;
            _ScanSectionSmoothness = User_ScanSectionSmoothness;
            _ScanCalcStart = 0;
            _ScanCalcEnd = 0;
            _ExceptionPowderFactorMin = User_ExceptionPowderFactorMin;
            _ExceptionPowderFactorMax = User_ExceptionPowderFactorMax;
            _ExceptionToeBurdenMin = User_ExceptionToeBurdenMin;
            _ExceptionToeBurdenMax = User_ExceptionToeBurdenMax;
            // No User_ property exists for this setting, so the same
            // "Tunnels/SummaryBlockPosition" lookup with its default is done inline.
            _SummaryBlockPosition = PreferenceMgr.UserData.asInteger(PREF_NODENAME + '/' + PREF_SummaryBlockPosition, DEF_SummaryBlockPosition);
            _ChargeWeightDecimalPlaces = User_ChargeWeightDecimalPlaces;
            _DimensionsDecimalPlaces = User_DimensionsDecimalPlaces;
            _DisplayAnglesHorizontalVertical = User_DisplayAnglesHorizontalVertical;
        }


        /// <summary>
        /// Static accessor straight onto the preference store. The getter returns the value stored
        /// under "Tunnels/ColourCodeCollars", or DEF_ColourCodeCollars if none is stored, and the
        /// setter writes the new value there at once, independent of any instance.
        /// </summary>
        public static bool User_ColourCodeCollars
        {
            get
            {
                return PreferenceMgr.UserData.asBool(PREF_NODENAME + '/' + PREF_ColourCodeCollars, DEF_ColourCodeCollars);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + '/' + PREF_ColourCodeCollars, value);
            }
        }

        /// <summary>
        /// Same pattern under "Tunnels/ViewHolesVertical", falling back to DEF_ViewHolesVertical.
        /// </summary>
        public static bool User_ViewHolesVertical
        {
            get
            {
                return PreferenceMgr.UserData.asBool(PREF_NODENAME + '/' + PREF_ViewHolesVertical, DEF_ViewHolesVertical);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + '/' + PREF_ViewHolesVertical, value);
            }
        }

        /// <summary>
        /// Reads and writes "Tunnels/ScanSliceWidth" as a double; with nothing stored it returns
        /// DEF_ScanSliceWidth, which is 0.25 unless changed.
        /// </summary>
        public static double User_ScanSliceWidth
        {
            get
            {
                return PreferenceMgr.UserData.asDouble(PREF_NODENAME + '/' + PREF_ScanSliceWidth, DEF_ScanSliceWidth);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + '/' + PREF_ScanSliceWidth, value);
            }
        }

        /// <summary>
        /// Stored under "Tunnels/ScanHeightFromFloor"; the value written is not range checked.
        /// </summary>
        public static double User_ScanHeightFromFloor
        {
            get
            {
                return PreferenceMgr.UserData.asDouble(PREF_NODENAME + '/' + PREF_ScanHeightFromFloor, DEF_ScanHeightFromFloor);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + '/' + PREF_ScanHeightFromFloor, value);
            }
        }

        /// <summary>
        /// Boolean kept under "Tunnels/ScanHeightFromFloorVolume".
        /// </summary>
        public static bool User_ScanHeightFromFloorVolume
        {
            get
            {
                return PreferenceMgr.UserData.asBool(PREF_NODENAME + '/' + PREF_ScanHeightFromFloorVolume, DEF_ScanHeightFromFloorVolume);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + '/' + PREF_ScanHeightFromFloorVolume, value);
            }
        }

        /// <summary>
        /// Double kept under "Tunnels/ScanSectionSmoothness", falling back to
        /// DEF_ScanSectionSmoothness.
        /// </summary>
        public static double User_ScanSectionSmoothness
        {
            get
            {
                return PreferenceMgr.UserData.asDouble(PREF_NODENAME + '/' + PREF_ScanSectionSmoothness, DEF_ScanSectionSmoothness);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + '/' + PREF_ScanSectionSmoothness, value);
            }
        }
        /// <summary>
        /// The four exception limits use PREF_NODENAME3, so they sit under "Exceptions/..." rather
        /// than "Tunnels/...". Min and max are stored separately, and nothing checks that min stays
        /// below max.
        /// </summary>
        public static double User_ExceptionPowderFactorMin
        {
            get
            {
                return PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + '/' + PREF_ExceptionPowderFactorMin, DEF_ExceptionPowderFactorMin);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + '/' + PREF_ExceptionPowderFactorMin, value);
            }
        }
        public static double User_ExceptionPowderFactorMax
        {
            get
            {
                return PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + '/' + PREF_ExceptionPowderFactorMax, DEF_ExceptionPowderFactorMax);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + '/' + PREF_ExceptionPowderFactorMax, value);
            }
        }
        public static double User_ExceptionToeBurdenMin
        {
            get
            {
                return PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + '/' + PREF_ExceptionToeBurdenMin, DEF_ExceptionToeBurdenMin);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + '/' + PREF_ExceptionToeBurdenMin, value);
            }
        }
        public static double User_ExceptionToeBurdenMax
        {
            get
            {
                return PreferenceMgr.UserData.asDouble(PREF_NODENAME3 + '/' + PREF_ExceptionToeBurdenMax, DEF_ExceptionToeBurdenMax);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME3 + '/' + PREF_ExceptionToeBurdenMax, value);
            }
        }
        /// <summary>
        /// Integer under "Tunnels/ChargeWeightDecimalPlaces"; a stored value is returned as is,
        /// with no range check.
        /// </summary>
        public static int User_ChargeWeightDecimalPlaces
        {
            get
            {
                return PreferenceMgr.UserData.asInteger(PREF_NODENAME + '/' + PREF_ChargeWeightDecimalPlaces, DEF_ChargeWeightDecimalPlaces);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + '/' + PREF_ChargeWeightDecimalPlaces, value);
            }
        }
        /// <summary>
        /// Integer under "Tunnels/DimensionsDecimalPlaces", defaulting to
        /// DEF_DimensionsDecimalPlaces.
        /// </summary>
        public static int User_DimensionsDecimalPlaces
        {
            get
            {
                return PreferenceMgr.UserData.asInteger(PREF_NODENAME + '/' + PREF_DimensionsDecimalPlaces, DEF_DimensionsDecimalPlaces);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + '/' + PREF_DimensionsDecimalPlaces, value);
            }
        }
        /// <summary>
        /// Boolean under "Tunnels/DisplayAnglesHorizontalVertical".
        /// </summary>
        public static bool User_DisplayAnglesHorizontalVertical
        {
            get
            {
                return PreferenceMgr.UserData.asBool(PREF_NODENAME + '/' + PREF_DisplayAnglesHorizontalVertical, DEF_DisplayAnglesHorizontalVertical);
            }
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + '/' + PREF_DisplayAnglesHorizontalVertical, value);
            }
        }
        #endregion

        #region IModuleAppSettings Members

        /// <summary>
        /// Builds a new page on every call for the tunnel settings id; any other name yields null,
        /// so callers must handle a null page.
        /// </summary>
        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            if (name == OPTION_PAGE_TUNNELSETTINGS)
            {
                var FirstPage = new ucTunnelSettings();
                return FirstPage;
            }

            return null;
        }

        /// <summary>
        /// Lists a single page and hands this instance along as its DataContainer.
        /// </summary>
        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            var result = new List<ModuleAppSettingsItem>();
            result.Add(new ModuleAppSettingsItem() { PageName = OPTION_PAGE_TUNNELSETTINGS, DataContainer = this });
            return result.ToArray();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Restores only seven settings, and the DEF_ constant is passed as each fallback, so a
        /// missing element resets that field to the default rather than to the user's stored
        /// preference or the current value.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var item = reader as XmlExtendedReader;

            _SummaryBlockPosition = item.ReadInt("SummaryBlockPosition", DEF_SummaryBlockPosition);
            _ScanSliceWidth = item.ReadDouble("ScanSliceWidth", DEF_ScanSliceWidth);
            _ScanHeightFromFloor = item.ReadDouble("ScanHeightFromFloor", DEF_ScanHeightFromFloor);
            _ScanSectionSmoothness = item.ReadDouble("ScanSectionSmoothness", DEF_ScanSectionSmoothness);
            _ScanCalcStart = item.ReadDouble("ScanCalcStart", DEF_ScanCalcStart);
            _ScanCalcEnd = item.ReadDouble("ScanCalcEnd", DEF_ScanCalcEnd);
            _ScanHeightFromFloorVolume = item.ReadBool("ScanHeightFromFloorVolume", DEF_ScanHeightFromFloorVolume);
        }

        /// <summary>
        /// Writes the same seven settings that ReadXml reads; display, decimal place and exception
        /// settings are left out of the XML.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            var item = writer as XmlExtendedWriter;

            item.WriteValue("SummaryBlockPosition", _SummaryBlockPosition);
            item.WriteValue("ScanSliceWidth", _ScanSliceWidth);
            item.WriteValue("ScanHeightFromFloor", _ScanHeightFromFloor);
            item.WriteValue("ScanSectionSmoothness", _ScanSectionSmoothness);
            item.WriteValue("ScanCalcStart", _ScanCalcStart);
            item.WriteValue("ScanCalcEnd", _ScanCalcEnd);
            item.WriteValue("ScanHeightFromFloorVolume", _ScanHeightFromFloorVolume);
        }
        #endregion
    }
}
