/*
 * Holds the settings for reading a delimited text file: import type, delimiter, decimal and
 * grouping characters, header line count, duplicate-hole tolerance and column order. Columns are
 * stored as internal keys. The lookup methods use a private field converter to turn display names
 * into keys before matching. Save and Load pass the public properties through XmlSerializer. The
 * converter is private, so it is never serialized; the parameterless constructor that
 * deserialization calls builds it again.
 */
namespace Galmevo.SPTunnels.Imports
{
    using System.Xml.Serialization;
	using System.IO;
	using System.Xml;


    public class SPTextImporterFormat
	{
        public SPTextImporterFormat(SPTextImporter.ImportType type, string delimiter, string decimalPlace, string groupingChar, int headerLines, double duplicateHoleCheck, string[] fields)
		{
            _FieldConverter = new SPTextImporterFieldConverter();
			_ImportType = type;
			_Delimiter = delimiter;
			_GroupingChar = groupingChar;
			_DecimalPlace = decimalPlace;
			_HeaderLines = headerLines;
			_DuplicateHoleCheck = duplicateHoleCheck;

			// A display name the converter does not know becomes a null slot. The slot keeps its
			// column position but marks the column as unused, and LastDefined depends on these
			// nulls.
			_Fields = new string[fields.Length];
			for(int f=0; f<fields.Length; f++)
			{
				_Fields[f] = _FieldConverter.xml(fields[f]);
			}
        }

        public SPTextImporterFormat()
        {
            _FieldConverter = new SPTextImporterFieldConverter();
        }

        public static SPTextImporterFormat Load(Stream src)
		{
            XmlSerializer ser = new XmlSerializer(typeof(SPTextImporterFormat));
            XmlTextReader reader = new XmlTextReader(src);
            // With normalization off, values are read as written, and a null resolver keeps
            // external resources from being loaded.
            reader.Normalization = false;
            reader.XmlResolver = null;
            SPTextImporterFormat r = (SPTextImporterFormat)ser.Deserialize(reader);
            return r;
		}

        private SPTextImporterFieldConverter _FieldConverter;

        private SPTextImporter.ImportType _ImportType;
		public SPTextImporter.ImportType ImportType 
		{
			set {_ImportType = value;}
			get{return _ImportType;}
		}

		private string _Delimiter = ",";
		public string Delimiter 
		{
			set {_Delimiter = value;}
			get{return _Delimiter;}
		}

        private string _GroupingChar = "";
        public string GroupingChar
        {
            set {_GroupingChar = value;}
            get {return _GroupingChar;}
        }

        private string _DecimalPlace = ".";
        public string DecimalPlace
        {
            set {_DecimalPlace = value;}
            get { return _DecimalPlace; }
        }

        private int _HeaderLines;
        public int HeaderLines
        {
            set { _HeaderLines = value; }
            get { return _HeaderLines; }
        }

        private double _DuplicateHoleCheck;
        public double DuplicateHoleCheck 
		{
			set{_DuplicateHoleCheck = value;}
			get{return _DuplicateHoleCheck;}
		}

        private string[] _Fields;               // actual field names for app settings
        // translated fields are available through calls
		public string[] Fields 
		{
			set {_Fields = value;}
			get{return _Fields;}
		}

		public int FieldCount 
		{
			// Fields must be set first, because the parameterless constructor leaves it null.
			get{return _Fields.Length;}
		}

		public void Save(Stream target)
		{
            XmlSerializer ser = new XmlSerializer(typeof(SPTextImporterFormat));
            ser.Serialize(target, this);
        }

		public int FindField(string displayName)
        {
            // The null check stops an unknown name from matching an unused slot. Example: with
            // keys {X, null, ToeX}, an unknown name converts to null and the method returns -1,
            // not 1.
            string display = _FieldConverter.xml(displayName);
			for(int f=0; f<_Fields.Length; f++)
			{
				if (_Fields[f] == display && display != null)
					return f;
			}
			return -1;
		}

		/// <summary>
		/// Returns true when the field is present and every column after it is null. Example: with
		/// keys {X, Y, null}, "Y" gives true and "X" gives false.
		/// </summary>
		public bool LastDefined(string displayField)
		{
			int f = FindField(displayField);
			if (f<0)
				return false;
			if (f==this.FieldCount-1)
				return true;
			if (f<this.FieldCount-1)
			{
				for(int g=f+1; g<this.FieldCount; g++)
					if (_Fields[g]!=null)
						return false;
				// rest were null
				return true;
			}
			return false;
		}

		public bool HasField(string displayField)
		{
			return FindField(displayField) != -1;
		}

		/// <summary>
		/// An empty list returns true, while HasAnyField returns false for it.
		/// </summary>
		public bool HasAllFields(params string[] displayFields)
		{
			for(int f=0; f<displayFields.Length; f++)
				if (FindField(displayFields[f]) == -1)
					return false;
			return true;
		}

        public bool HasAnyField(params string[] displayFields)
        {
            for (int f = 0; f < displayFields.Length; f++)
                if (FindField(displayFields[f]) != -1)
                    return true;        // At least one is valid
            return false;               // None of these display fields found
        }

		public string DisplayField(int pos)
        {
			// A null slot gives null, and a position outside the array throws.
			return _FieldConverter.display(_Fields[pos]);
		}

	}
}
