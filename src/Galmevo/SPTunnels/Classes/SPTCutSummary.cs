/*
 * Summarises one cut as a GUID, name, author and description, either copied from a cut owner's
 * file header or given directly. It reads and writes those four values through the extended XML
 * reader and writer under fixed element names, and shows the name when printed.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using Calnoza.Utils.IO;
using System.Xml.Schema;

namespace Galmevo.SPTunnels.Classes
{
[XSerializable]
public class SPTCutSummary : IXmlSerializable
{
    public Guid _Guid = Guid.Empty;
    public string _Name = "";
    public string _Author = "";
    public string _Description = "";

    #region Constructors
    public SPTCutSummary()
    {
    }

    /// <summary>
    /// Title in the header becomes the summary's name; author and description are copied unchanged.
    /// </summary>
    public SPTCutSummary(SPTCutOwner cut)
        : this(cut.Guid, cut.FileHeader.Title, cut.FileHeader.Author, cut.FileHeader.Description)
    {
    }

    public SPTCutSummary(Guid guid, string name, string author, string description)
    {
        _Guid = guid;
        _Name = name;
        _Author = author;
        _Description = description;
    }

    #endregion

    public XmlSchema GetSchema()
    {
        return (null);
    }

    /// <summary>
    /// Reads the elements in the same order WriteXml writes them. Each string read gets the field's
    /// current value as its second argument; the GUID read has no such argument.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        XmlExtendedReader xr = reader as XmlExtendedReader;
        _Guid = xr.ReadGuid("Guid");
        _Name = xr.ReadString("Name", _Name);
        _Author = xr.ReadString("Author", _Author);
        _Description = xr.ReadString("Description", _Description);
    }

    public void WriteXml(XmlWriter writer)
    {
        XmlExtendedWriter xw = writer as XmlExtendedWriter;
        xw.WriteValue("Guid", _Guid);
        xw.WriteValue("Name", _Name);
        xw.WriteValue("Author", _Author);
        xw.WriteValue("Description", _Description);
    }

    /// <summary>
    /// Returns the name alone, so lists built from summaries show the cut title.
    /// </summary>
    public override string ToString()
    {
        return _Name;
    }
}
}
