/*
 * Holds the settings that say how a delimited text file is read: the import type, the delimiter,
 * decimal and grouping characters, the header line count, a duplicate-hole check value, and an
 * ordered array of field types giving each column's meaning. Instances are saved and loaded with
 * XmlSerializer. Load deserializes and then runs AfterLoad to upgrade older layouts. First it
 * turns a legacy array of field-name strings into field types through NewFieldFromString, then for
 * version 1 data it swaps the Actual position fields for Drilled ones and reports each swap. Save
 * stamps the current version only while writing, and the field helpers search the column array by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.Imports.Text
{
	/// <summary>
	/// XmlSerializer needs this public parameterless-constructible class, and it reads and writes
	/// state through the public read/write properties, since the backing fields are private.
	/// </summary>
	public class SPTextImporterFormat
	{
		/// <summary>
		/// Stays Unknown until a constructor argument, the property or a loaded file sets it.
		/// </summary>
		SPTextImporter.ImportType		_ImportType		= SPTextImporter.ImportType.Unknown;

		/// <summary>
		/// Defaults describe comma-separated text with a period as the decimal mark and no grouping
		/// character.
		/// </summary>
		string							_Delimiter		= ",";
		string							_DecimalPlace	= ".";
		string							_GroupingChar	= "";

		/// <summary>
		/// Number of leading lines in the source text that are header lines, zero by default.
		/// </summary>
		int								_HeaderLines	= 0;
		/// <summary>
		/// Zero by default; the value is only stored and serialized here, and no code in this class
		/// reads it.
		/// </summary>
		double							_DuplicateHoleCheck = 0.0;

		/// <summary>
		/// Legacy list of column names. It is only filled when an older saved format is
		/// deserialized, and AfterLoad converts it and then sets it back to null.
		/// </summary>
		string[]						_Fields			 = null;
		/// <summary>
		/// Column layout: the entry at index i is the meaning of column i, with None for a column
		/// that has no assigned meaning. It is null after the parameterless constructor until set
		/// or loaded.
		/// </summary>
		SPTextImporterFieldType[]		_newFields		 = null;

		/// <summary>
		/// Used only by DisplayField to turn a field type into display text; it is private and has
		/// no property, so it is not part of the saved XML.
		/// </summary>
		SPTextImporterFieldConverter	_FieldConverter	= new SPTextImporterFieldConverter();

		/// <summary>
		/// Empty string by default; it is kept and serialized as given, with no processing in this
		/// class.
		/// </summary>
		string							_StreamableExplosivesLookup = string.Empty;

		/// <summary>
		/// Defaults to true when neither the constructor argument nor the saved data sets it.
		/// </summary>
		bool							_UpdateHolesByID = true;

		/// <summary>
		/// Version number that Save writes into every output, whatever _Version holds in memory.
		/// </summary>
		const int						CurrentVersion =  2;
		/// <summary>
		/// Starts at 1, so deserialized data that has no Version element keeps 1 and gets the
		/// version 1 renames in AfterLoad. Data saved by Save carries CurrentVersion and skips
		/// them.
		/// </summary>
		int								_Version		= 1;

		/// <summary>
		/// Needed by XmlSerializer, which builds the object this way and then sets each property
		/// found in the XML.
		/// </summary>
		public SPTextImporterFormat()
		{
		}

		/// <summary>
		/// Sets every setting except the legacy Fields, StreamableExplosivesLookup and Version,
		/// which keep their defaults. The fields array is stored by reference, so later changes to
		/// the caller's array show up here.
		/// </summary>
		public SPTextImporterFormat(SPTextImporter.ImportType type, string delimiter, string decimalPlace, string groupingChar, int headerLines, double duplicateHoleCheck, bool updateHolesById, SPTextImporterFieldType[] fields) 
			: this()
		{
			_ImportType			= type;
			_Delimiter			= delimiter;
			_GroupingChar		= groupingChar;
			_DecimalPlace		= decimalPlace;
			_HeaderLines		= headerLines;
			_DuplicateHoleCheck	= duplicateHoleCheck;
			_UpdateHolesByID	= updateHolesById;
			_newFields			= fields;
		}

		/// <summary>
		/// Plain pass-through properties; their names are the XML element names the serializer
		/// uses, so renaming one changes the saved format and breaks reading existing files.
		/// </summary>
		public SPTextImporter.ImportType		ImportType		{ get { return _ImportType; }		set { _ImportType = value; } }
		public string							Delimiter		{ get { return _Delimiter; }		set { _Delimiter = value; } }
		public string							GroupingChar	{ get { return _GroupingChar; }		set { _GroupingChar = value; } }
		public string							DecimalPlace	{ get { return _DecimalPlace; }		set { _DecimalPlace = value; } }
		public int								HeaderLines		{ get { return _HeaderLines; }		set { _HeaderLines = value; } }
		public double							DuplicateHoleCheck	{ get { return _DuplicateHoleCheck; } set { _DuplicateHoleCheck = value; } }
		/// <summary>
		/// Only meaningful while legacy data is being deserialized, because AfterLoad nulls the
		/// backing field once it is converted.
		/// </summary>
		public string[]							Fields			{ get { return _Fields; }			set { _Fields = value; } }
		/// <summary>
		/// The lower-case name is what appears in saved XML, so it must stay as is for existing
		/// files to load.
		/// </summary>
		public SPTextImporterFieldType[]		newFields		{ get { return _newFields; }		set { _newFields = value; } }
		public string							StreamableExplosivesLookup { get { return _StreamableExplosivesLookup; } set { _StreamableExplosivesLookup = value; } }
		public bool							UpdateHolesByID { get { return _UpdateHolesByID; }	set { _UpdateHolesByID = value; } }

		/// <summary>
		/// Reads the length of the column array directly, so it expects newFields to be set; a
		/// default-constructed instance with no fields throws a NullReferenceException here.
		/// </summary>
		public int								FieldCount		{ get { return _newFields.Length; } }
		public int								Version			{ get { return _Version; }			set { _Version = value; } }

		#region Load / Save

		/// <summary>
		/// Reads a format from XML in src and upgrades it. When reassigned is given, each field
		/// type that AfterLoad replaced is appended as an (old, new) pair, so a caller can tell a
		/// user which columns changed meaning.
		/// </summary>
		public static SPTextImporterFormat Load(Stream src, List<Tuple<SPTextImporterFieldType,SPTextImporterFieldType>> reassigned = null)
		{
			XmlSerializer ser = new XmlSerializer(typeof(SPTextImporterFormat));

			// The reader wraps the caller's stream and is not disposed here, so the caller still
			// owns src and must close it.
			XmlTextReader xrdr = new XmlTextReader(src);

			// With normalization off, the reader keeps line endings in text as written and does
			// not check character references against the XML character range, so stored strings
			// come back as saved.
			xrdr.Normalization = false;

			// Throws InvalidOperationException if the XML does not match this type's serialized
			// shape, before any upgrade runs.
			SPTextImporterFormat obj = (SPTextImporterFormat)ser.Deserialize(xrdr);

			// The upgrade must run after deserialization, because it depends on which of Fields,
			// newFields and Version the XML actually supplied.
			obj.AfterLoad(reassigned);

			return obj;
		}

		/// <summary>
		/// Brings a freshly deserialized object to the current in-memory layout: the legacy string
		/// list first, then the version 1 field renames, so names read from old string lists are
		/// renamed too.
		/// </summary>
		private void AfterLoad(List<Tuple<SPTextImporterFieldType, SPTextImporterFieldType>> reassigned)
		{
			// Older versions maintained a string[] list of fields.
			if(_newFields == null)
			{
				// Each name is mapped in place, and unknown names become None, so the column count
				// and positions are kept; for example ["X","Y","Foo"] becomes [X, Y, None].
				_newFields = _Fields.Select(x => NewFieldFromString(x)).ToArray();
				// Clearing the legacy list means a later Save writes only newFields.
				_Fields = null;
			}

			// Swaps only the first column holding old, since Array.IndexOf stops at the first
			// match. A pair is recorded only when a swap happened, and nothing is recorded when
			// the caller passed no list.
			void Replace(SPTextImporterFieldType old, SPTextImporterFieldType newField)
			{
				int index = Array.IndexOf(_newFields, old);
				if(index > -1)
				{
					_newFields[index] = newField;
					reassigned?.Add(new Tuple<SPTextImporterFieldType, SPTextImporterFieldType>(old, newField));
				}
			}

			// Version 1 data named measured positions as Actual fields, and DipLength stood for
			// what is now DrilledLength. For example [ID, ActualX, DipLength] becomes [ID,
			// DrilledCollarX, DrilledLength], with two pairs reported.
			if(_Version == 1)
			{
				Replace(SPTextImporterFieldType.ActualX, SPTextImporterFieldType.DrilledCollarX);
				Replace(SPTextImporterFieldType.ActualY, SPTextImporterFieldType.DrilledCollarY);
				Replace(SPTextImporterFieldType.ActualZ, SPTextImporterFieldType.DrilledCollarZ);
				Replace(SPTextImporterFieldType.ActualToeX, SPTextImporterFieldType.DrilledToeX);
				Replace(SPTextImporterFieldType.ActualToeY, SPTextImporterFieldType.DrilledToeY);
				Replace(SPTextImporterFieldType.ActualToeZ, SPTextImporterFieldType.DrilledToeZ);
				Replace(SPTextImporterFieldType.ActualAngle, SPTextImporterFieldType.DrilledAngle);
				Replace(SPTextImporterFieldType.ActualBearing, SPTextImporterFieldType.DrilledBearing);
				Replace(SPTextImporterFieldType.ActualDiameter, SPTextImporterFieldType.DrilledDiameter);
				Replace(SPTextImporterFieldType.DipLength, SPTextImporterFieldType.DrilledLength);
			}
		}

		/// <summary>
		/// Temporarily sets _Version to CurrentVersion so the written XML says 2, then restores it.
		/// An object loaded as version 1 therefore still reports 1 in memory after saving.
		/// </summary>
		public void Save(Stream target)
		{
			int oldVersion = _Version;
			_Version = CurrentVersion;
			XmlSerializer ser = new XmlSerializer(typeof(SPTextImporterFormat));
			// Writes to the caller's stream without closing it, so several saves or a
			// caller-managed stream work as expected.
			ser.Serialize(target, this);
			_Version = oldVersion;
		}

		/// <summary>
		/// FileMode.Create makes a new file or truncates an existing one, and the using block
		/// closes the file even if serialization throws.
		/// </summary>
		public void Save(string target)
		{
			using (FileStream fs = new FileStream(target, FileMode.Create))
			{
				Save (fs);
			}
		}

		#endregion

		#region Field Utilities 

		/// <summary>
		/// Returns the index of the first column with that meaning, or -1 when no column has it or
		/// no layout is set; the other helpers build on this.
		/// </summary>
		public int FindField(SPTextImporterFieldType field)
		{
			if(_newFields != null)
				return Array.IndexOf(_newFields, field);
			return -1;
		}

		/// <summary>
		/// True when the field is present and every column after it is None. For example, with [X,
		/// Y, None, None], Y gives true and X gives false, and an absent field gives false.
		/// </summary>
		public bool LastDefined(SPTextImporterFieldType displayField)
		{
			int idx = FindField(displayField);
			if(    idx < 0)						return false;
			// The field sits in the final column, so nothing can follow it.
			if(    idx == _newFields.Length-1)	return true;
			if(    idx < _newFields.Length-1)
			{
				// Any later column with a real meaning means this field is not the last defined
				// one.
				for(int i = idx+1; i < _newFields.Length; i++)
				{
					if(_newFields[i] != SPTextImporterFieldType.None) return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when at least one column has the given meaning; it is false when no layout is set.
		/// </summary>
		public bool HasField(SPTextImporterFieldType displayField)
		{
			return (FindField(displayField) != -1);
		}

		/// <summary>
		/// Needs every listed field to be present, in any order; an empty argument list gives true.
		/// </summary>
		public bool HasAllFields(params SPTextImporterFieldType[] displayFields)
		{
			foreach(SPTextImporterFieldType displayField in displayFields)
				if(FindField(displayField) == -1)
					return false;
			return true;
		}

		/// <summary>
		/// Needs at least one listed field to be present; an empty argument list gives false.
		/// </summary>
		public bool HasAnyField(params SPTextImporterFieldType[] displayFields)
		{
			foreach(SPTextImporterFieldType displayField in displayFields)
				if(FindField(displayField) != -1)
					return true;
			return false;
		}

		#endregion

		/// <summary>
		/// Display text for the meaning of column pos; pos must be from 0 to FieldCount - 1, or the
		/// array access throws.
		/// </summary>
		public string DisplayField(int pos)
		{
			return _FieldConverter.Display(_newFields[pos]);
		}

		/// <summary>
		/// Maps a legacy saved column name to its field type by exact, case-sensitive match; any
		/// other text, including null or an empty string, gives None. The saved name
		/// EBSInitiationPoints maps to a value whose name uses different letter case.
		/// </summary>
		public static SPTextImporterFieldType NewFieldFromString(string s)
		{
			switch(s)
			{
				// Common
				case "X":						return SPTextImporterFieldType.X;
				case "Y":						return SPTextImporterFieldType.Y;
				case "Z":						return SPTextImporterFieldType.Z;
				case "ToeX":					return SPTextImporterFieldType.ToeX;
				case "ToeY":					return SPTextImporterFieldType.ToeY;
				case "ToeZ":					return SPTextImporterFieldType.ToeZ;
				case "ID":						return SPTextImporterFieldType.ID;
				case "Length":					return SPTextImporterFieldType.Length;
				case "Angle":					return SPTextImporterFieldType.Angle;
				case "Diameter":				return SPTextImporterFieldType.Diameter;
				case "Bearing":					return SPTextImporterFieldType.Bearing;
				case "GradeRL":					return SPTextImporterFieldType.GradeRL;
				case "HoleWeight":				return SPTextImporterFieldType.HoleWeight;
				case "HoleTime":				return SPTextImporterFieldType.HoleTime;
				case "Depth":					return SPTextImporterFieldType.Depth;
				case "Delay":					return SPTextImporterFieldType.Delay;
				case "Serial":					return SPTextImporterFieldType.Serial;
				case "DeckLength":				return SPTextImporterFieldType.DeckLength;
				case "DeckWeight":				return SPTextImporterFieldType.DeckWeight;
				case "DeckContents":			return SPTextImporterFieldType.DeckContents;
				case "Layer":					return SPTextImporterFieldType.Layer;
				case "TextTag":					return SPTextImporterFieldType.TextTag;
				case "Comment":					return SPTextImporterFieldType.Comment;
				case "Decks":					return SPTextImporterFieldType.Decks;
				case "EBSInitiationPoints":		return SPTextImporterFieldType.EbsInitiationPoints;
				case "WetDry":					return SPTextImporterFieldType.WetDry;
				case "DepthToWater":			return SPTextImporterFieldType.DepthToWater;
				case "AmountOfWater":			return SPTextImporterFieldType.AmountOfWater;
				case "WetSides":				return SPTextImporterFieldType.WetSides;
				case "HoleType":				return SPTextImporterFieldType.HoleType;
				case "MaterialType":			return SPTextImporterFieldType.MaterialType;
				case "Temperature":				return SPTextImporterFieldType.Temperature;
				case "DesignLength":			return SPTextImporterFieldType.DesignLength;
				case "DipLength":				return SPTextImporterFieldType.DipLength;
				case "AsLoaded":				return SPTextImporterFieldType.AsLoaded;
				case "Backfill":				return SPTextImporterFieldType.Backfill;
				case "Redrill":					return SPTextImporterFieldType.Redrill;
				case "HorizontalAngle":			return SPTextImporterFieldType.HorizontalAngle;
				case "VerticalAngle":			return SPTextImporterFieldType.VerticalAngle;
				case "Subdrill":				return SPTextImporterFieldType.Subdrill;
				case "Stemming":				return SPTextImporterFieldType.Stemming;
				case "SpecificEnergy":			return SPTextImporterFieldType.SpecificEnergy;
				case "UpdatedLength":			return SPTextImporterFieldType.UpdatedLength;
				case "IsRedrilled":				return SPTextImporterFieldType.IsRedrilled;
				case "RedrillOf":				return SPTextImporterFieldType.RedrillOf;
				case "NotDrilled":				return SPTextImporterFieldType.NotDrilled;
				case "Abandoned":				return SPTextImporterFieldType.Abandoned;
				case "ActualBackfillHorizon":	return SPTextImporterFieldType.ActualBackfillHorizon;
				case "ActualBackfillLength":	return SPTextImporterFieldType.ActualBackfillLength;
				case "ActualBackfillProduct":	return SPTextImporterFieldType.ActualBackfillProduct;
				case "ActualBackfillComment":	return SPTextImporterFieldType.ActualBackfillComment;
				case "DesignBackfillHorizon":	return SPTextImporterFieldType.DesignBackfillHorizon;
				case "DesignBackfillLength":	return SPTextImporterFieldType.DesignBackfillLength;
				case "DesignBackfillProduct":	return SPTextImporterFieldType.DesignBackfillProduct;
				case "DesignBackfillComment":	return SPTextImporterFieldType.DesignBackfillComment;
				case "Operator":				return SPTextImporterFieldType.Operator;
				case "Time":					return SPTextImporterFieldType.Time;
				case "Date":					return SPTextImporterFieldType.Date;
				case "BenchHeight":				return SPTextImporterFieldType.BenchHeight;
				// The Actual position names map to their own types here, and AfterLoad then
				// renames them for version 1 data; ActualHoleType and ActualMatType are not
				// renamed there.
				case "ActualX":					return SPTextImporterFieldType.ActualX;
				case "ActualY":					return SPTextImporterFieldType.ActualY;
				case "ActualZ":					return SPTextImporterFieldType.ActualZ;
				case "ActualToeX":				return SPTextImporterFieldType.ActualToeX;
				case "ActualToeY":				return SPTextImporterFieldType.ActualToeY;
				case "ActualToeZ":				return SPTextImporterFieldType.ActualToeZ;
				case "ActualAngle":				return SPTextImporterFieldType.ActualAngle;
				case "ActualBearing":			return SPTextImporterFieldType.ActualBearing;
				case "ActualHoleType":			return SPTextImporterFieldType.ActualHoleType;
				case "ActualMatType":			return SPTextImporterFieldType.ActualMatType;
				case "ActualDiameter":			return SPTextImporterFieldType.ActualDiameter;
						
				// Per-deck groups use numbered names from 1 to 12; a number outside that range,
				// such as DesignDeckProduct13, falls through to None.
				case "DesignDeckProduct1":		return SPTextImporterFieldType.DesignDeckProduct1;
				case "DesignDeckProduct2":		return SPTextImporterFieldType.DesignDeckProduct2;
				case "DesignDeckProduct3":		return SPTextImporterFieldType.DesignDeckProduct3;
				case "DesignDeckProduct4":		return SPTextImporterFieldType.DesignDeckProduct4;
				case "DesignDeckProduct5":		return SPTextImporterFieldType.DesignDeckProduct5;
				case "DesignDeckProduct6":		return SPTextImporterFieldType.DesignDeckProduct6;
				case "DesignDeckProduct7":		return SPTextImporterFieldType.DesignDeckProduct7;
				case "DesignDeckProduct8":		return SPTextImporterFieldType.DesignDeckProduct8;
				case "DesignDeckProduct9":		return SPTextImporterFieldType.DesignDeckProduct9;
				case "DesignDeckProduct10":		return SPTextImporterFieldType.DesignDeckProduct10;
				case "DesignDeckProduct11":		return SPTextImporterFieldType.DesignDeckProduct11;
				case "DesignDeckProduct12":		return SPTextImporterFieldType.DesignDeckProduct12;

				case "DesignDeckLength1":		return SPTextImporterFieldType.DesignDeckLength1;
				case "DesignDeckLength2":		return SPTextImporterFieldType.DesignDeckLength2;
				case "DesignDeckLength3":		return SPTextImporterFieldType.DesignDeckLength3;
				case "DesignDeckLength4":		return SPTextImporterFieldType.DesignDeckLength4;
				case "DesignDeckLength5":		return SPTextImporterFieldType.DesignDeckLength5;
				case "DesignDeckLength6":		return SPTextImporterFieldType.DesignDeckLength6;
				case "DesignDeckLength7":		return SPTextImporterFieldType.DesignDeckLength7;
				case "DesignDeckLength8":		return SPTextImporterFieldType.DesignDeckLength8;
				case "DesignDeckLength9":		return SPTextImporterFieldType.DesignDeckLength9;
				case "DesignDeckLength10":		return SPTextImporterFieldType.DesignDeckLength10;
				case "DesignDeckLength11":		return SPTextImporterFieldType.DesignDeckLength11;
				case "DesignDeckLength12":		return SPTextImporterFieldType.DesignDeckLength12;

				case "DesignDeckHorizon1":		return SPTextImporterFieldType.DesignDeckHorizon1;
				case "DesignDeckHorizon2":		return SPTextImporterFieldType.DesignDeckHorizon2;
				case "DesignDeckHorizon3":		return SPTextImporterFieldType.DesignDeckHorizon3;
				case "DesignDeckHorizon4":		return SPTextImporterFieldType.DesignDeckHorizon4;
				case "DesignDeckHorizon5":		return SPTextImporterFieldType.DesignDeckHorizon5;
				case "DesignDeckHorizon6":		return SPTextImporterFieldType.DesignDeckHorizon6;
				case "DesignDeckHorizon7":		return SPTextImporterFieldType.DesignDeckHorizon7;
				case "DesignDeckHorizon8":		return SPTextImporterFieldType.DesignDeckHorizon8;
				case "DesignDeckHorizon9":		return SPTextImporterFieldType.DesignDeckHorizon9;
				case "DesignDeckHorizon10":		return SPTextImporterFieldType.DesignDeckHorizon10;
				case "DesignDeckHorizon11":		return SPTextImporterFieldType.DesignDeckHorizon11;
				case "DesignDeckHorizon12":		return SPTextImporterFieldType.DesignDeckHorizon12;

				case "DesignDeckQty1":			return SPTextImporterFieldType.DesignDeckQty1;
				case "DesignDeckQty2":			return SPTextImporterFieldType.DesignDeckQty2;
				case "DesignDeckQty3":			return SPTextImporterFieldType.DesignDeckQty3;
				case "DesignDeckQty4":			return SPTextImporterFieldType.DesignDeckQty4;
				case "DesignDeckQty5":			return SPTextImporterFieldType.DesignDeckQty5;
				case "DesignDeckQty6":			return SPTextImporterFieldType.DesignDeckQty6;
				case "DesignDeckQty7":			return SPTextImporterFieldType.DesignDeckQty7;
				case "DesignDeckQty8":			return SPTextImporterFieldType.DesignDeckQty8;
				case "DesignDeckQty9":			return SPTextImporterFieldType.DesignDeckQty9;
				case "DesignDeckQty10":			return SPTextImporterFieldType.DesignDeckQty10;
				case "DesignDeckQty11":			return SPTextImporterFieldType.DesignDeckQty11;
				case "DesignDeckQty12":			return SPTextImporterFieldType.DesignDeckQty12;

				case "DesignDeckWeight1":		return SPTextImporterFieldType.DesignDeckWeight1;
				case "DesignDeckWeight2":		return SPTextImporterFieldType.DesignDeckWeight2;
				case "DesignDeckWeight3":		return SPTextImporterFieldType.DesignDeckWeight3;
				case "DesignDeckWeight4":		return SPTextImporterFieldType.DesignDeckWeight4;
				case "DesignDeckWeight5":		return SPTextImporterFieldType.DesignDeckWeight5;
				case "DesignDeckWeight6":		return SPTextImporterFieldType.DesignDeckWeight6;
				case "DesignDeckWeight7":		return SPTextImporterFieldType.DesignDeckWeight7;
				case "DesignDeckWeight8":		return SPTextImporterFieldType.DesignDeckWeight8;
				case "DesignDeckWeight9":		return SPTextImporterFieldType.DesignDeckWeight9;
				case "DesignDeckWeight10":		return SPTextImporterFieldType.DesignDeckWeight10;
				case "DesignDeckWeight11":		return SPTextImporterFieldType.DesignDeckWeight11;
				case "DesignDeckWeight12":		return SPTextImporterFieldType.DesignDeckWeight12;

				case "ActualDeckProduct1":		return SPTextImporterFieldType.ActualDeckProduct1;
				case "ActualDeckProduct2":		return SPTextImporterFieldType.ActualDeckProduct2;
				case "ActualDeckProduct3":		return SPTextImporterFieldType.ActualDeckProduct3;
				case "ActualDeckProduct4":		return SPTextImporterFieldType.ActualDeckProduct4;
				case "ActualDeckProduct5":		return SPTextImporterFieldType.ActualDeckProduct5;
				case "ActualDeckProduct6":		return SPTextImporterFieldType.ActualDeckProduct6;
				case "ActualDeckProduct7":		return SPTextImporterFieldType.ActualDeckProduct7;
				case "ActualDeckProduct8":		return SPTextImporterFieldType.ActualDeckProduct8;
				case "ActualDeckProduct9":		return SPTextImporterFieldType.ActualDeckProduct9;
				case "ActualDeckProduct10":		return SPTextImporterFieldType.ActualDeckProduct10;
				case "ActualDeckProduct11":		return SPTextImporterFieldType.ActualDeckProduct11;
				case "ActualDeckProduct12":		return SPTextImporterFieldType.ActualDeckProduct12;

				case "ActualDeckLength1":		return SPTextImporterFieldType.ActualDeckLength1;
				case "ActualDeckLength2":		return SPTextImporterFieldType.ActualDeckLength2;
				case "ActualDeckLength3":		return SPTextImporterFieldType.ActualDeckLength3;
				case "ActualDeckLength4":		return SPTextImporterFieldType.ActualDeckLength4;
				case "ActualDeckLength5":		return SPTextImporterFieldType.ActualDeckLength5;
				case "ActualDeckLength6":		return SPTextImporterFieldType.ActualDeckLength6;
				case "ActualDeckLength7":		return SPTextImporterFieldType.ActualDeckLength7;
				case "ActualDeckLength8":		return SPTextImporterFieldType.ActualDeckLength8;
				case "ActualDeckLength9":		return SPTextImporterFieldType.ActualDeckLength9;
				case "ActualDeckLength10":		return SPTextImporterFieldType.ActualDeckLength10;
				case "ActualDeckLength11":		return SPTextImporterFieldType.ActualDeckLength11;
				case "ActualDeckLength12":		return SPTextImporterFieldType.ActualDeckLength12;

				case "ActualDeckHorizon1":		return SPTextImporterFieldType.ActualDeckHorizon1;
				case "ActualDeckHorizon2":		return SPTextImporterFieldType.ActualDeckHorizon2;
				case "ActualDeckHorizon3":		return SPTextImporterFieldType.ActualDeckHorizon3;
				case "ActualDeckHorizon4":		return SPTextImporterFieldType.ActualDeckHorizon4;
				case "ActualDeckHorizon5":		return SPTextImporterFieldType.ActualDeckHorizon5;
				case "ActualDeckHorizon6":		return SPTextImporterFieldType.ActualDeckHorizon6;
				case "ActualDeckHorizon7":		return SPTextImporterFieldType.ActualDeckHorizon7;
				case "ActualDeckHorizon8":		return SPTextImporterFieldType.ActualDeckHorizon8;
				case "ActualDeckHorizon9":		return SPTextImporterFieldType.ActualDeckHorizon9;
				case "ActualDeckHorizon10":		return SPTextImporterFieldType.ActualDeckHorizon10;
				case "ActualDeckHorizon11":		return SPTextImporterFieldType.ActualDeckHorizon11;
				case "ActualDeckHorizon12":		return SPTextImporterFieldType.ActualDeckHorizon12;

				case "ActualDeckQty1":			return SPTextImporterFieldType.ActualDeckQty1;
				case "ActualDeckQty2":			return SPTextImporterFieldType.ActualDeckQty2;
				case "ActualDeckQty3":			return SPTextImporterFieldType.ActualDeckQty3;
				case "ActualDeckQty4":			return SPTextImporterFieldType.ActualDeckQty4;
				case "ActualDeckQty5":			return SPTextImporterFieldType.ActualDeckQty5;
				case "ActualDeckQty6":			return SPTextImporterFieldType.ActualDeckQty6;
				case "ActualDeckQty7":			return SPTextImporterFieldType.ActualDeckQty7;
				case "ActualDeckQty8":			return SPTextImporterFieldType.ActualDeckQty8;
				case "ActualDeckQty9":			return SPTextImporterFieldType.ActualDeckQty9;
				case "ActualDeckQty10":			return SPTextImporterFieldType.ActualDeckQty10;
				case "ActualDeckQty11":			return SPTextImporterFieldType.ActualDeckQty11;
				case "ActualDeckQty12":			return SPTextImporterFieldType.ActualDeckQty12;

				case "ActualDeckWeight1":		return SPTextImporterFieldType.ActualDeckWeight1;
				case "ActualDeckWeight2":		return SPTextImporterFieldType.ActualDeckWeight2;
				case "ActualDeckWeight3":		return SPTextImporterFieldType.ActualDeckWeight3;
				case "ActualDeckWeight4":		return SPTextImporterFieldType.ActualDeckWeight4;
				case "ActualDeckWeight5":		return SPTextImporterFieldType.ActualDeckWeight5;
				case "ActualDeckWeight6":		return SPTextImporterFieldType.ActualDeckWeight6;
				case "ActualDeckWeight7":		return SPTextImporterFieldType.ActualDeckWeight7;
				case "ActualDeckWeight8":		return SPTextImporterFieldType.ActualDeckWeight8;
				case "ActualDeckWeight9":		return SPTextImporterFieldType.ActualDeckWeight9;
				case "ActualDeckWeight10":		return SPTextImporterFieldType.ActualDeckWeight10;
				case "ActualDeckWeight11":		return SPTextImporterFieldType.ActualDeckWeight11;
				case "ActualDeckWeight12":		return SPTextImporterFieldType.ActualDeckWeight12;

				// DrilledLength has a legacy name of its own, while the Drilled position types
				// such as DrilledCollarX have none in this switch and only arise through AfterLoad
				// or newFields data.
				case "ActualStemming":			return SPTextImporterFieldType.ActualStemming;
				case "DrilledLength":			return SPTextImporterFieldType.DrilledLength;

				// The plain DeckComment names map to the DeckComment types, separately from the
				// ActualDeckComment group below.
				case "DeckComment1":			return SPTextImporterFieldType.DeckComment1;
				case "DeckComment2":			return SPTextImporterFieldType.DeckComment2;
				case "DeckComment3":			return SPTextImporterFieldType.DeckComment3;
				case "DeckComment4":			return SPTextImporterFieldType.DeckComment4;
				case "DeckComment5":			return SPTextImporterFieldType.DeckComment5;
				case "DeckComment6":			return SPTextImporterFieldType.DeckComment6;
				case "DeckComment7":			return SPTextImporterFieldType.DeckComment7;
				case "DeckComment8":			return SPTextImporterFieldType.DeckComment8;
				case "DeckComment9":			return SPTextImporterFieldType.DeckComment9;
				case "DeckComment10":			return SPTextImporterFieldType.DeckComment10;
				case "DeckComment11":			return SPTextImporterFieldType.DeckComment11;
				case "DeckComment12":			return SPTextImporterFieldType.DeckComment12;

				case "ActualDeckComment1":		return SPTextImporterFieldType.ActualDeckComment1;
				case "ActualDeckComment2":		return SPTextImporterFieldType.ActualDeckComment2;
				case "ActualDeckComment3":		return SPTextImporterFieldType.ActualDeckComment3;
				case "ActualDeckComment4":		return SPTextImporterFieldType.ActualDeckComment4;
				case "ActualDeckComment5":		return SPTextImporterFieldType.ActualDeckComment5;
				case "ActualDeckComment6":		return SPTextImporterFieldType.ActualDeckComment6;
				case "ActualDeckComment7":		return SPTextImporterFieldType.ActualDeckComment7;
				case "ActualDeckComment8":		return SPTextImporterFieldType.ActualDeckComment8;
				case "ActualDeckComment9":		return SPTextImporterFieldType.ActualDeckComment9;
				case "ActualDeckComment10":		return SPTextImporterFieldType.ActualDeckComment10;
				case "ActualDeckComment11":		return SPTextImporterFieldType.ActualDeckComment11;
				case "ActualDeckComment12":		return SPTextImporterFieldType.ActualDeckComment12;

				// Intercept names run by letter from A to X, and other letters give None.
				case "InterceptA":				return SPTextImporterFieldType.InterceptA;
				case "InterceptB":				return SPTextImporterFieldType.InterceptB;
				case "InterceptC":				return SPTextImporterFieldType.InterceptC;
				case "InterceptD":				return SPTextImporterFieldType.InterceptD;
				case "InterceptE":				return SPTextImporterFieldType.InterceptE;
				case "InterceptF":				return SPTextImporterFieldType.InterceptF;
				case "InterceptG":				return SPTextImporterFieldType.InterceptG;
				case "InterceptH":				return SPTextImporterFieldType.InterceptH;
				case "InterceptI":				return SPTextImporterFieldType.InterceptI;
				case "InterceptJ":				return SPTextImporterFieldType.InterceptJ;
				case "InterceptK":				return SPTextImporterFieldType.InterceptK;
				case "InterceptL":				return SPTextImporterFieldType.InterceptL;
				case "InterceptM":				return SPTextImporterFieldType.InterceptM;
				case "InterceptN":				return SPTextImporterFieldType.InterceptN;
				case "InterceptO":				return SPTextImporterFieldType.InterceptO;
				case "InterceptP":				return SPTextImporterFieldType.InterceptP;
				case "InterceptQ":				return SPTextImporterFieldType.InterceptQ;
				case "InterceptR":				return SPTextImporterFieldType.InterceptR;
				case "InterceptS":				return SPTextImporterFieldType.InterceptS;
				case "InterceptT":				return SPTextImporterFieldType.InterceptT;
				case "InterceptU":				return SPTextImporterFieldType.InterceptU;
				case "InterceptV":				return SPTextImporterFieldType.InterceptV;
				case "InterceptW":				return SPTextImporterFieldType.InterceptW;
				case "InterceptX":				return SPTextImporterFieldType.InterceptX;

				// Unknown names are kept as None rather than rejected, so a legacy file with an
				// unrecognised column still loads with its column positions unchanged.
				default: return SPTextImporterFieldType.None;
			}
		}

	}
}
