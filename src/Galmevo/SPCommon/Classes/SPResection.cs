using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Classes
{
    public class NewResectionReportData
    {
        public string _StationName;
        public T3DVector _StationLocation;
        public T3DVector _Estimate;
        public double _Residual;
    }

    /// <summary>
    /// Serializable version of the resection class
    /// </summary>
    [XSerializable]
    public class StreamableResection : IXmlSerializable, ICloneable
    {
        private readonly List<SPResectionPrimitive> _Primitives = new List<SPResectionPrimitive>();
        public List<SPResectionPrimitive> Primitives
        {
            get { return _Primitives; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public StreamableResection()
        {
        }

        /// <summary>
        /// Clone object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            StreamableResection newObj = new StreamableResection();
            newObj.AssignData(this);
            return newObj;
        }

        /// <summary>
        /// Copy all properties from the passed object to this
        /// </summary>
        public virtual void AssignData(object anObj)
        {
            StreamableResection obj = anObj as StreamableResection;
            if (obj == null)
                throw new ArgumentException("Attempted AssignData from non StreamableResection object");

            CalnozaUtils.DeepCopyList(_Primitives, obj._Primitives);
        }

        #region IXmlSerializable
        /// <summary>
        /// Get XmlSchema
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read the class from an XmlReader
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            xmlReader.ReadList("Primitives", _Primitives);
        }

        /// <summary>
        /// Write the classto an XmlWriter
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteList("Primitives", _Primitives);
        }
        #endregion

    }

    /// <summary>
    /// Triangle for resection calculation
    /// </summary>
    public class SPSolutionTriangle
    {
        private readonly T3DVector _P2;
        private readonly T3DVector _P3;
        private readonly double _SideAB;
        private readonly double _SideBC;
        private readonly double _SideCA;

        /// <summary>
        /// The missing vertex is at distance r1 from p2 and at distance r2 from p3. The side
        /// between p2 and p3 is measured in plan, as 2D.
        /// </summary>
        public SPSolutionTriangle(T3DVector p2, T3DVector p3, double r1, double r2)
        {
            _P2 = p2;
            _P3 = p3;
            _SideAB = r1;
            _SideBC = T3DVector.Distance2D(p2, p3);
            _SideCA = r2;
        }
        /// <summary>
        /// Find out the position of the missing vertex
        /// </summary>
        /// <param name="nearest">A state which point is prefered if the result is duplicate</param>
        /// <returns>Missing point of null if invalid triangle</returns>
        public T3DVector FindMissingVertex(T3DVector nearest)
        {
            T3DVector pos1, pos2;
            // The missing vertex lies where the circle of radius AB around P2 meets the circle of
            // radius CA around P3. There are usually two such points.
            EVGeometricAlgor.IntersectionTwoCircles2D(_P2, _SideAB, _P3, _SideCA, out pos1, out pos2);

            // A null first point means the circles do not meet, so no triangle exists for these
            // sides.
            if (pos1 == null)
                return null;
            // Of the two points, the one closer in plan to nearest is returned. On a tie pos2 is
            // returned.
            if (T3DVector.Distance2D(nearest, pos1) < T3DVector.Distance2D(nearest, pos2))
                return pos1;
            return pos2;
        }

        public bool TestGeometry()
        {
            // Law of cosines for the angle between sides BC and CA, which is the angle opposite
            // AB.
            double angA = Math.Acos((_SideBC * _SideBC + _SideCA * _SideCA - _SideAB * _SideAB) / (2 * _SideBC * _SideCA));

            // Returns true when the shape is poor: a side shorter than a tenth of another, or the
            // angle below 5 degrees. With BC=100, CA=80 and AB=5, AB < 8, so this gives true. A
            // NaN angle fails only its own test.
            return (_SideAB < _SideCA / 10 || _SideAB < _SideBC / 10 || angA < 5 * Math.PI / 180);
        }
    }

    /// <summary>
    /// Streamable unit holding all info about the resection
    /// </summary>
    [XSerializable]
    public class SPResectionPrimitive : IXmlSerializable, ICloneable
    {
        private string _Name = "";
        private bool _Disabled;
        private T3DVector _Station;
        private SurveyReading _Reading;
        private double _TargetHeight;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SPResectionPrimitive()
        {
        }

        /// <summary>
        /// initialising constructor
        /// </summary>
        public SPResectionPrimitive(T3DVector station, string name, SurveyReading reading, double targetHeight)
        {
            _Name = name;
            // The station and the reading are copied, so later changes to the caller's objects do
            // not affect this primitive.
            _Station = new T3DVector(station);
            _Reading = new SurveyReading(reading);
            _TargetHeight = targetHeight;
        }

        public bool Disabled
        {
            get { return _Disabled; }
            set { _Disabled = value; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public T3DVector Station
        {
            get { return _Station; }
        }

        public SurveyReading Reading
        {
            get { return _Reading; }
        }

        public double TargetHeight
        {
            get { return _TargetHeight; }
        }

        /// <summary>
        /// Set this object from a survey station
        /// </summary>
        /// <param name="station"></param>
        public void SetFromStation(SPSurveyStationClass station)
        {
            _Name = station.Name;
            // The coordinates are copied into a new vector, so this also works after the default
            // constructor, when _Station is null.
            _Station = new T3DVector(station.Coords);
            _TargetHeight = station.TargetHeight3;
        }

        /// <summary>
        /// Find the position of the station this measurement comes from
        /// </summary>
        /// <param name="instrumentHeight">Height of theodolite on tripod in metres</param>
        /// <param name="horizCorrection">Angle correction to </param>
        /// <returns>Null if nothing recorded</returns>
        public T3DVector GetStationEstimate(double instrumentHeight, double horizCorrection)
        {
            // Disabled is not checked here. Callers must skip disabled primitives themselves.
            if (_Reading == null)
                return null;
            PolarVector bearingBack = new PolarVector();
            // Calculate the height of the theodolite
            bearingBack.AssignStart(_Station);
            // Adding pi reverses the bearing, and pi minus the vertical angle mirrors the slope.
            // Together they trace the measured sight line from the target back to the instrument.
            bearingBack.AssignFromAngles(
                        _Reading.HorzAngle() + Math.PI + horizCorrection,
                        Math.PI - _Reading.VertAngle(),
                        _Reading.Length);

            T3DVector stationPos = bearingBack.GetEndPoint();
            // The Z value is corrected by target height minus instrument height. For example,
            // target 1.5 and instrument 1.6 lower Z by 0.1.
            stationPos.Z += (_TargetHeight - instrumentHeight);
            return stationPos;
        }

        public override string ToString()
        {
            return _Name;
        }

        #region IXmlSerializable
        /// <summary>
        /// Get XmlSchema - not used
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read class from XmlReader
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            // For Disabled, Name and TargetHeight the current values are passed as defaults, so
            // they are used when the element is absent.
            _Disabled = xmlReader.ReadBool("Disabled", _Disabled);
            _Name = xmlReader.ReadString("Name", _Name);
            _Station = (T3DVector)xmlReader.ReadObjectValue("Station");
            _Reading = (SurveyReading)xmlReader.ReadObjectValue("Reading");
            _TargetHeight = xmlReader.ReadDouble("TargetHeight", _TargetHeight);
        }

        /// <summary>
        /// Write class to XmlWriter
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteValue("Disabled", _Disabled);
            xmlWriter.WriteValue("Name", _Name);
            xmlWriter.WriteValue("Station", _Station);
            xmlWriter.WriteValue("Reading", _Reading);
            xmlWriter.WriteValue("TargetHeight", _TargetHeight);
        }

        /// <summary>
        /// Clone object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            SPResectionPrimitive newObj = new SPResectionPrimitive();
            newObj.AssignData(this, QuateLio.UndoManager.AssignDataType.Clone);
            return newObj;
        }
        #endregion

        public virtual void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            SPResectionPrimitive obj = anObj as SPResectionPrimitive;
            if (obj == null)
                throw new ArgumentException("Attempted AssignData from non SPResectionPrimitive object");

            _Disabled = obj._Disabled;
            _Name = obj._Name;
            // Station and Reading are cloned rather than shared. Station must be non-null in the
            // source; a null Reading stays null.
            _Station = (T3DVector)obj._Station.Clone();
            _Reading = obj._Reading == null ? null : (SurveyReading)obj._Reading.Clone();
            _TargetHeight = obj._TargetHeight;
        }
    }
}
