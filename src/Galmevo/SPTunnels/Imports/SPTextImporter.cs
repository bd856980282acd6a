/*
 * Reads a delimited text file through SPTextImporterParser and turns its rows into blast holes,
 * points or a polyline in an SPBaseBlast project, or into plain point and polyline lists. A caller
 * creates the importer over a stream and calls Parse with a format, which also stores the grouping
 * and decimal characters used to read numbers. The caller may then call Validate to check that the
 * mapped fields suit the import type, and finally Import, ImportPoints or ImportPolyline. Each
 * import walks the parsed rows, checks numeric text row by row, and on a bad row asks the user
 * whether to skip such rows or stop. Import wraps its changes in one undo transaction and, on
 * success, sends a usage event describing the format settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using SHOTPlus.Services;
using Calnoza.WinForms;
using Galmevo.CommonDesign.Interfaces;

namespace Galmevo.SPTunnels.Imports
{
    /// <summary>
    /// One instance is tied to one stream, and the skip-or-stop choice and number formatting it
    /// stores carry over between its calls.
    /// </summary>
    public class SPTextImporter
    {
        public const string TEMPLATE_FILE_EXT = "spm";
        /// <summary>
        /// The filter is built from the extension constant, so changing the extension updates both.
        /// </summary>
        public const string TEMPLATE_FILE_FILTER = "*."+TEMPLATE_FILE_EXT;

        /// <summary>
        /// Which kind of entity the rows become; Validate and Import both branch on the format's
        /// value of this.
        /// </summary>
        public enum ImportType
        {
            polyline,
            blastholes,
            points
        }

        private SPTextImporterParser _Parser;
        private SPBaseBlast _Project;
        /// <summary>
        /// Message for the most recent row failure, filled by the validators or by Import and shown
        /// by HandleError.
        /// </summary>
        private string _Error;
        private ILayerGroup _LayerGroup;
        /// <summary>
        /// Skip-or-stop choice for bad rows; Import resets it to ask, while ImportPoints and
        /// ImportPolyline keep whatever it already holds.
        /// </summary>
        private OnErrorAction _OnErrorAction;
        /// <summary>
        /// Copied from the format by Parse; ValidateDoubleFields and LocalParse read this and the
        /// grouping character to normalise numbers, so Parse has to run before any import.
        /// </summary>
        private string _DecimalPlace;
        private string _GroupingChar;
        private string _Delimitor;
        /// <summary>
        /// When set, blasthole rows whose ID matches a hole in the project update that hole instead
        /// of creating a new one.
        /// </summary>
        private bool _AllowUpdate;
        /// <summary>
        /// When clear, the holes picked as duplicates after a blasthole import are deleted inside
        /// the same transaction.
        /// </summary>
        private bool _AllowDuplicates;

        /// <summary>
        /// The project passed here is the one holes are created in and duplicates are removed from;
        /// Import also takes a project argument, which it uses for lookups, layers, undo and adding
        /// entities.
        /// </summary>
        public SPTextImporter(SPBaseBlast project, Stream src)
        {
            _Project = project;
            _Parser = new SPTextImporterParser(src);
        }

        /// <summary>
        /// Display names of the import types, listed in the same order as the ImportType members,
        /// so an index into this array matches the member's value.
        /// </summary>
        public static string[] ImportTypes()
        {
            return new[]
            {
                strResources.stImportPolyline,
                strResources.stImportBlastholes,
                strResources.stImportPoints
            };
        }

        /// <summary>
        /// Returns the field names a user can map for a type; the blasthole list depends on the
        /// SPFeatures flags.
        /// </summary>
        public static string[] AvailableFields(ImportType type)
        {
            switch (type)
            {
                case ImportType.polyline:
                    return new[] { "X", "Y", "Z" };
                case ImportType.blastholes:
                    {
                        var fields = new List<string>
                        {
                            strResources.stExportAngle,
                            strResources.stExportBearing,
                            strResources.stExportDiameter,
                            strResources.stExportHoleType,
                            strResources.stExportLength
                        };
                        // Toe coordinates are offered with either advanced loading rules or
                        // tunnels, while the measured and loading fields below need advanced
                        // loading rules itself.
                        if (SPFeatures.AdvLoadingRules || SPFeatures.IsTunnels)
                        {
                            fields.Add(strResources.stExportToeX);
                            fields.Add(strResources.stExportToeY);
                            fields.Add(strResources.stExportToeZ);

                            if (SPFeatures.AdvLoadingRules)
                            {
                                fields.Add(strResources.stExportActualDesignLength);
                                fields.Add(strResources.stExportSubdrill);
                                fields.Add(strResources.stExportDipLength);
                                fields.Add(strResources.stExportWetDry);
                                fields.Add(strResources.stExportDepthToWater);
                                fields.Add(strResources.stExportAmountOfWater);
                                fields.Add(strResources.stExportWetSides);
                                fields.Add(strResources.stExportMaterialType);
                                fields.Add(strResources.stExportTemperature);
                                fields.Add(strResources.stExportSpecificEnergy);

                                // Deck weight and stemming appear only when advanced loading rules
                                // and UseBML are both on, whereas the comment field below needs
                                // UseBML alone.
                                if (SPFeatures.UseBML)
                                {
                                    fields.Add(strResources.stExportActualDeckWeight);
                                    fields.Add(strResources.stExportActualStemming);
                                }
                            }
                        }
                        if (SPFeatures.UseBML)
                        {
                            fields.Add(strResources.stExportComment);
                        }

                        // Only the optional fields are sorted; inserting each fixed name at index
                        // 0 in reverse order leaves the list starting with ID, X, Y, Z, followed
                        // by the sorted names.
                        fields.Sort();
                        fields.Insert(0, "Z");
                        fields.Insert(0, "Y");
                        fields.Insert(0, "X");
                        fields.Insert(0, "ID");

                        return fields.ToArray();
                    }
                case ImportType.points:
                    return new []
                    {
                        "X", "Y", "Z",
                        strResources.stExportLayer
                    };
            }
            // Reached only for values outside the enum, and gives no fields.
            return new string[0];
        }

        public string[] FileHeader => _Parser.Header;
        public int MaxColumns => _Parser.MaxColumns;
        public int MaxRows => _Parser.MaxRows;
        public string Error => _Error;

        public bool AllowUpdate
        {
            get => _AllowUpdate;
            set => _AllowUpdate = value;
        }  
        
        public bool AllowDuplcates
        {
            get => _AllowDuplicates;
            set => _AllowDuplicates = value;
        }

        /// <summary>
        /// Raw text of one cell by row and column index, as the parser holds it, with no number
        /// normalisation.
        /// </summary>
        public string Cell(int row, int col)
        {
            return _Parser.Cell(row, col);
        }

        /// <summary>
        /// Parses the stream with the given format and keeps its number-formatting characters for
        /// reading cells later; the parser returned is the same instance this importer reads its
        /// rows from.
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
        /// Checks only which fields the format maps, not the cell contents; cells are checked row
        /// by row during import. On failure, error holds a resource message and the result is
        /// false.
        /// </summary>
        public bool Validate(out string error)
        {
            switch (_Parser.Format.ImportType)
            {
                case ImportType.blastholes:
                    // A blasthole file needs a full collar, a full toe or an ID. An ID alone
                    // passes here, but Import still rejects every row of such a file that would
                    // create a new hole, because that hole then has no X and Y and no toe.
                    if (!_Parser.Format.HasAllFields("X", "Y", "Z") &&
                        !_Parser.Format.HasAllFields(strResources.stExportToeX, strResources.stExportToeY, strResources.stExportToeZ) &&
                        !_Parser.Format.HasAllFields("ID"))
                    {
                        error = strResources.stImportCoordinatesOrIDMissing;
                        return false;
                    }

                    // Mapping only one or two toe coordinates is refused, since the toe is only
                    // ever read as a complete point.
                    if (_Parser.Format.HasAnyField(strResources.stExportToeX, strResources.stExportToeY, strResources.stExportToeZ) &&
                        !_Parser.Format.HasAllFields(strResources.stExportToeX, strResources.stExportToeY, strResources.stExportToeZ))
                    {
                        error = strResources.stImportCoordinatesToeNotFullyDefined;
                        return false;
                    }

                    // Depth to water and amount of water each end with AmtWaterEx being set and
                    // clamped in HoleFromRow, so a file may map at most one of them.
                    if (_Parser.Format.HasAllFields(strResources.stExportAmountOfWater, strResources.stExportDepthToWater))
                    {
                        error = strResources.stImportCoordinatesConflictingWaterMeasurements;
                        return false;
                    }

                    //make sure this is the last field to be defined if it exists
                    if (_Parser.Format.HasField(strResources.stExportActualDeckWeight) &&
                        !_Parser.Format.LastDefined(strResources.stExportActualDeckWeight))
                    {
                        error = strResources.stImportDeckWeightsNotLast;
                        return false;
                    }
                    break;
                case ImportType.points:
                    // Points and polylines need all three coordinates mapped, although
                    // CollarPointFromRow can also build a point from X and Y alone.
                    if (!_Parser.Format.HasAllFields("X", "Y", "Z"))
                    {
                        error = strResources.stImportCoordinatesMissing;
                        return false;
                    }
                    break;
                case ImportType.polyline:
                    if (!_Parser.Format.HasAllFields("X", "Y", "Z"))
                    {
                        error = strResources.stImportCoordinatesMissing;
                        return false;
                    }
                    break;                
            }
            
            // Import types without a case here pass with an empty error.
            error = "";
            return true;
        }

        /// <summary>
        /// Imports every parsed row into project as the format's import type. Returns false if the
        /// user stops on a bad row or the hole design data can't be read. Every row advances row,
        /// empty ones included, so the number shown in an error is the row's 1-based position among
        /// the parsed rows.
        /// </summary>
        public bool Import(SPBaseBlast project, DateTime dateOfMeasurement, bool groupImportedPoints = false)
        {
            // Each run starts by asking, whatever was chosen in an earlier run.
            _OnErrorAction = OnErrorAction.ask;
            var row = 1;
            var entitiesAdded = 0;
            var holesUpdated = 0;
            string message = null;
            // Fields checked as numbers on each blasthole row. Numeric fields outside this list,
            // such as dip length and wet sides, are not checked, and LocalParse turns unreadable
            // text in them into 0.
            var designPatternFields = new[]
            {
                "X","Y","Z",
                strResources.stExportToeX,strResources.stExportToeY,strResources.stExportToeZ,
                strResources.stExportActualDesignLength,strResources.stExportLength,strResources.stExportSubdrill,
                strResources.stExportBearing,strResources.stExportAngle,strResources.stExportDiameter,
                strResources.stExportDepthToWater,strResources.stExportAmountOfWater,
                strResources.stExportTemperature,strResources.stExportSpecificEnergy,
                strResources.stExportActualDeckWeight,strResources.stExportActualStemming,
                strResources.stExportHoleType,strResources.stExportMaterialType,
            };

            switch (_Parser.Format.ImportType)
            {
                case ImportType.blastholes:
                {
                    // This fails before any transaction is opened, so there is nothing to undo.
                    if (!_Project.GetHoleDesignData(out var holeDesignData, false))
                        return false;

                    var undoMgr = project.UndoManager;

                    // All holes of the run share one transaction, so a single undo removes the
                    // whole import.
                    undoMgr.BeginTransaction(strResources.stAddHole);
                    foreach (string[] fields in _Parser.Rows)
                    {
                        // Blank rows are skipped but still advance the row counter.
                        if (IsEmpty(fields))
                        {
                            row++;
                            continue;
                        }
                        // The validators leave their message in _Error for HandleError to show.
                        if (!ValidateDoubleFields(fields, designPatternFields) ||
                            !ValidateWetDryField(fields, strResources.stExportWetDry))
                        {
                            // HandleError returns true to skip just this row. On stop, the
                            // transaction is committed and then undone, so holes already added
                            // from earlier rows are rolled back.
                            if (HandleError(row))
                            {
                                row++;
                                continue;
                            }
                            undoMgr.CommitTransaction();
                            undoMgr.Undo();
                            return false;
                        }  

                        var isNewHole = false;
                        BaseHole hole = null;
                      
                        // Without update mode every row makes a new hole. With it, the trimmed ID
                        // from the row looks up an existing hole, and an unmatched ID still leads
                        // to a new hole.
                        if (_AllowUpdate)
                            hole = project.FindHoleByID(HoleIDFromRow(fields));

                        if (hole == null)
                        {
                            isNewHole = true;

                            // A new hole needs a collar X and Y or a full toe, so a file mapped
                            // only by ID gets this error for every row that doesn't update an
                            // existing hole.
                            if (!_Parser.Format.HasAllFields("X", "Y") && 
                                !_Parser.Format.HasAllFields(strResources.stExportToeX, strResources.stExportToeY,strResources.stExportToeZ))
                            {
                                _Error = string.Format(strResources.stImportCoordinatesMissingOnNewHole, _Parser.Cell(fields,"ID"));
                                if (HandleError(row))
                                {
                                    row++;
                                    continue;
                                }
                                undoMgr.CommitTransaction();
                                undoMgr.Undo();
                                return false;
                            }
                            // With only a toe mapped, CollarPointFromRow gives the origin, and
                            // HoleFromRow later replaces it with a collar worked back from the
                            // toe. With X and Y but no Z, the collar starts at height 0.
                            hole = _Project.CreateHole(CollarPointFromRow(fields), holeDesignData);
                            hole.Layer = project.LayerManager.LayerByID(2);                          
                            // In tunnels, a mapped Z marks the collar as known, and a mapped toe Z
                            // switches the hole to the vertical drill method.
                            if (SPFeatures.IsTunnels)
                            {
                                if (_Parser.Format.HasAllFields("Z"))
                                {
                                    ((Galmevo.SPTunnels.Entities.SPTHole)hole).CollarKnown = true;
                                }
                                if (_Parser.Format.HasAllFields(strResources.stExportToeZ))
                                {
                                    hole.DrillMethod = DrillingMethodType.Vertical;
                                }
                            }

                        }
                        else
                        {
                           // Records the hole's state before HoleFromRow changes it, so undo
                           // restores the old values.
                           undoMgr.MarkForEditUndo(hole);
                            holesUpdated++;
                        }


                        var errorMsg = "";
                        if (!HoleFromRow(hole, fields, holeDesignData, project, isNewHole, dateOfMeasurement, out errorMsg))
                        {
                            _Error = errorMsg;
                            if (!HandleError(row))
                            {
                                undoMgr.CommitTransaction();
                                undoMgr.Undo();
                                return false;
                            }
                        }

                        // The hole is drilled and invalidated only after all its fields are
                        // applied, so drilling uses the imported length, angle and bearing.
                        project.AddEntity(hole, false);
                        hole.DrillHole();

                    hole.Invalidate(UndoOperation.UndoOperationType.Nothing);
                        // Only new holes are registered for add-undo and counted as added; updated
                        // holes were registered for edit above.
                        if (isNewHole)
                        {
                            undoMgr.MarkForAddUndo(hole);
                            entitiesAdded++;
                        }
                        row++;
                    }

                    // Runs once after all rows, using the format's DuplicateHoleCheck value, and
                    // leaves the duplicates selected.
                    _Project.SelectDuplicateHoles(_Parser.Format.DuplicateHoleCheck);
                    if (!_AllowDuplicates)
                    {
                        // The deleted holes are taken off the added count: with 8 new holes and 1
                        // selected duplicate, the status reports 7 added. The deletion happens
                        // inside the still-open transaction, so it is undone together with the
                        // import.
                        entitiesAdded -= _Project.SelectionCount;
                        _Project.Delete(true);
                    }
                    else
                    {
                        // With duplicates allowed, the selected holes stay and the user only sees
                        // how many there are.
                        MessageBoxEnh.Show(AppUtils.MainForm,
                            string.Format(strResources.stDuplHoleCordsCount, _Project.SelectionCount),
                            strResources.stTextImporter, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    undoMgr.CommitTransaction();
                    project.RefreshViews();

                    // The added count fills the first placeholder and the updated count the
                    // second.
                    message = string.Format(strResources.stImportHoleStatus, entitiesAdded, holesUpdated);
                    break;
                }
                case ImportType.points:
                {
                    // Creates or reuses the import layer group; LayerFromRow calls the same method
                    // with the same arguments when it needs a new layer.
                    _LayerGroup = project.LayerManager.EnsureGroupExists(101, strResources.stImportLayerGroupName, 800);
                    
                    var undoMgr = project.UndoManager;
                    undoMgr.BeginTransaction(strResources.stAddPoints);

                    // In grouped mode, points are gathered per layer so that each layer becomes
                    // one polyline after the loop.
                    var pointsPerLayer = new Dictionary<ILayer, List<T3DVector>>();
                    
                    foreach (string[] fields in _Parser.Rows)
                    {
                        if (IsEmpty(fields))
                        {
                            row++;
                            continue;
                        }
                        if (!ValidateDoubleFields(fields, new[] { "X", "Y", "Z" }))
                        {
                            if (HandleError(row))
                            {
                                row++;
                                continue;
                            }
                            // Unlike the blasthole branch, a stop here aborts the transaction
                            // instead of committing and undoing it.
                            undoMgr.AbortTransaction();
                            return false;
                        }

                        // Rows with an empty or unmapped layer cell go to the default layer in
                        // both modes.
                        if (groupImportedPoints)
                        {
                            var layer = LayerFromRow(fields, project);
                            if (!pointsPerLayer.TryGetValue(layer, out var points))
                            {
                                points = new List<T3DVector>();
                                pointsPerLayer.Add(layer, points);
                            }
                            // CollarPointFromRow serves as the general X, Y, Z reader here, and
                            // points keep their file order within their layer.
                            var fromRow = CollarPointFromRow(fields);
                            points.Add(fromRow);
                        }
                        else
                        {
                            var p = PointClassFromRow(fields, project);
                            project.AddEntity(p, false);
                            undoMgr.MarkForAddUndo(p);
                        }

                        // In grouped mode this counts points, not the polylines built from them.
                        entitiesAdded++;
                        row++;
                    }

                    if (groupImportedPoints)
                    {
                        // Each layer's list becomes one polyline holding its points in file order,
                        // so a file with points on three layers yields three polylines.
                        foreach (var layer in pointsPerLayer.Keys)
                        {
                            var pl = new PolylineClass(PolylineClassType.Polyline);
                            pl.Layer = layer;

                            pl.CoordsList.AddRange(pointsPerLayer[layer]);
                            project.AddEntity(pl, false);
                            undoMgr.MarkForAddUndo(pl);
                        }                        
                    }

                    undoMgr.CommitTransaction();
                    project.RefreshViews();

                    message = string.Format(strResources.stImportPointStatus, entitiesAdded);
                    break;
                }

                case ImportType.polyline:
                {
                    var undoMgr = project.UndoManager;
                    undoMgr.BeginTransaction(strResources.stAddPolyLines);

                    // All rows feed one polyline on the default layer, in file order.
                    var pl = new PolylineClass(PolylineClassType.Polyline);
                    pl.Layer = project.LayerManager.DefaultLayer;

                    foreach (string[] fields in _Parser.Rows)
                    {
                        if (IsEmpty(fields))
                        {
                            row++;
                            continue;
                        }
                        if (!ValidateDoubleFields(fields, new[] { "X", "Y", "Z" }))
                        {
                            if (HandleError(row))
                            {
                                row++;
                                continue;
                            }
                            undoMgr.AbortTransaction();
                            return false;
                        }
                        pl.CoordsList.Add(CollarPointFromRow(fields));
                        entitiesAdded++;
                        row++;
                    }

                    // The polyline is added only once, after the loop, so a stop on a bad row
                    // never adds a partial polyline.
                    project.AddEntity(pl, false);
                    undoMgr.MarkForAddUndo(pl);

                    undoMgr.CommitTransaction();
                    project.RefreshViews();

                    // The status reports the number of vertices read.
                    message = string.Format(strResources.stImportPolylineStatus, entitiesAdded);
                    break;
                }
                // Unknown types return false with no message and no usage event.
                default:
                    return false;
            }

            // Reached only after a successful import, so a stopped run sends no usage event.
            TrackFeatureUsage();

            if (message != null)
                 MessageBoxEnh.Show(message);

            return true;
        }

        /// <summary>
        /// Reads X, Y, Z from every row into a list without touching any project or undo state, and
        /// returns null if the user stops on a bad row. Unlike Import, this keeps the earlier
        /// skip-or-stop choice, so after an earlier choice to skip, bad rows here are skipped
        /// without asking.
        /// </summary>
        public List<T3DVector> ImportPoints()
        {
            var pointsList = new List<T3DVector>();
            var row = 1;
            var pointsAdded = 0;
            foreach (string[] fields in _Parser.Rows)
            {
                if (IsEmpty(fields))
                {
                    row++;
                    continue;
                }
                if (!ValidateDoubleFields(fields, new[] { "X", "Y", "Z" }))
                {
                    if (HandleError(row))
                    {
                        row++;
                        continue;
                    }
                    return null;
                }
                pointsList.Add(CollarPointFromRow(fields));
                pointsAdded++;
                row++;
            }
            MessageBoxEnh.Show(string.Format(strResources.stImportPointStatus, pointsAdded));
            return pointsList;
        }

        /// <summary>
        /// Handles rows the same way as ImportPoints, but the coordinates become vertices of a new
        /// EVPolyline, which is only returned to the caller; the result is null if the user stops.
        /// </summary>
        public EVPolyline ImportPolyline()
        {
            var pl = new EVPolyline(false);
            var row = 1;
            var pointsAdded = 0;
            foreach (string[] fields in _Parser.Rows)
            {
                if (IsEmpty(fields))
                {
                    row++;
                    continue;
                }
                if (!ValidateDoubleFields(fields, new[] { "X", "Y", "Z" }))
                {
                    if (HandleError(row))
                    {
                        row++;
                        continue;
                    }
                    return null;
                }
                pl.CoordsList.Add(CollarPointFromRow(fields));
                pointsAdded++;
                row++;
            }

            MessageBoxEnh.Show(string.Format(strResources.stImportPolylineStatus, pointsAdded));

            return pl;
        }

        /// <summary>
        /// Shows the row number and _Error and asks whether to go on. Yes switches to ignore for
        /// the rest of the run, so later bad rows are skipped silently. No sets abort, which still
        /// lets a later call ask again. Returns true when the row should be skipped.
        /// </summary>
        private bool HandleError(int row)
        {
            if (_OnErrorAction != OnErrorAction.ignore)
            {
                DialogResult result = MessageBoxEnh.Show(
                    string.Format(strResources.stImportValidationError, row, _Error),
                    strResources.stImportValidateErrorCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    _OnErrorAction = OnErrorAction.ignore;
                }
                else
                {
                    _OnErrorAction = OnErrorAction.abort;
                }
            }
            return _OnErrorAction == OnErrorAction.ignore;
        }

        /// <summary>
        /// Used only to find a hole to update; an unmapped ID field gives an empty string, and a
        /// null cell counts as empty.
        /// </summary>
        private string HoleIDFromRow(string[] row)
        {
            if (_Parser.Format.HasField("ID"))
            {
                return (_Parser.Cell(row, "ID") ?? "").Trim();
            }
            return "";
        }

        /// <summary>
        /// These three predicates hold the per-field rules that ValidateDoubleFields applies:
        /// diameter must be at least 1, subdrill must not be negative, and only length, wet sides,
        /// amount of water and depth to water may be left blank.
        /// </summary>
        private bool FieldMustBeGreaterThanOrEqualToOne(string field)
        {
            return field == strResources.stExportDiameter;
        }

        private bool FieldMustBePositive(string field)
        {
            return field == strResources.stExportSubdrill;
        }

        private bool FieldCanBeEmpty(string field)
        {           
            return (field == strResources.stExportLength) ||
                   (field == strResources.stExportWetSides) || 
                   (field == strResources.stExportAmountOfWater) ||
                   (field == strResources.stExportDepthToWater);
        }

        /// <summary>
        /// Checks each listed field that the format maps and skips the rest. Text is normalised the
        /// same way as in LocalParse before parsing, so validation and the later reading agree on
        /// what a cell means.
        /// </summary>
        private bool ValidateDoubleFields(string[] row, string[] fields)
        {
            //Checks whether each of the text, that needs to be imported, are valid numbers
            var culture = CultureInfo.InvariantCulture;

            foreach (var field in fields)
            {
                if (_Parser.Format.HasField(field))
                {
                    var text = _Parser.Cell(row, field);
                    // A blank cell fails unless the field may be empty; HoleFromRow later leaves
                    // those blank fields unchanged on the hole.
                    if ((text == null || text.Trim() == ""))
                    {
                        if (!FieldCanBeEmpty(field))
                        {
                            _Error = string.Format(strResources.stImportInvalidField, field);
                            return false;
                        }
                    }
                    else
                    {
                        // Grouping characters are removed before the decimal character is swapped,
                        // so with grouping "." and decimal "," the text 1.234,5 becomes 1234,5 and
                        // then 1234.5.
                        if (_GroupingChar != "")
                        {
                            text = text.Replace(_GroupingChar, "");
                        }

                        if (_DecimalPlace != ".")
                        {
                            text = text.Replace(_DecimalPlace, ".");
                        }

                        double val;
                        // Invariant culture with NumberStyles.Float accepts a sign, a '.' decimal
                        // point, an exponent and surrounding spaces, but no thousands separators,
                        // which is why they were removed above.
                        if (!double.TryParse(text, NumberStyles.Float, culture, out val))
                        {
                            _Error = string.Format(strResources.stImportInvalidField, field);
                            return false;
                        }
                        // A subdrill of zero passes this check, while a diameter of 0.5 fails the
                        // next one.
                        if (val < 0 && FieldMustBePositive(field))
                        {
                            _Error = string.Format(strResources.stImportNegativeField, field);
                            return false;
                        }
                        if (val < 1 && FieldMustBeGreaterThanOrEqualToOne(field))
                        {
                            _Error = string.Format(strResources.stImportFieldLessThanOne, field);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts true or false, which bool.TryParse reads in any case, or the words dry and wet
        /// in any case; a blank or missing cell fails. HoleFromRow later treats true like dry and
        /// false like wet.
        /// </summary>
        private bool ValidateWetDryField(string[] row, string field)
        {
            if (_Parser.Format.HasField(field))
            {
                var text = _Parser.Cell(row, field);
                if (!bool.TryParse(text, out var val) && 
                    !string.Equals(text,"dry", StringComparison.OrdinalIgnoreCase) && 
                    !string.Equals(text, "wet", StringComparison.OrdinalIgnoreCase))
                {
                    _Error = string.Format(strResources.stImportInvalidField, field);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Turns cell text into a number the same way ValidateDoubleFields checks it, returning 0.0
        /// for text that doesn't parse, so fields that skip validation read as 0.
        /// </summary>
        private double LocalParse(string text)
        {
            if (_GroupingChar != "")
            {
                text = text.Replace(_GroupingChar, "");
            }
            if (_DecimalPlace != ".")
            {
                text = text.Replace(_DecimalPlace, ".");
            }
            var culture = CultureInfo.InvariantCulture;
            if (double.TryParse(text, NumberStyles.Float, culture, out var val))
            {
                return val;
            }
            return 0.0;
        }

        /// <summary>
        /// Builds the collar, or for points and polylines the point itself, converting each
        /// coordinate from external to internal length units. With X and Y but no Z the height is
        /// 0, and without X and Y the origin is returned.
        /// </summary>
        private T3DVector CollarPointFromRow(string[] row)
        {
            if (_Parser.Format.HasAllFields("X", "Y", "Z"))
            {
                return new T3DVector(
                    UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, "X")), UnitType.Length),
                    UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, "Y")), UnitType.Length),
                    UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, "Z")), UnitType.Length));
            }
            if (_Parser.Format.HasAllFields("X", "Y"))  // for polyline files, not having z gives it zero.
            {
                return new T3DVector(
                    UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, "X")), UnitType.Length),
                    UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, "Y")), UnitType.Length),
                    0);
            }
            return new T3DVector(0,0,0);
        }

        /// <summary>
        /// Works the collar back from the toe using the length, angle and bearing that HoleFromRow
        /// has already set, so those fields must be applied before this runs. For example, with
        /// angle 0 both rotations leave the vector (0, 0, Length) unchanged, so a toe at height 90
        /// with a length of 10 gives a collar at height 100 directly above the toe.
        /// </summary>
        private void CalculateHoleFromToePointFromRow(BaseHole hole, string[] row)
        {
            var ToePoint = new T3DVector(
                UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportToeX)), UnitType.Length),
                UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportToeY)), UnitType.Length),
                UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportToeZ)), UnitType.Length));

            // create unit vector in direction of hole collar to hole toe
            var UnitHoleVector = new T3DVector(0, 0, hole.Length);
            UnitHoleVector.Rotate(T3DVector.XUnitVector, hole.Angle); //vertical
            UnitHoleVector.Rotate(T3DVector.ZUnitVector, -hole.Bearing); //horizontal

            //add toe vector to unit hole vector to get collar position
            hole.Coords.AssignData(ToePoint.Add(UnitHoleVector));
        }

        /// <summary>
        /// Derives length, bearing and angle from the hole's stored collar and the file's toe,
        /// overwriting any values set earlier in HoleFromRow from the length, bearing or angle
        /// fields.
        /// </summary>
        private void CalculateToePointFromRow(BaseHole hole, string[] row)
        {
            var ToePoint = new T3DVector(
                UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportToeX)), UnitType.Length),
                UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportToeY)), UnitType.Length),
                UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportToeZ)), UnitType.Length));

            // After this call ToePoint holds the collar-to-toe vector, which the lines below
            // measure.
            ToePoint.SubVector(hole.Coords);

            // hole length is the vector magnitude
            hole.Length = ToePoint.Magnitude();

            // calculate bearing of vector
            hole.Bearing = ((ToePoint.HorzAngle() + 2 * Math.PI) % (2 * Math.PI));
            // SliceDir follows the bearing, as it does in the bearing branch of HoleFromRow.
            hole.SliceDir = hole.Bearing;

            // calculate angle of vector
            hole.Angle = Math.PI - ToePoint.VertAngle();
        }

        /// <summary>
        /// Applies each mapped field of one row to hole, in an order that matters: bearing and
        /// angle come before the toe, and for new holes the design values are copied from the
        /// actual ones at the end. Blank cells in optional fields leave the hole's value unchanged,
        /// and fields with history setters are recorded against dateOfMeasurement.
        /// </summary>
        private bool HoleFromRow(BaseHole hole, string[] row, IHoleDesignData holeDesignData, SPBaseBlast project, bool isNew, DateTime dateOfMeasurement, out string errorMsg)
        {
            errorMsg = "";
            if (_Parser.Format.HasField("ID"))
            {
                hole.HoleID = (_Parser.Cell(row, "ID") ?? "").Trim();
            }
            else
            {
                // Without an ID field, holes take the shared next hole ID, which is then advanced
                // by one so the following row gets the next ID.
                hole.HoleID = BlastContext.Context.SPDesignData.NextHoleID.Trim();
                BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1).Trim();
            }
            if (isNew && SPFeatures.AdvDrilling)
            {
                if (_Parser.Format.HasField("X") &&
                    _Parser.Format.HasField("Y") &&
                    !_Parser.Format.HasField("Z"))
                {
                   // With advanced drilling, a new hole given X and Y but no Z starts at the
                   // design RL instead of the height 0 that CollarPointFromRow gave it.
                   hole.Coords.Z = holeDesignData.RL;
                }
            }

            if (_Parser.Format.HasField(strResources.stExportBearing))
            {
                hole.Bearing = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportBearing)), UnitType.Bearing);
                hole.SliceDir = hole.Bearing;
            }

            if (_Parser.Format.HasField(strResources.stExportAngle))
            {
                // Negative angles after unit conversion are raised to 0.
                hole.Angle = Math.Max(0, UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportAngle)), UnitType.Angle));
            }

            string text;
            // Dip length and length both set the length with history; when a row fills both,
            // length is applied second and wins. A dip length also moves a not-drilled hole to
            // re-drilled.
            if (_Parser.Format.HasField(strResources.stExportDipLength))
            {
                text = _Parser.Cell(row, strResources.stExportDipLength);
                if (text != null && text.Trim() != "")
                {
                    hole.DesignMode = DesignModeType.Actual;
                    hole.SetLengthWithHistory(UnitsMgr.ConvertExternal(LocalParse(text), UnitType.Length), dateOfMeasurement);
                    if (hole.HoleState == HoleStateType.notDrilled)
                    {
                        hole.HoleState = HoleStateType.reDrilled;
                    }
                }                
            }

            if (_Parser.Format.HasField(strResources.stExportLength))
            {
                text = _Parser.Cell(row, strResources.stExportLength);
                if (text != null && text.Trim() != "")
                {
                    hole.DesignMode = DesignModeType.Actual;
                    hole.SetLengthWithHistory(UnitsMgr.ConvertExternal(LocalParse(text), UnitType.Length), dateOfMeasurement);
                }
            }

            if (_Parser.Format.HasField(strResources.stExportActualDesignLength))
            {
                // A design length field also switches the hole to the vertical drill method, and
                // stops the final step for new holes from copying Length into DesignLength.
                var actLength = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportActualDesignLength)), UnitType.Length);
                hole.DrillMethod = DrillingMethodType.Vertical;
                hole.DesignLength = actLength;
            }

            if (_Parser.Format.HasField(strResources.stExportSubdrill))
            {
                var subDrill = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportSubdrill)), UnitType.Length);
                hole.DesignSubDrill = subDrill;
            }

            //ToeZ always precedes length in the printout, but is offset with the length
            if (_Parser.Format.HasField(strResources.stExportToeZ))
            {
                
                if (_Parser.Format.HasField("X"))
                {
                    //collar coords, then calculate toe coords based off that
                    hole.DesignMode = DesignModeType.Actual;
                    // For an updated hole, the collar fields are written further down, so the toe
                    // is measured from the hole's stored collar.
                    CalculateToePointFromRow(hole, row);
                } else
                {
                    //thiss assumes XYL are not defined
                    //toe coords,but if collar provided then calc the length from that
                    hole.DesignMode = DesignModeType.Actual;
                    CalculateHoleFromToePointFromRow(hole, row);
                }
            }

            //do this here after length and bearings are set correctly.
            if (_Parser.Format.HasField(strResources.stExportDepthToWater))
            {
                text = _Parser.Cell(row, strResources.stExportDepthToWater);
                if (text != null && text.Trim() != "")
                {
                    hole.SetDepthToWaterWithHistory(
                        UnitsMgr.ConvertExternal(LocalParse(text), UnitType.Length), dateOfMeasurement);

                    // The amount of water is kept between 0 and the hole length: with a length of
                    // 12, an amount of 15 is stored as 12.
                    if (hole.AmtWaterEx > hole.Length) hole.AmtWaterEx = hole.Length;
                    if (hole.AmtWaterEx < 0) hole.AmtWaterEx = 0;
                }
            }

            if (_Parser.Format.HasField(strResources.stExportAmountOfWater))
            {
                text = _Parser.Cell(row, strResources.stExportAmountOfWater);
                if (text != null && text.Trim() != "")
                {
                    hole.SetAmtWaterWithHistory(
                        UnitsMgr.ConvertExternal(LocalParse(text), UnitType.Length), dateOfMeasurement);

                    if (hole.AmtWaterEx > hole.Length) hole.AmtWaterEx = hole.Length;
                    if (hole.AmtWaterEx < 0) hole.AmtWaterEx = 0;
                }
            }

            //only update the hole collar status
            if (!isNew)
            {
                // For updated holes only the mapped coordinates change, so a file with just Z
                // adjusts heights and leaves X and Y as stored. Design coordinates follow only
                // while the hole is still in design mode.
                if (_Parser.Format.HasField("X") ||
                    _Parser.Format.HasField("Y") ||
                    _Parser.Format.HasField("Z"))
                {
                    if (_Parser.Format.HasField("X"))
                    {
                        hole.Coords.X = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, "X")), UnitType.Length);
                    }
                    if (_Parser.Format.HasField("Y"))
                    {
                        hole.Coords.Y = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, "Y")), UnitType.Length);
                    }
                    if (_Parser.Format.HasField("Z"))
                    {
                        hole.Coords.Z = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, "Z")), UnitType.Length);
                    }

                    if (hole.DesignMode == DesignModeType.Design)
                    {
                        hole.DesignCoords.AssignData(hole.Coords);
                    }
                    hole.CheckForReDrill();
                }
            }

            if (_Parser.Format.HasField(strResources.stExportDiameter))
            {
                hole.Diameter = UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportDiameter)), UnitType.Diameter);
                // The design diameter is set too, as UpdateBestAvailableData takes the diameter from it.
                hole.DesignDiameter = hole.Diameter;
            }

            if (_Parser.Format.HasField(strResources.stExportWetSides))
            {
                text = _Parser.Cell(row, strResources.stExportWetSides);
                if (text != null && text.Trim() != "")
                {
                    hole.SetWetSidesWithHistory(UnitsMgr.ConvertExternal(LocalParse(text), UnitType.Length), dateOfMeasurement);

                    // Wet sides are clamped between 0 and the hole length in the same way as the
                    // water amount.
                    if (hole.WetSidesEx > hole.Length) hole.WetSidesEx = hole.Length;
                    if (hole.WetSidesEx < 0) hole.WetSidesEx = 0;
                }
            }

            if (_Parser.Format.HasField(strResources.stExportWetDry))
            {
                var wetDryText = _Parser.Cell(row, strResources.stExportWetDry);
                // True and dry both mean no water; false and wet fall through to the two wet
                // states.
                var val = (bool.TryParse(wetDryText, out var parsed) && parsed) || string.Equals(wetDryText, "dry", StringComparison.OrdinalIgnoreCase);
                if (val)
                {
                    hole.SetWetStateWithHistory(WetStateType.NoWater, dateOfMeasurement);
                }
                else
                {
                    // The choice depends on whether the file maps a water field at all, not on
                    // this row's cell, so a blank water cell still gives the wet-sides state.
                    if (_Parser.Format.HasField(strResources.stExportDepthToWater) ||
                        _Parser.Format.HasField(strResources.stExportAmountOfWater))
                    {
                        hole.SetWetStateWithHistory(WetStateType.WetSides, dateOfMeasurement);
                    }
                    else
                    {
                        hole.SetWetStateWithHistory(WetStateType.KnownWater, dateOfMeasurement);
                    }
                }
            }
            if (_Parser.Format.HasField(strResources.stExportComment))
            {
                // The raw cell text is stored without trimming.
                hole.SetCommentWithHistory(_Parser.Cell(row, strResources.stExportComment), dateOfMeasurement);
            }
            if (_Parser.Format.HasField(strResources.stExportHoleType))
            {
                // Hole types are 1 to 8 in the file and are clamped to that range, then stored
                // zero-based: 0 becomes 0, and 12 becomes 7. The field is validated as a number
                // with the others, and a decimal is rounded to a whole type.
                hole.HoleType = Math.Min(Math.Max(1, Convert.ToInt32(LocalParse(_Parser.Cell(row, strResources.stExportHoleType)))), 8) - 1; //-1 to convert to 0 based
            }

            if (_Parser.Format.HasField(strResources.stExportMaterialType))
            {
                // Material type is validated and rounded in the same way.
                hole.SetMaterialTypeWithHistory(Convert.ToInt32(LocalParse(_Parser.Cell(row, strResources.stExportMaterialType))));
            }
            
            if (_Parser.Format.HasField(strResources.stExportTemperature))
            {
                hole.SetTemperatureWithHistory(UnitsMgr.ConvertExternal(LocalParse(_Parser.Cell(row, strResources.stExportTemperature)), UnitType.Temperature), dateOfMeasurement);
            }
            
            if (_Parser.Format.HasField(strResources.stExportSpecificEnergy))
            {
                var energyText = _Parser.Cell(row, strResources.stExportSpecificEnergy);

                // An empty or missing cell clears the value to null; other text is converted, and
                // unreadable text reads as 0.
                hole.SpecificEnergy = !string.IsNullOrEmpty(energyText)
                    ? (double?)UnitsMgr.ConvertExternal(LocalParse(energyText), UnitType.EnergyFactor)
                    : null;
            }

            // finishing up with new hole imports.
            if (isNew)
            {
                // For new holes, the design collar, bearing and angle copy the values just set,
                // and the design length copies Length unless a design length field was mapped.
                hole.DesignCoords.AssignData(hole.Coords);
                hole.DesignBearing = hole.Bearing;
                hole.DesignAngle = hole.Angle;
                if (!_Parser.Format.HasField(strResources.stExportActualDesignLength))
                {
                    hole.DesignLength = hole.Length;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds the layer named in the row, creating it in the import group when no layer has that
        /// name, so later rows with the same name find the new layer. Rows without a layer field,
        /// or with an empty name, use the default layer.
        /// </summary>
        private ILayer LayerFromRow(string[] row, SPBaseBlast project)
        {            
            var layerName = _Parser.Cell(row, strResources.stExportLayer);
            if (_Parser.Format.HasField(strResources.stExportLayer) && !string.IsNullOrEmpty(layerName))
            {
                var layerNameToMatch = layerName;
                var layer = project.LayerManager.LayerByName(layerNameToMatch);
                if (layer == null)
                {
                    var group = project.LayerManager.EnsureGroupExists(101, strResources.stImportLayerGroupName, 800);
                    layer = group.CreateLayer(0, layerNameToMatch);
                    // New layers are made visible together with their group, so entities placed on
                    // them are visible.
                    layer.ShowLabels = false;
                    layer.LineStyle = BaseLayer.LayerLineStyle.Solid;
                    layer.LayerColor = System.Drawing.Color.Black;
                    layer.Visible = true;
                    layer.Group.Visible = true;
                }
                return layer;
            }

            return project.LayerManager.DefaultLayer;
        }

        /// <summary>
        /// One point entity per row, placed on the row's layer.
        /// </summary>
        private PointClass PointClassFromRow(string[] row, SPBaseBlast project)
        {
            return new PointClass(CollarPointFromRow(row), LayerFromRow(row, project));
        }

        /// <summary>
        /// A row counts as empty only when it has no fields or a single blank field; a row of
        /// several blank fields still goes through validation.
        /// </summary>
        private bool IsEmpty(string[] row)
        {
            return (row.Length == 0 || (row.Length == 1 && row[0].Trim().Length == 0));
        }

        /// <summary>
        /// Sends one TextImport analytics event describing the format and options; with no format,
        /// every format-based value is null.
        /// </summary>
        private void TrackFeatureUsage()
        {
            var format = _Parser?.Format;
            // Mapped fields are trimmed, blanks are dropped and the rest sorted, then joined with
            // "; ", so fields mapped as " Z", "X", "Y" and "" report as X; Y; Z.
            var fields = format
                ?.Fields
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .OrderBy(x => x);
            var fieldsAsString = fields == null ? null : string.Join("; ", fields);
            // The duplicate distance is formatted with units to one decimal place.
            var dupeCheckDistanceInMetres = format == null ? null : UnitsMgr.DisplayStrWithUnits(format.DuplicateHoleCheck, UnitType.Length, "F1");

            var properties = new Dictionary<string, string>
            {
                {"AllowDuplicateHoleCoordinates", _AllowDuplicates.ToString()},
                {"DecimalPlace", format?.DecimalPlace},
                {"Delimiter", format?.Delimiter},
                {"DuplicateHoleCheck", dupeCheckDistanceInMetres},
                {"GroupingChar", format?.GroupingChar},
                {"HeaderLines", format?.HeaderLines.ToString()},
                {"ImportType", format?.ImportType.ToString()},
                {"MappedFields", fieldsAsString},
                {"UpdateHolesWithMatchingIDs", _AllowUpdate.ToString()},
            };
            
            AnalyticsService.Instance.TrackEvent("TextImport", properties);
        }
    }
}
