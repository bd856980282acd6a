/*
 * Holds one domain's identity, elevation limits, boundary points and modelling locations, filled
 * either from an AvmDomainDetail or from XML. SetFromAvmDomainDetail decodes the detail's boundary
 * bytes as UTF-8 text and passes them to ParseDomainBounds, then rebuilds the location list from
 * the detail's non-deleted locations. Clone goes through AssignData, which deep-copies both lists
 * so a copy shares neither list with its source. ReadXml and WriteXml use matching element names,
 * with the locations stored under "POIData".
 */
using Cosmos.Avm.Model;
using Calnoza.Utils;
using Galmevo.EVLibrary;
using static QuateLio.UndoManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using System.Globalization;

namespace Galmevo.SPCommon.AVM
{
    /// <summary>
    /// SP representation of an AVM domain and everything that goes with it. 
    /// </summary>
    [XSerializable]
    public class AvmDomain : IXmlSerializable, ICloneable
    {
        private Guid? _Id;
        private Guid? _SiteId;
        private string _Name = "";
        private string _Description = "";
        private List<T3DVector> _Boundary = new List<T3DVector>();
        /// <summary>
        /// Both limits start at 0 rather than null, so a domain made with the parameterless
        /// constructor reports a zero range until a detail or XML sets them.
        /// </summary>
        private double? _ElevLimitMin = 0;
        private double? _ElevLimitMax = 0;

        private List<AvmModellingLocation> _ModellingLocations = new List<AvmModellingLocation>();
        public AvmDomain()
        {

        }

