/*
 * Stores the settings for importing delimited text (delimiter, header-line count, field limit and
 * parallel per-field arrays) and saves or loads them as an XML document. Saving creates the file,
 * opens a document with a fixed root name and writes this object. Loading opens the file
 * read-only, reads the same root and casts the stored object back. ReadXml and WriteXml move each
 * property through the extended XML reader and writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils.IO;

namespace Calnoza.WinForms
{
    [XSerializable()]
    public class UniversalTextImportTemplate : IXmlSerializable
    {
        public string Delimitter { get; set; }
        public int NumHeaderLines { get; set; }
        public int MaxFields { get; set; }
        public string[] FieldNames { get; set; }    // field names
        public string[] FieldMap { get; set; }      // index of source column
        public string[] DisplayNames { get; set; } // user can nominate shortnames for the field for display purposes
        public string[] Types { get; set; }        // FieldTypes
        public bool[] Mandatory { get; set; }      // is this field mandatory?


        public void SaveToFile(string fileName)
        {
            try
            {
                // FileMode.Create overwrites an existing file, and the using block disposes the
                // stream even if SaveToStream throws.
                Stream s = new FileStream(fileName, FileMode.Create);
                using (s)
                {
                    SaveToStream(s);
                    s.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from serialization, goes to IOExceptionCheck with the
                // file name, so the caller sees only what that check does with it.
                IOExceptionCheck.CheckWritingException(ex, fileName);
            }
        }

        public static UniversalTextImportTemplate CreateFromFile(string fileName)
        {
            try
            {
                // FileShare.Read lets other readers open the file while it is being loaded.
                using (Stream s = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    UniversalTextImportTemplate targ = LoadFromStream(s);
                    s.Close();
                    return targ;
                }
            }
            catch (Exception ex)
            {
                IOExceptionCheck.CheckReadingException(ex, fileName);
                // Reached only if CheckReadingException returns instead of throwing, so callers
                // must handle a null template.
                return null;
            }
        }


        #region Private methods

        private void SaveToStream(Stream s)
        {
            XmlExtendedWriter xw = new XmlExtendedWriter(s, Encoding.UTF8);
            xw.XmlRootName = "UniversalTextImportTemplate";
            xw.Description = "Universal text import template";
            xw.BeginDoc();

            xw.WriteValue("UniversalTextImportTemplate", this);

            xw.EndDoc();
            xw.Flush();
        }

        private static UniversalTextImportTemplate LoadFromStream(Stream s)
        {
            XmlExtendedReader xr = new XmlExtendedReader(s);
            // The assembly filter decides which assemblies are searched for classes the reader may
            // create.
            xr.AddDefaultClasses(CheckAssemblyForLoad);
            xr.XmlRootName = "UniversalTextImportTemplate";
            xr.BeginDoc();

            UniversalTextImportTemplate targ = (UniversalTextImportTemplate)xr.ReadObjectValue("UniversalTextImportTemplate");

            xr.EndDoc();
            return targ;
        }

        protected static bool CheckAssemblyForLoad(System.Reflection.Assembly asm)
        {
            // An assembly full name has the form "Name, Version=..., Culture=..."; splitting at
            // commas keeps the simple name, e.g. "Calnoza.Utils" becomes "calnoza.utils", which
            // contains "calnoza" and is accepted.
            string[] parts = asm.FullName.Split(new char[] { ',' });
            string lowerFullName = parts[0].ToLower();

            return (lowerFullName.Contains("shotplus") || lowerFullName.Contains("calnoza") || 
                        lowerFullName.Contains("galmevo") || lowerFullName.Contains("rmlibrary") || 
                        lowerFullName.Contains("evlibrary") || lowerFullName.Contains("commondesign") || 
                        lowerFullName.Contains("spcommon"));
        }

        #endregion


        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            // we do not limit the XmlSerializable to using an external schema file so we always return null here
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The cast gives null for any reader other than XmlExtendedReader, and the next line
            // then throws, so only the extended reader may be passed.
            XmlExtendedReader xr = reader as XmlExtendedReader;

            // Each scalar passes its current value as the default for the read.
            Delimitter = xr.ReadString("Delimitter", Delimitter);
            NumHeaderLines = xr.ReadInt("NumHeaderLines", NumHeaderLines);
            MaxFields = xr.ReadInt("MaxFields", MaxFields);

            List<string> xrReadArrayTemp = new List<string>();
            xr.ReadList("FieldNames", xrReadArrayTemp);
            FieldNames = xrReadArrayTemp.ToArray();

            // The list is reused, so it is cleared before each read; ToArray copied the earlier
            // contents, so earlier arrays are unaffected.
            xrReadArrayTemp.Clear();
            xr.ReadList("DisplayNames", xrReadArrayTemp);
            DisplayNames = xrReadArrayTemp.ToArray();

            xrReadArrayTemp.Clear();
            xr.ReadList("Types", xrReadArrayTemp);
            Types = xrReadArrayTemp.ToArray();

            // Mandatory holds booleans, so it needs its own list.
            List<bool> xrReadArrayTempbools = new List<bool>();
            xr.ReadList("Mandatory", xrReadArrayTempbools);
            Mandatory = xrReadArrayTempbools.ToArray();

            xrReadArrayTemp.Clear();
            xr.ReadList("FieldMap", xrReadArrayTemp);
            FieldMap = xrReadArrayTemp.ToArray();

        }

        public void WriteXml(XmlWriter writer)
        {
            // As in ReadXml, only an XmlExtendedWriter works here.
            XmlExtendedWriter xw = writer as XmlExtendedWriter;

            xw.WriteValue("Delimitter", Delimitter);
            xw.WriteValue("NumHeaderLines", NumHeaderLines);
            xw.WriteValue("MaxFields", MaxFields);

            // ToList throws on a null array, so all five arrays must be set before saving.
            xw.WriteList("FieldNames", FieldNames.ToList());
            xw.WriteList("DisplayNames", DisplayNames.ToList());
            xw.WriteList("Types", Types.ToList());
            xw.WriteList("Mandatory", Mandatory.ToList());
            xw.WriteList("FieldMap", FieldMap.ToList());
        }

        #endregion

    }
}
