/*
 * Keeps one shared set of tunnel hole-type names, each kept in three vocabularies (mining, civil
 * and custom), plus a choice of which vocabulary is active. Initialize must run first: it
 * registers the instance with the app settings manager, seeds four entries from string resources
 * with empty custom text, then calls LoadJargon to restore custom names and the active vocabulary
 * from user preferences. SaveJargon writes both back to preferences. Custom names can also be
 * exchanged as text lines of the form number="text" through LoadFromFile, LoadFromStrings,
 * SaveToFile and GetStringList. The indexer and FullJargon read names out of the seeded entries,
 * and the settings page named "Jargon" is served by ucJargonManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calnoza.Utils.IO;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using static QuateLio.UndoManager;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Classes
{
    public class SPTJargonManager :IModuleAppSettings
    {
        /// <summary>
        /// The instance is built by this nested class's static field initializer, so it is created
        /// on the first read of Instance rather than when the outer class is first touched.
        /// </summary>
        private static class Nested
        {
            internal static readonly SPTJargonManager SPTJargonManager = new SPTJargonManager();
        }
        public static SPTJargonManager Instance { get { return Nested.SPTJargonManager; } }

        private JargonDictionary _CurrentDictionary;
        private string OPTION_PAGE_HEADER = "Jargon";
        /// <summary>
        /// Holds only the entries added in Initialize. FullJargon and the indexer look keys up
        /// directly, so they throw KeyNotFoundException before Initialize or for any hole type that
        /// was not seeded.
        /// </summary>
        private Dictionary<JargonHoleTypes, JargonEntry> _Jargon = new Dictionary<JargonHoleTypes, JargonEntry>();

        private SPTJargonManager()
        {
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so a second call fails on the first Add.
        /// </summary>
        public static void Initialize()
        {
            AppSettingsMgr.RegisterModule(Instance);
            Instance._Jargon.Add(JargonHoleTypes.PerimeterHoles, new JargonEntry(JargonHoleTypes.PerimeterHoles, Properties.strResources.stJargonMiningString1, Properties.strResources.stJargonCivilString1, ""));
            Instance._Jargon.Add(JargonHoleTypes.LifterHoles, new JargonEntry(JargonHoleTypes.LifterHoles, Properties.strResources.stJargonMiningString2, Properties.strResources.stJargonCivilString2, ""));
            Instance._Jargon.Add(JargonHoleTypes.SideHoles, new JargonEntry(JargonHoleTypes.SideHoles, Properties.strResources.stJargonMiningString3, Properties.strResources.stJargonCivilString3, ""));
            Instance._Jargon.Add(JargonHoleTypes.BackHoles, new JargonEntry(JargonHoleTypes.BackHoles, Properties.strResources.stJargonMiningString4, Properties.strResources.stJargonCivilString4, ""));
            LoadJargon();
        }
        /// <summary>
        /// True once Initialize has seeded entries, even if loading preferences afterwards did not
        /// complete.
        /// </summary>
        public static bool Initialized() { return Instance._Jargon.Count > 0; }

        public static Dictionary<JargonHoleTypes, JargonEntry> Jargon
        {
            get { return Instance._Jargon; }
        }

        public static void LoadJargon()
        {
            // The stored preference is keyed by enum member names, not by the integer keys used in
            // the file format.
            StringList NomenclatureEntries = new StringList(PreferenceMgr.UserData.asString("TunnelNomenclature", ""));
            foreach (JargonHoleTypes jargonKey in Enum.GetValues(typeof(JargonHoleTypes)))
            {
                string Entry = NomenclatureEntries.Values(jargonKey.ToString());
                // Enum members without a seeded entry are skipped, so loading never adds new keys.
                if (Instance._Jargon.ContainsKey(jargonKey))
                {
                    Instance._Jargon[jargonKey].Custom = Entry;
                }
            }
            // Falls back to Mining when no vocabulary has been stored.
            Instance._CurrentDictionary = (JargonDictionary)PreferenceMgr.UserData.asEnum("TunnelDictionary", typeof(JargonDictionary), JargonDictionary.Mining);
        }

        public static void SaveJargon()
        {
            PreferenceMgr.UserData.SetValue("TunnelDictionary", Instance._CurrentDictionary);
            StringList NomenclatureEntries = new StringList("");
            foreach (KeyValuePair<JargonHoleTypes, JargonEntry> NomenEntry in Instance._Jargon)
            {
                NomenclatureEntries.AddString(NomenEntry.Key.ToString(), NomenEntry.Value.Custom);
            }
            PreferenceMgr.UserData.SetValue("TunnelNomenclature", NomenclatureEntries.Text);
        }
        /// <summary>
        /// Unlike the indexer, the caller picks the vocabulary here instead of using
        /// CurrentDictionary.
        /// </summary>
        public static string FullJargon(JargonDictionary dictionary, JargonHoleTypes key)
        {
             switch (dictionary)
            {
                case JargonDictionary.Civil:
                    return Instance._Jargon[key].Civil;
                case JargonDictionary.Mining:
                    return Instance._Jargon[key].Mining;
                case JargonDictionary.Custom:
                    return Instance._Jargon[key].Custom;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }
        public static JargonDictionary CurrentDictionary
        {
            get { return Instance._CurrentDictionary; }
            set { Instance._CurrentDictionary = value; }
        }

        /// <summary>
        /// Declared on the instance but reads only singleton state, so callers go through
        /// SPTJargonManager.Instance[key]. Setting with a vocabulary outside the three cases
        /// changes nothing, while getting with one throws.
        /// </summary>
        public string this[JargonHoleTypes key]
        {
            get
            {
                switch (Instance._CurrentDictionary)
                {
                    case JargonDictionary.Civil:
                        return Instance._Jargon[key].Civil;
                    case JargonDictionary.Mining:
                        return Instance._Jargon[key].Mining;
                    case JargonDictionary.Custom:
                        return Instance._Jargon[key].Custom;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (Instance._CurrentDictionary)
                {
                    case JargonDictionary.Civil:
                        Instance._Jargon[key].Civil = value;
                        break;
                    case JargonDictionary.Mining:
                        Instance._Jargon[key].Mining = value;
                        break;
                    case JargonDictionary.Custom:
                        Instance._Jargon[key].Custom = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Every seeded entry gets an empty custom name; the mining and civil names are kept.
        /// </summary>
        public static void ClearCustom()
        {
            foreach (KeyValuePair<JargonHoleTypes, JargonEntry> jargonEnty in Instance._Jargon)
            {
                jargonEnty.Value.Custom = "";
            }
        }
        /// <summary>
        /// If ReadAllLines fails, nothing has been cleared yet, and the error shows as a message
        /// box instead of being rethrown.
        /// </summary>
        public static void LoadFromFile(string filename)
        {
            try
            {
                string[] lines = System.IO.File.ReadAllLines(filename);
                LoadFromStrings(lines);
            }
            catch (Exception)
            {
                XtraMessageBox.Show(strResources.stErrorReadingFile);
            }
        }
        public static void LoadFromStrings(IEnumerable<string> lines)
        {
            // Custom names are cleared first, so any hole type that the input omits or that
            // appears only in lines that are skipped ends up with an empty custom name.
            ClearCustom();
            foreach (string Line in lines)
            {
                // Splits at the first '=', so the value may itself contain '='. For example,
                // 3="A=B" gives Field "3" and Value "A=B" once the quotes are removed.
                var drEquals = Line.IndexOf('=');
                if (drEquals != -1)
                {
                    string Field = Line.Substring(0, drEquals);
                    string Value = Line.Substring(drEquals + 1);
                    //If the text is surrounded by quotes, then remove the quotes
                    if (Value.StartsWith("\"") && (Value.EndsWith("\"")))
                    { Value = Value.Substring(1, Value.Length - 2); }

                    // A line is used only if its field is an integer that is defined in
                    // JargonHoleTypes and its value is not empty after the quotes are stripped.
                    // For example, 2="" becomes an empty value and is ignored, and abc=X fails the
                    // integer parse.
                    if ((Field != "") && (Value != "") && int.TryParse(Field, out var enumVal) && (Enum.IsDefined(typeof(JargonHoleTypes), enumVal)))
                    {
                        Instance._Jargon[(JargonHoleTypes)enumVal].Custom = Value;
                    }
                }
            }
        }
        /// <summary>
        /// Overwrites the file with the lines built by GetStringList, which LoadFromFile can read
        /// back.
        /// </summary>
        public static void SaveToFile(string filename)
        {
            System.IO.File.WriteAllLines(filename, GetStringList());
        }
        public static IEnumerable<string> GetStringList()
        {
            List<string> Output = new List<string>();
            foreach (KeyValuePair<JargonHoleTypes, JargonEntry> jargon in Instance._Jargon)
            {
                // Writes the integer value of the key and the custom name in quotes. An entry with
                // key value 1 and custom name Lifter becomes 1="Lifter", which LoadFromStrings
                // parses back to the same value.
                Output.Add(String.Format("{0}=\"{1}\"", (int)jargon.Key, jargon.Value.Custom));
            }
            return Output;
        }


        /// <summary>
        /// Returns a page only for the "Jargon" name this module advertises, and null for any other
        /// name.
        /// </summary>
        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            if (name == OPTION_PAGE_HEADER)
            {
                return new ucJargonManager();
            }
            return null;
        }
        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            // Advertises a single settings page with no data container attached.
            return new[] { new ModuleAppSettingsItem { PageName = OPTION_PAGE_HEADER, DataContainer = null } };

        }

    }

    /// <summary>
    /// One hole type's names in all three vocabularies; entries are changed in place through the
    /// manager's dictionary.
    /// </summary>
    public class JargonEntry : ICloneable
    {
        private JargonHoleTypes _Key;
        private string _Civil;
        private string _Mining;
        private string _Custom;
        public JargonHoleTypes Key
        {
            get { return _Key; }
            set { _Key = value; }
        }        
        public string Civil
        {
            get { return _Civil; }
            set { _Civil = value; }
        }

        public string Mining
        {
            get { return _Mining; }
            set { _Mining = value; }
        }
        public string Custom
        {
            get { return _Custom; }
            set { _Custom = value; }
        }
        public JargonEntry()
        {
        }
        /// <summary>
        /// The mining name comes before the civil name, which is the order Initialize passes the
        /// resource strings in.
        /// </summary>
        public JargonEntry(JargonHoleTypes key, string mining, string civil, string custom)
        {
            _Key = key;
            _Civil = civil;
            _Mining = mining;
            _Custom = custom;
        }

        /// <summary>
        /// Copies all four fields from another JargonEntry, and throws ArgumentException if the
        /// object is null or of another type.
        /// </summary>
        private void AssignData(object anObj, AssignDataType assignType)
        {
            JargonEntry Source = anObj as JargonEntry;
            if (Source is null)
            {
                throw new ArgumentException("Attempted AssignData from non JargonEntry object");
            }
            _Key = Source._Key;
            _Civil = Source._Civil;
            _Mining = Source._Mining;
            _Custom = Source._Custom;
        }
        /// <summary>
        /// The copy is a separate object holding the same four values, so changing its properties
        /// later does not affect this entry.
        /// </summary>
        public object Clone()
        {
            JargonEntry obj = new JargonEntry();
            obj.AssignData(this, AssignDataType.Clone);
            return obj;
        }
    }



}
