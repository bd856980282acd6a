/*
 * Holds one site's identity, name, type, time zone, country code, optional coordinates, deletion
 * flag and timestamps in private fields behind plain get/set properties. It takes part in XML
 * serialisation through IXmlSerializable, with ReadXml and WriteXml going through the extended
 * reader and writer one named element per field. Clone makes a new empty instance and fills it
 * through AssignData, which is also the way to overwrite one site's data with another's.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Calnoza.Utils.IO;
using QuateLio;

namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// Site record serialised field by field through the extended XML reader and writer.
    /// </summary>
    [XSerializable]
    public class CosmosSite : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Guid.Empty until set, read from XML or copied in.
        /// </summary>
        private Guid _Id;
        private string _Name = null;
        private string _Type = null;
        private string _TimeZone = null;
        private string _CountryCode = null;
        /// <summary>
        /// Nullable so a site can have no coordinates; WriteXml passes the null to the writer as
        /// well.
        /// </summary>
        private double? _Latitude = null;
        private double? _Longitude = null;

        /// <summary>
        /// Only stored and serialised here; nothing in this class filters or hides deleted sites.
        /// </summary>
        private Boolean _IsDeleted = false;
        /// <summary>
        /// Both dates start at DateTime.MinValue and are never updated automatically when a
        /// property changes.
        /// </summary>
        private DateTime _DateModified;
        private DateTime _DateCreated;

        #region Constructor/Destructor
        /// <summary>
        /// Leaves every field at the defaults given above.
        /// </summary>
        public CosmosSite()
        {
        }
        #endregion

        #region PropertyDeclarations
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string TimeZone
        {
            get { return _TimeZone; }
            set { _TimeZone = value; }
        }

        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value; }
        }

        public double? Latitude
        {
            get { return _Latitude; }
            set { _Latitude = value; }
        }

        public double? Longitude
        {
            get { return _Longitude; }
            set { _Longitude = value; }
        }

        public Boolean IsDeleted
        {
            get { return _IsDeleted; }
            set { _IsDeleted = value; }
        }

        public DateTime DateModified
        {
            get { return _DateModified; }
            set { _DateModified = value; }
        }

        public DateTime DateCreated
        {
            get { return _DateCreated; }
            set { _DateCreated = value; }
        }
        #endregion

        public object Clone()
        {
            // The result is typed object, so callers must cast it back to CosmosSite.
            CosmosSite lRet = new CosmosSite();
            lRet.AssignData(this);
            return lRet;
        }

        #region Serialization
        public XmlSchema GetSchema()
        {
            // Returning null is permitted by IXmlSerializable and means no schema is supplied.
            return null;
        }

        /// <summary>
        /// The reader must be an XmlExtendedReader; the result of the cast is used without a null
        /// check. Missing text, flag and date elements keep their current values, passed in as the
        /// defaults.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xReader = reader as XmlExtendedReader;

            // Unlike the text fields, Id gets no current value as a default, so whatever ReadGuid
            // returns replaces it.
            _Id = xReader.ReadGuid("Id");
            _Name = xReader.ReadString("Name", _Name);
            _Type = xReader.ReadString("Type", _Type);
            _TimeZone = xReader.ReadString("TimeZone", _TimeZone);
            _CountryCode = xReader.ReadString("CountryCode", _CountryCode);
            // The coordinates likewise take no default, so the read result overwrites any values
            // set before reading.
            _Latitude = xReader.ReadNullableDouble("Latitude");
            _Longitude = xReader.ReadNullableDouble("Longitude");
            _IsDeleted = xReader.ReadBool("IsDeleted", _IsDeleted);
            _DateModified = xReader.ReadDateTime("DateModified", _DateModified);
            _DateCreated = xReader.ReadDateTime("DateCreated", _DateCreated);
        }

        /// <summary>
        /// The writer must likewise be an XmlExtendedWriter. Every field is written, nulls
        /// included, in the same order the reader reads them.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;

            // Writes the field values that ReadXml reads back, under matching element names, so a
            // round trip restores every field.
            xWriter.WriteValue("Id", _Id);
            xWriter.WriteValue("Name", _Name);
            xWriter.WriteValue("Type", _Type);
            xWriter.WriteValue("TimeZone", _TimeZone);
            xWriter.WriteValue("CountryCode", _CountryCode);
            xWriter.WriteValue("Latitude", _Latitude);
            xWriter.WriteValue("Longitude", _Longitude);
            xWriter.WriteValue("IsDeleted", _IsDeleted);
            xWriter.WriteValue("DateModified", _DateModified);
            xWriter.WriteValue("DateCreated", _DateCreated);
        }

        /// <summary>
        /// Copies every field, so a clone keeps the same Id as its source. Passing anything other
        /// than a CosmosSite throws.
        /// </summary>
        public void AssignData(Object anObj)
        {
            // The as cast turns both null and objects of other types into null, so both reach the
            // throw below.
            CosmosSite CosmosSiteObj = anObj as CosmosSite;

            if (CosmosSiteObj == null)
            {
                // Throws the base Exception type, so callers cannot catch this case by a narrower
                // exception type.
                throw new Exception("CosmosSite.AssignData anObj is not a CosmosSite");
            }

            // Strings are shared by reference, which cannot leak later changes between the two
            // sites because strings are immutable; the value-type fields are copied outright.
            _Id = CosmosSiteObj._Id;
            _Name = CosmosSiteObj._Name;
            _Type = CosmosSiteObj._Type;
            _TimeZone = CosmosSiteObj._TimeZone;
            _CountryCode = CosmosSiteObj._CountryCode;
            _Latitude = CosmosSiteObj._Latitude;
            _Longitude = CosmosSiteObj._Longitude;
            _IsDeleted = CosmosSiteObj._IsDeleted;
            _DateModified = CosmosSiteObj._DateModified;
            _DateCreated = CosmosSiteObj._DateCreated;
        }
        #endregion

    }
}
