#region Using directives

using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// Class for holding summary of a blast
    /// </summary>
    [XSerializable]
    public class BlastSummary : IXmlSerializable, IComparable
    {
        public System.Guid _Guid = Guid.Empty;
        public string _Name = "";
        public List<T3DVector> _Profile = new List<T3DVector>();
        public SPTBlastCoordinates _Coordinates;
        /// <summary>
        /// Defaults to 1.0, which a summary read from XML that does not hold it keeps.
        /// </summary>
        public double _ScanHeightFromFloor = 1.0;
        public string _RoundType = "";
        #region Public Methods (incl. Constructors)
        /// <summary>
        /// Empty constructor
        /// </summary>
        public BlastSummary()
        {
        }

        /// <summary>
        /// Convert from a blast to a BlastSummary
        /// </summary>
        public BlastSummary(SPTBlast blast)
            : this(blast.BlastHeader.Guid, blast.FileHeader.Title, blast.Profile, blast.BlastCoordinates, blast.RoundType, blast.UserSettings.ScanHeightFromFloor) {}

        public BlastSummary(Guid guid, string name, TunnelProfileObject profile, SPTBlastCoordinates coordinates, string roundType, double scanHeightFromFloor)
        {
            _Guid = guid;
            _Name = name;
            if (profile != null)
                _Profile.AddRange(profile.CoordsList);
            // Throws if coordinates are null. A null profile leaves an empty list.
            _Coordinates = (SPTBlastCoordinates)coordinates.Clone();
            _RoundType = roundType;
            _ScanHeightFromFloor = scanHeightFromFloor;

        }

        /// <summary>
        /// Serializable interface member - not used
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read from an xml format
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            var xmlreader = reader as XmlExtendedReader;
            // The order here must match WriteXml.
            _Guid = xmlreader.ReadGuid("Guid");
            _Name = xmlreader.ReadString("Name", _Name);
            xmlreader.ReadList("Profile", _Profile);
            _Coordinates = (SPTBlastCoordinates)xmlreader.ReadObjectValue("Coordinates");
            _RoundType = xmlreader.ReadString("RoundType", _RoundType);
            _ScanHeightFromFloor = xmlreader.ReadDouble("ScanHeightFromFloor", _ScanHeightFromFloor);
        }

        /// <summary>
        /// Write to an xml format
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var xmlwriter = writer as XmlExtendedWriter;
            xmlwriter.WriteValue("Guid", _Guid);
            xmlwriter.WriteValue("Name", _Name);
            xmlwriter.WriteList("Profile", _Profile);
            xmlwriter.WriteValue("Coordinates", _Coordinates);
            xmlwriter.WriteValue("RoundType", _RoundType);
            xmlwriter.WriteValue("ScanHeightFromFloor", _ScanHeightFromFloor);
        }

        /// <summary>
        /// ToString()
        /// </summary>
        public override string ToString()
        {
            return _Name;
        }

        /// <summary>
        /// Update the summary data the blast provided
        /// </summary>
        public void UpdateFromBlast(SPTBlast blast)
        {
            // Can set _Coordinates to null. CompareTo then throws. A null profile leaves an empty
            // list.
            _Profile = blast.Profile == null ? new List<T3DVector>() : new List<T3DVector>(blast.Profile.CoordsList);
            _Coordinates = blast.BlastCoordinates == null ? null : (SPTBlastCoordinates)blast.BlastCoordinates.Clone();
            _RoundType = blast.RoundType;
            _ScanHeightFromFloor = blast.UserSettings.ScanHeightFromFloor;
        }

        /// <summary>
        /// Get the height of the profile
        /// </summary>
        /// <returns></returns>
        public double ProfileHeight()
        {
            // An empty profile has height 0. A single point also gives 0.
            if (_Profile.Count == 0) return 0;

            double min = double.MaxValue;
            double max = double.MinValue;
            foreach (var pt in _Profile)
            {
                min = Math.Min(min, pt.Y);
                max = Math.Max(max, pt.Y);
            }

            return max - min;
        }

        /// <summary>
        /// Calculate profile area
        /// </summary>
        public double ProfileArea()
        {
            return EVGeometricAlgor.Get2DArea(_Profile);
        }

        /// <summary>
        /// Sorting method based on location along line
        /// </summary>
        public int CompareTo(object obj)
        {
            // Orders summaries by distance along the line. Throws if obj is not a BlastSummary or
            // either side has null coordinates.
            return _Coordinates.DistanceAlongLine.CompareTo((obj as BlastSummary)._Coordinates.DistanceAlongLine);
        }
        #endregion
    }
}
