using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// One measured sieve point: a mesh size and the percentage of material passing it. Lists of
    /// these are the calibration data of a rock or base case and the input of the curve fits.
    /// </summary>
    [XSerializable]
    public class FragmentationPair : IXmlSerializable, ICloneable
    {
        public FragmentationPair()
        {
        }

        public FragmentationPair(double meshSize, double percentPassing)
        {
            MeshSize = meshSize;
            PercentPassing = percentPassing;
        }

        public double MeshSize { get; set; }

        public double PercentPassing { get; set; }

        public XmlSchema GetSchema() { return null; }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;
            MeshSize = r.ReadDouble("MeshSize", 0.0);
            PercentPassing = r.ReadDouble("PercentPassing", 0.0);
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("MeshSize", MeshSize);
            w.WriteValue("PercentPassing", PercentPassing);
        }

        public object Clone()
        {
            return new FragmentationPair(MeshSize, PercentPassing);
        }
    }
}
