/*
 * Keeps a two-way mapping between export field types and the column header texts shown for them,
 * so a header text can be turned back into its field and a field into its header text. The
 * constructor fills both tables once through generateMap, which calls Add for each field; Add
 * writes the forward entry and then the matching reverse entry, so the two tables grow together
 * and are only read afterwards by ToField and Display. Most texts come from the string resources,
 * except four fixed literals, and they are read once when the converter is built. The skip-column
 * text is special-cased in ToField so that it yields None. A repeated display text is logged and
 * ignored only while a debugger is attached; without one, the repeat makes the constructor throw.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using Calnoza.WinForms;

namespace Galmevo.SPCommon.Exports.Text
{
	/// <summary>
	/// Each instance owns its own pair of tables, built in the constructor and only read after that
	/// by ToField and Display. No static state is shared between converters, so two converters
	/// built under different resource settings keep their own texts.
	/// </summary>
	public sealed class SPTextExporterFieldConverter
	{
		/// <summary>
		/// Forward table, keyed by field type and holding the display text. It is filled only
		/// through Hashtable.Add, so a field type appears at most once, and registering the same
		/// field type twice throws ArgumentException whether or not a debugger is attached.
		/// </summary>
		private Hashtable _fieldTypeToDisplay;
		/// <summary>
		/// Reverse table, keyed by display text and holding the field type. String keys use
		/// String.Equals and GetHashCode, so lookups are exact ordinal matches: "x" does not find
		/// the entry stored for "X", and a trailing space makes a different key. Under a debugger a
		/// repeated text keeps the field from its first registration.
		/// </summary>
		private Hashtable _displayToFieldType;

		/// <summary>
		/// Turns a column header text back into its field type. The skip-column text is answered
		/// before any table is touched; every other text goes through the reverse table, so callers
		/// should pass texts produced by Display or read from the same resource members, since
		/// matching is exact.
		/// </summary>
		public SPTextExporterFieldType ToField(string display)
		{
			// String == compares by value, ordinal and case-sensitive. Because this test runs
			// first, the skip text yields None whatever the reverse table holds for it;
			// generateMap registers the same None pair anyway, so Display(None) returns this text
			// and the two directions agree.
			if(display == Galmevo.SPCommon.Properties.StrResources.stImportSkipColumn)
			{
				return SPTextExporterFieldType.None;
			}
			else
			{
				// The Hashtable indexer returns null for a text that was never registered, such as
				// a header typed with different case, and that null is what reaches the cast; only
				// texts stored by Add have a field to convert to. Example: ToField("X") finds the
				// entry added for the literal "X" and returns SPTextExporterFieldType.X.
				return (SPTextExporterFieldType)_displayToFieldType[display];
			}
		}
		/// <summary>
		/// Looks up the header text for a field in the forward table. For a field type that
		/// generateMap did not register, the Hashtable indexer returns null instead of throwing, so
		/// the caller receives null rather than a text.
		/// </summary>
		public string Display(SPTextExporterFieldType field)
		{
			// Every stored value is the string handed to Add, so the cast succeeds for each
			// registered field. Example: Display(SPTextExporterFieldType.Y) returns the literal
			// "Y", and Display(SPTextExporterFieldType.None) returns the skip-column resource
			// text.
			return (string)_fieldTypeToDisplay[field];
		}

		/// <summary>
		/// Builds both tables eagerly, so every converter pays for the full registration once and
		/// each later call is a single hash lookup. Texts are read from the resources at this
		/// point; a converter keeps the texts it was built with for as long as it lives, even if
		/// the resources would later supply different ones.
		/// </summary>
		public SPTextExporterFieldConverter()
		{
			// Must run before any lookup: until it returns, both table fields are null and ToField
			// or Display would throw NullReferenceException. If a duplicate key throws inside it,
			// the exception leaves the constructor and no converter object reaches the caller.
			generateMap();
		}

		/// <summary>
		/// Creates fresh tables and registers each field with its header text in a fixed order. The
		/// order matters only when two fields share a text under a debugger, where the field
		/// registered first keeps the reverse entry. Adding a new field type means adding one line
		/// here with a text that no other line uses, or the reverse lookup cannot tell the two
		/// apart.
		/// </summary>
		private void generateMap()
		{
			// Both tables are created here rather than at declaration, so registration always
			// starts from empty tables and every forward entry gets its reverse partner in the
			// same pass.
			_fieldTypeToDisplay = new Hashtable();
			_displayToFieldType = new Hashtable();

			// The skip-column text is registered like any real field, so Display(None) returns it
			// and the reverse table also maps it back to None, in step with the early return in
			// ToField.
			Add(SPTextExporterFieldType.None, Galmevo.SPCommon.Properties.StrResources.stImportSkipColumn);
			Add(SPTextExporterFieldType.Title_HoleID, Galmevo.SPCommon.Properties.StrResources.stExportTitleHoleID);
			// X, Y, Z and ID are fixed literals rather than resource texts, so they read the same
			// under any resource set. Every resource text must differ from them: a resource that
			// also produced "X" would collide with this entry in the reverse table.
			Add(SPTextExporterFieldType.X, "X");
			Add(SPTextExporterFieldType.Y, "Y");
			Add(SPTextExporterFieldType.Z, "Z");
			Add(SPTextExporterFieldType.ID, "ID");
			// The toe coordinates use resource texts, which need to stay distinct from the literal
			// X, Y and Z above and from each other so that ToField can resolve each one.
			Add(SPTextExporterFieldType.ToeX, Galmevo.SPCommon.Properties.StrResources.stExportToeX);
			Add(SPTextExporterFieldType.ToeY, Galmevo.SPCommon.Properties.StrResources.stExportToeY);
			Add(SPTextExporterFieldType.ToeZ, Galmevo.SPCommon.Properties.StrResources.stExportToeZ);
			Add(SPTextExporterFieldType.Length, Galmevo.SPCommon.Properties.StrResources.stExportLength);
			// DesignLength is paired with the resource member named stExportActualDesignLength;
			// that text is what Display returns for DesignLength and what ToField turns back into
			// DesignLength.
			Add(SPTextExporterFieldType.DesignLength, Galmevo.SPCommon.Properties.StrResources.stExportActualDesignLength);
			Add(SPTextExporterFieldType.Angle, Galmevo.SPCommon.Properties.StrResources.stExportAngle);
			Add(SPTextExporterFieldType.GradeRL, Galmevo.SPCommon.Properties.StrResources.stExportGradeRL);
			Add(SPTextExporterFieldType.Diameter, Galmevo.SPCommon.Properties.StrResources.stExportDiameter);
			Add(SPTextExporterFieldType.Bearing, Galmevo.SPCommon.Properties.StrResources.stExportBearing);
			// Depth, Delay and Serial take resource members whose names carry a Det segment that
			// the field names lack; the pairing on each line, not the similarity of names, decides
			// what both lookups return.
			Add(SPTextExporterFieldType.Depth, Galmevo.SPCommon.Properties.StrResources.stExportDetDepth);
			Add(SPTextExporterFieldType.Delay, Galmevo.SPCommon.Properties.StrResources.stExportDetDelay);
			Add(SPTextExporterFieldType.Serial, Galmevo.SPCommon.Properties.StrResources.stExportDetSerial);
			Add(SPTextExporterFieldType.EbsHoleTime, Galmevo.SPCommon.Properties.StrResources.stExportEbsHoleTime);
			Add(SPTextExporterFieldType.DeckLength, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength);
			Add(SPTextExporterFieldType.DeckWeight, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight);
			Add(SPTextExporterFieldType.DeckContents, Galmevo.SPCommon.Properties.StrResources.stExportDeckContents);
			Add(SPTextExporterFieldType.DipLength, Galmevo.SPCommon.Properties.StrResources.stExportDipLength);
			Add(SPTextExporterFieldType.FirstLength, Galmevo.SPCommon.Properties.StrResources.stExportFirstLength);
			Add(SPTextExporterFieldType.WetDry, Galmevo.SPCommon.Properties.StrResources.stExportWetDry);
			Add(SPTextExporterFieldType.DepthToWater, Galmevo.SPCommon.Properties.StrResources.stExportDepthToWater);
			Add(SPTextExporterFieldType.AmountOfWater, Galmevo.SPCommon.Properties.StrResources.stExportAmountOfWater);
			Add(SPTextExporterFieldType.WetSides, Galmevo.SPCommon.Properties.StrResources.stExportWetSides);
			Add(SPTextExporterFieldType.DepthToWetSides, Galmevo.SPCommon.Properties.StrResources.stExportDepthToWetSides);
			Add(SPTextExporterFieldType.Comment, Galmevo.SPCommon.Properties.StrResources.stExportComment);
			Add(SPTextExporterFieldType.Layer, Galmevo.SPCommon.Properties.StrResources.stExportLayer);
			Add(SPTextExporterFieldType.HoleType, Galmevo.SPCommon.Properties.StrResources.stExportHoleType);
			Add(SPTextExporterFieldType.MaterialType, Galmevo.SPCommon.Properties.StrResources.stExportMaterialType);
			Add(SPTextExporterFieldType.HoleTypeText, Galmevo.SPCommon.Properties.StrResources.stExportHoleTypeText);
			Add(SPTextExporterFieldType.MaterialTypeText, Galmevo.SPCommon.Properties.StrResources.stExportMaterialTypeText);
			Add(SPTextExporterFieldType.Temperature, Galmevo.SPCommon.Properties.StrResources.stExportTemperature);
			Add(SPTextExporterFieldType.HoleWeight, Galmevo.SPCommon.Properties.StrResources.stExportHoleWeight);
			Add(SPTextExporterFieldType.HoleTime, Galmevo.SPCommon.Properties.StrResources.stExportHoleTime);
			Add(SPTextExporterFieldType.Decks, Galmevo.SPCommon.Properties.StrResources.stExportDecks);
			Add(SPTextExporterFieldType.EbsInitiationPoints, Galmevo.SPCommon.Properties.StrResources.stExportEBSInitiationPoints);
			Add(SPTextExporterFieldType.AsLoaded, Galmevo.SPCommon.Properties.StrResources.stExportAsLoaded);
			Add(SPTextExporterFieldType.Backfill, Galmevo.SPCommon.Properties.StrResources.stExportBackfill);
			Add(SPTextExporterFieldType.Redrill, Galmevo.SPCommon.Properties.StrResources.stExportRedrill);
			Add(SPTextExporterFieldType.HorizontalAngle, Galmevo.SPCommon.Properties.StrResources.stExportHorizontalAngle);
			Add(SPTextExporterFieldType.VerticalAngle, Galmevo.SPCommon.Properties.StrResources.stExportVerticalAngle);
			Add(SPTextExporterFieldType.DrilledLength, Galmevo.SPCommon.Properties.StrResources.stExportDrilledLength);
			Add(SPTextExporterFieldType.Subdrill, Galmevo.SPCommon.Properties.StrResources.stExportSubdrill);
			Add(SPTextExporterFieldType.BenchHeight, Galmevo.SPCommon.Properties.StrResources.stExportBenchHeight);
			Add(SPTextExporterFieldType.NotDrilled, Galmevo.SPCommon.Properties.StrResources.stExportNotDrilled);
			Add(SPTextExporterFieldType.Abandoned, Galmevo.SPCommon.Properties.StrResources.stExportAbandoned);
			Add(SPTextExporterFieldType.PotentialMisfire, Galmevo.SPCommon.Properties.StrResources.stExportPotentialMisfire);
			Add(SPTextExporterFieldType.RedrillOf, Galmevo.SPCommon.Properties.StrResources.stExportRedrillOf);
			Add(SPTextExporterFieldType.SurveyedCollarX, Galmevo.SPCommon.Properties.StrResources.stExportSurveyedCollarX);
			Add(SPTextExporterFieldType.SurveyedCollarY, Galmevo.SPCommon.Properties.StrResources.stExportSurveyedCollarY);
			Add(SPTextExporterFieldType.SurveyedCollarZ, Galmevo.SPCommon.Properties.StrResources.stExportSurveyedCollarZ);
			Add(SPTextExporterFieldType.MeasuredDiameter, Galmevo.SPCommon.Properties.StrResources.stExportMeasuredDiameter);
			Add(SPTextExporterFieldType.DrilledTimeOccurred, Galmevo.SPCommon.Properties.StrResources.stExportDrilledTimeOccurred);
			// Combined fields such as Coordinates and ToeCoordinates sit beside the single X, Y
			// and Z fields as separate field types with their own texts. The converter only names
			// them; it knows nothing of how their values are written.
			Add(SPTextExporterFieldType.Coordinates, Galmevo.SPCommon.Properties.StrResources.stExportCoordinates);
			Add(SPTextExporterFieldType.ToeCoordinates, Galmevo.SPCommon.Properties.StrResources.stExportToeCoordinates);
			Add(SPTextExporterFieldType.HoleData, Galmevo.SPCommon.Properties.StrResources.stExportHoleData);
			Add(SPTextExporterFieldType.EBSDetData, Galmevo.SPCommon.Properties.StrResources.stExportEBSDetData);

			// The Actual block mirrors the design coordinates, angles, types and diameter. Each
			// text here must differ from its design counterpart, for example ToeX and ActualToeX,
			// since both are keys of the one reverse table.
			Add(SPTextExporterFieldType.ActualAsLoaded, Galmevo.SPCommon.Properties.StrResources.stExportActualAsLoaded);
			Add(SPTextExporterFieldType.ActualCollarCoordinates, Galmevo.SPCommon.Properties.StrResources.stExportActualCollarCoordinates);
			Add(SPTextExporterFieldType.ActualToeCoordinates, Galmevo.SPCommon.Properties.StrResources.stExportActualToeCoordinates);
			Add(SPTextExporterFieldType.ActualX, Galmevo.SPCommon.Properties.StrResources.stExportActualX);
			Add(SPTextExporterFieldType.ActualY, Galmevo.SPCommon.Properties.StrResources.stExportActualY);
			Add(SPTextExporterFieldType.ActualZ, Galmevo.SPCommon.Properties.StrResources.stExportActualZ);
			Add(SPTextExporterFieldType.ActualToeX, Galmevo.SPCommon.Properties.StrResources.stExportActualToeX);
			Add(SPTextExporterFieldType.ActualToeY, Galmevo.SPCommon.Properties.StrResources.stExportActualToeY);
			Add(SPTextExporterFieldType.ActualToeZ, Galmevo.SPCommon.Properties.StrResources.stExportActualToeZ);
			Add(SPTextExporterFieldType.ActualAngle, Galmevo.SPCommon.Properties.StrResources.stExportActualAngle);
			Add(SPTextExporterFieldType.ActualBearing, Galmevo.SPCommon.Properties.StrResources.stExportActualBearing);
			Add(SPTextExporterFieldType.ActualHoleType, Galmevo.SPCommon.Properties.StrResources.stExportActualHoleType);
			Add(SPTextExporterFieldType.ActualMatType, Galmevo.SPCommon.Properties.StrResources.stExportActualMatType);
			Add(SPTextExporterFieldType.ActualDiameter, Galmevo.SPCommon.Properties.StrResources.stExportActualDiameter);
			// The Drilled block repeats the same set of coordinate, angle and diameter fields a
			// third time; its texts must differ from both the design and the actual texts for the
			// reverse lookup to stay one-to-one.
			Add(SPTextExporterFieldType.DrilledCollarCoordinates, Galmevo.SPCommon.Properties.StrResources.stExportDrilledCollarCoordinates);
			Add(SPTextExporterFieldType.DrilledToeCoordinates, Galmevo.SPCommon.Properties.StrResources.stExportDrilledToeCoordinates);
			Add(SPTextExporterFieldType.DrilledCollarX, Galmevo.SPCommon.Properties.StrResources.stExportDrilledCollarX);
			Add(SPTextExporterFieldType.DrilledCollarY, Galmevo.SPCommon.Properties.StrResources.stExportDrilledCollarY);
			Add(SPTextExporterFieldType.DrilledCollarZ, Galmevo.SPCommon.Properties.StrResources.stExportDrilledCollarZ);
			Add(SPTextExporterFieldType.DrilledToeX, Galmevo.SPCommon.Properties.StrResources.stExportDrilledToeX);
			Add(SPTextExporterFieldType.DrilledToeY, Galmevo.SPCommon.Properties.StrResources.stExportDrilledToeY);
			Add(SPTextExporterFieldType.DrilledToeZ, Galmevo.SPCommon.Properties.StrResources.stExportDrilledToeZ);
			Add(SPTextExporterFieldType.DrilledAngle, Galmevo.SPCommon.Properties.StrResources.stExportDrilledAngle);
			Add(SPTextExporterFieldType.DrilledBearing, Galmevo.SPCommon.Properties.StrResources.stExportDrilledBearing);
			Add(SPTextExporterFieldType.DrilledDiameter, Galmevo.SPCommon.Properties.StrResources.stExportDrilledDiameter);

			// Numbered deck fields come in runs of twelve, numbered 1 to 12, one run per property:
			// product, length, horizon, quantity and weight. The converter holds no deck count of
			// its own, so a thirteenth deck would need its own field types, resource texts and
			// lines in each run.
			Add(SPTextExporterFieldType.DesignDeckProduct1, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct1);
			Add(SPTextExporterFieldType.DesignDeckProduct2, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct2);
			Add(SPTextExporterFieldType.DesignDeckProduct3, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct3);
			Add(SPTextExporterFieldType.DesignDeckProduct4, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct4);
			Add(SPTextExporterFieldType.DesignDeckProduct5, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct5);
			Add(SPTextExporterFieldType.DesignDeckProduct6, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct6);
			Add(SPTextExporterFieldType.DesignDeckProduct7, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct7);
			Add(SPTextExporterFieldType.DesignDeckProduct8, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct8);
			Add(SPTextExporterFieldType.DesignDeckProduct9, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct9);
			Add(SPTextExporterFieldType.DesignDeckProduct10, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct10);
			Add(SPTextExporterFieldType.DesignDeckProduct11, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct11);
			Add(SPTextExporterFieldType.DesignDeckProduct12, Galmevo.SPCommon.Properties.StrResources.stExportDeckProduct12);

			// Lengths follow the same pattern as products: the number in each field name matches
			// the number in the resource member name it is paired with.
			Add(SPTextExporterFieldType.DesignDeckLength1, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength1);
			Add(SPTextExporterFieldType.DesignDeckLength2, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength2);
			Add(SPTextExporterFieldType.DesignDeckLength3, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength3);
			Add(SPTextExporterFieldType.DesignDeckLength4, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength4);
			Add(SPTextExporterFieldType.DesignDeckLength5, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength5);
			Add(SPTextExporterFieldType.DesignDeckLength6, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength6);
			Add(SPTextExporterFieldType.DesignDeckLength7, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength7);
			Add(SPTextExporterFieldType.DesignDeckLength8, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength8);
			Add(SPTextExporterFieldType.DesignDeckLength9, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength9);
			Add(SPTextExporterFieldType.DesignDeckLength10, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength10);
			Add(SPTextExporterFieldType.DesignDeckLength11, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength11);
			Add(SPTextExporterFieldType.DesignDeckLength12, Galmevo.SPCommon.Properties.StrResources.stExportDeckLength12);

			// Horizons, again twelve entries numbered to match their resource members.
			Add(SPTextExporterFieldType.DesignDeckHorizon1, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon1);
			Add(SPTextExporterFieldType.DesignDeckHorizon2, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon2);
			Add(SPTextExporterFieldType.DesignDeckHorizon3, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon3);
			Add(SPTextExporterFieldType.DesignDeckHorizon4, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon4);
			Add(SPTextExporterFieldType.DesignDeckHorizon5, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon5);
			Add(SPTextExporterFieldType.DesignDeckHorizon6, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon6);
			Add(SPTextExporterFieldType.DesignDeckHorizon7, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon7);
			Add(SPTextExporterFieldType.DesignDeckHorizon8, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon8);
			Add(SPTextExporterFieldType.DesignDeckHorizon9, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon9);
			Add(SPTextExporterFieldType.DesignDeckHorizon10, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon10);
			Add(SPTextExporterFieldType.DesignDeckHorizon11, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon11);
			Add(SPTextExporterFieldType.DesignDeckHorizon12, Galmevo.SPCommon.Properties.StrResources.stExportDeckHorizon12);

			// Quantities, numbered 1 to 12 like the runs before them.
			Add(SPTextExporterFieldType.DesignDeckQty1, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty1);
			Add(SPTextExporterFieldType.DesignDeckQty2, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty2);
			Add(SPTextExporterFieldType.DesignDeckQty3, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty3);
			Add(SPTextExporterFieldType.DesignDeckQty4, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty4);
			Add(SPTextExporterFieldType.DesignDeckQty5, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty5);
			Add(SPTextExporterFieldType.DesignDeckQty6, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty6);
			Add(SPTextExporterFieldType.DesignDeckQty7, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty7);
			Add(SPTextExporterFieldType.DesignDeckQty8, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty8);
			Add(SPTextExporterFieldType.DesignDeckQty9, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty9);
			Add(SPTextExporterFieldType.DesignDeckQty10, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty10);
			Add(SPTextExporterFieldType.DesignDeckQty11, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty11);
			Add(SPTextExporterFieldType.DesignDeckQty12, Galmevo.SPCommon.Properties.StrResources.stExportDeckQty12);

			// Weights close the five design deck runs.
			Add(SPTextExporterFieldType.DesignDeckWeight1, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight1);
			Add(SPTextExporterFieldType.DesignDeckWeight2, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight2);
			Add(SPTextExporterFieldType.DesignDeckWeight3, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight3);
			Add(SPTextExporterFieldType.DesignDeckWeight4, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight4);
			Add(SPTextExporterFieldType.DesignDeckWeight5, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight5);
			Add(SPTextExporterFieldType.DesignDeckWeight6, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight6);
			Add(SPTextExporterFieldType.DesignDeckWeight7, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight7);
			Add(SPTextExporterFieldType.DesignDeckWeight8, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight8);
			Add(SPTextExporterFieldType.DesignDeckWeight9, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight9);
			Add(SPTextExporterFieldType.DesignDeckWeight10, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight10);
			Add(SPTextExporterFieldType.DesignDeckWeight11, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight11);
			Add(SPTextExporterFieldType.DesignDeckWeight12, Galmevo.SPCommon.Properties.StrResources.stExportDeckWeight12);

			// The Updated runs repeat the five design runs with an Updated prefix on both the
			// field type and the resource member; each is a separate field with its own text.
			Add(SPTextExporterFieldType.UpdatedDeckProduct1, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct1);
			Add(SPTextExporterFieldType.UpdatedDeckProduct2, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct2);
			Add(SPTextExporterFieldType.UpdatedDeckProduct3, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct3);
			Add(SPTextExporterFieldType.UpdatedDeckProduct4, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct4);
			Add(SPTextExporterFieldType.UpdatedDeckProduct5, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct5);
			Add(SPTextExporterFieldType.UpdatedDeckProduct6, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct6);
			Add(SPTextExporterFieldType.UpdatedDeckProduct7, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct7);
			Add(SPTextExporterFieldType.UpdatedDeckProduct8, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct8);
			Add(SPTextExporterFieldType.UpdatedDeckProduct9, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct9);
			Add(SPTextExporterFieldType.UpdatedDeckProduct10, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct10);
			Add(SPTextExporterFieldType.UpdatedDeckProduct11, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct11);
			Add(SPTextExporterFieldType.UpdatedDeckProduct12, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckProduct12);

			Add(SPTextExporterFieldType.UpdatedDeckLength1, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength1);
			Add(SPTextExporterFieldType.UpdatedDeckLength2, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength2);
			Add(SPTextExporterFieldType.UpdatedDeckLength3, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength3);
			Add(SPTextExporterFieldType.UpdatedDeckLength4, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength4);
			Add(SPTextExporterFieldType.UpdatedDeckLength5, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength5);
			Add(SPTextExporterFieldType.UpdatedDeckLength6, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength6);
			Add(SPTextExporterFieldType.UpdatedDeckLength7, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength7);
			Add(SPTextExporterFieldType.UpdatedDeckLength8, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength8);
			Add(SPTextExporterFieldType.UpdatedDeckLength9, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength9);
			Add(SPTextExporterFieldType.UpdatedDeckLength10, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength10);
			Add(SPTextExporterFieldType.UpdatedDeckLength11, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength11);
			Add(SPTextExporterFieldType.UpdatedDeckLength12, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckLength12);

			Add(SPTextExporterFieldType.UpdatedDeckHorizon1, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon1);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon2, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon2);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon3, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon3);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon4, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon4);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon5, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon5);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon6, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon6);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon7, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon7);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon8, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon8);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon9, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon9);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon10, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon10);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon11, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon11);
			Add(SPTextExporterFieldType.UpdatedDeckHorizon12, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckHorizon12);

			Add(SPTextExporterFieldType.UpdatedDeckQty1, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty1);
			Add(SPTextExporterFieldType.UpdatedDeckQty2, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty2);
			Add(SPTextExporterFieldType.UpdatedDeckQty3, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty3);
			Add(SPTextExporterFieldType.UpdatedDeckQty4, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty4);
			Add(SPTextExporterFieldType.UpdatedDeckQty5, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty5);
			Add(SPTextExporterFieldType.UpdatedDeckQty6, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty6);
			Add(SPTextExporterFieldType.UpdatedDeckQty7, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty7);
			Add(SPTextExporterFieldType.UpdatedDeckQty8, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty8);
			Add(SPTextExporterFieldType.UpdatedDeckQty9, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty9);
			Add(SPTextExporterFieldType.UpdatedDeckQty10, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty10);
			Add(SPTextExporterFieldType.UpdatedDeckQty11, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty11);
			Add(SPTextExporterFieldType.UpdatedDeckQty12, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckQty12);

			Add(SPTextExporterFieldType.UpdatedDeckWeight1, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight1);
			Add(SPTextExporterFieldType.UpdatedDeckWeight2, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight2);
			Add(SPTextExporterFieldType.UpdatedDeckWeight3, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight3);
			Add(SPTextExporterFieldType.UpdatedDeckWeight4, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight4);
			Add(SPTextExporterFieldType.UpdatedDeckWeight5, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight5);
			Add(SPTextExporterFieldType.UpdatedDeckWeight6, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight6);
			Add(SPTextExporterFieldType.UpdatedDeckWeight7, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight7);
			Add(SPTextExporterFieldType.UpdatedDeckWeight8, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight8);
			Add(SPTextExporterFieldType.UpdatedDeckWeight9, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight9);
			Add(SPTextExporterFieldType.UpdatedDeckWeight10, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight10);
			Add(SPTextExporterFieldType.UpdatedDeckWeight11, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight11);
			Add(SPTextExporterFieldType.UpdatedDeckWeight12, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckWeight12);

			// In the actual deck runs the field types spell Actual while the resource members use
			// an Act prefix; the mapping comes from these lines, not from matching names.
			Add(SPTextExporterFieldType.ActualDeckProduct1, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct1);
			Add(SPTextExporterFieldType.ActualDeckProduct2, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct2);
			Add(SPTextExporterFieldType.ActualDeckProduct3, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct3);
			Add(SPTextExporterFieldType.ActualDeckProduct4, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct4);
			Add(SPTextExporterFieldType.ActualDeckProduct5, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct5);
			Add(SPTextExporterFieldType.ActualDeckProduct6, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct6);
			Add(SPTextExporterFieldType.ActualDeckProduct7, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct7);
			Add(SPTextExporterFieldType.ActualDeckProduct8, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct8);
			Add(SPTextExporterFieldType.ActualDeckProduct9, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct9);
			Add(SPTextExporterFieldType.ActualDeckProduct10, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct10);
			Add(SPTextExporterFieldType.ActualDeckProduct11, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct11);
			Add(SPTextExporterFieldType.ActualDeckProduct12, Galmevo.SPCommon.Properties.StrResources.stExportActDeckProduct12);

			Add(SPTextExporterFieldType.ActualDeckLength1, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength1);
			Add(SPTextExporterFieldType.ActualDeckLength2, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength2);
			Add(SPTextExporterFieldType.ActualDeckLength3, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength3);
			Add(SPTextExporterFieldType.ActualDeckLength4, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength4);
			Add(SPTextExporterFieldType.ActualDeckLength5, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength5);
			Add(SPTextExporterFieldType.ActualDeckLength6, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength6);
			Add(SPTextExporterFieldType.ActualDeckLength7, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength7);
			Add(SPTextExporterFieldType.ActualDeckLength8, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength8);
			Add(SPTextExporterFieldType.ActualDeckLength9, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength9);
			Add(SPTextExporterFieldType.ActualDeckLength10, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength10);
			Add(SPTextExporterFieldType.ActualDeckLength11, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength11);
			Add(SPTextExporterFieldType.ActualDeckLength12, Galmevo.SPCommon.Properties.StrResources.stExportActDeckLength12);

			Add(SPTextExporterFieldType.ActualDeckHorizon1, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon1);
			Add(SPTextExporterFieldType.ActualDeckHorizon2, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon2);
			Add(SPTextExporterFieldType.ActualDeckHorizon3, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon3);
			Add(SPTextExporterFieldType.ActualDeckHorizon4, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon4);
			Add(SPTextExporterFieldType.ActualDeckHorizon5, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon5);
			Add(SPTextExporterFieldType.ActualDeckHorizon6, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon6);
			Add(SPTextExporterFieldType.ActualDeckHorizon7, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon7);
			Add(SPTextExporterFieldType.ActualDeckHorizon8, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon8);
			Add(SPTextExporterFieldType.ActualDeckHorizon9, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon9);
			Add(SPTextExporterFieldType.ActualDeckHorizon10, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon10);
			Add(SPTextExporterFieldType.ActualDeckHorizon11, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon11);
			Add(SPTextExporterFieldType.ActualDeckHorizon12, Galmevo.SPCommon.Properties.StrResources.stExportActDeckHorizon12);

			Add(SPTextExporterFieldType.ActualDeckQty1, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty1);
			Add(SPTextExporterFieldType.ActualDeckQty2, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty2);
			Add(SPTextExporterFieldType.ActualDeckQty3, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty3);
			Add(SPTextExporterFieldType.ActualDeckQty4, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty4);
			Add(SPTextExporterFieldType.ActualDeckQty5, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty5);
			Add(SPTextExporterFieldType.ActualDeckQty6, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty6);
			Add(SPTextExporterFieldType.ActualDeckQty7, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty7);
			Add(SPTextExporterFieldType.ActualDeckQty8, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty8);
			Add(SPTextExporterFieldType.ActualDeckQty9, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty9);
			Add(SPTextExporterFieldType.ActualDeckQty10, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty10);
			Add(SPTextExporterFieldType.ActualDeckQty11, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty11);
			Add(SPTextExporterFieldType.ActualDeckQty12, Galmevo.SPCommon.Properties.StrResources.stExportActDeckQty12);

			Add(SPTextExporterFieldType.ActualDeckWeight1, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight1);
			Add(SPTextExporterFieldType.ActualDeckWeight2, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight2);
			Add(SPTextExporterFieldType.ActualDeckWeight3, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight3);
			Add(SPTextExporterFieldType.ActualDeckWeight4, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight4);
			Add(SPTextExporterFieldType.ActualDeckWeight5, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight5);
			Add(SPTextExporterFieldType.ActualDeckWeight6, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight6);
			Add(SPTextExporterFieldType.ActualDeckWeight7, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight7);
			Add(SPTextExporterFieldType.ActualDeckWeight8, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight8);
			Add(SPTextExporterFieldType.ActualDeckWeight9, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight9);
			Add(SPTextExporterFieldType.ActualDeckWeight10, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight10);
			Add(SPTextExporterFieldType.ActualDeckWeight11, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight11);
			Add(SPTextExporterFieldType.ActualDeckWeight12, Galmevo.SPCommon.Properties.StrResources.stExportActDeckWeight12);

			// ActualStemming is a single entry with no design or updated partner registered in
			// this method.
			Add(SPTextExporterFieldType.ActualStemming, Galmevo.SPCommon.Properties.StrResources.stExportActStemming);

			// Deck comments come in three runs of twelve: design without a prefix, then Updated,
			// then Actual, whose resource members spell Actual in full, unlike the Act-prefixed
			// actual deck runs above.
			Add(SPTextExporterFieldType.DeckComment1, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment1);
			Add(SPTextExporterFieldType.DeckComment2, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment2);
			Add(SPTextExporterFieldType.DeckComment3, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment3);
			Add(SPTextExporterFieldType.DeckComment4, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment4);
			Add(SPTextExporterFieldType.DeckComment5, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment5);
			Add(SPTextExporterFieldType.DeckComment6, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment6);
			Add(SPTextExporterFieldType.DeckComment7, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment7);
			Add(SPTextExporterFieldType.DeckComment8, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment8);
			Add(SPTextExporterFieldType.DeckComment9, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment9);
			Add(SPTextExporterFieldType.DeckComment10, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment10);
			Add(SPTextExporterFieldType.DeckComment11, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment11);
			Add(SPTextExporterFieldType.DeckComment12, Galmevo.SPCommon.Properties.StrResources.stExportDeckComment12);

			Add(SPTextExporterFieldType.UpdatedDeckComment1, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment1);
			Add(SPTextExporterFieldType.UpdatedDeckComment2, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment2);
			Add(SPTextExporterFieldType.UpdatedDeckComment3, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment3);
			Add(SPTextExporterFieldType.UpdatedDeckComment4, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment4);
			Add(SPTextExporterFieldType.UpdatedDeckComment5, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment5);
			Add(SPTextExporterFieldType.UpdatedDeckComment6, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment6);
			Add(SPTextExporterFieldType.UpdatedDeckComment7, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment7);
			Add(SPTextExporterFieldType.UpdatedDeckComment8, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment8);
			Add(SPTextExporterFieldType.UpdatedDeckComment9, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment9);
			Add(SPTextExporterFieldType.UpdatedDeckComment10, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment10);
			Add(SPTextExporterFieldType.UpdatedDeckComment11, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment11);
			Add(SPTextExporterFieldType.UpdatedDeckComment12, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeckComment12);

			Add(SPTextExporterFieldType.ActualDeckComment1, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment1);
			Add(SPTextExporterFieldType.ActualDeckComment2, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment2);
			Add(SPTextExporterFieldType.ActualDeckComment3, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment3);
			Add(SPTextExporterFieldType.ActualDeckComment4, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment4);
			Add(SPTextExporterFieldType.ActualDeckComment5, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment5);
			Add(SPTextExporterFieldType.ActualDeckComment6, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment6);
			Add(SPTextExporterFieldType.ActualDeckComment7, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment7);
			Add(SPTextExporterFieldType.ActualDeckComment8, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment8);
			Add(SPTextExporterFieldType.ActualDeckComment9, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment9);
			Add(SPTextExporterFieldType.ActualDeckComment10, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment10);
			Add(SPTextExporterFieldType.ActualDeckComment11, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment11);
			Add(SPTextExporterFieldType.ActualDeckComment12, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComment12);

			// Backfill fields are single entries rather than numbered runs: product, length,
			// horizon and comment for design, then the same four for actual.
			Add(SPTextExporterFieldType.DesignBackfillProduct, Galmevo.SPCommon.Properties.StrResources.stExportDesignBackfillProduct);
			Add(SPTextExporterFieldType.DesignBackfillLength, Galmevo.SPCommon.Properties.StrResources.stExportDesignBackfillLength);
			Add(SPTextExporterFieldType.DesignBackfillHorizon, Galmevo.SPCommon.Properties.StrResources.stExportDesignBackfillHorizon);
			Add(SPTextExporterFieldType.DesignBackfillComment, Galmevo.SPCommon.Properties.StrResources.stExportDesignBackfillComment);

			Add(SPTextExporterFieldType.ActualBackfillProduct, Galmevo.SPCommon.Properties.StrResources.stExportActualBackfillProduct);
			Add(SPTextExporterFieldType.ActualBackfillLength, Galmevo.SPCommon.Properties.StrResources.stExportActualBackfillLength);
			Add(SPTextExporterFieldType.ActualBackfillHorizon, Galmevo.SPCommon.Properties.StrResources.stExportActualBackfillHorizon);
			Add(SPTextExporterFieldType.ActualBackfillComment, Galmevo.SPCommon.Properties.StrResources.stExportActualBackfillComment);

			// Intercepts are lettered A through X, one field and one resource text per letter.
			Add(SPTextExporterFieldType.InterceptA, Galmevo.SPCommon.Properties.StrResources.stExportInterceptA);
			Add(SPTextExporterFieldType.InterceptB, Galmevo.SPCommon.Properties.StrResources.stExportInterceptB);
			Add(SPTextExporterFieldType.InterceptC, Galmevo.SPCommon.Properties.StrResources.stExportInterceptC);
			Add(SPTextExporterFieldType.InterceptD, Galmevo.SPCommon.Properties.StrResources.stExportInterceptD);
			Add(SPTextExporterFieldType.InterceptE, Galmevo.SPCommon.Properties.StrResources.stExportInterceptE);
			Add(SPTextExporterFieldType.InterceptF, Galmevo.SPCommon.Properties.StrResources.stExportInterceptF);
			Add(SPTextExporterFieldType.InterceptG, Galmevo.SPCommon.Properties.StrResources.stExportInterceptG);
			Add(SPTextExporterFieldType.InterceptH, Galmevo.SPCommon.Properties.StrResources.stExportInterceptH);
			Add(SPTextExporterFieldType.InterceptI, Galmevo.SPCommon.Properties.StrResources.stExportInterceptI);
			Add(SPTextExporterFieldType.InterceptJ, Galmevo.SPCommon.Properties.StrResources.stExportInterceptJ);
			Add(SPTextExporterFieldType.InterceptK, Galmevo.SPCommon.Properties.StrResources.stExportInterceptK);
			Add(SPTextExporterFieldType.InterceptL, Galmevo.SPCommon.Properties.StrResources.stExportInterceptL);
			Add(SPTextExporterFieldType.InterceptM, Galmevo.SPCommon.Properties.StrResources.stExportInterceptM);
			Add(SPTextExporterFieldType.InterceptN, Galmevo.SPCommon.Properties.StrResources.stExportInterceptN);
			Add(SPTextExporterFieldType.InterceptO, Galmevo.SPCommon.Properties.StrResources.stExportInterceptO);
			Add(SPTextExporterFieldType.InterceptP, Galmevo.SPCommon.Properties.StrResources.stExportInterceptP);
			Add(SPTextExporterFieldType.InterceptQ, Galmevo.SPCommon.Properties.StrResources.stExportInterceptQ);
			Add(SPTextExporterFieldType.InterceptR, Galmevo.SPCommon.Properties.StrResources.stExportInterceptR);
			// The resource member for S is named stExportIntercept_S, with an underscore its
			// neighbours lack; the pairing with InterceptS is set on this line as it is for the
			// other letters.
			Add(SPTextExporterFieldType.InterceptS, Galmevo.SPCommon.Properties.StrResources.stExportIntercept_S);
			Add(SPTextExporterFieldType.InterceptT, Galmevo.SPCommon.Properties.StrResources.stExportInterceptT);
			Add(SPTextExporterFieldType.InterceptU, Galmevo.SPCommon.Properties.StrResources.stExportInterceptU);
			Add(SPTextExporterFieldType.InterceptV, Galmevo.SPCommon.Properties.StrResources.stExportInterceptV);
			Add(SPTextExporterFieldType.InterceptW, Galmevo.SPCommon.Properties.StrResources.stExportInterceptW);
			Add(SPTextExporterFieldType.InterceptX, Galmevo.SPCommon.Properties.StrResources.stExportInterceptX);

			// Plural fields sit beside the numbered runs as separate field types with their own
			// texts. The converter treats them as plain names and does nothing to split or join
			// deck values.
			Add(SPTextExporterFieldType.DesignDeckProducts, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeckProducts);
			Add(SPTextExporterFieldType.DesignDeckLengths, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeckLengths);
			Add(SPTextExporterFieldType.DesignDeckQtys, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeckQtys);
			Add(SPTextExporterFieldType.DesignDeckWeights, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeckWeights);

			Add(SPTextExporterFieldType.ActualDeckProducts, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckProducts);
			Add(SPTextExporterFieldType.ActualDeckLengths, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckLengths);
			Add(SPTextExporterFieldType.ActualDeckHorizons, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckHorizons);
			Add(SPTextExporterFieldType.ActualDeckQtys, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckQtys);
			Add(SPTextExporterFieldType.ActualDeckWeights, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckWeights);
			// DeckComments is paired with the resource member named stExportActualDeckComments, so
			// that text is both what Display returns for DeckComments and what ToField maps back
			// to it.
			Add(SPTextExporterFieldType.DeckComments, Galmevo.SPCommon.Properties.StrResources.stExportActualDeckComments);

			// Intercepts is the single combined field beside the lettered intercept fields.
			Add(SPTextExporterFieldType.Intercepts, Galmevo.SPCommon.Properties.StrResources.stExportIntercepts);

			// Whole-deck fields, one per deck number: a design run of twelve, then updated and
			// actual runs, followed by one backfill deck field each for design and actual.
			Add(SPTextExporterFieldType.DesignDeck1, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck1);
			Add(SPTextExporterFieldType.DesignDeck2, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck2);
			Add(SPTextExporterFieldType.DesignDeck3, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck3);
			Add(SPTextExporterFieldType.DesignDeck4, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck4);
			Add(SPTextExporterFieldType.DesignDeck5, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck5);
			Add(SPTextExporterFieldType.DesignDeck6, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck6);
			Add(SPTextExporterFieldType.DesignDeck7, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck7);
			Add(SPTextExporterFieldType.DesignDeck8, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck8);
			Add(SPTextExporterFieldType.DesignDeck9, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck9);
			Add(SPTextExporterFieldType.DesignDeck10, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck10);
			Add(SPTextExporterFieldType.DesignDeck11, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck11);
			Add(SPTextExporterFieldType.DesignDeck12, Galmevo.SPCommon.Properties.StrResources.stExportDesignDeck12);
			Add(SPTextExporterFieldType.UpdatedDeck1, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck1);
			Add(SPTextExporterFieldType.UpdatedDeck2, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck2);
			Add(SPTextExporterFieldType.UpdatedDeck3, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck3);
			Add(SPTextExporterFieldType.UpdatedDeck4, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck4);
			Add(SPTextExporterFieldType.UpdatedDeck5, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck5);
			Add(SPTextExporterFieldType.UpdatedDeck6, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck6);
			Add(SPTextExporterFieldType.UpdatedDeck7, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck7);
			Add(SPTextExporterFieldType.UpdatedDeck8, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck8);
			Add(SPTextExporterFieldType.UpdatedDeck9, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck9);
			Add(SPTextExporterFieldType.UpdatedDeck10, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck10);
			Add(SPTextExporterFieldType.UpdatedDeck11, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck11);
			Add(SPTextExporterFieldType.UpdatedDeck12, Galmevo.SPCommon.Properties.StrResources.stExportUpdatedDeck12);
			Add(SPTextExporterFieldType.ActualDeck1, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck1);
			Add(SPTextExporterFieldType.ActualDeck2, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck2);
			Add(SPTextExporterFieldType.ActualDeck3, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck3);
			Add(SPTextExporterFieldType.ActualDeck4, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck4);
			Add(SPTextExporterFieldType.ActualDeck5, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck5);
			Add(SPTextExporterFieldType.ActualDeck6, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck6);
			Add(SPTextExporterFieldType.ActualDeck7, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck7);
			Add(SPTextExporterFieldType.ActualDeck8, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck8);
			Add(SPTextExporterFieldType.ActualDeck9, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck9);
			Add(SPTextExporterFieldType.ActualDeck10, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck10);
			Add(SPTextExporterFieldType.ActualDeck11, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck11);
			Add(SPTextExporterFieldType.ActualDeck12, Galmevo.SPCommon.Properties.StrResources.stExportActualDeck12);
			Add(SPTextExporterFieldType.DesignBackfillDeck, Galmevo.SPCommon.Properties.StrResources.stExportDesignBackfillDeck);
			Add(SPTextExporterFieldType.ActualBackfillDeck, Galmevo.SPCommon.Properties.StrResources.stExportActualBackfillDeck);

			// Hole volumes and the plan name come near the end; placement decides only which field
			// wins a repeated text under a debugger, so these late entries would lose to any
			// earlier field with the same text.
			Add(SPTextExporterFieldType.HoleVolumeDesign, Galmevo.SPCommon.Properties.StrResources.stExportHoleVolumeDesign);
			Add(SPTextExporterFieldType.HoleVolumeActual, Galmevo.SPCommon.Properties.StrResources.stExportHoleVolumeActual);
			Add(SPTextExporterFieldType.PlanName, Galmevo.SPCommon.Properties.StrResources.stExportPlanName);

			// The last registration; new fields can follow it, keeping the rule that each text is
			// used once.
			Add(SPTextExporterFieldType.HoleBlastIQGuid, Galmevo.SPCommon.Properties.StrResources.stExportHoleBlastIQGuid);
		}

		/// <summary>
		/// Registers one field and text pair in both tables, forward entry first. Example: if
		/// fields A and B were both given text T, then with a debugger attached the reverse table
		/// keeps T for A and a message is logged for B, so ToField(T) returns A while Display(B)
		/// still returns T; without a debugger the reverse Add for B throws ArgumentException out
		/// of the constructor.
		/// </summary>
		private void Add(SPTextExporterFieldType type, string display)
		{
			// The forward entry always uses plain Hashtable.Add, even under a debugger, so a
			// repeated field type throws ArgumentException in every run. A null text is accepted
			// here as a value, but the reverse step then throws ArgumentNullException because
			// Hashtable keys cannot be null.
			_fieldTypeToDisplay.Add(type, display);

			// The branch depends only on whether a debugger is attached when this line runs, so
			// the same set of resource texts can build a converter under a debugger and make the
			// constructor throw without one.
			if (System.Diagnostics.Debugger.IsAttached)
			{
				// Keeps the field from the first registration of a repeated text and logs the
				// clash instead of throwing, so construction completes and the repeat shows up in
				// the log.
				SafeAddToHashtable(_displayToFieldType, display, type);
			}
			else
			{
				// Plain Add throws ArgumentException on a repeated text. The forward entry for
				// this field is already stored by then, but the exception leaves the constructor,
				// so the partly filled tables are discarded with the object.
				_displayToFieldType.Add(display, type);
			}
		}

		/// <summary>
		/// Adds the pair only when the key is absent, otherwise leaves the stored value in place
		/// and logs. It is static and works on whatever Hashtable it is given; here it is used only
		/// for the reverse table.
		/// </summary>
		private static void SafeAddToHashtable(Hashtable table, object key, object value)
		{
			// ContainsKey uses the same hashing and equality as Add, so a key it reports absent is
			// one Add will accept. A null key makes ContainsKey throw ArgumentNullException before
			// any logging happens.
			if(table.ContainsKey(key))
			{
				// The message carries the key, the value already stored and the rejected value;
				// for the reverse table these are the display text, the field registered first and
				// the later field. String.Format calls ToString on each argument to build the
				// text.
				AppUtils.LogInfo(String.Format(@"Duplicate key {0}. Old value {1}, new value {2}", key, table[key], value));
			}
			else
			{
				// Reached only for a key that ContainsKey reported absent, so this Add does not
				// meet a duplicate.
				table.Add(key, value);
			}
		}
	}
}