        public Guid? Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        public Guid? SiteId
        {
            get { return _SiteId; }
            set { _SiteId = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// There is only a getter, so callers change the points by editing this list in place.
        /// AssignData swaps in a new list, so a reference taken before that call keeps pointing at
        /// the old points.
        /// </summary>
        public List<T3DVector> Boundary
        {
            get { return _Boundary; }
        }

        public double? ElevLimitMin
        {
            get { return _ElevLimitMin; }
            set { _ElevLimitMin = value; }
        }

        public double? ElevLimitMax
        {
            get { return _ElevLimitMax; }
            set { _ElevLimitMax = value; }
        }

        public List<AvmModellingLocation> ModellingLocations
        {
            get { return _ModellingLocations; }
        }

        public static AvmDomain CreateFromAvmDomain(AvmDomainDetail domain)
        {
            AvmDomain newDomain = new AvmDomain();
            newDomain.SetFromAvmDomainDetail(domain);
            return newDomain;
        }

        public void SetFromAvmDomainDetail(AvmDomainDetail domain)
        {
            _Description = domain.Description;
            _Id = domain.Id;
            _Name = domain.Name;
            _SiteId = domain.SiteId;
            _ElevLimitMin = domain.ElevationMin;
            _ElevLimitMax = domain.ElevationMax;

            // The list is cleared before the null check, so a detail without boundary bytes leaves
            // no points rather than the previous ones. An empty byte array decodes to an empty
            // string, which ParseDomainBounds rejects with ArgumentException.
            _Boundary.Clear();
            if (domain.Boundary != null) {
                ParseDomainBounds(System.Text.Encoding.UTF8.GetString(domain.Boundary));
            }
            // Locations flagged IsDeleted in the detail are dropped here, so they never reach this
            // list or the XML.
            _ModellingLocations.Clear();
            foreach (AvmModellingLocationDetail locationDetails in domain.Locations.Where(x => !x.IsDeleted)) {
                _ModellingLocations.Add(AvmModellingLocation.CreateFromAvmModellingLocation(locationDetails));
            }
        }

        // Parses the bounds of the domain stored in Avm as a string of CSV in the format
        //  X Y Z
        // e.g.
        //  0.0, 360, 407.8
        //  7.23, 447.1, 407.8
        //  129.5, 359.42, 408.0
        //  123.73, 272.24, 408.0
        //  0.0, 272.24, 407.8
        public void ParseDomainBounds(string boundsCSV)
        {
            if (string.IsNullOrWhiteSpace(boundsCSV)) {
                throw new ArgumentException("Bounds CSV string is null or empty");
            }
            // Space, tab and comma all split values, and RemoveEmptyEntries drops the blanks
            // between them, so "0.0, 360, 407.8" and "0.0 360 407.8" both give three tokens. A
            // comma used as a decimal mark is split too: "7,23 447 407" gives X=7, Y=23, Z=447.
            char[] separator = new char[] { ' ', '\t', ',' };
            CultureInfo invCulture = CultureInfo.InvariantCulture;
            // From here on the old points are gone, so if a later line fails, the points parsed
            // from earlier lines stay in _Boundary.
            _Boundary.Clear();
            StringReader boundReader = new StringReader(boundsCSV);
            string boundline = boundReader.ReadLine();
            int lineCount = 1;

            while (boundline != null) {
                string[] values = boundline.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length < 3) {
                    throw new InvalidDataException($"BoundDomainBounds invalid format in line {lineCount} with \"{boundline}\"");
                }
                // Invariant culture reads '.' as the decimal mark on every locale, so "7.23,
                // 447.1, 407.8" adds X=7.23, Y=447.1, Z=407.8. A token that is not a number makes
                // double.Parse throw FormatException.
                _Boundary.Add(
                    new T3DVector() {
                        X = double.Parse(values[0], invCulture),
                        Y = double.Parse(values[1], invCulture),
                        Z = double.Parse(values[2], invCulture)
                    });
                boundline = boundReader.ReadLine();
                lineCount++;
            }
        }

        public void AssignData(object anObj, AssignDataType assignType)
        {
            AvmDomain anAvmDomain = anObj as AvmDomain;
            if (anAvmDomain == null)
            {
                throw new ArgumentException("AssignData anObj is not a AvmDomain");
            }

            // Scalars are copied by value, and the two lists below are replaced by deep clones, so
            // editing a clone's boundary or locations leaves the source untouched.
            _Id = anAvmDomain._Id;
            _SiteId = anAvmDomain._SiteId;
            _Name = anAvmDomain._Name;

            _Description = anAvmDomain._Description;
            _ElevLimitMin = anAvmDomain._ElevLimitMin;
            _ElevLimitMax = anAvmDomain._ElevLimitMax;
            _Boundary = CalnozaUtils.DeepCloneList(anAvmDomain._Boundary);
            _ModellingLocations = CalnozaUtils.DeepCloneList(anAvmDomain._ModellingLocations);
        }

        public object Clone()
        {
            AvmDomain anClone = new AvmDomain();

            anClone.AssignData(this, AssignDataType.Clone);
            return anClone;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader, since the as-cast yields null for any other
            // XmlReader. Each element name matches the one WriteXml writes, so renaming one side
            // alone breaks round-tripping.
            XmlExtendedReader anXmlReader = reader as XmlExtendedReader;

            _Id = anXmlReader.ReadNullableGuid("Id");
            _SiteId = anXmlReader.ReadNullableGuid("SiteId");
            _Name = anXmlReader.ReadString("Name", _Name);
            _Description = anXmlReader.ReadString("Description", _Description);
            _ElevLimitMin = anXmlReader.ReadNullableDouble("ElevLimitMin");
            _ElevLimitMax = anXmlReader.ReadNullableDouble("ElevLimitMax");

            anXmlReader.ReadList("Boundary", _Boundary);
            anXmlReader.ReadList("POIData", _ModellingLocations);
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter anXmlWriter = writer as XmlExtendedWriter;

            anXmlWriter.WriteValue("Id", _Id);
            anXmlWriter.WriteValue("SiteId", _SiteId);
            anXmlWriter.WriteValue("Name", _Name);
            anXmlWriter.WriteValue("Description", _Description);
            anXmlWriter.WriteValue("ElevLimitMin", _ElevLimitMin);
            anXmlWriter.WriteValue("ElevLimitMax", _ElevLimitMax);

            anXmlWriter.WriteList("Boundary", _Boundary);
            anXmlWriter.WriteList("POIData", _ModellingLocations);
        }
    }
}
