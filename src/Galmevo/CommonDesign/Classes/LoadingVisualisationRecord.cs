/*
 * Holds one explosive's chart colour: its RID, GRID, display name and colour, with XML
 * round-tripping and copying through AssignData. LoadingVisualisationPrefs keys these records by
 * GRID and uses the RID to resolve records that lack a GRID.
 */
using System;
using System.Xml;
using QuateLio;
using Galmevo.RMLibrary.Classes;
using System.Xml.Serialization;
using static QuateLio.UndoManager;
using Calnoza.Utils;
using System.Drawing;
using Galmevo.RMLibrary;
using Calnoza.Utils.IO;

namespace Galmevo.CommonDesign.Classes
{
    [XSerializableAttribute]
    public class LoadingVisualisationRecord : IXmlSerializable, ICloneable
    {
        private string _RID;
        private string _GRID;
        private string _Explosive;
        /// <summary>
        /// Red is the colour of a new record and the fallback ReadXml uses when no DisplayColor
        /// element is present.
        /// </summary>
        private Color _DisplayColor = Color.Red;
        
        public LoadingVisualisationRecord()
        {

        }

        public string RID 
        { 
            get 
            { 
                return _RID; 
            } 
            set 
            { 
                _RID = value; 
            } 
        }

        public string GRID
        {
            get { return _GRID; }
            set { _GRID = value; }
        }

        

        public string Explosive
        {
            get 
            { 
                return _Explosive; 
            }
            set 
            { 
                _Explosive = value; 
            }
        }

        public Color DisplayColor
        {
            get 
            { 
                return _DisplayColor; 
            }
            set 
            { 
                _DisplayColor = value; 
            }
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;

            _RID = xmlReader.ReadString("RID", _RID);
            _Explosive = xmlReader.ReadString("Explosive", _Explosive);
			// The colour is stored as its ToArgb integer; opaque red, for example, is written as
			// -65536 (0xFFFF0000). FromArgb returns an unnamed Color, so after a read, == against
			// Color.Red is false even though the ARGB values match.
			_DisplayColor = Color.FromArgb(xmlReader.ReadInt("DisplayColor", _DisplayColor.ToArgb()));
            // Unlike the other fields, GRID falls back to null and not to its current value. A
            // file with no GRID element therefore yields a null GRID, which
            // LoadingVisualisationPrefs.ReadXml treats as old data to resolve by RID.
            _GRID = xmlReader.ReadString("GRID", null);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteValue("RID", _RID);
            xmlWriter.WriteValue("Explosive", _Explosive );
            xmlWriter.WriteValue("DisplayColor", _DisplayColor.ToArgb() );
            xmlWriter.WriteValue("GRID", _GRID);
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // All four fields are strings or Color values, so the copy that AssignData produces
            // shares nothing that can be changed.
            LoadingVisualisationRecord r = new LoadingVisualisationRecord();

            r.AssignData(this, AssignDataType.Clone);

            return r;
        }
        #endregion

        #region IObjectAssignSupport Members

        /// <summary>
        /// assignType is not consulted; every field is copied whatever its value.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            LoadingVisualisationRecord rec = anObj as LoadingVisualisationRecord;

            if (rec == null)
            {
                throw new ArgumentException("LoadingVisualisationRecord.AssignData() argument is not a LoadingVisualisationRecord object");
            }

            _RID = rec._RID;
            _Explosive = rec._Explosive;
            _DisplayColor = rec._DisplayColor;
            _GRID = rec._GRID;
        }

        #endregion
    } //class LoadingVisualisationRecord
}
