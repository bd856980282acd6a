/*
 * Keeps a two-way lookup between import field types and their display strings, so a display string
 * can be turned into a field type and back. The constructor fills both Hashtables once through
 * GenerateMap, which calls Add for each pair. Add writes the type-to-display entry first and the
 * display-to-type entry second. ToField and Display only read the tables afterwards, so
 * construction must finish before either is used. Display strings must be distinct: with no
 * debugger attached a repeated string makes the constructor throw, while with one attached the
 * first pairing is kept and the repeat is logged.
 */
using Galmevo.SPCommon.Properties;
using Calnoza.WinForms;
using System.Diagnostics;
using System.Collections;

namespace Galmevo.SPCommon.Imports.Text
{
    /// <summary>
    /// Sealed, and its state is set once in the constructor and only read afterwards. Every
    /// instance rebuilds the same pair of tables, so a caller can build one and reuse it.
    /// </summary>
    public sealed class SPTextImporterFieldConverter
    {
        /// <summary>
        /// Keyed by the boxed enum value. Hashtable.Add throws on a repeated key, so a field type
        /// passed to Add twice makes construction fail, with or without a debugger. Display returns
        /// null for a type that was never added.
        /// </summary>
        private Hashtable _fieldTypeToDisplay;
        /// <summary>
        /// Keyed by display string. Hashtable compares string keys with the string's own Equals, so
        /// lookups are exact and case-sensitive: "x" does not find the entry for "X". With a
        /// debugger attached, a repeated display string keeps its first field type; without one it
        /// throws during construction.
        /// </summary>
        private Hashtable _displayToFieldType;

        /// <summary>
        /// Both tables are complete when the constructor returns. If a display string repeats and
        /// no debugger is attached, the ArgumentException from Hashtable.Add leaves the
        /// constructor, and no instance is returned.
        /// </summary>
        public SPTextImporterFieldConverter()
        {
            // Must run before any lookup, because the fields stay null until GenerateMap assigns
            // them, and both ToField and Display index them directly.
            GenerateMap();
        }

        /// <summary>
        /// Turns a display string back into its field type by an exact, case-sensitive lookup. The
        /// skip-column string returns None. A string that matches no entry gives a null from the
        /// Hashtable, and unboxing that null to the enum throws NullReferenceException. A null
        /// argument makes the Hashtable indexer throw ArgumentNullException, because the check
        /// above it only compares with the skip-column string.
        /// </summary>
        public SPTextImporterFieldType ToField(string display)
        {
            // Checked before the table, so the skip-column string gives None without a lookup. The
            // table gives the same answer, since GenerateMap adds None with this string as its
            // first entry and the first pairing is the one kept.
            if (display == StrResources.stImportSkipColumn)
            {
                return SPTextImporterFieldType.None;
            }
            // The Hashtable stores the enum boxed as object, so the cast unboxes it. Example: with
            // the ID entry added as ("ID", ID), ToField("ID") returns ID, while ToField("id")
            // finds nothing and the unboxing throws.
            return (SPTextImporterFieldType) _displayToFieldType[display];
        }

        /// <summary>
        /// The reverse of ToField. It returns the string registered for the type, or null when the
        /// type was never passed to Add, because the Hashtable indexer returns null for a missing
        /// key and casting null to string does not throw.
        /// </summary>
        public string Display(SPTextImporterFieldType type)
        {
            // Display(SPTextImporterFieldType.None) returns StrResources.stImportSkipColumn, and
            // passing that string to ToField returns None, so the two methods round-trip for each
            // registered pair.
            return (string) _fieldTypeToDisplay[type];
        }

