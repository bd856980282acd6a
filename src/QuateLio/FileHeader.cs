/*
 * Holds a document's descriptive metadata and reads and writes it as named XML values through the
 * library's extended XML reader and writer, with the thumbnail bytes stored as base64 text. Each
 * write increments the revision, so the stored number rises by one per write. For the undo system,
 * state is copied field by field in AssignData, which Clone also uses; the link, edit and
 * invalidate hooks do nothing.
 */
using System;
using System.Collections;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.WinForms;

namespace QuateLio
{
    [XSerializable]
    public class FileHeader : IXmlSerializable, ICloneable, IUndoDataObject, IFileHeader
    {
        /// <summary>
        /// Stamped into new headers; ReadXml replaces it with the file's value, or with an empty
        /// string when the value is absent.
        /// </summary>
        public const string LATEST_FILE_VER = "1";
        private string _FileVersion;
        private string _Title;
        private string _Author;
        private string _Description;
        /// <summary>
        /// Expected as name and version separated by '/', which ApplicationVersion splits apart.
        /// </summary>
        private string _ApplicationName;
        private int _Revision;
        private byte[] _Thumbnail;

        public string FileVersion
        {
            get { return _FileVersion; }
            set { _FileVersion = value; }
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string Author
        {
            get { return _Author; }
            set { _Author = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string ApplicationName
        {
            get
            {
                return _ApplicationName;
            }
            set
            {
                _ApplicationName = value;
            }
        }

        public int Revision
        {
            get
            {
                return _Revision;
            }
            set
            {
                _Revision = value;
            }
        }

        public byte[] Thumbnail
        {
            get
            {
                return _Thumbnail;
            }

            set
            {
                _Thumbnail = value;
            }
        }

        /// <summary>
        /// Returns the second '/'-separated piece when it is non-empty, otherwise null, e.g. both
        /// "Tool" and "Tool/" give null.
        /// </summary>
        public string ApplicationVersion
        {
            get
            {
                var appNameBits = ApplicationName?.Trim().Split('/');
                if (appNameBits != null && appNameBits.Length >= 2 && !string.IsNullOrEmpty(appNameBits[1]))
                    return appNameBits[1]; //eg "ActiveControl/3.0.3.2"
                return null;
            }
        }

        #region Methods

        public FileHeader()
        {
            _FileVersion = LATEST_FILE_VER;
            _Title = "";
            _Author = "";
            _Description = "";
            // Application.ProductVersion comes from the running application, so new headers record
            // the current build.
            _ApplicationName = AppUtils.ApplicationName + "/" + Application.ProductVersion;
            _Revision = 0;
            _Thumbnail = null;
        }

        /// <summary>
        /// Restamps the current application name and version, replacing whatever a loaded header
        /// held.
        /// </summary>
        public void RefreshHeader()
        {
            _ApplicationName = AppUtils.ApplicationName + "/" + Application.ProductVersion;
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader must be an XmlExtendedReader; missing values fall back to empty strings and
        /// revision 0, and an empty thumbnail string becomes null.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var xmlReader = reader as XmlExtendedReader;
            _FileVersion = xmlReader.ReadString("FileVersion", "");
            _Title = xmlReader.ReadString("Title", "");
            _Author = xmlReader.ReadString("Author", "");
            _Description = xmlReader.ReadString("Description", "");
            _ApplicationName = xmlReader.ReadString("Application", "");
            _Revision = xmlReader.ReadInt("Revision", 0);
            string thumb = xmlReader.ReadString("Thumbnail", "");

            if (thumb == "")
                _Thumbnail = null;
            else
                _Thumbnail = Convert.FromBase64String(thumb);
        }

        public void WriteXml(XmlWriter writer)
        {
            var xw = writer as XmlExtendedWriter;
            xw.WriteValue("FileVersion", _FileVersion);
            xw.WriteValue("Title", _Title);
            xw.WriteValue("Author", _Author);
            xw.WriteValue("Description", _Description);
            xw.WriteValue("Application", _ApplicationName);
            // Increments before writing, so a header read with revision 4 is written as 5, and the
            // instance also keeps 5.
            _Revision++;
            xw.WriteValue("Revision", _Revision);
            // A null thumbnail is written as an empty string, which ReadXml turns back into null.
            string thumb = "";
            if (_Thumbnail != null)
                thumb = Convert.ToBase64String(_Thumbnail);
            xw.WriteValue("Thumbnail", thumb);
        }

        #endregion
        #region IUndoDataObject Members

        public object Clone()
        {
            var newfh = new FileHeader();
            newfh.AssignData(this, UndoManager.AssignDataType.Clone);
            return newfh;
        }

        /// <summary>
        /// The header has no child collection, so the undo system gets null.
        /// </summary>
        public IList Collection
        {
            get { return null; }
        }

        /// <summary>
        /// Copies every field; the thumbnail array is cloned so the two headers never share one
        /// buffer.
        /// </summary>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            if (!(anObj is FileHeader))
                throw new ArgumentException("FileHeader.AssignData() argument is not a FileHeader object");

            var fh = anObj as FileHeader;

            _FileVersion = fh._FileVersion;
            _Title = fh._Title;
            _Author = fh._Author;
            _Description = fh._Description;
            _ApplicationName = fh._ApplicationName;
            _Revision = fh._Revision;
            _Thumbnail = null;

            if (fh._Thumbnail != null)
                _Thumbnail = (byte[])fh._Thumbnail.Clone();
        }

        /// <summary>
        /// This method does not have any work to do for this class.
        /// It may be called more than once, even twice in succession
        /// without calling Unlink() in between.
        /// </summary>
        public void Link()
        {
        }

        /// <summary>
        /// This method does not have any work to do for this class.
        /// It may be called more than once, even twice in succession
        /// without calling Unlink() in between.
        /// </summary>
        public void Unlink()
        {
        }

        public void MarkEdit()
        {
        }

        public void Invalidate(UndoOperation.UndoOperationType utype)
        {
        }

        /// <summary>
        /// Returns a fixed size of 1 whatever the thumbnail size.
        /// </summary>
        public int UndoSize()
        {
            return 1;
        }

        #endregion
    }
}
