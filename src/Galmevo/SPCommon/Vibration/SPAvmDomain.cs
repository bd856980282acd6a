/*
 * Holds one vibration domain: descriptive strings, an elevation range, a list of polygon vertices,
 * a list of points of interest, and two flags saying whether POIs and waveforms exist. An instance
 * is filled from a web-service detail item through CreateFromAvmDomain, which calls
 * SetFromAvmDomainDetail and then sets the flags. Copies come from Clone, which delegates to
 * AssignData and deep-clones both lists. The object is persisted through IXmlSerializable using
 * extended reader and writer types, with the same element names in both directions.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using static QuateLio.UndoManager;
using QuateLio.BlueBlisWebService;
using Calnoza.Utils;
using Newtonsoft.Json.Linq;

namespace Galmevo.SPCommon.Vibration
{
    [XSerializable]
    public class SPAvmDomain : IXmlSerializable, ICloneable
    {
        private string _Description = "";
        private string _GlobalID = "";
        private string _Name = "";
        private string _SiteId = "";
        private string _SiteName = "";
        private double _ElevLimitMin;
        private double _ElevLimitMax;
        /// <summary>
        /// Exposed only through a getter, but AssignData replaces this list with a new instance, so
        /// a reference a caller took earlier no longer reflects the object after an assign.
        /// </summary>
        private List<SPVibPointOfInterest> _POIData = new List<SPVibPointOfInterest>();
        private List<T3DVector> _Polygon = new List<T3DVector>();
        /// <summary>
        /// Set only by the factory, AssignData and ReadXml, never derived from POIData, so it can
        /// disagree with the list's actual count.
        /// </summary>
        private bool _HasPois;
        private bool _HasWaveforms;

        public SPAvmDomain()
        {
        }


        public string Description
        {
            set { _Description = value; }
            get { return _Description; }
        }
        public string GlobalID
        {
            set { _GlobalID = value; }
            get { return _GlobalID; }
        }
        public string Name
        {
            set { _Name = value; }
            get { return _Name; }
        }
        public string SiteId
        {
            set { _SiteId = value; }
            get { return _SiteId; }
        }
        public string SiteName
        {
            set { _SiteName = value; }
            get { return _SiteName; }
        }
        public double ElevLimitMin
        {
            get { return _ElevLimitMin; }
            set { _ElevLimitMin = value; }
        }
        public double ElevLimitMax
        {
            get { return _ElevLimitMax; }
            set { _ElevLimitMax = value; }
        }
        public List<SPVibPointOfInterest> POIData
        {
            get { return _POIData; }
        }
        public List<T3DVector> Polygon
        {
            get { return _Polygon; }
        }
        public bool HasPois
        {
            get { return _HasPois; }
        }
        public bool HasWaveforms
        {
            get { return _HasWaveforms; }
        }

        /// <summary>
        /// The flags are applied after SetFromAvmDomainDetail because that method copies no flag
        /// values.
        /// </summary>
        public static SPAvmDomain CreateFromAvmDomain(AVMDomainsDetailItem domain, bool hasPois, bool hasWaveforms)
        {
            SPAvmDomain newDomain = new SPAvmDomain();
            newDomain.SetFromAvmDomainDetail(domain);
            newDomain._HasPois = hasPois;
            newDomain._HasWaveforms = hasWaveforms;
            return newDomain;
        }

        /// <summary>
        /// Overwrites every scalar field and rebuilds both lists, and leaves HasPois and
        /// HasWaveforms unchanged. Each source coordinate's xField, yField and zField become one
        /// new T3DVector, so a three-vertex source polygon yields three vectors in the same order.
        /// </summary>
        public void SetFromAvmDomainDetail(AVMDomainsDetailItem domain)
        {
            _Description = domain._Description;
            _GlobalID = domain._GlobalID;
            _Name = domain._Name;
            _SiteId = domain._SiteId;
            _SiteName = domain._SiteName;
            _ElevLimitMin = domain._ElevLimitMin;
            _ElevLimitMax = domain._ElevLimitMax;

            // Clearing first lets the method be called repeatedly on one instance without vertices
            // or POIs piling up.
            _Polygon.Clear();
            foreach (var coord in domain._Polygon)
                _Polygon.Add(new T3DVector(coord.xField, coord.yField, coord.zField));

            _POIData.Clear();
            foreach (var poi in domain._POIData)
                _POIData.Add(SPVibPointOfInterest.CreateFromAvmPointOfInterest(poi));
        }

        /// <summary>
        /// A null argument also fails the "as" cast and raises ArgumentException. The lists are
        /// deep-cloned, so later edits to either object's POIs or polygon do not reach the other.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            SPAvmDomain obj = anObj as SPAvmDomain;
            if (obj == null)
            {
                throw new ArgumentException("AssignData anObj is not a SPAvmDomain");
            }
            _Description = obj._Description;
            _GlobalID = obj._GlobalID;
            _Name = obj._Name;
            _SiteId = obj._SiteId;
            _SiteName = obj._SiteName;
            _ElevLimitMin = obj._ElevLimitMin;
            _ElevLimitMax = obj._ElevLimitMax;
            _POIData = CalnozaUtils.DeepCloneList(obj._POIData);
            _Polygon = CalnozaUtils.DeepCloneList(obj._Polygon);
            _HasPois = obj._HasPois;
            _HasWaveforms = obj._HasWaveforms;
        }

        /// <summary>
        /// Clone copies only what AssignData copies, so any new field must be added there to
        /// survive cloning.
        /// </summary>
        public object Clone()
        {
            SPAvmDomain newDomain = new SPAvmDomain();
            newDomain.AssignData(this, AssignDataType.Clone);
            return newDomain;
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            // The cast through object yields null for any reader that is not an XmlExtendedReader,
            // so callers must supply that type or the next line throws.
            XmlExtendedReader r = (object)reader as XmlExtendedReader;
            // Each read passes the field's current value as its second argument, and the fields
            // are read in the same order WriteXml writes them.
            _Description = r.ReadString("Description", _Description);
            _GlobalID = r.ReadString("GlobalID", _GlobalID);
            _Name = r.ReadString("Name", _Name);
            _SiteId = r.ReadString("SiteId", _SiteId);
            _SiteName = r.ReadString("SiteName", _SiteName);
            _ElevLimitMin = r.ReadDouble("ElevLimitMin", _ElevLimitMin);
            _ElevLimitMax = r.ReadDouble("ElevLimitMax", _ElevLimitMax);
            // Items are read into the existing list instances rather than into new lists.
            r.ReadList("POIData", _POIData);
            r.ReadList("Polygon", _Polygon);
            _HasPois = r.ReadBool("HasPois", _HasPois);
            _HasWaveforms = r.ReadBool("HasWaveforms", _HasWaveforms);
        }
        public void WriteXml(XmlWriter writer)
        {
            // Element names and order here must stay in step with ReadXml when a field is added or
            // renamed.
            XmlExtendedWriter w = (object)writer as XmlExtendedWriter;
            w.WriteValue("Description", _Description);
            w.WriteValue("GlobalID", _GlobalID);
            w.WriteValue("Name", _Name);
            w.WriteValue("SiteId", _SiteId);
            w.WriteValue("SiteName", _SiteName);
            w.WriteValue("ElevLimitMin", _ElevLimitMin);
            w.WriteValue("ElevLimitMax", _ElevLimitMax);
            w.WriteList("POIData", _POIData);
            w.WriteList("Polygon", _Polygon);
            w.WriteValue("HasPois", _HasPois);
            w.WriteValue("HasWaveforms", _HasWaveforms);
        }
        #endregion
    }
}
