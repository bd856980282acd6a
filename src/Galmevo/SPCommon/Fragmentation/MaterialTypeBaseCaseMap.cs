using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.Fragmentation
{
    /// <summary>
    /// One row of the material type grid of the fragmentation map: a hole material type and the rock
    /// (a copy of the library rock chosen by its id) that the map uses for its holes.
    /// </summary>
    [XSerializable]
    public class MaterialTypeBaseCaseMap : IXmlSerializable, ICloneable
    {
        public int MaterialType { get; set; }
        public string MaterialTypeStr { get; set; } = "";
        public Guid RockId { get; set; }
        public RMRockClass Rock { get; set; }

        /// <summary>Takes a copy of the library rock, so later library edits reach the map only when asked.</summary>
        public void PopulateRock(RMRockClass rock)
        {
            RockId = rock.GlobalId;
            Rock = (RMRockClass)rock.Clone();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var r = (XmlExtendedReader)reader;
            r.ReadWrapper();
            MaterialType = r.ReadInt("MaterialType", MaterialType);
            MaterialTypeStr = r.ReadString("MaterialTypeStr", MaterialTypeStr);
            RockId = r.ReadGuid("RockId");
            Rock = (RMRockClass)r.ReadObjectValue("Rock");
            r.EndWrapper();
        }

        public void WriteXml(XmlWriter writer)
        {
            var w = (XmlExtendedWriter)writer;
            w.WriteWrapper("MaterialTypeBaseCaseMap");
            w.WriteValue("MaterialType", MaterialType);
            w.WriteValue("MaterialTypeStr", MaterialTypeStr);
            w.WriteValue("RockId", RockId);
            w.WriteValue("Rock", Rock);
            w.EndWrapper();
        }

        public object Clone()
        {
            return new MaterialTypeBaseCaseMap
            {
                MaterialType = MaterialType,
                MaterialTypeStr = MaterialTypeStr,
                RockId = RockId,
                Rock = (RMRockClass)Rock?.Clone()
            };
        }
    }
}
