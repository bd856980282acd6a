/*
 * Exposes the shared _Parser's header, size and cell data, and runs a parse with a chosen format.
 * It then checks the parsed import before it is applied. The checks include collecting distinct
 * explosive names, finding duplicate IDs, and testing redrill references against the import's own
 * IDs and the holes already in a blast. It also tests whether the format's field mapping is
 * complete and consistent for its import type. Every member reads through _Parser and its Format,
 * so results reflect the parser's current state rather than any format passed in separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.SPCommon.Imports.Text;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Imports
{
    public partial class SPTextImporter
    {
        public string[] FileHeader { get { return _Parser.Header; } }
        public int MaxColumns { get { return _Parser.MaxColumns; } }
        public int MaxRows { get { return _Parser.MaxRows; } }

        public bool AllowUpdate { get { return _AllowUpdate; } set { _AllowUpdate = value; } }
        public bool AllowDuplcates { get { return _AllowDuplicates; } set { _AllowDuplicates = value; } }
        public double DuplicateHoleCheck { get { return _DuplicateHoleCheck; } set { _DuplicateHoleCheck = value; } }

        public DesignModeType DataMode { get { return _DataMode; } set { _DataMode = value; } }

        public string Cell(int row, int col)
        {
            return _Parser.Cell(row, col);
        }

        /// <summary>
        /// Parses with the given format, then copies its delimiter, grouping character and decimal
        /// place into the importer's own fields. Other importer members can then use these
        /// settings. The returned object is _Parser itself, the same instance the other members
        /// read.
        /// </summary>
        public SPTextImporterParser Parse(SPTextImporterFormat format)
        {
            _Parser.Parse(format);

            _Delimitor = format.Delimiter;
            _GroupingChar = format.GroupingChar;
            _DecimalPlace = format.DecimalPlace;

            return _Parser;
        }

        /// <summary>
        /// Only fields listed in EXPLOSIVES_FIELDS that the format actually maps are read, and
        /// empty rows are skipped. Values are trimmed and blanks dropped, then deduplicated by the
        /// set's default comparer, which is case-sensitive. For example " ANFO" and "ANFO" become
        /// one entry, while "anfo" stays separate. The returned order is the set's enumeration
        /// order.
        /// </summary>
        public string[] GetExplosives()
        {
            var allExps = new HashSet<string>();

            foreach (var fieldExp in SPTextImporter.EXPLOSIVES_FIELDS)
            {
                if (_Parser.Format.HasField(fieldExp))
                {
                    foreach (var row in _Parser.Rows)
                    {
                        if (!IsEmpty(row))
                        {
                            // The null-conditional lets a missing cell yield null, which the blank
                            // check below then discards.
                            string exp = _Parser.Cell(row, fieldExp)?.Trim(); 

                            if (!string.IsNullOrWhiteSpace(exp))
                            {
                                if (!allExps.Contains(exp))
                                {
                                    allExps.Add(exp);
                                }
                            }
                        }
                    }
                }
            }

            return allExps.ToArray();
        }

        /// <summary>
        /// An unmapped field means false; the short-circuit keeps FindField from being called for a
        /// field the format lacks.
        /// </summary>
        public bool HasDuplicates(SPTextImporterFieldType fieldType)
        {
            return _Parser.Format.HasField(fieldType) && _Parser.HasDuplicateIDs(_Parser.Format.FindField(fieldType));
        }

        /// <summary>
        /// Reports RedrillOf values that match neither an ID in the import nor a hole already in
        /// the blast. IDs are compared after Trim and ToUpper, so " h12" finds an existing hole
        /// "H12". Unmatched values are returned in that normalized form, once per occurrence.
        /// Without both RedrillOf and ID mapped, ids is empty and the result is false.
        /// </summary>
        public bool HasUnknownRedrills(SPBaseBlast blast, out string[] ids)
        {
            var unknownRedrills = new List<string>();

            if (
                _Parser.Format.HasField(SPTextImporterFieldType.RedrillOf)
                && _Parser.Format.HasField(SPTextImporterFieldType.ID))
            {
                var redrillIds = _Parser.GetIds(_Parser.Format.FindField(SPTextImporterFieldType.RedrillOf));
                var blastIds = _Parser.GetIds(_Parser.Format.FindField(SPTextImporterFieldType.ID));

                // Known IDs from the import file are pooled with the blast's hole IDs below, so a
                // redrill may point at either.
                HashSet<string> IdsHash = new HashSet<string>();
                blastIds.ForEach(x =>
                {
                    var id = x.Trim().ToUpper();
                    if (!IdsHash.Contains(id))
                    {
                        IdsHash.Add(id);
                    }
                });

                foreach (BaseHole hole in blast.Holes())
                {
                    var id = hole.HoleID.Trim().ToUpper();
                    if (!IdsHash.Contains(id))
                    {
                        IdsHash.Add(id);
                    }
                }

                foreach (var id in redrillIds)
                {
                    var search = id.Trim().ToUpper();
                    if (!IdsHash.Contains(search))
                    {
                        unknownRedrills.Add(search);
                    }
                }
            }

            ids = unknownRedrills.ToArray();
            return ids.Length > 0;
        }

        /// <summary>
        /// Reports IDs from IDsForRedrills that already exist as hole IDs in the blast, compared
        /// and returned after Trim and ToUpper. With RedrillOf or ID unmapped, the lists stay empty
        /// and the result is false.
        /// </summary>
        public bool HasDuplicateRedrills(SPBaseBlast blast, out string[] ids)
        {
            var duplicateRedrills = new List<string>();

            if (
                _Parser.Format.HasField(SPTextImporterFieldType.RedrillOf)
                && _Parser.Format.HasField(SPTextImporterFieldType.ID))
            {
                var importIds = _Parser.IDsForRedrills();

                HashSet<string> IdsHash = new HashSet<string>();
                foreach (BaseHole hole in blast.Holes())
                {
                    var id = hole.HoleID.Trim().ToUpper();
                    if (!IdsHash.Contains(id))
                    {
                        IdsHash.Add(id);
                    }
                }

                foreach (var id in importIds)
                {
                    var search = id.Trim().ToUpper();
                    if (IdsHash.Contains(search))
                    {
                        duplicateRedrills.Add(search);
                    }
                }
            }

            ids = duplicateRedrills.ToArray();
            return ids.Length > 0;
        }

        public bool HasSelfRedrills(out string[] ids)
        {
            // Assigned first so the out parameter holds an empty array, not null, when the fields
            // are unmapped.
            ids = new string[0];

            if (
                _Parser.Format.HasField(SPTextImporterFieldType.RedrillOf)
                && _Parser.Format.HasField(SPTextImporterFieldType.ID))
            {
                // The ID field is passed before the RedrillOf field, matching HasSelfReference's
                // argument order.
                ids = _Parser.HasSelfReference(_Parser.Format.FindField(SPTextImporterFieldType.ID),
                    _Parser.Format.FindField(SPTextImporterFieldType.RedrillOf)).ToArray();
            }

            return ids.Length > 0;
        }

        /// <summary>
        /// On success error is an empty string. The holes and strings checks share the same
        /// missing-fields message and differ only in the required field set.
        /// </summary>
        public bool ValidateSurpacHoles(out string error)
        {
            var fields = SPTextImporter.ALL_SURPAC_FIELDS_HOLES;

            if (!_Parser.Format.HasAllFields(fields))
            {
                error = Properties.StrResources.stSurpacTemplateMissingFields;
                return false;
            }

            error = "";
            return true;
        }

        public bool ValidateSurpacStrings(out string error)
        {
            var fields = SPTextImporter.ALL_SURPAC_FIELDS_STRINGS;

            if (!_Parser.Format.HasAllFields(fields))
            {
                error = Properties.StrResources.stSurpacTemplateMissingFields;
                return false;
            }

            error = "";
            return true;
        }

        /// <summary>
        /// Checks run in order and the first failure returns its message, so a format with several
        /// problems reports only the earliest one.
        /// </summary>
        public bool Validate(out string error)
        {
            switch (_Parser.Format.ImportType)
            {
                case SPTextImporter.ImportType.blastholes:
                    // A blasthole import needs at least one complete set: all collar fields, all
                    // toe fields, or the hole ID fields.
                    if (!_Parser.Format.HasAllFields(ALL_COLLAR_FIELDS)
                        && !_Parser.Format.HasAllFields(ALL_TOE_FIELDS)
                        && !_Parser.Format.HasAllFields(HOLE_ID_FIELDS)
                        )
                    {
                        error = Properties.StrResources.stImportCoordinatesOrIDMissing;
                        return false;
                    }

                    // A partial toe mapping is rejected even when collar fields are complete. For
                    // example, full collar plus a single toe field passes the check above but
                    // fails here.
                    if (_Parser.Format.HasAnyField(ALL_TOE_FIELDS))
                    {
                        if (!_Parser.Format.HasAllFields(ALL_TOE_FIELDS))
                        {
                            error = Properties.StrResources.stImportCoordinatesToeNotFullyDefined;
                            return false;
                        }
                    }

                    // AmountOfWater and DepthToWater together are treated as conflicting; mapping
                    // either one alone is accepted.
                    if (_Parser.Format.HasAllFields(
                        new SPTextImporterFieldType[]
                        { 
                            SPTextImporterFieldType.AmountOfWater,
                            SPTextImporterFieldType.DepthToWater
                        }))
                    {
                        error = Properties.StrResources.stImportCoordinatesConflictingWaterMeasurements;
                        return false;
                    }

                    // Either wet-sides field excludes both water fields.
                    if (_Parser.Format.HasField(SPTextImporterFieldType.WetSides)
                        || _Parser.Format.HasField(SPTextImporterFieldType.DepthToWetSides))
                    {
                        if (_Parser.Format.HasField(SPTextImporterFieldType.DepthToWater)
                        || _Parser.Format.HasField(SPTextImporterFieldType.AmountOfWater))
                        {
                            error = Properties.StrResources.stImportWetSidesOnly;
                            return false;
                        }
                    }

                    // WetSides and DepthToWetSides are mutually exclusive.
                    if (_Parser.Format.HasField(SPTextImporterFieldType.WetSides)
                        && _Parser.Format.HasField(SPTextImporterFieldType.DepthToWetSides))
                    {
                        error = Properties.StrResources.stImportWetSidesDepthToWetSides;
                        return false;
                    }
                    break;
                // Points and polylines share the same rule: every collar field must be mapped.
                case SPTextImporter.ImportType.points:
                    if (!_Parser.Format.HasAllFields(SPTextImporter.ALL_COLLAR_FIELDS))
                    {
                        error = Properties.StrResources.stImportCoordinatesMissing;
                        return false;
                    }
                    break;
                case SPTextImporter.ImportType.polyline:
                    if (!_Parser.Format.HasAllFields(SPTextImporter.ALL_COLLAR_FIELDS))
                    {
                        error = Properties.StrResources.stImportCoordinatesMissing;
                        return false;
                    }
                    break;
                // Measure-while-drilling needs any one of three complete field sets. RelLevel and
                // DepthDownHole may not both be mapped.
                case SPTextImporter.ImportType.measureWhileDrilling:
                    if (!_Parser.Format.HasAllFields(MWD_FIELDS_1) 
                        && !_Parser.Format.HasAllFields(MWD_FIELDS_2)
                        && !_Parser.Format.HasAllFields(MWD_FIELDS_3))
                    {
                        error = Properties.StrResources.stImportMwdFieldMissing;
                        return false;
                    }

                    if (_Parser.Format.HasField(SPTextImporterFieldType.RelLevel)
                        && _Parser.Format.HasField(SPTextImporterFieldType.DepthDownHole))
                    {
                        error = Properties.StrResources.stImportMwdNotBothFields;
                        return false;
                    }
                    break;
            }

            // Import types not named in the switch are never checked and reach here as valid.
            error = "";
            return true;
        }
    }
}
