/*
 * Keeps a per-resource cost table keyed by resource ID, filled from resource objects, from
 * supplied records or from an XML file. LoadFromResources derives a display name, a currency-based
 * unit and sometimes its own key for each resource, and adds a record only when that key is new,
 * so costs already present are kept. GetCost looks up a consumption's ResourceKey in the same
 * dictionary. Loading and saving go through an extended XML reader and writer under the root name
 * ResourceCostMgr. Loading deserializes into a separate instance whose records are then
 * deep-cloned into this one through AssignData.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Calnoza.Utils;
using Calnoza.Utils.IO;

using Calnoza.WinForms;
using QuateLio;
using Galmevo.RMLibrary.Properties;
#endregion

namespace Galmevo.RMLibrary.Classes
{
    /// <summary>
    /// Manages the resource cost records
    /// </summary>
    [XSerializable]
    public class RMResourceCostMgr : IXmlSerializable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RMResourceCostMgr()
        {
        }

        /// <summary>
        /// Keyed by each record's ResourceID. ReadXml, SetValues and AssignData all rebuild the
        /// dictionary from ResourceID, so a key that differed from its record's ResourceID would
        /// not survive a save and reload.
        /// </summary>
        private Dictionary<string, RMResourceCostRecord> _Records = new Dictionary<string, RMResourceCostRecord>();

        /// <summary>
        /// Get the records as a dictionary by lookup ID
        /// </summary>
        public Dictionary<string, RMResourceCostRecord> Records
        {
            // Returns the live dictionary, so a caller's edits change this manager directly.
            // SetValues, ReadXml and AssignData swap in a new dictionary, so a reference taken
            // earlier stops tracking the manager.
            get { return _Records; }
        }

        /// <summary>
        /// Load the class from the specified file
        /// </summary>
        /// <param name="filename">The file</param>
        /// <returns>A new instance containing the loaded data, else NULL</returns>
        public static RMResourceCostMgr LoadFromFile(string filename)
        {
            // Any exception from opening or parsing goes to CheckReadingException, and if that
            // returns, the caller gets null rather than a partly filled manager.
            try
            {
                // FileShare.ReadWrite lets the file be opened while another process holds it open
                // for writing.
                using (Stream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var mgr = new RMResourceCostMgr();
                    mgr.LoadFromStream(fs);
                    return mgr;
                }
            }
            catch (Exception e)
            {
                IOExceptionCheck.CheckReadingException(e, filename);
                return null;
            }
        }

        /// <summary>
        /// Get the cost for a consumption
        /// </summary>
        public double GetCost(ConsumptionItem con)
        {
            var id = con.ResourceKey;
            // A resource with no record costs 0.0 rather than causing an exception.
            if (!_Records.ContainsKey(id))
                return 0.0;

            var rec = _Records[id];
            return rec.Cost;
        }

        /// <summary>
        /// Set the content of this object from the provided RMResourceCostRecord objects
        /// </summary>
        /// <param name="records">The records</param>
        public void SetValues(IEnumerable<RMResourceCostRecord> records)
        {
            // ToDictionary throws ArgumentException if two records share a ResourceID, and the
            // current records then stay in place. On success the old dictionary is replaced, not
            // merged.
            this._Records = records.ToDictionary(x => x.ResourceID, x => x);
        }

        /// <summary>
        /// Loads the resources from the provided RMResource objects
        /// </summary>
        /// <param name="resources">Source collection</param>
        public void LoadFromResources(IEnumerable<BaseResource> resources)
        {
            var currencyChar = UnitsMgr.CurrencySymbol;
            // An empty currency symbol falls back to "$" so every unit string starts with a
            // currency prefix.
            if (currencyChar == "")
                currencyChar = "$";
            // Holds ISResource pack names already handled. A later resource with the same PackName
            // hits the continue below before its ID is even checked, so only the first one gets a
            // record.
            var firedBlocks = new Dictionary<string, ISResource>();

            foreach (var res in resources)
            {
                string displayName = res.Name;
                string unit = currencyChar;

                var id = res.GetRID();

                if (res is ExplResource)
                {
                    var e = (ExplResource)res;

                    // Primers are priced per item under their pack name, whether or not they are
                    // packaged.
                    if (e.Primer)
                    {
                        displayName = e.PackName;
                        unit = currencyChar + "/" + StrResources.stItem;
                    }
                    else
                    {
                        // For a packaged product with PackName P, Density 1.2, PackDiam 32.4 and
                        // PackLen 400, the name is "P, 1.20, 32x400". Unpackaged products use Name
                        // and density and are priced per small weight unit.
                        if (e.Packaged)
                            displayName = $"{e.PackName}, {e.Density:f2}, {e.PackDiam:f0}x{e.PackLen:f0}";
                        else
                            displayName = String.Format("{0}, {1:f2}", e.Name, e.Density);

                        if (e.Packaged)
                            unit = currencyChar + "/" + StrResources.stItem;
                        else
                            unit = currencyChar + "/" + UnitsMgr.UnitStr(UnitType.WeightSmall);
                    }
                }
                else if (res is ISResource)
                {
                    var rsc = (ISResource)res;
                    displayName = rsc.PackName;
                    if (firedBlocks.ContainsKey(rsc.PackName))
                        continue;
                    firedBlocks.Add(rsc.PackName, rsc);
                    // Tie types 8 and 5 are priced per length unit, and every other tie type per
                    // item.
                    if (rsc.TieType == 8 || rsc.TieType == 5)
                        unit = currencyChar + "/" + UnitsMgr.UnitStr(UnitType.Length);
                    else
                        unit = currencyChar + "/" + StrResources.stItem;
                }
                else if (res is DrillResource)
                {
                    var rsc = (DrillResource)res;
                    displayName = String.Format("{0}, {1:f1}", rsc.Name, rsc.Diameter);
                    unit = currencyChar + "/" + UnitsMgr.UnitStr(UnitType.Length);
                    // Drill records are keyed by rounded diameter instead of GetRID, so 89.6
                    // becomes "DRILL 90". Drills whose diameters round alike share one record, and
                    // the first one's name and cost are kept.
                    id = $"DRILL {rsc.Diameter:F0}";
                }
                else if (res is ExtraResource || res is CustomResource)
                {
                    // Any other resource type keeps its Name and a bare currency unit.
                    unit = currencyChar + "/" + StrResources.stItem;
                }

                // Existing keys are never overwritten, so reloading resources keeps costs that
                // were already entered or loaded.
                if (!_Records.ContainsKey(id))
                    _Records.Add(id, new RMResourceCostRecord(id, displayName, res.Cost, unit));
            }
        }

        /// <summary>
        /// Save the class to a file
        /// </summary>
        /// <param name="filename">The file</param>
        public void SaveToFile(string filename)
        {
            try
            {
                // FileMode.Create truncates an existing file first, so an error partway through
                // writing leaves it incomplete.
                using (Stream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                {
                    SaveToStream(fs);
                    fs.Close();
                }
            }
            catch (Exception e)
            {
                // Write errors go to CheckWritingException and are not rethrown by this method.
                IOExceptionCheck.CheckWritingException(e, filename);
            }
        }

        private void SaveToStream(string filename)
        {
            SaveToStream(new XmlExtendedWriter(filename, UTF8Encoding.UTF8));
        }

        private void SaveToStream(Stream s)
        {
            SaveToStream(new XmlExtendedWriter(s, UTF8Encoding.UTF8));
        }

        private void SaveToStream(XmlExtendedWriter tw)
        {
            // This root name and the "RMResourceCostMgr" element name must match what
            // LoadFromStream reads, or saved files will not load back.
            tw.XmlRootName = "ResourceCostMgr";
            tw.Description = "Resource cost schema";
            tw.BeginDoc();
            tw.WriteValue("RMResourceCostMgr", this);
            tw.EndDoc();
            tw.Flush();
        }

        private void LoadFromStream(string filename)
        {
            LoadFromStream(new XmlExtendedReader(filename));
        }

        private void LoadFromStream(Stream s)
        {
            LoadFromStream(new XmlExtendedReader(s));
        }

        private void LoadFromStream(XmlExtendedReader tr)
        {
            tr.AddDefaultClasses(this.GetType().Assembly);
            tr.XmlRootName = "ResourceCostMgr";
            tr.BeginDoc();
            // Deserializes into a separate instance. AssignData then deep-copies its records into
            // this object, so callers holding this manager see the loaded data.
            var cdata = (RMResourceCostMgr)tr.ReadObjectValue("RMResourceCostMgr");
            tr.EndDoc();

            AssignData(cdata);
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Expects the reader to be an XmlExtendedReader. The records are read into a list and
            // then keyed by ResourceID, replacing the current dictionary.
            var tr = reader as XmlExtendedReader;

            var list = new List<RMResourceCostRecord>();

            tr.ReadList("Records", list);

            this._Records = list.ToDictionary(x => x.ResourceID, x => x);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var tw = writer as XmlExtendedWriter;
            // Only the record values are written, because the keys are rebuilt from ResourceID on
            // read.
            tw.WriteList("Records", this._Records.Values.ToList());
        }
        #endregion

        #region IClonable Members
        public void AssignData(object anObj)
        {
            AssignData(anObj, UndoManager.AssignDataType.Normal);
        }

        /// <summary>
        /// Assign data method
        /// </summary>
        /// <param name="anObj">An object (will be cast to the correct object)</param>
        /// <param name="assignType">Changed from "Complete", defines whether the assign should be complete or not.</param>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            // Throws ArgumentException for anything but an RMResourceCostMgr, including null.
            var mgr = anObj as RMResourceCostMgr;
            if (mgr == null)
                throw new ArgumentException("Attempted AssignData from non RMResourceCostMgr object");

            var reslist = mgr._Records.Values.ToList();
            // The records are deep-cloned so that editing costs in one manager does not change the
            // other's record objects.
            var list = CalnozaUtils.DeepCloneList(reslist);

            this._Records = list.ToDictionary(x => x.ResourceID, x => x);
        }

        /// <summary>
        /// Clone of this object
        /// </summary>
        /// <returns>A clone</returns>
        public object Clone()
        {
            // The clone is a fresh manager filled through AssignData, so it holds copies of the
            // records rather than the same objects.
            var dolly = new RMResourceCostMgr();
            dolly.AssignData(this);
            return dolly;
        }
        #endregion
    }
}
