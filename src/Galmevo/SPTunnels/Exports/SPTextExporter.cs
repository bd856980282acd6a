/*
 * Writes the holes of a blast project to a delimited text stream as a header block, a line of
 * column names and then one row per hole. The constructor records the project and scans it once
 * for the largest number of decks and initiation points on any hole. Save fills in the header
 * template, builds the column line from the format's field list, and then calls writeItem for each
 * exported hole in hole ID order. writeItem asks fieldMap for a table keyed by column name, whose
 * values are either a single string or an ArrayList padded to those project-wide maxima. The
 * static fieldList and excludeFields describe which fields can be chosen and which ones conflict.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.SPCommon.Exports.Text;

namespace Galmevo.SPTunnels.Exports {
/// <summary>
/// Rosetta Number Trap:
/// When exporting, as far as possible, export the actual value associated with the
/// underlying number and not the value that is displayed in the grid.
/// </summary>
internal class SPTextExporter {
    /// <summary>
    /// File extension.
    /// </summary>
    public const string FILE_EXT = "spx";
    
    /// <summary>
    /// File filter.
    /// </summary>
    public const string FILE_FILTER = "*.spx";

    /// <summary>
    /// The project.
    /// </summary>
    private SPBaseBlast _Project;
    /// <summary>
    /// Largest initiation point count on any hole. It is set by calculateMaxes in the constructor
    /// and is not recalculated by Save.
    /// </summary>
    private int _MaxInitiationPoints;
    /// <summary>
    /// Largest deck count on any hole, set in the same single pass as _MaxInitiationPoints.
    /// </summary>
    private int _MaxDecks;
    /// <summary>
    /// Turns a format field into the key looked up in fieldMap's table (Display), and decides
    /// whether a field repeats as numbered columns and how many times (RequiresExpansion,
    /// ExpandList, WhichMax).
    /// </summary>
    private SPTTextExporterFieldConverter _FieldConverter;

    /// <summary>
    /// Anchored at both ends, so it matches only a non-empty string made entirely of digits, dots,
    /// minus and plus signs; it does not check that those characters form a well-formed number.
    /// </summary>
    private static Regex isNumberRegex = new Regex("^[\\d.\\-+]+$"); // RESOURCE

    /// <summary>
    /// This data exporter exports projects to a text file that can be read
    /// by Microsoft Excel.
    /// </summary>
    public SPTextExporter(SPBaseBlast project) {
        _FieldConverter = new SPTTextExporterFieldConverter();
        this._Project = project;
        // calculateMaxes reads _Project, so it must run after the project field is assigned.
        calculateMaxes();
    }

    /// <summary>
    /// Replaceable Header
    /// </summary>
    public static Hashtable headerMap() {
        // Keys are fixed bracketed tokens, and each value is the same kind of token built from the
        // localized resource text, which is the form replaceHeaderValues searches for.
        Hashtable result = new Hashtable();
        result.Add("[Title]","[" + strResources.stExportTitle + "]" );
        result.Add("[Description]", "[" + strResources.stExportDescription + "]");
        result.Add("[Date]", "[" + strResources.stExportDate + "]");
        result.Add("[Author]", "[" + strResources.stExportAuthor + "]");
        return result;
    }

    // BML FIX
    public static string[] fieldList(string field) {
        // A null field returns the names of the top-level groups. A known group name returns its
        // member columns, and any other value returns an empty array.
        if (field == null) {
            List<string> list = new List<string>() {
                strResources.stExportCoordinates,
                strResources.stExportToeCoordinates,
                strResources.stExportWorldCoordinates,
                strResources.stExportHoleData,
                strResources.stExportEBSDetData,
                strResources.stExportEBSInitiationPoints,
                strResources.stExportLoading,
                strResources.stExportDecks
            };

            // The actual-as-loaded group is offered only when the BML feature is on.
            if (SPFeatures.UseBML) {
                list.Add(strResources.stExportActualAsLoaded);
            }

            return list.ToArray();
        } else if (field == strResources.stExportCoordinates) {
            // These literal names match the "X", "Y" and "Z" keys that fieldMap adds.
            return new string[] {
                "X",
                "Y",
                "Z"
            };
        } else if (field == strResources.stExportToeCoordinates) {
            return new string[] {
                strResources.stExportToeX,
                strResources.stExportToeY,
                strResources.stExportToeZ
            };
        } else if (field == strResources.stExportWorldCoordinates) {
            return new string[] {
                strResources.stExportWorldX,
                strResources.stExportWorldY,
                strResources.stExportWorldZ
            };
        } else if (field == strResources.stExportHoleData) {
            // The order of these columns changes with the feature flags, so the same saved field
            // list can produce a different layout under different settings.
            List<string> list = new List<string>();
            list.Add("ID"); // SPReportBuilder.previewHoleInfo uses this
            list.Add(strResources.stExportActualDesignLength);
            list.Add(strResources.stExportLength);
            // fieldMap fills these three from MeasuredLength and leaves all of them empty when it
            // is null.
            if (SPFeatures.UseBML) {
                list.Add(strResources.stExportDipLength);
                list.Add(strResources.stExportBackfill);
                list.Add(strResources.stExportRedrill);
            }

            list.Add(strResources.stExportAngle);
            list.Add(strResources.stExportDiameter);
            list.Add(strResources.stExportBearing);
            list.Add(strResources.stExportHoleWeight);
            list.Add(strResources.stExportHoleTime);
            list.Add(strResources.stExportLayer);
            // These water and temperature columns are offered only with advanced loading rules,
            // although fieldMap always computes their values.
            if (SPFeatures.AdvLoadingRules) {
                list.Add(strResources.stExportWetDry);
                list.Add(strResources.stExportDepthToWater);
                list.Add(strResources.stExportAmountOfWater);
                list.Add(strResources.stExportWetSides);
                list.Add(strResources.stExportTemperature);
            }
            list.Add(strResources.stExportHoleType);
            list.Add(strResources.stExportHoleTypeText);
            if (SPFeatures.UseMaterialType) {
                list.Add(strResources.stExportMaterialType);
            }
            if (SPFeatures.UseBML) {
                list.Add(strResources.stExportComment);
            }

            list.Add(strResources.stExportHorizontalAngle);
            list.Add(strResources.stExportVerticalAngle);

            return list.ToArray();
        } else if (field == strResources.stExportEBSDetData) {
            return new string[] {
                strResources.stExportDetDepth,
                strResources.stExportDetDelay,
                strResources.stExportDetSerial
            };
        } else if (field == strResources.stExportLoading) {
            // Each of these maps to a per-deck list in fieldMap, so each one becomes one cell per
            // deck up to _MaxDecks.
            return new string[] {
                strResources.stExportDeckLength,
                strResources.stExportDeckWeight,
                strResources.stExportDeckContents
            };
        }

        // Groups that have no sub-columns of their own, such as Decks or EBS initiation points,
        // end here with an empty array.
        return new string[] {};
    }

    /// <summary>
    /// Lists the fields that cannot be chosen together with the given one. The combined Decks
    /// column and the separate deck length, weight and contents columns exclude each other, and so
    /// do EBS initiation points and the separate detonator columns, because each pair writes the
    /// same data in a different layout.
    /// </summary>
    public static string[] excludeFields(string field) {
        if (field == strResources.stExportDecks) {
            return new string[] {
                strResources.stExportDeckLength,
                strResources.stExportDeckWeight,
                strResources.stExportDeckContents
            };
        } else if (field == strResources.stExportDeckLength ||
                   field == strResources.stExportDeckWeight ||
                   field == strResources.stExportDeckContents) {
            return new string[] {
                strResources.stExportDecks
            };
        } else if (field == strResources.stExportEBSInitiationPoints) {
            return new string[] {
                strResources.stExportDetDepth,
                strResources.stExportDetDelay,
                strResources.stExportDetSerial
            };
        } else if (field == strResources.stExportDetDepth ||
                   field == strResources.stExportDetDelay ||
                   field == strResources.stExportDetSerial) {
            return new string[] {
                strResources.stExportEBSInitiationPoints
            };
        }

        return new string[] { };
    }

    /// <summary>
    /// Save the current project to the given stream.
    /// </summary>
    public void Save(Stream target, SPTextExporterFormat format, bool exportAll) {
        // An open blast context is needed both for the header values and for the hole type names
        // that fieldMap reads.
        if (Galmevo.CommonDesign.BlastContext.Context == null) {
            throw new Exception(strResources.stExportNoProjectOpen);
        }

        // write the header
        string header = replaceHeaderValues(format.header, Galmevo.CommonDesign.BlastContext.Context.FileHeader);
        // The writer is flushed but not disposed, so the caller keeps ownership of the target
        // stream.
        StreamWriter writer = new StreamWriter(target);
        writer.Write(header);
        // Makes sure the column line starts on its own line when the template has no trailing
        // newline.
        if (header.EndsWith("\n") == false) {
            writer.WriteLine();
        }

        // write the fields
        string fieldLine = "";
        // A delimiter goes before every column except the very first one across all fields,
        // including each expanded repetition.
        bool firstTime = true;
        foreach (String currentField in format.fields) {
            if (_FieldConverter.RequiresExpansion(currentField)) {
                string[] subfields = _FieldConverter.ExpandList(currentField);
                // The loop runs once per repetition up to the maximum that WhichMax chooses, and
                // writes every subfield each time. For example, subfields Length and Weight with a
                // maximum of 2 give "Length 1, Weight 1, Length 2, Weight 2". A maximum of 0
                // writes no columns for the field.
                for (int index = 0; index < _FieldConverter.WhichMax(currentField, _MaxDecks, _MaxInitiationPoints); index++) {
                    foreach (string subfield in subfields) {
                        if (firstTime) {
                            firstTime = false;
                        } else {
                            fieldLine += format.delimiter;
                        }
                        fieldLine += QuotedIfNecessary(subfield + " " + (index + 1), format);
                    }
                }
            } else {
                // If the converter has no display name, the raw field name is used as the heading.
                string toWrite = _FieldConverter.Display(currentField);
                if (toWrite == null) {
                    toWrite = currentField;
                }
                if (firstTime) {
                    firstTime = false;
                } else {
                    fieldLine += format.delimiter;
                }
                fieldLine += QuotedIfNecessary(toWrite, format);
            }
        }
        writer.WriteLine(fieldLine);

        // Only SPTHole nodes are exported, and unless exportAll is set only the selected ones.
        List<SPTHole> holes = _Project.Holes().OfType<SPTHole>().Where(x => exportAll || x.Selected).ToList();
        // Rows follow CompareHoleID order rather than the order of the project's hole list.
        holes.Sort(SPBaseBlast.CompareHoleID);
        // write the items
        foreach (SPTHole currentHole in holes) {
            writeItem(writer, currentHole, format);
        }
        // Because the writer is never disposed, this flush is what pushes the buffered text into
        // the target stream.
        writer.Flush();
    }
    
    // replace values on any line
    private string replaceHeaderValues(string template, IFileHeader headers) {

        // The title, description and author come from the file header, while the date is always
        // today's date in the current culture's short date format.
        return template.Replace("[" + strResources.stExportTitle +"]", headers.Title)
                       .Replace("[" + strResources.stExportDescription + "]", headers.Description)
                       .Replace("[" + strResources.stExportAuthor + "]", headers.Author)
                       .Replace("[" + strResources.stExportDate + "]", DateTime.Now.ToShortDateString());
    }

    /// <summary>
    /// Appends pad in place until the list holds len items and returns the same list. It never
    /// shortens a list that is already longer than len.
    /// </summary>
    private ArrayList setArrayLength(ArrayList a, int len, string pad) {
        while (a.Count < len) {
            a.Add(pad);
        }
        return a;
    }
    
    /// <summary>
    /// Return a map in string form for the given hole.
    /// </summary>
    private Hashtable fieldMap(SPTHole hole) {
        // Values are converted to display units by UnitsMgr and formatted with the precision
        // strings the edit controls use.
        string bearingToStringFormat = UIEditControlsMgr.DecimalFormatStr("BEARING");
        string deckLengthFormat = UIEditControlsMgr.DecimalFormatStr("DECK_LENGTH");
        string deckWeightFormat = UIEditControlsMgr.DecimalFormatStr("DECK_WEIGHT");
        string delayTimeFormat = UIEditControlsMgr.DecimalFormatStr("DELAY_TIME");
        string depthFormat = UIEditControlsMgr.DecimalFormatStr("DEPTH");
        Hashtable table = new Hashtable();
        string coordFormat = UIEditControlsMgr.DecimalFormatStr("COORD"); // BMLFIX
        // These literal keys are the coordinate column names that fieldList returns.
        table.Add("X", UnitsMgr.Convert(hole.Coords.X, UnitType.Length).ToString(coordFormat));
        table.Add("Y", UnitsMgr.Convert(hole.Coords.Y, UnitType.Length).ToString(coordFormat));
        table.Add("Z", UnitsMgr.Convert(hole.Coords.Z, UnitType.Length).ToString(coordFormat));
        string toeCoordFormat = UIEditControlsMgr.DecimalFormatStr("COORD");
        table.Add(strResources.stExportToeX, UnitsMgr.Convert(hole.ToePt.X, UnitType.Length).ToString(coordFormat));
        table.Add(strResources.stExportToeY, UnitsMgr.Convert(hole.ToePt.Y, UnitType.Length).ToString(coordFormat));
        table.Add(strResources.stExportToeZ, UnitsMgr.Convert(hole.ToePt.Z, UnitType.Length).ToString(coordFormat));
        string worldCoordFormat = UIEditControlsMgr.DecimalFormatStr("COORD");
        table.Add(strResources.stExportWorldX, UnitsMgr.Convert(hole.WorldPt.X, UnitType.Length).ToString(coordFormat));
        table.Add(strResources.stExportWorldY, UnitsMgr.Convert(hole.WorldPt.Y, UnitType.Length).ToString(coordFormat));
        table.Add(strResources.stExportWorldZ, UnitsMgr.Convert(hole.WorldPt.Z, UnitType.Length).ToString(coordFormat));
        // The hole ID is stored unformatted and unconverted.
        table.Add("ID", hole.HoleID);
        table.Add(strResources.stExportLength, UnitsMgr.Convert(hole.Length, UnitType.Length).ToString(depthFormat));
        table.Add(strResources.stExportAngle, UnitsMgr.Convert(hole.Angle, UnitType.Angle).ToString(UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE")));
        table.Add(strResources.stExportDiameter, UnitsMgr.Convert(hole.Diameter, UnitType.Diameter).ToString(UIEditControlsMgr.DecimalFormatStr("DIAMETER"))); // BML FIX
        table.Add(strResources.stExportBearing, UnitsMgr.Convert(hole.Bearing, UnitType.DrillAngle).ToString(bearingToStringFormat));
        table.Add(strResources.stExportHoleWeight, UnitsMgr.Convert(hole.ExplWeight, UnitType.DeckWeight).ToString(deckWeightFormat));
        // Firing time is written with one fixed decimal and no unit conversion.
        table.Add(strResources.stExportHoleTime, hole.FirstFiringTime.ToString("F1"));

        table.Add(strResources.stExportLayer, hole.Layer.Name);
		table.Add(strResources.stExportHorizontalAngle, UnitsMgr.Convert(hole.HorizontalAngle, UnitType.Angle).ToString(bearingToStringFormat));
		table.Add(strResources.stExportVerticalAngle, UnitsMgr.Convert(hole.VerticalAngle, UnitType.Angle).ToString(bearingToStringFormat));

		// SPVOD fields
		bool isWet = (hole.WetState == Galmevo.CommonDesign.WetStateType.KnownWater);
		// This gives "True" only for the KnownWater state and "False" for every other state.
		table.Add(strResources.stExportWetDry, isWet.ToString());
		// Depth to water is length minus the amount of water; for example, a length of 12 and 3 of
		// water gives 9. A null result from the conversion is written as an empty cell.
		table.Add(strResources.stExportDepthToWater, UnitsMgr.Convert(hole.Length - hole.AmtWater, UnitType.Length)?.ToString(depthFormat) ?? "");
		table.Add(strResources.stExportAmountOfWater, UnitsMgr.Convert(hole.AmtWater, UnitType.Length)?.ToString(depthFormat) ?? "");
		table.Add(strResources.stExportWetSides, UnitsMgr.Convert(hole.WetSides, UnitType.Length)?.ToString(depthFormat) ?? "");
		// HoleType is stored 0-based and written 1-based, while the text is looked up with the
		// 0-based index in the context's HoleTypeNames.
		table.Add(strResources.stExportHoleType, (hole.HoleType + 1).ToString());
		table.Add(strResources.stExportHoleTypeText, Galmevo.CommonDesign.BlastContext.Context.HoleTypeNames[hole.HoleType]);
        table.Add(strResources.stExportMaterialType, hole.MaterialType.ToString());
        // A temperature of exactly -300 is written as an empty cell instead of a converted value.
        if (hole.Temperature == -300d) {
            table.Add(strResources.stExportTemperature, "");
        } else {
            table.Add(strResources.stExportTemperature, UnitsMgr.Convert(hole.Temperature, UnitType.Temperature)?.ToString(UIEditControlsMgr.DecimalFormatStr("TEMPERATURE")) ?? "");
        }

        // BML FIX
        if (SPFeatures.UseBML) {
            // The comment key exists only under BML, matching fieldList, which offers the comment
            // column only under BML.
            table.Add(strResources.stExportComment, hole.Comment);
        }

        // Export the init points.
        ArrayList depthArrList = new ArrayList();
        ArrayList delayArrList = new ArrayList();
        ArrayList serialArrList = new ArrayList();
        ArrayList eBSArrList = new ArrayList();
        // Initiation points are read from last to first, so the last stored point fills column 1.
        for (int initPtCount = hole.Loading.InitPoints.Count - 1; initPtCount >= 0; initPtCount--) {
            Galmevo.CommonDesign.InitiationPoint ip = hole.Loading.InitPoints[initPtCount];
            depthArrList.Add(UnitsMgr.Convert(ip.Depth, UnitType.Depth).ToString(deckLengthFormat));
            delayArrList.Add(ip.ProgramTime.ToString(delayTimeFormat));
            // The serial is written as uppercase hexadecimal, so 255 becomes "FF".
            serialArrList.Add(ip.IkonID.ToString("X"));
            // The combined EBS list interleaves depth and delay for each point (depth, delay,
            // depth, delay), which is why it is padded to twice the maximum.
            eBSArrList.Add(UnitsMgr.Convert(ip.Depth, UnitType.Depth).ToString(deckLengthFormat));
            eBSArrList.Add(ip.ProgramTime.ToString(delayTimeFormat));
        }
        // Padding to the project maximum gives holes with fewer points trailing empty cells; with
        // a maximum of 3 and one point, the result is the value followed by two "".
        table.Add(strResources.stExportDetDepth, setArrayLength(depthArrList, _MaxInitiationPoints, ""));
        table.Add(strResources.stExportDetDelay, setArrayLength(delayArrList, _MaxInitiationPoints, ""));
        table.Add(strResources.stExportDetSerial, setArrayLength(serialArrList, _MaxInitiationPoints, ""));
        table.Add(strResources.stExportEBSInitiationPoints, setArrayLength(eBSArrList, 2 * _MaxInitiationPoints, ""));

        // Some BML stuff (but not exclusive to BML)
        // Export the decks
        ArrayList lenArrList = new ArrayList();
        ArrayList wgtArrList = new ArrayList();
        ArrayList contentArrList = new ArrayList();
        ArrayList deckArrList = new ArrayList();
        // Decks are also read from last to first, with the same column order as the initiation
        // points.
        for (int deckCount = hole.Loading.Decks.Count - 1; deckCount >= 0; deckCount--) {
            Galmevo.CommonDesign.HoleLoadingDeck deck = hole.Loading.Decks[deckCount];
            lenArrList.Add(UnitsMgr.Convert(deck.Length, UnitType.Length).ToString(deckLengthFormat));
            wgtArrList.Add(UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight).ToString(deckWeightFormat));
            contentArrList.Add(deck.Explosive?.Name ?? "");
            // The combined Decks list holds four values per deck (length, weight, start and
            // explosive name), so it is padded to four times _MaxDecks. A deck with no explosive
            // gets an empty name.
            deckArrList.Add(UnitsMgr.Convert(deck.Length, UnitType.Length).ToString(deckLengthFormat));
            deckArrList.Add(UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight).ToString(deckWeightFormat));
            deckArrList.Add(UnitsMgr.Convert(deck.DeckStart, UnitType.Length).ToString(deckLengthFormat));
            deckArrList.Add(deck.Explosive?.Name ?? "");
        }
        table.Add(strResources.stExportDeckLength, setArrayLength(lenArrList, _MaxDecks, ""));
        table.Add(strResources.stExportDeckWeight, setArrayLength(wgtArrList, _MaxDecks, ""));
        table.Add(strResources.stExportDeckContents, setArrayLength(contentArrList, _MaxDecks, ""));
        table.Add(strResources.stExportDecks, setArrayLength(deckArrList, 4 * _MaxDecks, ""));

        table.Add(strResources.stExportActualDesignLength, UnitsMgr.Convert(hole.DesignLength, UnitType.Length)?.ToString(deckLengthFormat) ?? "");
        // When no measured length exists, dip length, backfill and redrill are all left empty.
        if (hole.MeasuredLength == null) {
            table.Add(strResources.stExportDipLength, string.Empty);
            table.Add(strResources.stExportBackfill, string.Empty);
            table.Add(strResources.stExportRedrill, string.Empty);
        } else {
            table.Add(strResources.stExportDipLength, UnitsMgr.Convert(hole.MeasuredLength.Value, UnitType.Length).ToString(deckLengthFormat));
            table.Add(strResources.stExportBackfill, UnitsMgr.Convert(hole.Backfill, UnitType.Length).ToString(deckLengthFormat));
            table.Add(strResources.stExportRedrill, UnitsMgr.Convert(hole.Redrill, UnitType.Length).ToString(deckLengthFormat));
        }

        ArrayList asLoadedArrList = new ArrayList();
        for (int deckCount = 0; deckCount < hole.Loading.NumDecks; deckCount++) {
            // deckIndex walks from the last deck down, so a hole with 3 decks visits indexes 2, 1
            // and 0.
            int deckIndex = hole.Loading.NumDecks - 1 - deckCount;
            Galmevo.CommonDesign.HoleLoadingDeck deck = hole.Loading.Decks[deckIndex];
            Galmevo.CommonDesign.InitiationPoint theIP = null;
            int theIPIndex = -1;
            // Looks in FinalLoading, not Loading, for the first initiation point whose DeckInx
            // equals this deck index. theIP keeps the last point it examined even when nothing
            // matches, so theIPIndex is the only reliable flag that a match was found.
            for (int ipCount = 0; ipCount < hole.FinalLoading.NumInitPoints; ipCount++) {
                theIP = hole.FinalLoading.InitPoints[ipCount];
                if (theIP.DeckInx == deckIndex) {
                    theIPIndex = ipCount;
                    break;
                }
            }
            if (theIPIndex == -1) {
                // No as loaded deck at this deck index
                asLoadedArrList.Add("");
                asLoadedArrList.Add("");
                // A deck with no matching point gives two empty cells and the flag "0".
                asLoadedArrList.Add("0");
            } else {
                // A match gives the name of the selector's first resource, then the primer name or
                // the no-booster text, then the flag "1".
                asLoadedArrList.Add(theIP.Selector.Resources[0].Name);
                if (theIP.Primer == null) {
                    asLoadedArrList.Add(strResources.stNoBooster);
                } else {
                    asLoadedArrList.Add(theIP.Primer.Name);
                }
                asLoadedArrList.Add("1");
            }
        }
        // Each deck adds three values here and the list is padded to three per deck, so holes with
        // fewer decks get empty cells.
        table.Add(strResources.stExportActualAsLoaded, setArrayLength(asLoadedArrList, 3 * _MaxDecks, ""));


        return table;
    }

    /// <summary>
    /// Return true if s represents a number. Else return false.
    /// </summary>
    private bool isNumber(String s) {
        // The anchors and the "+" mean the whole string must match, so an empty string is not a
        // number.
        return isNumberRegex.Match(s).Success;
    }

    /// <summary>
    /// Write the given item with the given delimitor to the writer.
    /// </summary>
    private void writeItem(StreamWriter writer, SPTHole hole, SPTextExporterFormat format) {
        // get the fieldmap for the hole and use the selected fields from
        // the format to print out the hole.
        Hashtable table = fieldMap(hole);
        // isFirstField stops a delimiter from being written before the first field, and the inner
        // first flag stops one between the values of a list.
        bool isFirstField = true;

        // write the hole to the writer 
        foreach (String currentField in format.fields) {
            // Unlike the header line, a field with no display name is written here as an empty
            // cell instead of being looked up under its raw name.
            string thisField = _FieldConverter.Display(currentField);
            if (isFirstField == false) {
                writer.Write(format.delimiter);
            }
            if (thisField == null) {
                isFirstField = false;
                writer.Write(QuotedIfNecessary("", format));
            } else if (table[thisField] is string) {
                isFirstField = false;
                writer.Write(QuotedIfNecessary(table[thisField] as string, format));
            } else if (table[thisField] is ArrayList) {
                bool first = true;
                foreach (string thingToWrite in (table[thisField] as ArrayList)) {
                    if (first == false) {
                        writer.Write(format.delimiter);
                    }
                    isFirstField = false;
                    first = false;
                    writer.Write(QuotedIfNecessary(thingToWrite, format));
                }
            }
        }
        // The row ends with the writer's newline sequence.
        writer.WriteLine();
    }

    private void calculateMaxes() {
        // Both start at zero, so a project with no holes gives no expanded columns and no padding.
        _MaxInitiationPoints = 0;
        _MaxDecks = 0;
        foreach (Galmevo.CommonDesign.BaseHole hole in _Project.Nodes.OfType<Galmevo.CommonDesign.BaseHole>()) {
            _MaxInitiationPoints = Math.Max(hole.Loading.InitPoints.Count, _MaxInitiationPoints);
            _MaxDecks = Math.Max(hole.Loading.Decks.Count, _MaxDecks);
        }
    }

    /// <summary>
    /// Add a quote to the given string if it has a comma.
    /// </summary>
    private String QuotedIfNecessary(String s, SPTextExporterFormat format) {
        // A null value becomes an empty unquoted cell, even under QuoteAllFields.
        if (s == null) {
            return "";
        }
        // QuoteAllFields wraps every value in double quotes and doubles the quotes inside it, so
        // a"b becomes "a""b".
        if (format.EuroFormat.Equals(SPTextExporterEuroFormat.QuoteAllFields)) {
            return "\"" + s.Replace("\"", "\"\"") + "\"";
        }
        // Only quote if there's a comma (or delimiter)
        if (s.Contains(format.delimiter)) { 
            return "\"" + s.Replace("\"", "\"\"") + "\"";
        }
        return s;
    }
}
}
