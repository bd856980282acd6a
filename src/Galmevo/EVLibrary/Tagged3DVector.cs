/*
 * A T3DVector that carries a DelPointID tag alongside its coordinates. The constructors and the
 * four-argument AssignValues set coordinates and tag together. Clone, AssignData and the XML
 * methods extend the base versions, so copies and saved data keep the tag.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    [XSerializable]
    public class Tagged3DVector : T3DVector, IXmlSerializable
    {
        private DelPointID _FieldID;

        public Tagged3DVector()
        {
        }

        public Tagged3DVector(double ax, double ay, double az, DelPointID id)
            : base(ax, ay, az)
        {
            _FieldID = id;
        }

        /// <summary>
        /// The tag comes from id, not from p, even when p is itself tagged.
        /// </summary>
        public Tagged3DVector(T3DVector p, DelPointID id)
        {
            AssignValues(p.X, p.Y, p.Z, id);
        }

        public Tagged3DVector(DelPointID id)
        {
            _FieldID = id;
        }

        public Tagged3DVector(Tagged3DVector p)
        {
            AssignValues(p.X, p.Y, p.Z, p._FieldID);
        }

        public DelPointID FieldID { get { return _FieldID; } set { _FieldID = value; } }

        public void AssignValues(double x, double y, double z, DelPointID id)
        {
            base.AssignValues(x, y, z);
            _FieldID = id;
        }

        #region IXmlSerializable Members

        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Explicit re-implementation: calls through IXmlSerializable arrive here, but a direct
        /// ReadXml call on the class runs the base virtual method, which reads only x, y and z.
        /// FieldID is read after the coordinates, matching the write order.
        /// </summary>
        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader xr = reader as XmlExtendedReader;
            _FieldID = (DelPointID)xr.ReadEnum("FieldID", typeof(DelPointID));
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            xw.WriteValue("FieldID", _FieldID);
        }

        #endregion

        // default implementations 
        public override object Clone()
        {
            Tagged3DVector v = new Tagged3DVector();
            v.AssignData(this, AssignDataType.Clone);
            return v;
        }

        /// <summary>
        /// Requires a Tagged3DVector source and throws otherwise. The one-argument AssignData
        /// inherited from the base forwards here, so it also rejects plain T3DVector values.
        /// </summary>
        public override void AssignData(object anObj, AssignDataType assignType)
        {
            Tagged3DVector pt = anObj as Tagged3DVector;

            if (pt == null)
                throw (new System.ArgumentException("Attempted AssignData from non Tagged3DVector object"));

            base.AssignData(pt, assignType);
            _FieldID = pt._FieldID;
        }
    }
}
