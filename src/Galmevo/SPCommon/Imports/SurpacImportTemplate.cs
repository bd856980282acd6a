/*
 * Holds a Surpac text-import template, an ordered list of field types giving the column layout,
 * with a default layout, four preset templates and XML file persistence. SaveToStream writes the
 * object under the root "SurpacImportTemplate", and LoadFromStream reads that same root back.
 * CreateFromFile opens a file read-only and passes any failure to IOExceptionCheck. LoadFromFile
 * and Clone both copy data through AssignData, which the base class carries out after a type
 * check.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Imports.Text;

namespace Galmevo.SPCommon.Imports
{
	[XSerializable]
	public class SurpacImportTemplate : BaseSurpacTemplate, IXmlSerializable, System.ICloneable
	{
		/// <summary>
		/// Wildcard pattern for listing template files on disk; TEMPLATE_EXT is the matching
		/// extension.
		/// </summary>
		public static string TEMPLATE_SEARCH = "*.S6TN";
		public static string TEMPLATE_EXT = ".S6TN";

		public SurpacImportTemplate() : base()
		{
		}

		public SurpacImportTemplate(string name, SPTextImporterFieldType[] fields) : base(name, fields)
		{
		}

		/// <summary>
		/// Builds an unnamed template whose column order matches the first preset: string number,
		/// Y, X, Z, ID.
		/// </summary>
		public static SurpacImportTemplate FromDefaults()
		{
			SurpacImportTemplate t = new SurpacImportTemplate();
			t.SetFromFields(new SPTextImporterFieldType[]{
				SPTextImporterFieldType.StringNumber,
				SPTextImporterFieldType.Y,
				SPTextImporterFieldType.X,
				SPTextImporterFieldType.Z,
				SPTextImporterFieldType.ID});
			return t;
		}

		/// <summary>
		/// Builds a new list of four presets on each call; two of them differ only in whether Y or
		/// X comes first.
		/// </summary>
		public static IEnumerable<SurpacImportTemplate> GetSystemTemplates()
		{
			List<SurpacImportTemplate> templates = new List<SurpacImportTemplate>();

			templates.Add(new SurpacImportTemplate("Blastholes (String number, Y, X, Z, Hole ID)",
				new SPTextImporterFieldType[]{
					SPTextImporterFieldType.StringNumber,
					SPTextImporterFieldType.Y,
					SPTextImporterFieldType.X,
					SPTextImporterFieldType.Z,
					SPTextImporterFieldType.ID}));
			
			templates.Add(new SurpacImportTemplate("Strings (String number, Y, X, Z)",
				new SPTextImporterFieldType[]{
					SPTextImporterFieldType.StringNumber,
					SPTextImporterFieldType.Y,
					SPTextImporterFieldType.X,
					SPTextImporterFieldType.Z}));

			templates.Add(new SurpacImportTemplate("Blastholes (Hole ID, Y, X, Z)",
				new SPTextImporterFieldType[]{
					SPTextImporterFieldType.ID,
					SPTextImporterFieldType.Y,
					SPTextImporterFieldType.X,
					SPTextImporterFieldType.Z}));
			
			templates.Add(new SurpacImportTemplate("Blastholes (Hole ID, X, Y, Z)",
				new SPTextImporterFieldType[]{
					SPTextImporterFieldType.ID,
					SPTextImporterFieldType.X,
					SPTextImporterFieldType.Y,
					SPTextImporterFieldType.Z}));

			return templates;
		}

		protected override void SaveToStream(Stream s)
		{
			XmlExtendedWriter xw = new XmlExtendedWriter(s, System.Text.Encoding.UTF8);
			// The root name must match the one LoadFromStream sets, or the file cannot be read
			// back.
			xw.XmlRootName = "SurpacImportTemplate";
			xw.Description = "Surpac import template";
			xw.BeginDoc();
			xw.WriteValue("SurpacImportTemplate", this);
			xw.EndDoc();
			((XmlWriter)xw).Flush();
		}

		private static SurpacImportTemplate LoadFromStream(Stream s)
		{
			XmlExtendedReader xr = new XmlExtendedReader(s);
			// Registers default classes, filtered by BaseSurpacTemplate.CheckAssemblyForLoad,
			// before any object is read.
			xr.AddDefaultClasses(BaseSurpacTemplate.CheckAssemblyForLoad);
			xr.XmlRootName = "SurpacImportTemplate";
			xr.BeginDoc();
			// The cast throws if the stored object is not a SurpacImportTemplate.
			SurpacImportTemplate t = (SurpacImportTemplate)xr.ReadObjectValue("SurpacImportTemplate");
			xr.EndDoc();
			return t;
		}

		public static SurpacImportTemplate CreateFromFile(string fileName)
		{
			try
			{
				SurpacImportTemplate t;
				// FileShare.Read lets other readers open the file at the same time but blocks
				// writers.
				using (Stream s = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) 
				{
					t = SurpacImportTemplate.LoadFromStream(s);
					s.Close();
				}
				return t;
			}
			catch (System.Exception ex)
			{
				// Any exception goes through this check, including a failed cast while reading,
				// and null is returned only if the check does not throw.
				IOExceptionCheck.CheckReadingException(ex, fileName);
				return null;
			}
		}

		public void LoadFromFile(string fileName)
		{
			SurpacImportTemplate t = SurpacImportTemplate.CreateFromFile(fileName);
			// A null result leaves this instance's current data unchanged.
			if (t != null) 
			{
				this.AssignData(t);
			}
		}

		#region IXmlSerializable implementation

		public override void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
		}

		#endregion IXmlSerializable implementation

		#region ICloneable implementation

		public override object Clone()
		{
			SurpacImportTemplate t = new SurpacImportTemplate();
			t.AssignData(this);
			return t;
		}

		/// <summary>
		/// Rejects null and any other type with ArgumentException, and the base class then copies
		/// the data, so Clone yields a separate template with equal content.
		/// </summary>
		public override void AssignData(object anObj)
		{
			SurpacImportTemplate bst = anObj as SurpacImportTemplate;
			if (bst == null)
			{
				throw new System.ArgumentException("Attempted AssignData from non SurpacImportTemplate object");
			}
			base.AssignData(anObj);
		}
		#endregion ICloneable implementation

	}
}