        /// <summary>
        /// Registers every field type with its display string, in order. The order matters only for
        /// repeated display strings with a debugger attached, where the earlier call wins the
        /// reverse lookup. Adding a new field type needs one more Add call here; without it,
        /// Display returns null for that type and ToField cannot reach it.
        /// </summary>
        private void GenerateMap()
        {
            // Both tables are created fresh before any Add, because Add writes into them
            // unconditionally and would throw NullReferenceException on a null field.
            _fieldTypeToDisplay = new Hashtable();
            _displayToFieldType = new Hashtable();

            // Added first, so None holds the skip-column string in both directions before any
            // other entry could share it.
            Add(SPTextImporterFieldType.None, StrResources.stImportSkipColumn);
            // X, Y, Z and ID use fixed literal strings rather than StrResources entries, so their
            // text stays as written whatever the resource strings hold. A resource string equal to
            // one of them would collide with it in the reverse table.
            Add(SPTextImporterFieldType.X, "X");
            Add(SPTextImporterFieldType.Y, "Y");
            Add(SPTextImporterFieldType.Z, "Z");
            Add(SPTextImporterFieldType.ID, "ID");
            // From here on most display strings are read from StrResources when the map is built.
            // Their distinctness therefore depends on the resource values at run time, and a
            // duplicate there breaks construction when no debugger is attached.
            Add(SPTextImporterFieldType.ToeX, StrResources.stExportToeX);
            Add(SPTextImporterFieldType.ToeY, StrResources.stExportToeY);
            Add(SPTextImporterFieldType.ToeZ, StrResources.stExportToeZ);
            Add(SPTextImporterFieldType.Length, StrResources.stExportLength);
            // DesignLength is paired with stExportActualDesignLength. The pairing in this call,
            // not the resource name, decides that a column with this text imports as DesignLength.
            Add(SPTextImporterFieldType.DesignLength, StrResources.stExportActualDesignLength);
            Add(SPTextImporterFieldType.Subdrill, StrResources.stExportSubdrill);
            Add(SPTextImporterFieldType.Angle, StrResources.stExportAngle);
            Add(SPTextImporterFieldType.Diameter, StrResources.stExportDiameter);
            Add(SPTextImporterFieldType.Bearing, StrResources.stExportBearing);
            // Depth is paired with stExportDetDepth. ToField and Display follow the pairing made
            // in this call.
            Add(SPTextImporterFieldType.Depth, StrResources.stExportDetDepth);
            Add(SPTextImporterFieldType.GradeRL, StrResources.stExportGradeRL);
            Add(SPTextImporterFieldType.Delay, StrResources.stExportDetDelay);
            Add(SPTextImporterFieldType.Serial, StrResources.stExportDetSerial);
            Add(SPTextImporterFieldType.HoleTime, StrResources.stExportHoleTime);
            Add(SPTextImporterFieldType.DeckLength, StrResources.stExportDeckLength);
            Add(SPTextImporterFieldType.DeckWeight, StrResources.stExportDeckWeight);
            Add(SPTextImporterFieldType.DeckContents, StrResources.stExportDeckContents);
            Add(SPTextImporterFieldType.DipLength, StrResources.stExportDipLength);
            Add(SPTextImporterFieldType.DrilledLength, StrResources.stExportDrilledLength);
            Add(SPTextImporterFieldType.WetDry, StrResources.stExportWetDry);
            Add(SPTextImporterFieldType.DepthToWater, StrResources.stExportDepthToWater);
            Add(SPTextImporterFieldType.AmountOfWater, StrResources.stExportAmountOfWater);
            Add(SPTextImporterFieldType.WetSides, StrResources.stExportWetSides);
            Add(SPTextImporterFieldType.DepthToWetSides, StrResources.stExportDepthToWetSides);
            Add(SPTextImporterFieldType.IsRedrilled, StrResources.stExportIsRedrilled);
            Add(SPTextImporterFieldType.RedrillOf, StrResources.stExportRedrillOf);
            Add(SPTextImporterFieldType.Comment, StrResources.stExportComment);
            Add(SPTextImporterFieldType.Layer, StrResources.stExportLayer);
            Add(SPTextImporterFieldType.TextTag, StrResources.stExportTextTag);
            Add(SPTextImporterFieldType.HoleType, StrResources.stExportHoleType);
            Add(SPTextImporterFieldType.MaterialType, StrResources.stExportMaterialType);
            Add(SPTextImporterFieldType.NotDrilled, StrResources.stExportNotDrilled);
            Add(SPTextImporterFieldType.Abandoned, StrResources.stExportAbandoned);
            Add(SPTextImporterFieldType.SurveyedCollarCoordinates, StrResources.stExportSurveyedCollarCoordinates);
            Add(SPTextImporterFieldType.SurveyedCollarX, StrResources.stExportSurveyedCollarX);
            Add(SPTextImporterFieldType.SurveyedCollarY, StrResources.stExportSurveyedCollarY);
            Add(SPTextImporterFieldType.SurveyedCollarZ, StrResources.stExportSurveyedCollarZ);
            Add(SPTextImporterFieldType.MeasuredDiameter, StrResources.stExportMeasuredDiameter);
            Add(SPTextImporterFieldType.DrilledTimeOccurred, StrResources.stExportDrilledTimeOccurred);
            Add(SPTextImporterFieldType.Temperature, StrResources.stExportTemperature);
            // Stemming takes stExportActualStemming, while ActualStemming further down takes
            // stExportActStemming. These are two separate resource entries, so the two types stay
            // distinct only if the two strings differ.
            Add(SPTextImporterFieldType.Stemming, StrResources.stExportActualStemming);
            // SpecificEnergy is paired with stExportProfileLog, and UpdatedLength on the next line
            // with stExportAsDrilledLength. A column whose text equals that resource imports as
            // the enum value named in this call.
            Add(SPTextImporterFieldType.SpecificEnergy, StrResources.stExportProfileLog);
            Add(SPTextImporterFieldType.UpdatedLength, StrResources.stExportAsDrilledLength);
            Add(SPTextImporterFieldType.Operator, StrResources.stExportOperator);
            Add(SPTextImporterFieldType.Time, StrResources.stExportTime);
            Add(SPTextImporterFieldType.Date, StrResources.stExportDate);
            Add(SPTextImporterFieldType.BenchHeight, StrResources.stExportBenchHeight);
            Add(SPTextImporterFieldType.ActualX, StrResources.stExportActualX);
            Add(SPTextImporterFieldType.ActualY, StrResources.stExportActualY);
            Add(SPTextImporterFieldType.ActualZ, StrResources.stExportActualZ);
            Add(SPTextImporterFieldType.ActualToeX, StrResources.stExportActualToeX);
            Add(SPTextImporterFieldType.ActualToeY, StrResources.stExportActualToeY);
            Add(SPTextImporterFieldType.ActualToeZ, StrResources.stExportActualToeZ);
            Add(SPTextImporterFieldType.ActualAngle, StrResources.stExportActualAngle);
            Add(SPTextImporterFieldType.ActualBearing, StrResources.stExportActualBearing);
            Add(SPTextImporterFieldType.ActualHoleType, StrResources.stExportActualHoleType);
            Add(SPTextImporterFieldType.ActualMatType, StrResources.stExportActualMatType);
            Add(SPTextImporterFieldType.ActualDiameter, StrResources.stExportActualDiameter);

            // The coordinate entries, such as DrilledCollarCoordinates, are mapped like any single
            // field: one display string to one enum value. How such a column's content is read is
            // not decided by this converter.
            Add(SPTextImporterFieldType.DrilledCollarCoordinates, StrResources.stExportDrilledCollarCoordinates);
            Add(SPTextImporterFieldType.DrilledToeCoordinates, StrResources.stExportDrilledToeCoordinates);
            Add(SPTextImporterFieldType.DrilledCollarX, StrResources.stExportDrilledCollarX);
            Add(SPTextImporterFieldType.DrilledCollarY, StrResources.stExportDrilledCollarY);
            Add(SPTextImporterFieldType.DrilledCollarZ, StrResources.stExportDrilledCollarZ);
            Add(SPTextImporterFieldType.DrilledToeX, StrResources.stExportDrilledToeX);
            Add(SPTextImporterFieldType.DrilledToeY, StrResources.stExportDrilledToeY);
            Add(SPTextImporterFieldType.DrilledToeZ, StrResources.stExportDrilledToeZ);
            Add(SPTextImporterFieldType.DrilledAngle, StrResources.stExportDrilledAngle);
            Add(SPTextImporterFieldType.DrilledBearing, StrResources.stExportDrilledBearing);
            Add(SPTextImporterFieldType.DrilledDiameter, StrResources.stExportDrilledDiameter);
            // Each of the numbered groups that follow runs from 1 to 12 and pairs index N of the
            // enum with the resource carrying the same suffix N. For example, DesignDeckProduct3
            // gets stExportDeckProduct3. Adding a thirteenth index needs a matching enum member
            // and resource, plus an Add call here.
            Add(SPTextImporterFieldType.DesignDeckProduct1, StrResources.stExportDeckProduct1);
            Add(SPTextImporterFieldType.DesignDeckProduct2, StrResources.stExportDeckProduct2);
            Add(SPTextImporterFieldType.DesignDeckProduct3, StrResources.stExportDeckProduct3);
            Add(SPTextImporterFieldType.DesignDeckProduct4, StrResources.stExportDeckProduct4);
            Add(SPTextImporterFieldType.DesignDeckProduct5, StrResources.stExportDeckProduct5);
            Add(SPTextImporterFieldType.DesignDeckProduct6, StrResources.stExportDeckProduct6);
            Add(SPTextImporterFieldType.DesignDeckProduct7, StrResources.stExportDeckProduct7);
            Add(SPTextImporterFieldType.DesignDeckProduct8, StrResources.stExportDeckProduct8);
            Add(SPTextImporterFieldType.DesignDeckProduct9, StrResources.stExportDeckProduct9);
            Add(SPTextImporterFieldType.DesignDeckProduct10, StrResources.stExportDeckProduct10);
            Add(SPTextImporterFieldType.DesignDeckProduct11, StrResources.stExportDeckProduct11);
            Add(SPTextImporterFieldType.DesignDeckProduct12, StrResources.stExportDeckProduct12);

            // Design deck lengths, indexes 1 to 12, each paired with the same-numbered
            // stExportDeckLength resource. The unnumbered DeckLength above uses
            // stExportDeckLength, which is a different resource name.
            Add(SPTextImporterFieldType.DesignDeckLength1, StrResources.stExportDeckLength1);
            Add(SPTextImporterFieldType.DesignDeckLength2, StrResources.stExportDeckLength2);
            Add(SPTextImporterFieldType.DesignDeckLength3, StrResources.stExportDeckLength3);
            Add(SPTextImporterFieldType.DesignDeckLength4, StrResources.stExportDeckLength4);
            Add(SPTextImporterFieldType.DesignDeckLength5, StrResources.stExportDeckLength5);
            Add(SPTextImporterFieldType.DesignDeckLength6, StrResources.stExportDeckLength6);
            Add(SPTextImporterFieldType.DesignDeckLength7, StrResources.stExportDeckLength7);
            Add(SPTextImporterFieldType.DesignDeckLength8, StrResources.stExportDeckLength8);
            Add(SPTextImporterFieldType.DesignDeckLength9, StrResources.stExportDeckLength9);
            Add(SPTextImporterFieldType.DesignDeckLength10, StrResources.stExportDeckLength10);
            Add(SPTextImporterFieldType.DesignDeckLength11, StrResources.stExportDeckLength11);
            Add(SPTextImporterFieldType.DesignDeckLength12, StrResources.stExportDeckLength12);

            Add(SPTextImporterFieldType.DesignDeckHorizon1, StrResources.stExportDeckHorizon1);
            Add(SPTextImporterFieldType.DesignDeckHorizon2, StrResources.stExportDeckHorizon2);
            Add(SPTextImporterFieldType.DesignDeckHorizon3, StrResources.stExportDeckHorizon3);
            Add(SPTextImporterFieldType.DesignDeckHorizon4, StrResources.stExportDeckHorizon4);
            Add(SPTextImporterFieldType.DesignDeckHorizon5, StrResources.stExportDeckHorizon5);
            Add(SPTextImporterFieldType.DesignDeckHorizon6, StrResources.stExportDeckHorizon6);
            Add(SPTextImporterFieldType.DesignDeckHorizon7, StrResources.stExportDeckHorizon7);
            Add(SPTextImporterFieldType.DesignDeckHorizon8, StrResources.stExportDeckHorizon8);
            Add(SPTextImporterFieldType.DesignDeckHorizon9, StrResources.stExportDeckHorizon9);
            Add(SPTextImporterFieldType.DesignDeckHorizon10, StrResources.stExportDeckHorizon10);
            Add(SPTextImporterFieldType.DesignDeckHorizon11, StrResources.stExportDeckHorizon11);
            Add(SPTextImporterFieldType.DesignDeckHorizon12, StrResources.stExportDeckHorizon12);

            Add(SPTextImporterFieldType.DesignDeckQty1, StrResources.stExportDeckQty1);
            Add(SPTextImporterFieldType.DesignDeckQty2, StrResources.stExportDeckQty2);
            Add(SPTextImporterFieldType.DesignDeckQty3, StrResources.stExportDeckQty3);
            Add(SPTextImporterFieldType.DesignDeckQty4, StrResources.stExportDeckQty4);
            Add(SPTextImporterFieldType.DesignDeckQty5, StrResources.stExportDeckQty5);
            Add(SPTextImporterFieldType.DesignDeckQty6, StrResources.stExportDeckQty6);
            Add(SPTextImporterFieldType.DesignDeckQty7, StrResources.stExportDeckQty7);
            Add(SPTextImporterFieldType.DesignDeckQty8, StrResources.stExportDeckQty8);
            Add(SPTextImporterFieldType.DesignDeckQty9, StrResources.stExportDeckQty9);
            Add(SPTextImporterFieldType.DesignDeckQty10, StrResources.stExportDeckQty10);
            Add(SPTextImporterFieldType.DesignDeckQty11, StrResources.stExportDeckQty11);
            Add(SPTextImporterFieldType.DesignDeckQty12, StrResources.stExportDeckQty12);

            Add(SPTextImporterFieldType.DesignDeckWeight1, StrResources.stExportDeckWeight1);
            Add(SPTextImporterFieldType.DesignDeckWeight2, StrResources.stExportDeckWeight2);
            Add(SPTextImporterFieldType.DesignDeckWeight3, StrResources.stExportDeckWeight3);
            Add(SPTextImporterFieldType.DesignDeckWeight4, StrResources.stExportDeckWeight4);
            Add(SPTextImporterFieldType.DesignDeckWeight5, StrResources.stExportDeckWeight5);
            Add(SPTextImporterFieldType.DesignDeckWeight6, StrResources.stExportDeckWeight6);
            Add(SPTextImporterFieldType.DesignDeckWeight7, StrResources.stExportDeckWeight7);
            Add(SPTextImporterFieldType.DesignDeckWeight8, StrResources.stExportDeckWeight8);
            Add(SPTextImporterFieldType.DesignDeckWeight9, StrResources.stExportDeckWeight9);
            Add(SPTextImporterFieldType.DesignDeckWeight10, StrResources.stExportDeckWeight10);
            Add(SPTextImporterFieldType.DesignDeckWeight11, StrResources.stExportDeckWeight11);
            Add(SPTextImporterFieldType.DesignDeckWeight12, StrResources.stExportDeckWeight12);

            Add(SPTextImporterFieldType.DeckComment1, StrResources.stExportDeckComment1);
            Add(SPTextImporterFieldType.DeckComment2, StrResources.stExportDeckComment2);
            Add(SPTextImporterFieldType.DeckComment3, StrResources.stExportDeckComment3);
            Add(SPTextImporterFieldType.DeckComment4, StrResources.stExportDeckComment4);
            Add(SPTextImporterFieldType.DeckComment5, StrResources.stExportDeckComment5);
            Add(SPTextImporterFieldType.DeckComment6, StrResources.stExportDeckComment6);
            Add(SPTextImporterFieldType.DeckComment7, StrResources.stExportDeckComment7);
            Add(SPTextImporterFieldType.DeckComment8, StrResources.stExportDeckComment8);
            Add(SPTextImporterFieldType.DeckComment9, StrResources.stExportDeckComment9);
            Add(SPTextImporterFieldType.DeckComment10, StrResources.stExportDeckComment10);
            Add(SPTextImporterFieldType.DeckComment11, StrResources.stExportDeckComment11);
            Add(SPTextImporterFieldType.DeckComment12, StrResources.stExportDeckComment12);

            // The backfill fields appear once each, with no index, unlike the numbered deck groups
            // around them.
            Add(SPTextImporterFieldType.ActualBackfillProduct, StrResources.stExportActualBackfillProduct);
            Add(SPTextImporterFieldType.ActualBackfillComment, StrResources.stExportActualBackfillComment);
            Add(SPTextImporterFieldType.ActualBackfillHorizon, StrResources.stExportActualBackfillHorizon);
            Add(SPTextImporterFieldType.ActualBackfillLength, StrResources.stExportActualBackfillLength);

            // Actual deck groups use resources prefixed stExportAct rather than stExportActual, as
            // named here. Their strings must still differ from the design-deck strings above, or
            // the reverse lookup cannot tell design and actual apart.
            Add(SPTextImporterFieldType.ActualDeckProduct1, StrResources.stExportActDeckProduct1);
            Add(SPTextImporterFieldType.ActualDeckProduct2, StrResources.stExportActDeckProduct2);
            Add(SPTextImporterFieldType.ActualDeckProduct3, StrResources.stExportActDeckProduct3);
            Add(SPTextImporterFieldType.ActualDeckProduct4, StrResources.stExportActDeckProduct4);
            Add(SPTextImporterFieldType.ActualDeckProduct5, StrResources.stExportActDeckProduct5);
            Add(SPTextImporterFieldType.ActualDeckProduct6, StrResources.stExportActDeckProduct6);
            Add(SPTextImporterFieldType.ActualDeckProduct7, StrResources.stExportActDeckProduct7);
            Add(SPTextImporterFieldType.ActualDeckProduct8, StrResources.stExportActDeckProduct8);
            Add(SPTextImporterFieldType.ActualDeckProduct9, StrResources.stExportActDeckProduct9);
            Add(SPTextImporterFieldType.ActualDeckProduct10, StrResources.stExportActDeckProduct10);
            Add(SPTextImporterFieldType.ActualDeckProduct11, StrResources.stExportActDeckProduct11);
            Add(SPTextImporterFieldType.ActualDeckProduct12, StrResources.stExportActDeckProduct12);
            Add(SPTextImporterFieldType.ActualDeckLength1, StrResources.stExportActDeckLength1);
            Add(SPTextImporterFieldType.ActualDeckLength2, StrResources.stExportActDeckLength2);
            Add(SPTextImporterFieldType.ActualDeckLength3, StrResources.stExportActDeckLength3);
            Add(SPTextImporterFieldType.ActualDeckLength4, StrResources.stExportActDeckLength4);
            Add(SPTextImporterFieldType.ActualDeckLength5, StrResources.stExportActDeckLength5);
            Add(SPTextImporterFieldType.ActualDeckLength6, StrResources.stExportActDeckLength6);
            Add(SPTextImporterFieldType.ActualDeckLength7, StrResources.stExportActDeckLength7);
            Add(SPTextImporterFieldType.ActualDeckLength8, StrResources.stExportActDeckLength8);
            Add(SPTextImporterFieldType.ActualDeckLength9, StrResources.stExportActDeckLength9);
            Add(SPTextImporterFieldType.ActualDeckLength10, StrResources.stExportActDeckLength10);
            Add(SPTextImporterFieldType.ActualDeckLength11, StrResources.stExportActDeckLength11);
            Add(SPTextImporterFieldType.ActualDeckLength12, StrResources.stExportActDeckLength12);

            Add(SPTextImporterFieldType.ActualDeckHorizon1, StrResources.stExportActDeckHorizon1);
            Add(SPTextImporterFieldType.ActualDeckHorizon2, StrResources.stExportActDeckHorizon2);
            Add(SPTextImporterFieldType.ActualDeckHorizon3, StrResources.stExportActDeckHorizon3);
            Add(SPTextImporterFieldType.ActualDeckHorizon4, StrResources.stExportActDeckHorizon4);
            Add(SPTextImporterFieldType.ActualDeckHorizon5, StrResources.stExportActDeckHorizon5);
            Add(SPTextImporterFieldType.ActualDeckHorizon6, StrResources.stExportActDeckHorizon6);
            Add(SPTextImporterFieldType.ActualDeckHorizon7, StrResources.stExportActDeckHorizon7);
            Add(SPTextImporterFieldType.ActualDeckHorizon8, StrResources.stExportActDeckHorizon8);
            Add(SPTextImporterFieldType.ActualDeckHorizon9, StrResources.stExportActDeckHorizon9);
            Add(SPTextImporterFieldType.ActualDeckHorizon10, StrResources.stExportActDeckHorizon10);
            Add(SPTextImporterFieldType.ActualDeckHorizon11, StrResources.stExportActDeckHorizon11);
            Add(SPTextImporterFieldType.ActualDeckHorizon12, StrResources.stExportActDeckHorizon12);

            Add(SPTextImporterFieldType.ActualDeckQty1, StrResources.stExportActDeckQty1);
            Add(SPTextImporterFieldType.ActualDeckQty2, StrResources.stExportActDeckQty2);
            Add(SPTextImporterFieldType.ActualDeckQty3, StrResources.stExportActDeckQty3);
            Add(SPTextImporterFieldType.ActualDeckQty4, StrResources.stExportActDeckQty4);
            Add(SPTextImporterFieldType.ActualDeckQty5, StrResources.stExportActDeckQty5);
            Add(SPTextImporterFieldType.ActualDeckQty6, StrResources.stExportActDeckQty6);
            Add(SPTextImporterFieldType.ActualDeckQty7, StrResources.stExportActDeckQty7);
            Add(SPTextImporterFieldType.ActualDeckQty8, StrResources.stExportActDeckQty8);
            Add(SPTextImporterFieldType.ActualDeckQty9, StrResources.stExportActDeckQty9);
            Add(SPTextImporterFieldType.ActualDeckQty10, StrResources.stExportActDeckQty10);
            Add(SPTextImporterFieldType.ActualDeckQty11, StrResources.stExportActDeckQty11);
            Add(SPTextImporterFieldType.ActualDeckQty12, StrResources.stExportActDeckQty12);

            Add(SPTextImporterFieldType.ActualDeckWeight1, StrResources.stExportActDeckWeight1);
            Add(SPTextImporterFieldType.ActualDeckWeight2, StrResources.stExportActDeckWeight2);
            Add(SPTextImporterFieldType.ActualDeckWeight3, StrResources.stExportActDeckWeight3);
            Add(SPTextImporterFieldType.ActualDeckWeight4, StrResources.stExportActDeckWeight4);
            Add(SPTextImporterFieldType.ActualDeckWeight5, StrResources.stExportActDeckWeight5);
            Add(SPTextImporterFieldType.ActualDeckWeight6, StrResources.stExportActDeckWeight6);
            Add(SPTextImporterFieldType.ActualDeckWeight7, StrResources.stExportActDeckWeight7);
            Add(SPTextImporterFieldType.ActualDeckWeight8, StrResources.stExportActDeckWeight8);
            Add(SPTextImporterFieldType.ActualDeckWeight9, StrResources.stExportActDeckWeight9);
            Add(SPTextImporterFieldType.ActualDeckWeight10, StrResources.stExportActDeckWeight10);
            Add(SPTextImporterFieldType.ActualDeckWeight11, StrResources.stExportActDeckWeight11);
            Add(SPTextImporterFieldType.ActualDeckWeight12, StrResources.stExportActDeckWeight12);

            // ActualStemming sits between the numbered groups. Where it sits does not matter for
            // lookup, only whether its string is unique.
            Add(SPTextImporterFieldType.ActualStemming, StrResources.stExportActStemming);

            // Actual deck comments use the stExportActualDeckComment resources, a different prefix
            // from the other actual-deck groups. The pairing is taken exactly as written.
            Add(SPTextImporterFieldType.ActualDeckComment1, StrResources.stExportActualDeckComment1);
            Add(SPTextImporterFieldType.ActualDeckComment2, StrResources.stExportActualDeckComment2);
            Add(SPTextImporterFieldType.ActualDeckComment3, StrResources.stExportActualDeckComment3);
            Add(SPTextImporterFieldType.ActualDeckComment4, StrResources.stExportActualDeckComment4);
            Add(SPTextImporterFieldType.ActualDeckComment5, StrResources.stExportActualDeckComment5);
            Add(SPTextImporterFieldType.ActualDeckComment6, StrResources.stExportActualDeckComment6);
            Add(SPTextImporterFieldType.ActualDeckComment7, StrResources.stExportActualDeckComment7);
            Add(SPTextImporterFieldType.ActualDeckComment8, StrResources.stExportActualDeckComment8);
            Add(SPTextImporterFieldType.ActualDeckComment9, StrResources.stExportActualDeckComment9);
            Add(SPTextImporterFieldType.ActualDeckComment10, StrResources.stExportActualDeckComment10);
            Add(SPTextImporterFieldType.ActualDeckComment11, StrResources.stExportActualDeckComment11);
            Add(SPTextImporterFieldType.ActualDeckComment12, StrResources.stExportActualDeckComment12);

            // Intercepts A to X are mapped one letter each. The whole set is an ordinary list of
            // pairs, with no loop and no generated names.
            Add(SPTextImporterFieldType.InterceptA, StrResources.stExportInterceptA);
            Add(SPTextImporterFieldType.InterceptB, StrResources.stExportInterceptB);
            Add(SPTextImporterFieldType.InterceptC, StrResources.stExportInterceptC);
            Add(SPTextImporterFieldType.InterceptD, StrResources.stExportInterceptD);
            Add(SPTextImporterFieldType.InterceptE, StrResources.stExportInterceptE);
            Add(SPTextImporterFieldType.InterceptF, StrResources.stExportInterceptF);
            Add(SPTextImporterFieldType.InterceptG, StrResources.stExportInterceptG);
            Add(SPTextImporterFieldType.InterceptH, StrResources.stExportInterceptH);
            Add(SPTextImporterFieldType.InterceptI, StrResources.stExportInterceptI);
            Add(SPTextImporterFieldType.InterceptJ, StrResources.stExportInterceptJ);
            Add(SPTextImporterFieldType.InterceptK, StrResources.stExportInterceptK);
            Add(SPTextImporterFieldType.InterceptL, StrResources.stExportInterceptL);
            Add(SPTextImporterFieldType.InterceptM, StrResources.stExportInterceptM);
            Add(SPTextImporterFieldType.InterceptN, StrResources.stExportInterceptN);
            Add(SPTextImporterFieldType.InterceptO, StrResources.stExportInterceptO);
            Add(SPTextImporterFieldType.InterceptP, StrResources.stExportInterceptP);
            Add(SPTextImporterFieldType.InterceptQ, StrResources.stExportInterceptQ);
            Add(SPTextImporterFieldType.InterceptR, StrResources.stExportInterceptR);
            // InterceptS is paired with the resource named stExportIntercept_S, as it stands. Only
            // that resource's string value affects lookup.
            Add(SPTextImporterFieldType.InterceptS, StrResources.stExportIntercept_S);
            Add(SPTextImporterFieldType.InterceptT, StrResources.stExportInterceptT);
            Add(SPTextImporterFieldType.InterceptU, StrResources.stExportInterceptU);
            Add(SPTextImporterFieldType.InterceptV, StrResources.stExportInterceptV);
            Add(SPTextImporterFieldType.InterceptW, StrResources.stExportInterceptW);
            Add(SPTextImporterFieldType.InterceptX, StrResources.stExportInterceptX);

            // RelLevel and DepthDownHole use resources of matching names. MwdValue, on the next
            // line, takes stExportProfileValue.
            Add(SPTextImporterFieldType.RelLevel,StrResources.stExportRelLevel);
            Add(SPTextImporterFieldType.MwdValue, StrResources.stExportProfileValue);
            Add(SPTextImporterFieldType.DepthDownHole, StrResources.stExportDepthDownHole);

            // DesignDeck1 to 12 are separate enum values from the DesignDeckProduct, Length,
            // Horizon, Qty and Weight groups above, each with its own resource string.
            Add(SPTextImporterFieldType.DesignDeck1, StrResources.stExportDesignDeck1);
            Add(SPTextImporterFieldType.DesignDeck2, StrResources.stExportDesignDeck2);
            Add(SPTextImporterFieldType.DesignDeck3, StrResources.stExportDesignDeck3);
            Add(SPTextImporterFieldType.DesignDeck4, StrResources.stExportDesignDeck4);
            Add(SPTextImporterFieldType.DesignDeck5, StrResources.stExportDesignDeck5);
            Add(SPTextImporterFieldType.DesignDeck6, StrResources.stExportDesignDeck6);
            Add(SPTextImporterFieldType.DesignDeck7, StrResources.stExportDesignDeck7);
            Add(SPTextImporterFieldType.DesignDeck8, StrResources.stExportDesignDeck8);
            Add(SPTextImporterFieldType.DesignDeck9, StrResources.stExportDesignDeck9);
            Add(SPTextImporterFieldType.DesignDeck10, StrResources.stExportDesignDeck10);
            Add(SPTextImporterFieldType.DesignDeck11, StrResources.stExportDesignDeck11);
            Add(SPTextImporterFieldType.DesignDeck12, StrResources.stExportDesignDeck12);

            // The single backfill deck entry is added before the numbered ActualDeck group, which
            // uses the stExportActualDeck resources.
            Add(SPTextImporterFieldType.ActualBackfillDeck, StrResources.stExportActualBackfillDeck);

            Add(SPTextImporterFieldType.ActualDeck1, StrResources.stExportActualDeck1);
            Add(SPTextImporterFieldType.ActualDeck2, StrResources.stExportActualDeck2);
            Add(SPTextImporterFieldType.ActualDeck3, StrResources.stExportActualDeck3);
            Add(SPTextImporterFieldType.ActualDeck4, StrResources.stExportActualDeck4);
            Add(SPTextImporterFieldType.ActualDeck5, StrResources.stExportActualDeck5);
            Add(SPTextImporterFieldType.ActualDeck6, StrResources.stExportActualDeck6);
            Add(SPTextImporterFieldType.ActualDeck7, StrResources.stExportActualDeck7);
            Add(SPTextImporterFieldType.ActualDeck8, StrResources.stExportActualDeck8);
            Add(SPTextImporterFieldType.ActualDeck9, StrResources.stExportActualDeck9);
            Add(SPTextImporterFieldType.ActualDeck10, StrResources.stExportActualDeck10);
            Add(SPTextImporterFieldType.ActualDeck11, StrResources.stExportActualDeck11);
            Add(SPTextImporterFieldType.ActualDeck12, StrResources.stExportActualDeck12);

            // These grouped entries (Intercepts, HoleData and the coordinate pairs) are each a
            // single field type with a single display string here.
            Add(SPTextImporterFieldType.Intercepts, StrResources.stExportIntercepts);
            Add(SPTextImporterFieldType.HoleData, StrResources.stExportHoleData);
            Add(SPTextImporterFieldType.Coordinates, StrResources.stExportCoordinates);
            Add(SPTextImporterFieldType.ToeCoordinates, StrResources.stExportToeCoordinates);
            Add(SPTextImporterFieldType.ActualCollarCoordinates, StrResources.stExportActualCollarCoordinates);
            Add(SPTextImporterFieldType.ActualToeCoordinates, StrResources.stExportActualToeCoordinates);

            // Last entry, with the literal "#". Like X, Y, Z and ID, it does not come from
            // StrResources.
            Add(SPTextImporterFieldType.StringNumber, "#");
        }

