/*
 * Declares the state for importing delimited text data into a blast project, and static catalogues
 * of the import types and the fields that can be mapped for each. Every constructor wraps its
 * input in an SPTextImporterParser. Only the constructors that take a project also set the project
 * and the explosives lookup. The field catalogue for blastholes is split into numbered categories,
 * each giving a fixed set of columns. Any blasthole category number not handled explicitly falls
 * through to the operator, date and comment set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Calnoza;

using Galmevo.EVLibrary;
using Galmevo.SPCommon.Imports.Text;
using Galmevo.SPCommon.Properties;
using QuateLio;
using System.IO;
using static System.FormattableString;

using Galmevo.CommonDesign;
using System.Linq;

using static Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType;
using Cosmos.Contracts;
using System.Xml.Linq;

namespace Galmevo.SPCommon.Imports
{
	public partial class SPTextImporter
	{
		private SPTextImporterParser _Parser;

		/// <summary>
		/// Collects messages as import runs; starts empty rather than null so callers can add to it
		/// without checking.
		/// </summary>
		private List<string> _Errors = new List<string>();

		private List<string> _ActualsIntoNotDrilledHoles = new List<string>();
		private List<string> _NotDrilledIntoActualsHoles = new List<string>();

		private SPBaseBlast _Project;
		private ExplosivesLookupMgr _Lookup;
		private bool _FatalError;
		private ILayerGroup _LayerGroup;

		private string _DecimalPlace;
		private string _GroupingChar;
		private string _Delimitor;

		private bool _AllowUpdate, _AllowDuplicates;
		private double _DuplicateHoleCheck;
		private DesignModeType _DataMode;

		/// <summary>
		/// The filter is the extension with a "*." prefix; change both together.
		/// </summary>
		public const string TEMPLATE_FILE_EXT = "spm";
		public const string TEMPLATE_FILE_FILTER = "*.spm";

		private bool _HasWarnedOverwriteExistingEbsHoleTime;
		private bool _OverwriteExistingEbsHoleTime;


		/// <summary>
		/// Binds the parser to the project and lookup that an import writes into.
		/// </summary>
		public SPTextImporter(SPBaseBlast project, Stream src, ExplosivesLookupMgr lookup)
		{
			_Project = project;
			_Parser = new SPTextImporterParser(src);
			_Lookup = lookup;
		}

		/// <summary>
		/// Same as the single-stream form, but the parser is given several streams.
		/// </summary>
		public SPTextImporter(SPBaseBlast project, List<Stream> src, ExplosivesLookupMgr lookup)
		{
			_Project = project;
			_Parser = new SPTextImporterParser(src);
			_Lookup = lookup;
		}

		/// <summary>
		/// Builds only a parser, so _Project and _Lookup stay null.
		/// </summary>
		public SPTextImporter(string[] lines)
		{
			_Parser = new SPTextImporterParser(lines);
		}

		/// <summary>
		/// As with the lines constructor, _Project and _Lookup stay null.
		/// </summary>
		public SPTextImporter(Stream src)
		{
			_Parser = new SPTextImporterParser(src);
		}

		public static SPTextImporter FromFile(string filename)
		{
			SPTextImporter ret;
			// The file is closed once the constructor returns, so whatever the parser needs from
			// the stream must be read while it is being built.
			using (System.IO.FileStream f = System.IO.File.OpenRead(filename))
			{
				ret = new SPTextImporter(f);
				f.Close();
			}
			return ret;
		}

		public static string[] ImportTypes()
		{
			return new string[] {
				StrResources.stImportPolyline,
				StrResources.stImportBlastholes,
				StrResources.stImportPoints,
				StrResources.stImportProfileLog
				};
		}

		public static SPTextImporterFieldType[] AvailableSurpacFields()
		{
			return new SPTextImporterFieldType[] {
					SPTextImporterFieldType.ID,
					SPTextImporterFieldType.X,
					SPTextImporterFieldType.Y,
					SPTextImporterFieldType.Z,
					SPTextImporterFieldType.Diameter,
					SPTextImporterFieldType.Angle,
					SPTextImporterFieldType.Bearing,
					SPTextImporterFieldType.Length,
					SPTextImporterFieldType.ToeX,
					SPTextImporterFieldType.ToeY,
					SPTextImporterFieldType.ToeZ
					};
		}

		/// <summary>
		/// Returns the mappable columns for an import type; category only matters for blastholes.
		/// For example, (blastholes, 3) gives ID plus DesignDeck1 to DesignDeck12, and (blastholes,
		/// 0) reaches the final else branch.
		/// </summary>
		public static SPTextImporterFieldType[] AvailableFields(ImportType type, int category)
		{
			switch (type)
			{
				case ImportType.polyline:
					return new SPTextImporterFieldType[] {X, Y, Z, Layer, TextTag};
				case ImportType.blastholes:
					var cols = new List<SPTextImporterFieldType>();
					// Category 1 covers the hole ID, coordinates and hole data.
					if (category == 1)
					{
						cols.Add(ID);

						cols.Add(Coordinates);
						// Toe coordinates are offered only when the AdvLoadingRules feature is
						// enabled, so this column list varies at run time.
						if (SPFeatures.AdvLoadingRules)
						{
							cols.Add(ToeCoordinates);
						}
						cols.Add(HoleData);
					}
					else if (category == 2)
					{
						cols.Add(ID);
						cols.Add(DipLength);
						cols.Add(WetDry);
						cols.Add(DepthToWater);
						cols.Add(AmountOfWater);
						cols.Add(WetSides);
						cols.Add(DepthToWetSides);
						cols.Add(Temperature);
						cols.Add(NotDrilled);
						cols.Add(Abandoned);
						cols.Add(Intercepts);
						cols.Add(SurveyedCollarCoordinates);
						cols.Add(MeasuredDiameter);
					}
					else if (category == 6)
					{
						cols.Add(ID);
						cols.Add(DrilledLength);
						cols.Add(DrilledCollarCoordinates);
						cols.Add(DrilledToeCoordinates);
						cols.Add(DrilledAngle);
						cols.Add(DrilledBearing);
						cols.Add(DrilledDiameter);
						cols.Add(NotDrilled);
						cols.Add(RedrillOf);
					}
					else if (category == 3)
					{
						cols.Add(ID);
						cols.Add(DesignDeck1);
						cols.Add(DesignDeck2);
						cols.Add(DesignDeck3);
						cols.Add(DesignDeck4);
						cols.Add(DesignDeck5);
						cols.Add(DesignDeck6);
						cols.Add(DesignDeck7);
						cols.Add(DesignDeck8);
						cols.Add(DesignDeck9);
						cols.Add(DesignDeck10);
						cols.Add(DesignDeck11);
						cols.Add(DesignDeck12);
					}
					else if (category == 4)
					{
						cols.Add(ID);
						cols.Add(ActualBackfillDeck);
						cols.Add(ActualDeck1);
						cols.Add(ActualDeck2);
						cols.Add(ActualDeck3);
						cols.Add(ActualDeck4);
						cols.Add(ActualDeck5);
						cols.Add(ActualDeck6);
						cols.Add(ActualDeck7);
						cols.Add(ActualDeck8);
						cols.Add(ActualDeck9);
						cols.Add(ActualDeck10);
						cols.Add(ActualDeck11);
						cols.Add(ActualDeck12);
					}
					else if (category == 5)
					{
						// Category 5 uses the same MWD field set as the measureWhileDrilling
						// import type.
						cols.AddRange(MWD_FIELDS);
					}
					else
					{
						cols.Add(ID);
						cols.Add(Operator);
						cols.Add(Date);
						cols.Add(Time);
						cols.Add(Comment);
						cols.Add(SpecificEnergy);
					}
					return cols.ToArray();
				case ImportType.points:
					// Points offer the same columns as polylines.
					return new SPTextImporterFieldType[] { X, Y, Z, Layer, TextTag };
				case ImportType.measureWhileDrilling:
					return MWD_FIELDS;
				default:
					// Unhandled import types get an empty array rather than null.
					return new SPTextImporterFieldType[] { };
			}
		}
	}
}
