/*
 * Helpers that turn a parsed text row into project objects, find blank rows, report the import
 * settings to analytics, and map deck and strata indices onto field-type values. Nearly every
 * helper reads the column mapping from _Parser.Format, so the parser and its format must be set
 * before these run; TrackFeatureUsage alone tolerates a null parser. The deck and strata helpers
 * depend on the field types for each numbered deck or stratum being consecutive enum values.
 */
using System;
using System.Collections.Generic;
using QuateLio;
using Galmevo.EVLibrary;
using System.Linq;
using Galmevo.SPCommon.Imports.Text;
using Galmevo.SPCommon.Properties;
using SHOTPlus.Services;

namespace Galmevo.SPCommon.Imports
{
    public partial class SPTextImporter
    {
        /// <summary>
        /// Returns the named layer only when the format maps a Layer column and the trimmed cell is
        /// non-empty; otherwise the project's default layer is returned.
        /// </summary>
        ILayer LayerFromRow(string[] row, SPBaseBlast project)
        {
            string layerName = _Parser.Cell(row, SPTextImporterFieldType.Layer);
            if (layerName != null)
            {
                layerName = layerName.Trim();
            }
            
            if (_Parser.Format.HasField(SPTextImporterFieldType.Layer) && !string.IsNullOrEmpty(layerName))
            {
                string lname = layerName;
                ILayer l = project.LayerManager.LayerByName(lname);
                if (l == null)
                {
                    // Create this on demand.
                    var group = project.LayerManager.EnsureGroupExists(101, StrResources.stImportLayerGroupName, 800);
                    // A layer missing by name is created in the import group, with labels hidden,
                    // a solid black line, and both the layer and its group made visible.
                    l = group.CreateLayer(0, lname);
                    l.ShowLabels = false;
                    l.LineStyle = BaseLayer.LayerLineStyle.Solid;
                    l.LayerColor = System.Drawing.Color.Black;
                    l.Visible = true;
                    l.Group.Visible = true;
                }

                return l;
            }
            else
            {
                return project.LayerManager.DefaultLayer;
            }
        }

        PointClass PointClassFromRow(string[] row, SPBaseBlast project)
        {
            // A row without a usable collar point gives null, so callers must check the result.
            T3DVector p = CollarPointFromRow(row, null);
            if (p == null) return null;

            // Create points on a layer.
            PointClass pc = new PointClass(p, LayerFromRow(row, project));

            string textTag = _Parser.Cell(row, SPTextImporterFieldType.TextTag);
            // The text tag is set only when the column is mapped and the cell has text.
            if (_Parser.Format.HasField(SPTextImporterFieldType.TextTag) && !string.IsNullOrEmpty(textTag))
                pc.DisplayText = textTag;
            return pc;
        }

        bool IsEmpty(string[] row)
        {
            if (row.Length == 0) return true;
            if (row.Length == 1 && row[0].Trim().Length == 0) return true;
            // A row counts as blank when every cell is null or whitespace.
            return row.All(x => x == null || string.IsNullOrEmpty(x.Trim()));
        }

        void TrackFeatureUsage()
        {
            var f = _Parser?.Format;

            var fieldConverter = new SPTextImporterFieldConverter();
            // Fields mapped to None are left out, and the rest are joined with "; ", giving null
            // when there is no format.
            var mappedFieldString = f == null
                ? null
                : string.Join("; ",
                    f.newFields.Where(x => x != SPTextImporterFieldType.None)
                        .Select(x => fieldConverter.Display(x)));
            
            var DuplicateHoleCheckString = f == null
                ? null
                : UnitsMgr.DisplayStrWithUnits(f.DuplicateHoleCheck, UnitType.Length, "f1");
            
            var eventProperties = new Dictionary<string, string>
            {
                ["AllowDuplicateHoleCoordinates"] = _AllowDuplicates.ToString(),
                ["DecimalPlace"] = f?.DecimalPlace,
                ["Delimiter"] = f?.Delimiter,
                ["DuplicateHoleCheck"] = DuplicateHoleCheckString,
                ["GroupingChar"] = f?.GroupingChar,
                ["HeaderLines"] = f?.HeaderLines.ToString(),
                ["ImportType"] = f?.ImportType.ToString(),
                ["MappedFields"] = mappedFieldString,
                ["UpdateHolesWithMatchingIDs"] = _AllowUpdate.ToString()
            };
            
            // Every value that depends on the format is null when the parser or its format is
            // missing.
            AnalyticsService.Instance.TrackEvent("TextImport", eventProperties);
        }
        
        int GetNumDesignDecks()
        {
            int numDecks = 0;
            // Counts mapped design-deck fields from value 58, up to 12, and stops at the first
            // unmapped one; with 58, 59 and 61 mapped the result is 2.
            for (int i = 0; i < 12; i++)
            {
                SPTextImporterFieldType dsprod = (SPTextImporterFieldType)(58 + i);
                if (!_Parser.Format.HasField(dsprod)) break;
                numDecks++;
            }
            return numDecks;
        }

        int GetNumActualDecks()
        {
            int numDecks = 0;
            for (int i = 0; i < 12; i++)
            {
                // Uses the same counting as the design decks, starting from value 106.
                SPTextImporterFieldType dsprod = (SPTextImporterFieldType)(106 + i);
                if (!_Parser.Format.HasField(dsprod)) break;
                numDecks++;
            }
            return numDecks;
        }

        bool IsLastDeck(int ideck, string[] row, int lastDeck)
        {
            if (ideck >= lastDeck) return true; // there is no more decks according to the number of header decks

            // The deck is the last one if the next deck is unassigned.
            var nextDeck = _Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckProduct1, ideck + 1))?.Trim();
            if (string.IsNullOrEmpty(nextDeck)) return true;

            return false;
        }

        bool HasActualProperty(int i)
        {
            // True when any of the four actual-deck field types at offsets 106, 130, 118 or 154
            // plus i is mapped.
            return _Parser.Format.HasAnyField(
                (SPTextImporterFieldType)(106 + i),
                (SPTextImporterFieldType)(130 + i),
                (SPTextImporterFieldType)(118 + i),
                (SPTextImporterFieldType)(154 + i));
        }

        SPTextImporterFieldType DeckField(SPTextImporterFieldType baseField, int ideck)
        {
            // Deck fields are consecutive, so deck 2 resolves to baseField plus 2.
            return baseField + ideck;
        }

        SPTextImporterFieldType StrataField(SPTextImporterFieldType baseField, int istrata)
        {
            // hole diameter is placed before the design strata material types, so insert a gap for it
            if (istrata < 12) return baseField + istrata;
            // Indices 12 and up skip three values, so stratum 12 resolves to baseField plus 15.
            return baseField + istrata + 3;
        }
    }
}
