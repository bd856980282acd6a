/*
 * Holds a named, ordered list of export fields and saves it to or loads it from XML template
 * files. A default template and a single built-in system template both use Y, X, Z, ID. Loading
 * from a file reads a new instance and then copies its data into this one through AssignData,
 * which Clone also uses. Any exception during loading is handed to a check routine, and the method
 * returns null if that routine returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Imports.Text;

namespace Galmevo.SPCommon.Exports
{
    [XSerializable]
    public class SurpacExportTemplate : BaseSurpacTemplate, IXmlSerializable, ICloneable
    {
        /// <summary>
        /// File search pattern and extension for saved templates.
        /// </summary>
        public static string TEMPLATE_SEARCH = "*.S6TE";
        public static string TEMPLATE_EXT = ".S6TE";

        public SurpacExportTemplate() { }

        public SurpacExportTemplate(string name, SPTextImporterFieldType[] fields) : base(name, fields) { }

        /// <summary>
        /// Gives the same field order as the built-in system template, but with no name.
        /// </summary>
        public static SurpacExportTemplate FromDefaults()
        {
            var template = new SurpacExportTemplate();
            template.SetFromFields(new[] { SPTextImporterFieldType.Y, SPTextImporterFieldType.X, SPTextImporterFieldType.Z, SPTextImporterFieldType.ID });
            return template;
        }

        /// <summary>
        /// Returns a new list on each call, currently holding one template.
        /// </summary>
        public static IEnumerable<SurpacExportTemplate> GetSystemTemplates()
        {
            var results = new List<SurpacExportTemplate>();
            results.Add(new SurpacExportTemplate("Blastholes (String number, Y, X, Z, Hole ID)", new[] { SPTextImporterFieldType.Y, SPTextImporterFieldType.X, SPTextImporterFieldType.Z, SPTextImporterFieldType.ID }));
            return results;
        }

        /// <summary>
        /// Writes the template under the root name that LoadFromStream expects.
        /// </summary>
        protected override void SaveToStream(Stream s)
        {
            var reporter = new XmlExtendedWriter(s, Encoding.UTF8);
            reporter.XmlRootName = "SurpacExportTemplate";
            reporter.Description = "Surpac export template";
            reporter.BeginDoc();
            reporter.WriteValue("SurpacExportTemplate", this);
            reporter.EndDoc();
            reporter.Flush();
        }

        /// <summary>
        /// The root name must match the one written by SaveToStream for the read to line up.
        /// </summary>
        private static SurpacExportTemplate LoadFromStream(Stream s)
        {
            var reader = new XmlExtendedReader(s);
            reader.AddDefaultClasses(CheckAssemblyForLoad);
            reader.XmlRootName = "SurpacExportTemplate";

            reader.BeginDoc();
            var null_template = (SurpacExportTemplate)reader.ReadObjectValue("SurpacExportTemplate");
            reader.EndDoc();

            return null_template;
        }

        /// <summary>
        /// The stream is opened read-only and shared for reading. On any failure the exception is
        /// passed to the check routine, and null is returned if that call returns.
        /// </summary>
        public static SurpacExportTemplate CreateFromFile(string fileName)
        {
            try
            {
                using (Stream readStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    var out_template = LoadFromStream(readStream);
                    readStream.Close();

                    return out_template;
                }
            }
            catch (Exception ex)
            {
                IOExceptionCheck.CheckReadingException(ex, fileName);
                return null;
            }
        }

        /// <summary>
        /// If loading returns null, this template's current data is left unchanged.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            var out_template = CreateFromFile(fileName);

            if (out_template != null)
            {
                AssignData(out_template);
            }
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
        }

        /// <summary>
        /// Builds a new empty template and copies this one's data into it.
        /// </summary>
        public override object Clone()
        {
            var temp = new SurpacExportTemplate();
            temp.AssignData(this);

            return temp;
        }

        /// <summary>
        /// A null argument or an object of another type throws before the base copy runs.
        /// </summary>
        public override void AssignData(object anObj)
        {
            var template = anObj as SurpacExportTemplate;
            if (template == null)
            {
                throw new ArgumentException("Attempted AssignData from non SurpacExportTemplate object");
            }

            base.AssignData(anObj);
        }
    }
}
