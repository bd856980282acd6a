/*
 * Holds one rock template's identity, physical properties and rock quality ratings, and reads and
 * writes it as XML through the extended XML reader and writer. FromFile and SaveToFile wrap a
 * single value named Rock in a RockClass root, and the serializer calls ReadXml and WriteXml for
 * the fields. A fresh object starts with a new GlobalId and default values, and ReadXml keeps
 * those defaults for any numeric field a file lacks. Clone makes the independent copies that the
 * rock manager form edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// A rock template of the rock library: the rock properties and rock quality ratings that the
    /// fragmentation base case reads. Each template is kept in its own XML file.
    /// </summary>
    [XSerializable]
    public class RMRockClass : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Root element name set on both the reader and the writer, so a saved file is read back
        /// under the same root.
        /// </summary>
        private const string ROOT_NAME = "RockClass";

        /// <summary>
        /// Every new template gets a new GlobalId. The numbers here are the values that a file or
        /// FromResource leaves untouched, such as JointSpacing 0.5 m. RQJointPlaneAngle,
        /// RQJointPlaneTransparency and CorrectionFactor keep their default of 0.
        /// </summary>
        public RMRockClass()
        {
            GlobalId = Guid.NewGuid();
            Name = "";
            Description = "";
            RockDensity = 2.6;
            YoungsModulus = 30;
            CompressiveStrength = 100;
            InSituBlockSize = 2;
            JointSpacing = 0.5;
            RQRockMassType = 1;
        }

        /// <summary>
        /// Identity of the template. It survives Clone and renaming, and the rock manager form
        /// matches edited copies on it.
        /// </summary>
        public Guid GlobalId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>Rock density in t/m³.</summary>
        public double RockDensity { get; set; }

        /// <summary>Young's modulus in GPa.</summary>
        public double YoungsModulus { get; set; }

        /// <summary>Uniaxial compressive strength in MPa.</summary>
        public double CompressiveStrength { get; set; }

        /// <summary>In-situ block size in m.</summary>
        public double InSituBlockSize { get; set; }

        /// <summary>Joint plane spacing in m.</summary>
        public double JointSpacing { get; set; }

        /// <summary>Rock mass description: 0 powdery/friable, 1 blocky (jointed), 2 totally massive.</summary>
        public int RQRockMassType { get; set; }

        /// <summary>Joint plane angle to the face: 0 into the face, 1 perpendicular, 2 away from the face.</summary>
        public int RQJointPlaneAngle { get; set; }

        /// <summary>Joint condition: 0 tight, 1 relaxed, 2 gouge filled.</summary>
        public int RQJointPlaneTransparency { get; set; }

        /// <summary>Subtracted from the rock mass factor of the base case.</summary>
        public double CorrectionFactor { get; set; }

        /// <summary>
        /// List controls show this text for the object, for example in the rock manager's list.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Appends a labelled block of lines to the caller's list. Some labels differ from the
        /// property names, such as Density and JointCondition. String concatenation formats the
        /// numbers in the current culture.
        /// </summary>
        public void AddInformation(List<string> info)
        {
            info.Add("Rock-->");
            info.Add("Name=[" + Name + "]");
            info.Add("Density=" + RockDensity);
            info.Add("YoungsModulus=" + YoungsModulus);
            info.Add("CompressiveStrength=" + CompressiveStrength);
            info.Add("InSituBlockSize=" + InSituBlockSize);
            info.Add("JointSpacing=" + JointSpacing);
            info.Add("RockMassType=" + RQRockMassType);
            info.Add("JointPlaneAngle=" + RQJointPlaneAngle);
            info.Add("JointCondition=" + RQJointPlaneTransparency);
            info.Add("CorrectionFactor=" + CorrectionFactor);
        }

        /// <summary>A rock template from a rock resource of an older file.</summary>
        public static RMRockClass FromResource(RockResource res)
        {
            // Only name, density, Young's modulus and compressive strength come from the resource.
            // Everything else keeps the constructor defaults, and the template gets a new GlobalId
            // rather than anything taken from the resource.
            RMRockClass rock = new RMRockClass();
            rock.Name = res.Name;
            rock.RockDensity = res.Density;
            rock.YoungsModulus = res.YoungsModulus;
            rock.CompressiveStrength = res.CompressiveStrength;
            return rock;
        }

        public static RMRockClass FromFile(string fileName)
        {
            // Opens the file read-only while still letting others read it; a missing file makes
            // FileStream throw.
            using (Stream s = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XmlExtendedReader tr = new XmlExtendedReader(s);
                // The reader is given this assembly's classes before ReadObjectValue creates the
                // object named Rock.
                tr.AddDefaultClasses(typeof(RMRockClass).Assembly);
                tr.XmlRootName = ROOT_NAME;
                tr.BeginDoc();
                RMRockClass rock = (RMRockClass)tr.ReadObjectValue("Rock");
                tr.EndDoc();
                return rock;
            }
        }

        public void SaveToFile(string fileName)
        {
            // FileMode.Create overwrites an existing file of the same name.
            using (Stream s = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                XmlExtendedWriter tw = new XmlExtendedWriter(s, Encoding.UTF8);
                tw.XmlRootName = ROOT_NAME;
                tw.Description = "Rock template";
                tw.BeginDoc();
                tw.WriteValue("Rock", this);
                tw.EndDoc();
                // Flushes the writer before the using block closes the stream.
                tw.Flush();
            }
        }

        /// <summary>
        /// IXmlSerializable expects null here.
        /// </summary>
        public XmlSchema GetSchema() { return null; }

        /// <summary>
        /// Requires an XmlExtendedReader; any other reader leaves r null and the first read throws.
        /// Each numeric field falls back to its current value, which after the constructor is the
        /// default, so a file without JointSpacing reads it as 0.5.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;
            GlobalId = r.ReadGuid("GlobalId");
            Name = r.ReadString("Name", "");
            Description = r.ReadString("Description", "");
            RockDensity = r.ReadDouble("RockDensity", RockDensity);
            YoungsModulus = r.ReadDouble("YoungsModulus", YoungsModulus);
            CompressiveStrength = r.ReadDouble("CompressiveStrength", CompressiveStrength);
            InSituBlockSize = r.ReadDouble("InSituBlockSize", InSituBlockSize);
            JointSpacing = r.ReadDouble("JointSpacing", JointSpacing);
            RQRockMassType = r.ReadInt("RQRockMassType", RQRockMassType);
            RQJointPlaneAngle = r.ReadInt("RQJointPlaneAngle", RQJointPlaneAngle);
            RQJointPlaneTransparency = r.ReadInt("RQJointPlaneTransparency", RQJointPlaneTransparency);
            CorrectionFactor = r.ReadDouble("CorrectionFactor", CorrectionFactor);
        }

        /// <summary>
        /// Writes the same element names that ReadXml reads. A name changed in only one of the two
        /// methods is read back as its default.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("GlobalId", GlobalId);
            w.WriteValue("Name", Name);
            w.WriteValue("Description", Description);
            w.WriteValue("RockDensity", RockDensity);
            w.WriteValue("YoungsModulus", YoungsModulus);
            w.WriteValue("CompressiveStrength", CompressiveStrength);
            w.WriteValue("InSituBlockSize", InSituBlockSize);
            w.WriteValue("JointSpacing", JointSpacing);
            w.WriteValue("RQRockMassType", RQRockMassType);
            w.WriteValue("RQJointPlaneAngle", RQJointPlaneAngle);
            w.WriteValue("RQJointPlaneTransparency", RQJointPlaneTransparency);
            w.WriteValue("CorrectionFactor", CorrectionFactor);
        }

        /// <summary>
        /// A shallow copy is a full copy here, since every field is a value type or a string; the
        /// GlobalId is kept.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
