using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.RMLibrary.Properties;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.RMLibrary.Classes
{
    /// <summary>
    /// Resource Cost Manager - manages product cost
    /// </summary>
    [XSerializable]
    public class RMResourceCostMgr : IXmlSerializable
    {
        /// <summary>
        /// Gets the resource cost records
        /// </summary>
        /// <remarks>
        /// This will usually contain every record available</remarks>
        public Dictionary<string, RMResourceCostRecord> Records
        {
            // The live dictionary is returned, so callers who change it change this manager
            // directly.
            get { return _Records; }
        }
        private Dictionary<string, RMResourceCostRecord> _Records = new Dictionary<string, RMResourceCostRecord>();

        //----------------- Loading and Saving ------------------------------

        /// <summary>
        /// Load a Resource Cost Manager file from filename
        /// </summary>
        /// <param name="filename">The filename</param>
        /// <returns>The new resource cost manager or null</returns>
        public static RMResourceCostMgr LoadFromFile(string filename)
        {
            // On any failure the exception is passed to the reading check and null is returned, so
            // callers have to handle null.
            try
            {
                using (Stream aStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    RMResourceCostMgr aNew = new RMResourceCostMgr();
                    aNew.LoadFromStream(aStream);
                    return aNew;
                }
            }
            catch(Exception e)
            {
                IOExceptionCheck.CheckReadingException(e, filename);
            }
            return null;
        }

        /// <summary>
        /// Gets a cost from the consumption item
        /// Will use Resourcekey
        /// </summary>
        /// <param name="con">The consumption item</param>
        /// <returns>The cost</returns>
        public double GetCost(ConsumptionItem con)
        {
            // A resource key with no record costs zero, not an error.
            string aKey = con.ResourceKey;
            if (!_Records.ContainsKey(aKey))
            {
                return 0.0;
            }
            return _Records[aKey].Cost;
        }

        /// <summary>
        /// Assigns all the records from the IEnumerable collection
        /// Note: The Records dictionary KEY will be the ResourceID
        /// </summary>
        /// <param name="records">The records</param>
        public void SetValues(IEnumerable<RMResourceCostRecord> records)
        {
            // ToDictionary throws if two records share a ResourceID, or if a ResourceID is null.
            _Records = records.ToDictionary(x => { return x.ResourceID; }, x => { return x; });
        }

        /// <summary>
        /// Loads from a resource list
        /// </summary>
        /// <param name="resources"></param>
        public void LoadFromResources(IEnumerable<BaseResource> resources)
        {
            string aCurrency = UnitsMgr.CurrencySymbol;
            // An empty currency symbol falls back to "$" so the unit text is never just "/unit".
            if (aCurrency == "") aCurrency = "$";
            Dictionary<string, ISResource> aAmalgamatedISResources = new Dictionary<string, ISResource>();
            foreach (var r in resources)
            {
                string resourceDisplayName = r.Name;
                string aUnit = aCurrency;
                string aKey = r.GetGRID();
                if ((r as ExplResource) != null)
                {
                    if ((r as ExplResource).Primer)
                    {
                        resourceDisplayName = (r as ExplResource).PackName;
                        aUnit = aCurrency + @"/" + StrResources.stItem;
                    }
                    else
                    {
                        if ((r as ExplResource).Packaged)
                        {
                            resourceDisplayName = string.Format(@"{0}, {1:f2}, {2:f0}x{3:f0}", (r as ExplResource).PackName,
                                (r as ExplResource).Density, (r as ExplResource).PackDiam, (r as ExplResource).PackLen);
                        }
                        else
                        {
                            resourceDisplayName = string.Format(@"{0}, {1:f2}", (r as ExplResource).Name, (r as ExplResource).Density);
                        }
                        if ((r as ExplResource).Packaged) aUnit = aCurrency + @"/" + StrResources.stItem;
                        else aUnit = aCurrency + @"/" + UnitsMgr.UnitStr(UnitType.ProductWeight);
                    }
                }
                else if ((r as ISResource) != null)
                {
                    resourceDisplayName = (r as ISResource).PackName;

                    // IS resources are merged by PackName, so only the first resource with a given
                    // PackName gets a record, keyed by its own GRID.
                    if (aAmalgamatedISResources.ContainsKey((r as ISResource).PackName)) continue;
                    aAmalgamatedISResources.Add((r as ISResource).PackName, (r as ISResource));
                    
                    // Tie types 8 and 5, the same ones classed as cord and harness in the
                    // substitutions, are priced per length; all others are priced per item.
                    if ((r as ISResource).TieType == 8 || (r as ISResource).TieType == 5)
                    {
                        aUnit = aCurrency + @"/" + UnitsMgr.UnitStr(UnitType.Length);
                    }
                    else
                    {
                        aUnit = aCurrency + @"/" + StrResources.stItem;
                    }

                }
                else if ((r as DrillResource) != null)
                {
                    resourceDisplayName = string.Format(@"{0}, {1:f1}", r.Name, (r as DrillResource).Diameter);
                    aUnit = aCurrency + @"/" + UnitsMgr.UnitStr(UnitType.Length);
                    // Drills are keyed by diameter with no decimals, so 89.4 and 89.0 share the
                    // key "DRILL 89" and only the first one is kept.
                    aKey = string.Format("DRILL {0:F0}", (r as DrillResource).Diameter);
                }
                else if (r is ExtraResource || r is CustomResource)
                {
                    aUnit = aCurrency + @"/" + StrResources.stItem;
                }
                // Existing records are never overwritten, so costs that were already loaded take
                // priority over the resource costs.
                if (!_Records.ContainsKey(aKey))
                {
                    _Records.Add(aKey, new RMResourceCostRecord(aKey, resourceDisplayName, r.Cost, aUnit));
                }
            }
        }

        /// <summary>
        /// Saves this manager to filename
        /// </summary>
        /// <param name="filename">The filename</param>
        public void SaveToFile(string filename)
        {
            try
            {
                // FileMode.Create truncates any existing file.
                using (Stream aStream = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                {
                    SaveToStream(aStream);
                    aStream.Close();
                }
            }
            catch (Exception e)
            {
                IOExceptionCheck.CheckWritingException(e, filename);
            }
        }

        //------------------ Private -------------------

        /// <summary>
        /// Saves this manager to filename
        /// </summary>
        /// <param name="filename">The filename</param>
        private void SaveToStream(string filename)
        {
            SaveToStream(new XmlExtendedWriter(filename, Encoding.UTF8));
        }

        /// <summary>
        /// Save to a stream
        /// </summary>
        /// <param name="s">The stream</param>
        private void SaveToStream(Stream s)
        {
            SaveToStream(new XmlExtendedWriter(s, Encoding.UTF8));
        }

        /// <summary>
        /// Saves the product manager to aTextWriter
        /// </summary>
        /// <param name="tw"></param>
        private void SaveToStream(XmlExtendedWriter tw)
        {
            tw.XmlRootName = "ResourceCostMgr";
            tw.Description = "Resource cost schema";
            tw.BeginDoc();
            // The root name "ResourceCostMgr" and the element name "RMResourceCostMgr" have to
            // match what LoadFromStream reads.
            tw.WriteValue("RMResourceCostMgr", this);
            tw.EndDoc();
            (tw as XmlWriter).Flush();
        }

        /// <summary>
        /// Reads the resource cost manager from filename
        /// </summary>
        /// <param name="filename">The UTF8 filename to read</param>
        private void LoadFromStream(string filename)
        {
            LoadFromStream(new XmlExtendedReader(filename));
        }

        /// <summary>
        /// Loads the resource cost manager from this stream
        /// </summary>
        /// <param name="s">The stream</param>
        private void LoadFromStream(Stream s)
        {
            LoadFromStream(new XmlExtendedReader(s));
        }

        /// <summary>
        /// Loads the Resource cost manager from this xml reader
        /// </summary>
        /// <param name="tr">The XML reader</param>
        private void LoadFromStream(XmlExtendedReader tr)
        {
            // Registers the classes from this assembly so the reader can construct the record
            // objects.
            tr.AddDefaultClasses(GetType().Assembly);
            tr.XmlRootName = "ResourceCostMgr";
            tr.BeginDoc();
            // The file is read into a separate instance and then deep-copied in, so the records
            // are replaced only after the whole read has succeeded.
            RMResourceCostMgr aValue = (RMResourceCostMgr)tr.ReadObjectValue("RMResourceCostMgr");
            tr.EndDoc();
            // ... and assign ...
            AssignData(aValue);
        }

        //------------------- IXmlSerializable -------------------------

        /// <summary>
        /// IXmlSerializable implementation
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        } 

        /// <summary>
        /// IXmlSerializable implementation
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            var tr = reader as XmlExtendedReader;
            var aList = new List<RMResourceCostRecord>();
            // Record elements are read under "Records", the same name that WriteXml writes.
            tr.ReadList(@"Records", aList);
            // Throws if the file holds duplicate ResourceIDs.
            _Records = aList.ToDictionary(x => { return x.ResourceID; }, x => { return x; });
        }

        /// <summary>
        /// IXmlSerializable implementation
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            var tw = writer as XmlExtendedWriter;
            tw.WriteList(@"Records", _Records.Values.ToList());
        }

        /// <summary>
        /// Assigns values from another resource cost manager
        /// </summary>
        /// <param name="anObj">The object to assign from</param>
        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        /// <summary>
        /// Assigns values from another resource cost manager
        /// </summary>
        /// <param name="anObj">The object to assign from</param>
        /// <param name="assignType">The type of assignment</param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            RMResourceCostMgr aValue = anObj as RMResourceCostMgr;
            if (aValue == null) throw new ArgumentException(@"Attempted AssignData from non RMResourceCostMgr object");
            // Records are cloned, so the two managers share no record objects afterwards;
            // assignType is not used.
            List<RMResourceCostRecord> aRecords = CalnozaUtils.DeepCloneList(aValue._Records.Values.ToList());
            _Records = aRecords.ToDictionary(x => { return x.ResourceID; }, x => { return x; });
        }

        /// <summary>
        /// Clones a deep copy of the RMResourceCostMgr record
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            RMResourceCostMgr aRecord = new RMResourceCostMgr();
            aRecord.AssignData(this, AssignDataType.Clone);
            return aRecord;
        }
    }
}