        /// <summary>
        /// Writes one pair into both tables. The forward table always uses Hashtable.Add, so a
        /// repeated type throws in every mode. The reverse table is tolerant of repeats only while
        /// a debugger is attached.
        /// </summary>
        private void Add(SPTextImporterFieldType type, string display)
        {
            // Done before the reverse entry. If the reverse Add then throws, this forward entry
            // stays behind, but the exception leaves the constructor and the instance is never
            // handed out.
            _fieldTypeToDisplay.Add(type, display);

            // Checked on each call, not once, so the mode follows whether a debugger is attached
            // at the moment each pair is added.
            if (Debugger.IsAttached)
            {
                // catch duplicates with same display string
                SafeAddToHashtable(this._displayToFieldType, display, type);
            }
            else
            {
                // Throws ArgumentException if the display string is already a key. Example: if
                // stExportAngle and stExportDrilledAngle held the same text, the call for
                // DrilledAngle would throw and construction would fail.
                this._displayToFieldType.Add(display, type);
            }
        }

        /// <summary>
        /// Adds a key only when it is absent. Otherwise it leaves the table as it was and reports
        /// the repeat through AppUtils.LogInfo, so the first value written for a key stays in
        /// place.
        /// </summary>
        private static void SafeAddToHashtable(Hashtable table, object key, object value)
        {
            // ContainsKey uses the same string equality as the indexer, so this catches exactly
            // the repeats that Hashtable.Add would reject.
            if (table.ContainsKey(key))
            {
                // The message carries the key, the value already stored and the rejected one. With
                // the Angle example above it reads roughly "Duplicate key T. Old value Angle, new
                // value DrilledAngle", where T is the shared text and the enum values print as
                // their names. After that, ToField(T) returns Angle, while Display(DrilledAngle)
                // still returns T.
                AppUtils.LogInfo(string.Format(@"Duplicate key {0}. Old value {1}, new value {2}", key, table[key], value));
            }
            else
            {
                // Reached only for a key not yet present, so this Add cannot throw for a repeated
                // key.
                table.Add(key, value);
            }
        }
    }
}
