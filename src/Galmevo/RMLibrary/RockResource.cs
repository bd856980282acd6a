/*
 * Adds three rock values to BaseResource and includes them in the base XML reading, writing and
 * copying. It also gives the resource its ROCK identifiers for lookups and editing.
 * RMRockClass.FromResource turns one of these into a rock template.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Rock resource of type "ROCK", as older files hold it in geology layers; the rock library
    /// now keeps rock templates (RMRockClass) made from it.
    /// </summary>
    [XSerializable]
    public class RockResource : BaseResource, IXmlSerializable
    {
        public RockResource()
        {
            // Type code of this resource; GetRID and GetEditStr write the same word literally.
            _ResType = "ROCK";
        }

        /// <summary>Rock density in t/m³.</summary>
        public double Density { get; set; }

        /// <summary>Young's modulus in GPa.</summary>
        public double YoungsModulus { get; set; }

        /// <summary>Uniaxial compressive strength in MPa.</summary>
        public double CompressiveStrength { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader r = reader as XmlExtendedReader;
            // Fields missing from the file read as 0.0.
            Density = r.ReadDouble("Density", 0.0);
            YoungsModulus = r.ReadDouble("YoungsModulus", 0.0);
            CompressiveStrength = r.ReadDouble("CompressiveStrength", 0.0);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("Density", Density);
            w.WriteValue("YoungsModulus", YoungsModulus);
            w.WriteValue("CompressiveStrength", CompressiveStrength);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            // Throws before anything is copied, so a wrong type leaves this object unchanged.
            RockResource v = anObj as RockResource;
            if (v == null)
                throw new ArgumentException("Attempted AssignData from non RockResource object");
            base.AssignData(anObj, assignType);
            Density = v.Density;
            YoungsModulus = v.YoungsModulus;
            CompressiveStrength = v.CompressiveStrength;
        }

        public override object Clone()
        {
            // Copies through AssignData with the default AssignDataType, so the clone gets the
            // base fields as well as the three rock values.
            RockResource clone = new RockResource();
            clone.AssignData(this, default(AssignDataType));
            return clone;
        }

        public override string GetRID()
        {
            // Key made of type, source and name; for example, source AUS and name Granite give
            // ROCK,AUS,Granite.
            return "ROCK," + Source + "," + Name;
        }

        public override string GetGRID()
        {
            // Empty when there is no CosmosID.
            return CosmosID.HasValue ? CosmosID.Value.ToString() : "";
        }

        public override string GetEditStr()
        {
            // The same three parts as GetRID, separated by tabs.
            return string.Format("{0}\t{1}\t{2}", "ROCK", Source, Name);
        }
    }
}
