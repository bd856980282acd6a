/*
 * Holds the header metadata of a saved file (format version, title, author, description, the
 * name/version of the application that wrote it, a save revision and an optional thumbnail) and
 * moves it to and from XML through the library's extended reader and writer. Each call to WriteXml
 * raises the revision by one before writing it, so the stored count tracks saves. For undo, Clone
 * and AssignData copy every field and duplicate the thumbnail bytes, while the link and invalidate
 * hooks do nothing.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;
using Calnoza.WinForms;
using Calnoza.Utils.IO;

namespace QuateLio
{
  /// <summary>
  /// FileHeader defines the contents of the Header tag in a Raw file
  /// </summary>
  [XSerializable]
  public class FileHeader : IXmlSerializable, IUndoDataObject, IFileHeader
  {
    // Constant defines
    public const string LATEST_FILE_VER = "1";

    // Data
    private string _FileVersion;
    private string _Title;
    private string _Author;
    private string _Description;
    private string _ApplicationName;
    private int _Revision;
    private Byte[] _Thumbnail;

    // Properties
    public string FileVersion { get { return _FileVersion; } set { _FileVersion = value; } }
    public string Title { get { return _Title; } set { _Title = value; } }
    public string Author { get { return _Author; } set { _Author = value; } }
    public string Description { get { return _Description; } set { _Description = value; } }
    public string ApplicationName { get { return _ApplicationName; } set { _ApplicationName = value; } }
    public int Revision { get { return _Revision; } set { _Revision = value; } }
    public Byte[] Thumbnail { get { return _Thumbnail; } set { _Thumbnail = value; } }
    public string ApplicationVersion
    {
      get
      {
        // ApplicationName holds "name/version", so "Editor/2.1" splits into ["Editor", "2.1"] and
        // "2.1" is returned; a null name, a name with no slash or one with nothing after the slash
        // gives null.
        string[] avname = ApplicationName?.Trim().Split('/');
        if ((avname != null) && (avname.Length >= 2) && (!string.IsNullOrEmpty(avname[1])))
          return avname[1];
        else
          return null;
      }
    }

    // Constructor
    public FileHeader()
    {
      _FileVersion = LATEST_FILE_VER;
      _Title = "";
      _Author = "";
      _Description = "";
      // Same "name/version" layout that ApplicationVersion takes apart.
      _ApplicationName = AppUtils.ApplicationName + "/" + Application.ProductVersion;
      _Revision = 0;
      _Thumbnail = null;
    }
    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      // Reading and writing both need the extended reader or writer, because the named-value
      // helpers exist only there.
      XmlExtendedReader xreader = reader as XmlExtendedReader;
      _FileVersion = xreader.ReadString("FileVersion", "");
      _Title = xreader.ReadString("Title", "");
      _Author = xreader.ReadString("Author", "");
      _Description = xreader.ReadString("Description", "");
      _ApplicationName = xreader.ReadString("Application", "");
      _Revision = xreader.ReadInt("Revision", 0);
      // The thumbnail is stored as Base64 text, and an empty string stands for no thumbnail.
      string s = xreader.ReadString("Thumbnail", "");
      if (s == "") _Thumbnail = null;
      else _Thumbnail = Convert.FromBase64String(s);
    }

    public void WriteXml(XmlWriter writer)
    {
      XmlExtendedWriter xwriter = writer as XmlExtendedWriter;
      xwriter.WriteValue("FileVersion", _FileVersion);
      xwriter.WriteValue("Title", _Title);
      xwriter.WriteValue("Author", _Author);
      xwriter.WriteValue("Description", _Description);
      xwriter.WriteValue("Application", _ApplicationName);
      // The revision goes up on every write, so a header read with Revision 3 writes 4 and also
      // keeps 4 in memory after the write.
      _Revision++;
      xwriter.WriteValue("Revision", _Revision);
      string s = "";
      if (_Thumbnail != null) s = Convert.ToBase64String(_Thumbnail);
      xwriter.WriteValue("Thumbnail", s);
    }

    #region IUndoDataObject member functions

    public Object Clone()
    {
      FileHeader fh = new FileHeader();
      fh.AssignData(this, UndoManager.AssignDataType.Clone);
      return fh;
    }

    /// <summary>
    /// The undo manager gets no child collection from this object.
    /// </summary>
    public System.Collections.IList Collection { get { return (null); } }

    public void AssignData(Object anObj, UndoManager.AssignDataType assignType)
    {
      // The type is checked up front so that a wrong argument fails with a clear message.
      if (!(anObj is FileHeader))
        throw new ArgumentException("FileHeader.AssignData() argument is not a FileHeader object");
      FileHeader fh = anObj as FileHeader;

      _FileVersion = fh._FileVersion;
      _Title = fh._Title;
      _Author = fh._Author;
      _Description = fh._Description;
      _ApplicationName = fh._ApplicationName;
      _Revision = fh._Revision;
      // The thumbnail array is cloned so that undo snapshots and the live header never share the
      // same bytes.
      _Thumbnail = null;
      if (fh._Thumbnail != null) _Thumbnail = (Byte[])fh._Thumbnail.Clone();
    }

    public void Link()
    {
      // noop
    }

    public void Unlink()
    {
      // noop
    }

    public void MarkEdit()
    {
      // noop
    }

    public void Invalidate(UndoOperation.UndoOperationType utype)
    {
      // noop
    }

    public int UndoSize()
    {
      // The reported undo size is a fixed 1, whatever the thumbnail's size.
      return 1;
    }

    #endregion
  }
}
