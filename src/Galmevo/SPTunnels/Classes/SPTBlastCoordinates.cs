#region Using directives

using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using QuateLio;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// Serializable object to keep track of the position in which a blast is on
    /// the tunnel line
    /// </summary>
    [XSerializable]
    public class SPTBlastCoordinates : IXmlSerializable, ICloneable
    {
        #region Private Instance Variables
        /// <summary>
        /// Copied by Clone, AssignData and AssignFromWorld, so no two instances share this vector.
        /// </summary>
        T3DVector _TunnelLineOffset = new T3DVector();
        double _Camber;
        double _DistanceAlongLine;
        #endregion
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public SPTBlastCoordinates()
        {
        }

        #region Public Properties
        /// <summary>
        /// Accessor for camber (angle about tunnel line changed -radians)
        /// </summary>
        public double Camber
        {
            get { return _Camber; }
            set { _Camber = value; }
        }

        /// <summary>
        /// Accessor for distance in from start of line to plane (metres)
        /// </summary>
        public double DistanceAlongLine
        {
            get { return _DistanceAlongLine; }
            set { _DistanceAlongLine = value; }
        }

        /// <summary>
        /// Accessor for the tunnel line offset from the line, where x is across the face
        /// </summary>
        public T3DVector TunnelLineOffset
        {
            get { return _TunnelLineOffset; }
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Serializable interface
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read from xml format
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var xmlreader = reader as XmlExtendedReader;

            // The current values are passed as defaults, so missing elements keep what was there
            // before.
            _Camber = xmlreader.ReadDouble("Camber", _Camber);
            _DistanceAlongLine = xmlreader.ReadDouble("DistanceAlongLine", _DistanceAlongLine);
            // A missing offset element keeps the current offset.
            var offset = (T3DVector)xmlreader.ReadObjectValue("TunnelLineOffset");
            if (offset != null)
                _TunnelLineOffset = offset;
        }

        /// <summary>
        /// Write an Xml version
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            var xmlwriter = writer as XmlExtendedWriter;

            xmlwriter.WriteValue("Camber", _Camber);
            xmlwriter.WriteValue("DistanceAlongLine", _DistanceAlongLine);
            xmlwriter.WriteValue("TunnelLineOffset", _TunnelLineOffset);
        }

        /// <summary>
        /// Clones the object and returns a copy of this object to the caller.
        /// Values are not changed, but they can be, so a 'deep' copy is used.
        /// </summary>
        /// <returns>A clone of the object as an instance of Object.</returns>
        public object Clone()
        {
            var clone = new SPTBlastCoordinates();
            clone.AssignData(this);

            return clone;
        }

        /// <summary>
        /// Assignment operator
        /// </summary>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            var a = anObj as SPTBlastCoordinates;
            if (a == null)
                throw new ArgumentException("Attempted AssignData from non SPTBlastCoordinates object");

            _Camber = a._Camber;
            _DistanceAlongLine = a._DistanceAlongLine;
            // Throws if the source offset is null.
            _TunnelLineOffset = (T3DVector)a._TunnelLineOffset.Clone();
        }

        /// <summary>
        /// Assignment operator
        /// </summary>
        public void AssignData(object anObj)
        {
            AssignData(anObj, UndoManager.AssignDataType.Clone);
        }

        /// <summary>
        /// Assign to/from the corresponding world coords object (changes compression method)
        /// </summary>
        public void AssignFromWorld(SPTWorldCoordinates world)
        {
            _Camber = world.Camber;
            _DistanceAlongLine = world.DistanceAlongLine;
            _TunnelLineOffset = (T3DVector)world.TunnelLineOffset.Clone();
        }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // The camber is converted to display angle units, but the distance and offsets are
            // shown as stored.
            return string.Format(strResources.stBlastCoordinates, _DistanceAlongLine, UnitsMgr.Convert(_Camber, UnitType.Angle), _TunnelLineOffset.X, _TunnelLineOffset.Y);
        }
        #endregion
    }
}
