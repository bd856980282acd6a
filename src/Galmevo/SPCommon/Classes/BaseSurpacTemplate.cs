/*
 * Records which column of an imported text file holds each kind of field, as a map from
 * SPTextImporterFieldType to zero-based column index in _Data. A template is built from an ordered
 * field array with SetFromFields and can be turned back into one with FieldNames. Each known
 * field's column is exposed through a getter that yields -1 when the field is absent. Derived
 * classes supply Clone and SaveToStream, and SaveToFile opens the file and hands the stream to
 * SaveToStream. ReadXml and WriteXml persist the name plus the map as two parallel lists, Keys and
 * Indices, through the XmlExtendedReader and XmlExtendedWriter wrappers.
 */
namespace Galmevo.SPCommon.Classes
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using Calnoza.WinForms;
    using Calnoza.Utils.IO;
    using Galmevo.SPCommon.Imports.Text;

    [XSerializable]
	public abstract class BaseSurpacTemplate : IXmlSerializable, ICloneable
	{ // base class
        protected string _Name;
        protected abstract void SaveToStream(Stream s);

        public abstract object Clone();

        /// <summary>
        /// Field type to column index, with at most one column per field type, because
        /// SetFromFields keeps only the last position of a repeated field.
        /// </summary>
        protected Dictionary<SPTextImporterFieldType, int> _Data = new Dictionary<SPTextImporterFieldType, int>();

        public BaseSurpacTemplate()
        {
        }

        public BaseSurpacTemplate(string name, SPTextImporterFieldType[] fields)
        {
            _Name = name;
            SetFromFields(fields);
            return;
        }

        /// <summary>
        /// The name of the template
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Each column getter returns -1 instead of throwing when its field is not mapped, so
        /// callers must test for a negative index before using it as a column.
        /// </summary>
        public int X
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.X))
                    return -1;

                return _Data[SPTextImporterFieldType.X];
            }
        }

        public int Y
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.Y))
                    return -1;
                return _Data[SPTextImporterFieldType.Y];
            }
        }

        public int Z
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.Z))
                    return -1;
                return _Data[SPTextImporterFieldType.Z];
            }
        }

        public int HoleID
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.ID))
                    return -1;
                return _Data[SPTextImporterFieldType.ID];
            }
        }

        public int Diameter
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.Diameter))
                    return -1;
                return _Data[SPTextImporterFieldType.Diameter];
            }
        }

        public int Angle
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.Angle))
                    return -1;
                return _Data[SPTextImporterFieldType.Angle];
            }
        }

        public int Bearing
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.Bearing))
                    return -1;
                return _Data[SPTextImporterFieldType.Bearing];
            }
        }

        public int Length
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.Length))
                    return -1;
                return _Data[SPTextImporterFieldType.Length];
            }
        }

        public int ToeX
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.ToeX))
                    return -1;

                return _Data[SPTextImporterFieldType.ToeX];
            }
        }

        public int ToeY
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.ToeY))
                    return -1;
                return _Data[SPTextImporterFieldType.ToeY];
            }
        }

        public int ToeZ
        {
            get
            {
                if (!_Data.ContainsKey(SPTextImporterFieldType.ToeZ))
                    return -1;
                return _Data[SPTextImporterFieldType.ToeZ];
            }
        }
        /// <summary>
        /// The column keys and indices (as a Dictionary)
        /// </summary>
        public Dictionary<SPTextImporterFieldType, int> Data
        {
            // Returns the live dictionary rather than a copy, so changes made through it alter
            // this template directly.
            get
            {
                return _Data;
            }
        }

        public static string TemplatePath
        {
            get
            {
                return SPTemplateMgr.TemplateFolder;
            }
        }
        
        /// <summary>
        /// The position in the array is the column index, None entries are skipped and a repeated
        /// field keeps its last position; for [X, None, Y, X] the map ends as X→3, Y→2, and any
        /// earlier contents are cleared first.
        /// </summary>
        public void SetFromFields(SPTextImporterFieldType[] fields)
        {
            _Data.Clear();
            for (int i = 0; i < fields.Length; i++)
            {
                SPTextImporterFieldType fieldType = fields[i];
                if (fieldType != SPTextImporterFieldType.None)
                {
                    if (_Data.ContainsKey(fieldType))
                        _Data[fieldType] = i;
                    else
                        _Data.Add(fieldType, i);
                }
            }
        }

        /// <summary>
        /// Inverse of SetFromFields: the array is sized to the largest index plus one and unmapped
        /// columns stay None, so X→3, Y→2 gives [None, None, Y, X]; Max throws
        /// InvalidOperationException when the map is empty.
        /// </summary>
        public SPTextImporterFieldType[] FieldNames()
        {
            SPTextImporterFieldType[] fields = new SPTextImporterFieldType[_Data.Values.Max() + 1];
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i] = SPTextImporterFieldType.None;
            }
            foreach(KeyValuePair<SPTextImporterFieldType, int> kv in _Data)
            {
                fields[kv.Value] = kv.Key;
            }

            return fields;
        }

        protected static bool CheckAssemblyForLoad(Assembly asm)
        {
            // Only the simple name before the first comma of the full assembly name is tested,
            // lower-cased, and any substring hit against the fixed list counts, so a name that
            // merely contains one of them also qualifies.
            string[] asmBits = asm.FullName.Split(',');
            string asmName = asmBits[0].ToLower();
            return asmName.Contains("shotplus") || asmName.Contains("calnoza") || 
                asmName.Contains("galmevo") || asmName.Contains("rmlibrary") ||
                asmName.Contains("evlibrary") || asmName.Contains("commondesign") ||
                asmName.Contains("spcommon");
        }

        public void SaveToFile(string fileName)
        {
        	try
        	{
                // FileMode.Create replaces an existing file of the same name.
                Stream s = new FileStream(fileName, FileMode.Create);
                using (s)
        		{
                    SaveToStream(s);
                    s.Close();
        		}
        	}
        	catch(Exception ex)
        	{
                // Any exception from opening or writing, including one thrown by the derived
                // SaveToStream, is handed to IOExceptionCheck.CheckWritingException together with
                // the file name.
                IOExceptionCheck.CheckWritingException(ex, fileName);
        	}
        }

        #region IXmlSerializable Interface Functions
        public XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; for any other reader the cast gives null
            // and the first read call throws NullReferenceException.
            XmlExtendedReader xml = reader as XmlExtendedReader;

            _Name = xml.ReadString("Name", _Name);

            SPTextImporterFieldType[] keys = new SPTextImporterFieldType[] { };
            xml.ReadArray<SPTextImporterFieldType>("Keys", ref keys);
            List<int> indices = new List<int>();
            xml.ReadList("Indices", indices);
            _Data.Clear();
            // Keys and indices pair up by position and only as far as the shorter list reaches, so
            // surplus entries in either list are dropped; a key appearing twice makes
            // Dictionary.Add throw ArgumentException.
            for (int i = 0; i < Math.Min(keys.Length, indices.Count); i++)
            {
                _Data.Add(keys[i], indices[i]);
            }
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xml = writer as XmlExtendedWriter;

            xml.WriteValue("Name", _Name);

            // Keys are copied first and indices are looked up in that same order, which keeps the
            // two written lists parallel as ReadXml expects.
            SPTextImporterFieldType[] keys = new SPTextImporterFieldType[_Data.Count];
            _Data.Keys.CopyTo(keys, 0);
            List<int> indices = new List<int>();
            foreach (SPTextImporterFieldType key in keys)
            {
                indices.Add(_Data[key]);
            }
            xml.WriteArray("Keys", keys);
            xml.WriteList("Indices", indices);
        }

        /// <summary>
        /// Copies the name and every map entry into this template's own dictionary, so later edits
        /// to either template leave the other unchanged; a null or non-template argument throws
        /// ArgumentException.
        /// </summary>
        public virtual void AssignData(object anObj)
        {
            BaseSurpacTemplate templ = anObj as BaseSurpacTemplate;
            if (templ == null)
                throw new ArgumentException("Attempted AssignData from non BaseSurpacTemplate object");

            _Name = templ._Name;
            _Data.Clear();
            foreach (KeyValuePair<SPTextImporterFieldType, int> kv in templ._Data)
            {
                _Data.Add(kv.Key, kv.Value);
            }

            return;
        }
        #endregion
    	
    	public static int MAX_LIKELY_COLUMNS = 20;
    }  // base class
} // end of namespace Galmevo.SPCommon.Classes
