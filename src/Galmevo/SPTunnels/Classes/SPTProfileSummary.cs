/*
 * A small record summarising one tunnel profile: its Guid, name, author, description and profile
 * type. It is built either from an SPTProfileOwner's file header or from explicit values, and it
 * round-trips through the extended XML reader and writer under the element names Guid, Name,
 * Author, Description and ProfileType. ToString returns the name, so any list or combo box showing
 * these objects shows profile names.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Galmevo.SPTunnels.Entities;
using Calnoza.Utils.IO;

namespace Galmevo.SPTunnels.Classes
{
    [XSerializable]
    public class SPTProfileSummary : IXmlSerializable
    {
        public Guid _Guid = Guid.Empty;

        public string _Name = "";

        public string _Author = "";

        public string _Description = "";

        public TunnelProfileObject.ProfileTypeEnum _ProfileType = TunnelProfileObject.ProfileTypeEnum.Custom;

        public SPTProfileSummary()
        {
        }

        /// <summary>
        /// Title, author and description come from the owner's FileHeader, and the type comes from
        /// the owner's FindProfileType.
        /// </summary>
        public SPTProfileSummary(SPTProfileOwner profile)
            : this(profile.Guid, profile.FileHeader.Title, profile.FileHeader.Author, profile.FileHeader.Description, profile.FindProfileType())
        {
        }

        public SPTProfileSummary(Guid guid, string name, string author, string description, TunnelProfileObject.ProfileTypeEnum profileType)
        {
            _Guid = guid;
            _Name = name;
            _Author = author;
            _Description = description;
            _ProfileType = profileType;
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The reader is cast with as, so it must be an XmlExtendedReader; the named-element
            // read helpers below exist only on that type.
            XmlExtendedReader xReader = reader as XmlExtendedReader;

            _Guid = xReader.ReadGuid("Guid");
            // The current field value is passed as the second argument to ReadString.
            _Name = xReader.ReadString("Name", _Name);
            _Author = xReader.ReadString("Author", _Author);
            _Description = xReader.ReadString("Description", _Description);
            // The value ReadEnum returns is cast back to ProfileTypeEnum.
            _ProfileType = (TunnelProfileObject.ProfileTypeEnum)xReader.ReadEnum("ProfileType", typeof(TunnelProfileObject.ProfileTypeEnum));
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;

            xWriter.WriteValue("Guid", _Guid);
            xWriter.WriteValue("Name", _Name);
            xWriter.WriteValue("Author", _Author);
            xWriter.WriteValue("Description", _Description);
            xWriter.WriteValue("ProfileType", _ProfileType);
        }

        public override string ToString()
        {
            return _Name;
        }
    }
}
