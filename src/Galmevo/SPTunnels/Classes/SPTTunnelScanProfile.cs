/*
 * Holds one scanned tunnel cross-section, a list of 3D points with its offset, section type,
 * tunnel line offset and blast id, and supports XML save and load, copying and sorting. The copy
 * constructor and Clone both go through AssignData, so a new field must be added there as well as
 * in ReadXml and WriteXml to survive copying and saving. Sorting orders sections by Offset alone.
 */
using Calnoza.Utils.IO;
using Calnoza.Utils;
using static QuateLio.UndoManager;
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Classes
{
    [XSerializable]
    public class SPTTunnelScanProfile : IXmlSerializable, ICloneable, IComparable
    {
        // Must only be changed by assigning values
        private List<T3DVector> _Profile = new List<T3DVector>();
        private SPTTunnelScanProfileType _SectionType = SPTTunnelScanProfileType.None;
        private double _Offset;
        private double _TunnelLineOffset;
        private Guid _BlastGuid;

        public SPTTunnelScanProfile()
        {
        }

        public SPTTunnelScanProfile(double offset, List<T3DVector> section, SPTTunnelScanProfileType sectionType, double tunnelLineOffset, Guid blastGuid)
        {
            _Offset = offset;
            // The caller's list is kept by reference, not copied, so later changes the caller
            // makes to that list show up in this profile.
            _Profile = section;
            _SectionType = sectionType;
            _TunnelLineOffset = tunnelLineOffset;
            _BlastGuid = blastGuid;
        }

        // Copy constructor
        public SPTTunnelScanProfile(SPTTunnelScanProfile copyFrom)
        {
            AssignData(copyFrom);
        }

        public double Offset => _Offset;
        public double TunnelLineOffset => _TunnelLineOffset;
        public List<T3DVector> Profile => _Profile;
        public SPTTunnelScanProfileType SectionType => _SectionType;
        public Guid BlastGuid => _BlastGuid;

        public override string ToString()
        {
            // Shows only the offset with two decimals, so an offset of 5 prints as "5.00".
            return _Offset.ToString("f2");
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var item = reader as XmlExtendedReader;

            // Elements are read in the same order and under the same names that WriteXml writes
            // them.
            _Offset = item.ReadDouble("Offset", _Offset);
            item.ReadList("Profile", _Profile);
            _TunnelLineOffset = item.ReadDouble("TunnelLineOffset", _TunnelLineOffset);
            _BlastGuid = item.ReadGuid("BlastGuid");
            _SectionType = (SPTTunnelScanProfileType)item.ReadEnum("SectionType", typeof(SPTTunnelScanProfileType));
        }

        public void WriteXml(XmlWriter writer)
        {
            var item = writer as XmlExtendedWriter;

            item.WriteValue("Offset", _Offset);
            item.WriteList("Profile", _Profile);
            item.WriteValue("TunnelLineOffset", _TunnelLineOffset);
            item.WriteValue("BlastGuid", _BlastGuid);
            item.WriteValue("SectionType", _SectionType);
        }

        #endregion

        #region ICloneable Members

        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        public void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is SPTTunnelScanProfile theObj)) throw new ArgumentException("Attempted AssignData from non SPTTunnelScanProfile object");

            _Offset = theObj._Offset;
            // The point list goes through CalnozaUtils.DeepCloneList instead of taking the source
            // reference, unlike the constructor that accepts a list.
            _Profile = CalnozaUtils.DeepCloneList<T3DVector>(theObj._Profile);
            _SectionType = theObj._SectionType;
            _TunnelLineOffset = theObj._TunnelLineOffset;
            _BlastGuid = theObj._BlastGuid;
        }

        public object Clone()
        {
            var copy = new SPTTunnelScanProfile();
            // Starts from an empty profile so that AssignData fills all five fields from this one.
            copy.AssignData(this);

            return copy;
        }

        public int CompareTo(object obj)
        {
            // Sorting a list of profiles orders them by ascending Offset: offsets 2.5 and 1.0
            // compare as positive, so 1.0 comes first.
            return _Offset.CompareTo((obj as SPTTunnelScanProfile)._Offset); // Compare based on Offset
        }

        #endregion
    }
}
