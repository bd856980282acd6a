/*
 * Stores the quality figures measured at one tunnel offset (underbreak, overbreak and smoothness)
 * together with the two section types they relate, and supports XML save and load, copying and
 * ordering by offset. Only the three figures can be changed after construction; offset and both
 * section types come from the constructor, AssignData or ReadXml. The copy constructor and Clone
 * both rely on AssignData, so any new field needs adding there as well as in both XML methods.
 */
using System;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using Galmevo.EVLibrary;
using Calnoza.Utils;

namespace Galmevo.SPTunnels.Classes
{
    public class SPTTunnelScanProfileMetric : IXmlSerializable, ICloneable, IComparable
    {
        // Must only be changed by assigning values
        private double _Offset;
        private double _Underbreak;
        private double _Overbreak;
        private double _Smoothness;
        /// <summary>
        /// The two section types are stored separately, and nothing here checks how they relate to
        /// each other.
        /// </summary>
        private SPTTunnelScanProfileType _SectionType1;
        private SPTTunnelScanProfileType _SectionType2;

        public SPTTunnelScanProfileMetric()
        {
        }

        /// <summary>
        /// Leaves Underbreak, Overbreak and Smoothness at 0 until they are set through their
        /// properties.
        /// </summary>
        public SPTTunnelScanProfileMetric(double offset, SPTTunnelScanProfileType sectionType1, SPTTunnelScanProfileType sectionType2)
        {
            _Offset = offset;
            _SectionType1 = sectionType1;
            _SectionType2 = sectionType2;
        }

        // Copy constructor
        public SPTTunnelScanProfileMetric(SPTTunnelScanProfileMetric copyFrom)
        {
            AssignData(copyFrom);
        }

        public double Offset => _Offset;
        public double Underbreak { get => _Underbreak; set => _Underbreak = value; }
        public double Overbreak { get => _Overbreak; set => _Overbreak = value; }
        public double Smoothness { get => _Smoothness; set => _Smoothness = value; }
        public SPTTunnelScanProfileType SectionType1 => _SectionType1;
        public SPTTunnelScanProfileType SectionType2 => _SectionType2;

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var item = reader as XmlExtendedReader;

            // Reads the six values in the same order and under the same element names that
            // WriteXml uses.
            _Offset = item.ReadDouble("Offset", _Offset);
            _Underbreak = item.ReadDouble("Underbreak", _Underbreak);
            _Overbreak = item.ReadDouble("Overbreak", _Overbreak);
            _Smoothness = item.ReadDouble("Smoothness", _Smoothness);
            _SectionType1 = (SPTTunnelScanProfileType)item.ReadEnum("SectionType1", typeof(SPTTunnelScanProfileType));
            _SectionType2 = (SPTTunnelScanProfileType)item.ReadEnum("SectionType2", typeof(SPTTunnelScanProfileType));
        }

        public void WriteXml(XmlWriter writer)
        {
            var item = writer as XmlExtendedWriter;

            item.WriteValue("Offset", _Offset);
            item.WriteValue("Underbreak", _Underbreak);
            item.WriteValue("Overbreak", _Overbreak);
            item.WriteValue("Smoothness", _Smoothness);
            item.WriteValue("SectionType1", _SectionType1);
            item.WriteValue("SectionType2", _SectionType2);
        }

        #endregion

        #region ICloneable Members

        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        public void AssignData(object anObj, AssignDataType assignType)
        {
            // Throws for any object that is not a metric, so no field is changed in that case.
            if (!(anObj is SPTTunnelScanProfileMetric theObj)) throw new ArgumentException("Attempted AssignData from non SPTTunnelScanProfileMetric object");

            // All six fields are plain values, so the copy shares nothing with the source.
            _Offset = theObj._Offset;
            _Underbreak = theObj._Underbreak;
            _Overbreak = theObj._Overbreak;
            _Smoothness = theObj._Smoothness;
            _SectionType1 = theObj._SectionType1;
            _SectionType2 = theObj._SectionType2;
        }

        public object Clone()
        {
            var copy = new SPTTunnelScanProfileMetric();
            // Starts from an empty metric and fills it through AssignData.
            copy.AssignData(this);

            return copy;
        }

        public int CompareTo(object obj)
        {
            // Orders metrics by ascending Offset only; two metrics at the same offset compare as 0
            // whatever their figures.
            return _Offset.CompareTo((obj as SPTTunnelScanProfileMetric)._Offset); // Compare based on Offset
        }
        #endregion

    }
}
