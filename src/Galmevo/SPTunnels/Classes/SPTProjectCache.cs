/*
 * Holds the project's lists of blast, cut and profile summaries, plus two string-to-Guid lookups,
 * and serialises all five. ReadXml fills the lists, then rebuilds each lookup and assigns it to
 * RMResourceMgr.SharedCosmosIDLookup or SharedVariantIDLookup. Loading a cache therefore also
 * changes what RMResourceMgr's static members point to. Callers read and modify the lists directly
 * through the Blasts, Cuts and Profiles properties.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Galmevo.SPTunnels.Entities;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary;

namespace Galmevo.SPTunnels.Classes
{
    [XSerializable]
    public class SPTProjectCache : IXmlSerializable
    {
        private List<BlastSummary> _Blasts = new List<BlastSummary>();

        private List<SPTCutSummary> _Cuts = new List<SPTCutSummary>();

        private List<SPTProfileSummary> _Profiles = new List<SPTProfileSummary>();

        Dictionary<string, Guid> _OldRIDLookup = new Dictionary<string, Guid>();
        Dictionary<string, Guid> _OldRIDVariantLookup = new Dictionary<string, Guid>();

        public SPTProjectCache()
        {
        }

        public List<BlastSummary> Blasts => _Blasts;

        public List<SPTCutSummary> Cuts => _Cuts;

        public List<SPTProfileSummary> Profiles => _Profiles;

        /// <summary>
        /// Each list is replaced only when its incoming list is non-empty. For example, 3 blasts
        /// and 0 cuts replace the blasts and keep the existing cuts.
        /// </summary>
        public void CreateFromLegacy(List<BlastSummary> blasts, List<SPTCutSummary> cuts, List<SPTProfileSummary> profiles)
        {
            if (blasts.Count > 0)
            {
                _Blasts.Clear();
                _Blasts.AddRange(blasts);
            }
            if (cuts.Count > 0)
            {
                _Cuts.Clear();
                _Cuts.AddRange(cuts);
            }
            if (profiles.Count > 0)
            {
                _Profiles.Clear();
                _Profiles.AddRange(profiles);
            }
        }

        /// <summary>
        /// Only the three lists are emptied; the two lookups keep their entries.
        /// </summary>
        public void Clear()
        {
            _Blasts.Clear();
            _Cuts.Clear();
            _Profiles.Clear();
        }

        /// <summary>
        /// A linear scan that returns the first summary whose _Guid equals the argument, or null
        /// when there is none.
        /// </summary>
        public BlastSummary BlastSummaryByGuid(Guid guid)
        {
            foreach (BlastSummary blast in _Blasts)
            {
                if (blast._Guid.Equals(guid))
                {
                    return blast;
                }
            }
            return null;
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xReader = reader as XmlExtendedReader;

            xReader.ReadList("Blasts", _Blasts);
            xReader.ReadList("Cuts", _Cuts);
            xReader.ReadList("Profiles", _Profiles);
            // Emptied before reading so the lookup handed to RMResourceMgr holds only entries from
            // this document.
            _OldRIDLookup.Clear();
            xReader.ReadDictionary<string, Guid>("OldRidLookup", _OldRIDLookup);
            RMResourceMgr.SharedCosmosIDLookup = _OldRIDLookup;
            _OldRIDVariantLookup.Clear();
            xReader.ReadDictionary<string, Guid>("OldRidVariantLookup", _OldRIDVariantLookup);
            RMResourceMgr.SharedVariantIDLookup = _OldRIDVariantLookup;
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;

            xWriter.WriteList("Blasts", _Blasts);
            xWriter.WriteList("Cuts", _Cuts);
            xWriter.WriteList("Profiles", _Profiles);

            // These element names must match the ones ReadXml reads, including the OldRid
            // spelling.
            xWriter.WriteDictionary<string, Guid>("OldRidLookup", _OldRIDLookup);
            xWriter.WriteDictionary<string, Guid>("OldRidVariantLookup", _OldRIDVariantLookup);
        }
    }
}
