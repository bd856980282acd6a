using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using QuateLio;
using Calnoza.Utils;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using System.IO;

namespace Galmevo.CommonDesign
{

    /// <summary>
    /// Collection of file attachments
    /// </summary>
    [XSerializable]
    public class Attachments : IXmlSerializable, ICloneable, IUndoDataObject, IAttachmentsContext
    {
        private List<FileAttachment> _Attachments;
        private int _NextAttachmentID;

        public Attachments()
        {
            _Attachments = new List<FileAttachment>();
            _NextAttachmentID = 1;
        }

        /// <summary>
        /// Implementation purely to support Excel file reading from Isometrix, which has the need to read a SOH file with an unnecessary attachment specified. The isometrix io library is anyway/otherwise linked to commondesign which links to attachments
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FileAttachmentStream> GetFileStreams()
        {
            // The loop bound is zero, so this always yields an empty sequence.
            for (int i = 0; i < 0; i++)
            {
                yield return null;
            }
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Return the xml schema for our object.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read our object from xml.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;

            // Items read here are added to the current list; the list is not cleared first.
            er.ReadList("FileAttachments", _Attachments);

            // Recompute the next ID from what was loaded instead of trusting a stored counter: one
            // past the highest ID found. For attachments with IDs 3 and 7 it becomes 8, and for an
            // empty list it becomes 1.
            _NextAttachmentID = 0;
            foreach (FileAttachment fa in _Attachments)
                if (fa.ID > _NextAttachmentID)
                    _NextAttachmentID = fa.ID;
            _NextAttachmentID++;
        }

        /// <summary>
        /// Write our object as xml.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            xw.WriteList("FileAttachments", _Attachments);
        }

        #endregion //IXmlSerializable

        #region ICloneable Members

        /// <summary>
        /// Clenes the object
        /// </summary>
        /// <returns>a new instance of this object, cloned</returns>
        public object Clone()
        {
            Attachments cloned = new Attachments();
            cloned.AssignData(this, UndoManager.AssignDataType.Clone);
            return cloned;
        }
        #endregion

        #region IUndoDataObject

        /// <summary>
        /// returns null
        /// </summary>
        public IList Collection
        {
            get { return null; }
        }

        /// <summary>
        /// The assign type is ignored; every assignment is a deep copy.
        /// </summary>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            if (anObj is Attachments)
            {
                Attachments cloner = anObj as Attachments;
                // Attachments are deep-copied, so the copy and the source never share
                // FileAttachment instances. The ID counter is copied as well, so new IDs keep
                // going up from the same point in both.
                CalnozaUtils.DeepCopyList(_Attachments, cloner._Attachments);
                _NextAttachmentID = cloner._NextAttachmentID;
            }
            else
                throw new System.ArgumentException("Attachments.AssignData() argument is not an attachments object");
        }

        public void Link()
        { }

        public void Unlink()
        {  }

        public void MarkEdit()
        { }

        public void Invalidate(UndoOperation.UndoOperationType utype)
        { }

        public int UndoSize()
        {
            // Counts as a single unit for undo, whatever the number of attachments.
            return 1;
        }

        #endregion IUndoDataObject
    }

    /// <summary>
    /// Struct to reference a file within an attachments file. This provides the opportunity to reference files as a Stream
    /// A file attachment identifier. This refers to a file attachment, not necessarily the file itself as attachment files are stored globally;
    /// </summary>
    [XSerializable]
    public class FileAttachment : IXmlSerializable, ICloneable, IUndoDataObject
    {
        private int _ID;
        private string _FileName;
        private string _OriginalFileName;

        public int ID
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public FileAttachment()
        { }

        /// <summary>
        /// Construct a file attachment reference with the given id
        /// </summary>
        /// <param name="newID"></param>
        public FileAttachment(int newID)
        {
            _ID = newID;
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Return the xml schema for our object.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read our object from xml.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;
            // Each of the three fields is read in the same order it is written in WriteXml.
            _ID = er.ReadInt("ID");
            _FileName = er.ReadString("FileName");
            _OriginalFileName = er.ReadString("OriginalFileName");
        }

        /// <summary>
        /// Write our object as xml.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            xw.WriteValue("ID", _ID);
            xw.WriteValue("FileName", _FileName);
            xw.WriteValue("OriginalFileName", _OriginalFileName);
        }

        #endregion //IXmlSerializable

        #region ICloneable Members

        /// <summary>
        /// Clenes the object
        /// </summary>
        /// <returns>a cloned <see cref="FileAttachment"/> object.</returns>
        public object Clone()
        {
            FileAttachment cloned = new FileAttachment();
            cloned.AssignData(this, UndoManager.AssignDataType.Clone);
            return cloned;
        }
        #endregion

        #region IUndoDataObject

        /// <summary>
        /// returns null
        /// </summary>
        public IList Collection
        {
            get { return null; }
        }

        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            if (anObj is FileAttachment)
            {
                // The ID, file name and original file name are all copied.
                _ID = (anObj as FileAttachment).ID;
                _FileName = (anObj as FileAttachment)._FileName;
                _OriginalFileName = (anObj as FileAttachment)._OriginalFileName;
            }
            else
                throw new System.ArgumentException("FileAttachment.AssignData() argument is not a FileAttachment object");
        }

        public void Link()
        { }

        public void Unlink()
        {
        }

        public void MarkEdit()
        { }

        public void Invalidate(UndoOperation.UndoOperationType utype)
        { }

        public int UndoSize()
        {
            return 1;
        }

        #endregion IUndoDataObject
    }

    /// <summary>
    /// Struct to make it convenient to describe a file path as a stream and name
    /// </summary>
    public class FileAttachmentStream
    {
        #region public
        /// <summary>
        /// Name of the memory stream file as derived from the relative path stripped down to the filename
        /// </summary>
        public string Name { get { return "Name"; } }

        /// <summary>
        /// Always null and the name is always a fixed string; nothing in this class holds real
        /// stream data.
        /// </summary>
        public MemoryStream Stream { get { return null; } }
        #endregion
    }

}
