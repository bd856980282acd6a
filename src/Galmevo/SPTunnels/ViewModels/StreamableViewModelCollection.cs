/*
 * Saves and loads a list of HoleToolWorkboxViewModel records as an XML document using the Calnoza
 * extended XML writer and reader. To save, the code opens a file stream, wraps it in an
 * XmlExtendedWriter with UTF-8 encoding, and writes this object under a root element; WriteXml
 * supplies the content as a "Records" list. To load, the code reads a new instance from under the
 * same root name, then AssignData copies that instance's list into this one through
 * CalnozaUtils.DeepCloneList. File errors are passed to IOExceptionCheck, and in that case
 * LoadFromFile returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using static QuateLio.UndoManager;

namespace Galmevo.SPTunnels.ViewModels
{
    [XSerializable]
    public class StreamableViewModelCollection : IXmlSerializable, ICloneable
    {

        private List<HoleToolWorkboxViewModel> _Records = new List<HoleToolWorkboxViewModel>();

        public StreamableViewModelCollection()
        {
        }

        public StreamableViewModelCollection(List<HoleToolWorkboxViewModel> records)
        {
            // The given list is stored as it is, not copied, so later changes by the caller show
            // up in Records.
            _Records = records;
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers can change the collection's contents
        /// through it.
        /// </summary>
        public List<HoleToolWorkboxViewModel> Records => _Records;

        public static StreamableViewModelCollection LoadFromFile(string filename)
        {
            try
            {
                using (Stream s = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    StreamableViewModelCollection p = new StreamableViewModelCollection();
                    p.LoadFromStream(s);
                    return p;
                }
            }
            catch (Exception ex)
            {
                // If CheckReadingException returns, the method gives back null, so callers must
                // check for null.
                IOExceptionCheck.CheckReadingException(ex, filename);

                return null;
            }
        }

        public void Clear()
        {
            _Records.Clear();
        }
        
        public void SaveToFile(string filename)
        {
            try
            {
                // FileMode.Create replaces any existing file, and FileShare.Read lets other
                // readers open the file while it is being written.
                using (Stream s = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                {
                    SaveToStream(s);
                    s.Close();
                }
            }
            catch (Exception ex)
            {
                // The exception is handed to CheckWritingException and is not rethrown here.
                IOExceptionCheck.CheckWritingException(ex, filename);
            }
        }
        
        ///<summary>
        /// Save the collection to a file.
        ///</summary>
        /// <param name="filename">full path to file</param>
        private void SaveToStream(string filename)
        {
            SaveToStream(new XmlExtendedWriter(filename, Encoding.UTF8));
        }

        private void SaveToStream(Stream s)
        {
            SaveToStream(new XmlExtendedWriter(s, Encoding.UTF8));
        }

        /// <summary>
        /// Save the collection to an XmlExtendedWriter.
        /// </summary>
        private void SaveToStream(XmlExtendedWriter tw)
        {
            tw.XmlRootName = "StreamableViewModelCollection";
            tw.Description = "Hole Tool ViewModel Collection";
            tw.BeginDoc();
            tw.WriteValue("StreamableViewModelCollection", this);
            tw.EndDoc();
            // Flush sends any buffered output to the stream before the using block in SaveToFile
            // closes it.
            tw.Flush();
        }

        ///<summary>
        /// Load the collection from a file.
        ///</summary>
        /// <param name="filename">full path to file</param>
        private void LoadFromStream(string filename)
        {
            LoadFromStream(new XmlExtendedReader(filename));
        }

        private void LoadFromStream(Stream s)
        {
            LoadFromStream(new XmlExtendedReader(s));
        }

        ///<summary>
        /// Load the collection from an XmlExtendedReader.
        ///</summary>
        /// <param name="tr">xml reader</param>
        private void LoadFromStream(XmlExtendedReader tr)
        {
            // Registers this assembly's classes with the reader before the document is read.
            tr.AddDefaultClasses(GetType().Assembly);
            tr.XmlRootName = "StreamableViewModelCollection";
            tr.BeginDoc();
            // The reader builds a separate instance, and AssignData then copies its data into this
            // object, so references held by callers stay valid.
            StreamableViewModelCollection p = (StreamableViewModelCollection)tr.ReadObjectValue("StreamableViewModelCollection");
            tr.EndDoc();


            AssignData(p);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The as-cast gives null for a reader of any other type, so ReadXml and WriteXml
            // depend on the extended reader and writer.
            XmlExtendedReader tr = reader as XmlExtendedReader;

            // ReadList fills the existing _Records list.
            tr.ReadList("Records", _Records);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter tw = writer as XmlExtendedWriter;

            tw.WriteList("Records", _Records);
        }

        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        public void AssignData(object anObj, AssignDataType assignType)
        {
            // A null anObj also fails this check and throws ArgumentException.
            if (!(anObj is StreamableViewModelCollection))
            {
                throw new ArgumentException("Attempted AssignData from non StreamableViewModelCollection object");
            }

            StreamableViewModelCollection p = (StreamableViewModelCollection)anObj;

            // Whatever assignType is passed, _Records is replaced with the list from
            // DeepCloneList, not p's own list object.
            _Records = CalnozaUtils.DeepCloneList(p._Records);
        }

        #region ICloneable Members

        public object Clone()
        {
            StreamableViewModelCollection newP = new StreamableViewModelCollection();
            // The copy is built through AssignData, so it gets its own list and does not share
            // this instance's list.
            newP.AssignData(this);
            return newP;
        }

        #endregion
    }
}
