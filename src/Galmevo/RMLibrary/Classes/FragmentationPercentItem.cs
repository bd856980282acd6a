/*
 * Holds one curve point, made of an id, a mesh size and a percent passing. It can be copied
 * through Clone and AssignData and stored through the Calnoza XML extended reader and writer.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Calnoza.Utils;
using Calnoza.Utils.IO;

namespace Galmevo.RMLibrary.Classes
{
    [XSerializable()]
    public class FragmentationPercentItem : IXmlSerializable, ICloneable
    {
        private string _Id;
        private double _MeshSize;
        private double _Passing;

        public FragmentationPercentItem()
        {
        }

        public FragmentationPercentItem(string id, double meshsize, double passing)
        {
            _Id = id;
            _MeshSize = meshsize;
            _Passing = passing;
        }

        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public double MeshSize
        {
            get { return _MeshSize; }
            set { _MeshSize = value; }
        }

        public double Passing
        {
            get { return _Passing; }
            set { _Passing = value; }
        }

        public object Clone()
        {
            FragmentationPercentItem clone = new FragmentationPercentItem();
            // Clone builds an empty item and copies every field through AssignData, so any new
            // field must be added there too.
            clone.AssignData(this);
            return clone;
        }

        public void AssignData(object anObj)
        {
            // The `is` test is also false for null, so a null argument throws ArgumentException
            // here.
            if (!(anObj is FragmentationPercentItem))
                throw new ArgumentException("FragmentationResultClass.AssignData() argument is not a FragmentationResultClass object");

            FragmentationPercentItem obj = anObj as FragmentationPercentItem;

            this._Id = obj._Id;
            this._MeshSize = obj._MeshSize;
            this._Passing = obj._Passing;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema() { return null; }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Both ReadXml and WriteXml cast with `as` and then call extended methods, so they
            // work only with XmlExtendedReader and XmlExtendedWriter instances.
            XmlExtendedReader r = reader as XmlExtendedReader;
            this._Id = r.ReadString("Id", this._Id);
            this._MeshSize = r.ReadDouble("MeshSize", this._MeshSize);
            this._Passing = r.ReadDouble("Passing", this._Passing);

        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("Id", this._Id);
            w.WriteValue("MeshSize", this._MeshSize);
            w.WriteValue("Passing", this._Passing);
        }
        #endregion
    }
}
