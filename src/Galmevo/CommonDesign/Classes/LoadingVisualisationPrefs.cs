/*
 * Holds the loading-chart colour settings: a flag that turns custom colours on, and a colour
 * record for each explosive, keyed by GRID. The constructor takes the flag from user preferences.
 * ReadXml and WriteXml round-trip both the flag and the records. A record with no GRID is resolved
 * to one by looking up its RID in the blast context's resources, either while reading or later in
 * AfterLoad when some key starts with "EXPL". Clone and AssignData copy each record through its
 * Clone, and ApplyProductSubstitutions carries a colour from a replaced product over to the new
 * product's GRID.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using QuateLio;
using Galmevo.RMLibrary.Classes;
using System.Xml.Serialization;
using static QuateLio.UndoManager;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.RMLibrary;
using Calnoza.Utils.IO;

namespace Galmevo.CommonDesign.Classes
{
    [XSerializableAttribute]
    public class LoadingVisualisationPrefs : IXmlSerializable, ICloneable
    {
        public const string OPTION_PAGE_SETTINGS = "LoadingVisualisationPrefs";
        /// <summary>
        /// Joined to PREF_EnableCustomColours with '/' to make the user-data path
        /// "LoadingChartVisualisation/EnableCustomColours", which SetFromPreferences reads.
        /// </summary>
        public static string PREF_NODENAME = "LoadingChartVisualisation";
        public static string PREF_EnableCustomColours = "EnableCustomColours";
        public static string PREF_CustomColours2 = "CustomColours2";
        public static string PREF_CustomColours = "CustomColours";

        /// <summary>
        /// Used by the field initialiser and SetDefaults, and passed to asBool as its fallback
        /// value.
        /// </summary>
        public static bool DEF_EnableCustomColours = false;

        // Loading visualisation options
        private bool _EnableCustomColours = DEF_EnableCustomColours;

        /// <summary>
        /// Keys must match each record's GRID. ReadXml, AfterLoad and ApplyProductSubstitutions all
        /// add by that key; a migrated old record replaces one already held under its GRID.
        /// </summary>
        private Dictionary<string, LoadingVisualisationRecord> _CustomColours = new Dictionary<string, LoadingVisualisationRecord>(); // Key is GRID, values are custom display colours for charts

        /// <summary>
        /// Only the flag comes from user preferences, and the colour dictionary starts empty. Clone
        /// relies on this constructor and then overwrites both through AssignData.
        /// </summary>
        public LoadingVisualisationPrefs()
        {
            SetFromPreferences();
        }

        public bool EnableCustomColours
        {
            get { return _EnableCustomColours; }
            set { _EnableCustomColours = value; }
        }

        /// <summary>
        /// The setter stores the caller's dictionary itself. ReadXml, AfterLoad and AssignData
        /// later clear and refill whatever instance is held here.
        /// </summary>
        public Dictionary<string, LoadingVisualisationRecord> CustomColours
        {
            get { return _CustomColours; }
            set { _CustomColours = value; }
        }

        /// <summary>
        /// Clears the colours in place rather than replacing the dictionary, so a reference
        /// obtained from CustomColours sees the reset.
        /// </summary>
        private void SetDefaults()
        {
            _EnableCustomColours = DEF_EnableCustomColours;
            _CustomColours.Clear();
        }

        private void SetFromPreferences()
        {
            _EnableCustomColours = AppUtils.UserData.asBool(PREF_NODENAME + '/' + PREF_EnableCustomColours, DEF_EnableCustomColours);
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// A missing EnableCustomColours element keeps the value already held, which is the one
        /// from preferences. Records that have a GRID go in with Dictionary.Add, so two records
        /// with the same non-empty GRID raise an ArgumentException.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;

            _EnableCustomColours = xmlReader.ReadBool("EnableCustomColours", _EnableCustomColours);

            List<LoadingVisualisationRecord> list = new List<LoadingVisualisationRecord>();
            xmlReader.ReadList("CustomColours", list);
            // Any colours held before the read are discarded; the dictionary is rebuilt only from
            // the list just read.
            _CustomColours.Clear();
            foreach (LoadingVisualisationRecord rec in list)
            {
                if(rec.GRID != null && rec.GRID != "")
                    _CustomColours.Add(rec.GRID, rec);
                else // Migrate Old Logic
                {
                    ExplResource expl = null;
                    // If the lookup throws, or the resource is not an ExplResource, expl stays
                    // null and the record is dropped without notice.
                    try { expl = (ExplResource)BlastContext.Context.Resources.GetResourceFromRID(rec.RID); }
                    catch (Exception) {}
                    if (expl != null)
                    {
                        rec.GRID = expl.GetGRID();
                        // If two old records resolve to the same GRID, the later one replaces the
                        // earlier one.
                        _CustomColours[rec.GRID] = rec;
                    }
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteValue("EnableCustomColours", _EnableCustomColours);

            // Only the values are written. On read, each key is rebuilt from the record's own
            // GRID.
            xmlWriter.WriteList("CustomColours", _CustomColours.Values.ToList());
        }

        /// <summary>
        /// A key starting with "EXPL" is taken as the sign of old data. When one is found, every
        /// record is looked up again by RID, and any whose RID no longer resolves is dropped, even
        /// one already keyed by a proper GRID.
        /// </summary>
        public void AfterLoad()
        {
            bool hasOldData = _CustomColours.Keys.Any(x => x.StartsWith("EXPL"));
            if(!hasOldData)
            {
                return; //EXIT: no migration necessary since there is no sign of old data
            }

            // The values are copied out first because the dictionary is cleared and rebuilt under
            // new keys.
            List<LoadingVisualisationRecord> list = _CustomColours.Values.ToList();
            _CustomColours.Clear();

            foreach(LoadingVisualisationRecord rec in list)
            {
                ExplResource expl = (ExplResource)BlastContext.Context.Resources.GetResourceByRID(rec.RID);
                if (expl != null)
                {
                    // After this the record's GRID field holds the GRID and becomes the key, while
                    // the RID field is left as it was.
                    rec.GRID = expl.GetGRID();
                    _CustomColours[rec.GRID] = rec;
                }
            }
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            LoadingVisualisationPrefs r = new LoadingVisualisationPrefs();

            // AssignData replaces the flag taken from preferences with this instance's flag and
            // copies in cloned records.
            r.AssignData(this, AssignDataType.Clone);

            return r;
        }
        #endregion

        #region IObjectAssignSupport Members

        /// <summary>
        /// assignType is not consulted. Keys are copied as they are, and each record is cloned so
        /// that edits to the copy leave the source untouched.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            LoadingVisualisationPrefs pref = anObj as LoadingVisualisationPrefs;

            if (pref == null)
            {
                throw new ArgumentException("LoadingVisualisationPrefs.AssignData() argument is not a LoadingVisualisationPrefs object");
            }

            _EnableCustomColours = pref._EnableCustomColours;
            _CustomColours.Clear();
            foreach (KeyValuePair<string, LoadingVisualisationRecord> kvp in pref._CustomColours)
            {
                _CustomColours.Add(kvp.Key, (LoadingVisualisationRecord)kvp.Value.Clone());
            }
        }

        /// <summary>
        /// Acts only on completed substitutions whose old resource is an ExplResource and which
        /// already have a colour under the old GRID. If the new GRID already has a record, only its
        /// DisplayColor is overwritten. Otherwise a new record is built from the resource found
        /// under the new GRID. The old record is kept in both cases.
        /// </summary>
        public void ApplyProductSubstitutions(RMProductSubstitutions substitutions)
        {
            foreach (RMProductSubstitution subst in substitutions.GetCompletedSubstitutions())
            {
                if(subst.OldResource is ExplResource)
                {
                    if (_CustomColours.ContainsKey(subst.OldProductGRID))
                    {
                        if (_CustomColours.ContainsKey(subst.NewProductGRID))
                        {
                            _CustomColours[subst.NewProductGRID].DisplayColor = _CustomColours[subst.OldProductGRID].DisplayColor;
                        }
                        else
                        {
                            ExplResource expl = (ExplResource)BlastContext.Context.Resources.GetResource(subst.NewProductGRID);

                            // If no resource is found for the new GRID, nothing is added for this
                            // substitution.
                            if (expl != null)
                            {
                                _CustomColours.Add(expl.GetGRID(),
                                    new LoadingVisualisationRecord()
                                    {
                                        GRID = subst.NewProductGRID,
                                        Explosive = RMPickListMgr.FormatExplosiveName(expl),
                                        RID = expl.GetRID(),
                                        DisplayColor = _CustomColours[subst.OldProductGRID].DisplayColor
                                    });
                            }
                        }
                    }
                }
            }
        }
        #endregion
    } //class LoadingVisualisationPrefs
}
