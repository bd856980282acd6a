/*
 * Turns the rows already split by _Parser into project entities, choosing one of three paths by
 * the format's import type: blast holes are created or updated, points are added one by one or
 * joined into one polyline per layer, or polylines are built and split wherever the layer changes.
 * ImportMwd works on the same rows separately and writes per-hole log profiles under a given data
 * name. Each path opens an undo transaction and collects row problems in _Errors. It then shows at
 * most the first 20 errors, and rolls back by committing and undoing at once when the user cancels
 * or a fatal error was flagged. Views are refreshed and a status count is shown only after the
 * transaction commits.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Calnoza.WinForms;
using C5;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.DesignAdjustments;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Imports.Text;
using QuateLio;
using RestSharp.Extensions;

#endregion

namespace Galmevo.SPCommon.Imports
{
    public partial class SPTextImporter
    {
        /// <summary>
        /// Returns false for an unknown import type, when the project's hole design cannot be read,
        /// or when errors end in rollback. holesWithMeasurements is always a list on return, but
        /// affectedHoles stays null unless the blasthole path reaches its transaction.
        /// </summary>
        public bool Import(SPBaseBlast project, DateTime dateOfMeasurement, string dataName, bool designDecksValid, bool actualDecksValid,
                           bool groupImportedPoints, out List<BaseHole> affectedHoles, out List<BaseHole> holesWithMeasurements)
        {
            // One-based row counter used in error messages; every early continue increments it
            // first. In the blasthole loop it only advances for non-empty rows, while the point
            // and polyline loops advance it for every row.
            int row = 1;
            int createdHoles = 0;
            int updatedHoles = 0;
            string status = null;
            string displayText = null;

            // Assigned before the switch so the out parameter holds a list even on the default and
            // failure returns.
            holesWithMeasurements = new List<BaseHole>();

            affectedHoles = null;
            // Per-run error state is cleared here so messages from an earlier import are not shown
            // again; HoleFromRow and the validators add to these collections during the row loop.
            _Errors.Clear();
            _ActualsIntoNotDrilledHoles.Clear();
            _NotDrilledIntoActualsHoles.Clear();

            switch (_Parser.Format.ImportType)
            {
                case ImportType.blastholes:
                    // Retrieve project hole design as we're going to change it and we want the changes to become part of the undo
                    if (!_Project.GetHoleDesignData(out var oldDefs, false))
                    {
                        return false;
                    }
                    // defs starts as the project's design data and is swapped per row for a hole
                    // type's defaults when the file names a type.
                    var defs = oldDefs;

                    // Reset IDs for all nodes (this is a quick and inefficient way of doing it on the database) so the nodes added to the project under the specified
                    //  node later will not be saved and there will be no need to delete them.
                    foreach (var node in _Project.Nodes)
                    {
                        node.Handle = SPBaseBlast.TAG_NEW_DATA;
                    }
                    // The UI thread Messagebox.Show statement below is not starting the hour glass. I added the using here to ensure hourglass.
                    // The hourglass may be called in the AppMain function but its not always being reset to normal at the end. This hour glass will fail to be disposed if there is an
                    // error on one of the methods called. that's okay...
                    using (new Hourglass())
                    {
                        affectedHoles = new List<BaseHole>();
                        // Everything created, edited or deleted from here on belongs to one undo
                        // step, which is also what the commit-then-undo rollback further down
                        // reverts.
                        project.UndoManager.BeginTransaction(StrResources.stAddHole);

                        foreach (var r in _Parser.Rows)
                        {
                            // Blank rows are skipped without an error.
                            if (!IsEmpty(r))
                            {
                                // A row flagged as redrilled is never matched to an existing hole
                                // by ID, so it always takes the create path.
                                var redrilledHole = IsRedrilledFromRow(r);

                                // Validators run in a fixed order and the first failure skips the
                                // row, so later checks never run on a row that already failed one.
                                if (!ValidateDoubleFields(row, r, ALL_DOUBLE_FIELDS))
                                {
                                    row++;
                                    continue;
                                }
                                if (!ValidateWetDryField(row, r, SPTextImporterFieldType.WetDry))
                                {
                                    row++;
                                    continue;
                                }
                                if (!ValidateTimeField(row, r, SPTextImporterFieldType.Time))
                                {
                                    row++;
                                    continue;
                                }
                                if (!ValidateDateField(row, r, SPTextImporterFieldType.Date))
                                {
                                    row++;
                                    continue;
                                }
                                if (!ValidateDeckingData(row, r))
                                {
                                    row++;
                                    continue;
                                }
                                BaseHole h = null;
                                // Without _AllowUpdate every row creates a new hole even if its ID
                                // already exists; those repeats are caught later by the duplicate
                                // selection.
                                if (_AllowUpdate && !redrilledHole)
                                {
                                    h = project.FindHoleByID(HoleIDFromRow(r));
                                }
                                bool create = h == null;
                                // Reset on every row so a hole type chosen for an earlier row does
                                // not carry into this one.
                                defs = oldDefs;
                                if (create)
                                {
                                    // A new hole needs at least one full position: design X/Y,
                                    // drilled collar X/Y, actual X/Y, or every toe field.
                                    // Otherwise the row is reported and skipped.
                                    if (!_Parser.Format.HasAllFields(SPTextImporterFieldType.X, SPTextImporterFieldType.Y) &&
                                        !_Parser.Format.HasAllFields(SPTextImporterFieldType.DrilledCollarX, SPTextImporterFieldType.DrilledCollarY) &&
                                        !_Parser.Format.HasAllFields(SPTextImporterFieldType.ActualX, SPTextImporterFieldType.ActualY) &&
                                        !_Parser.Format.HasAllFields(ALL_TOE_FIELDS))
                                    {
                                        _Errors.Add(string.Format(StrResources.stImportCoordinatesMissingOnNewHole, row, _Parser.Cell(r, SPTextImporterFieldType.ID)));
                                        row++;
                                        continue;
                                    }
                                    defs = oldDefs;
                                    if (_Parser.Format.HasField(SPTextImporterFieldType.HoleType))
                                    {
                                        var tempValue = _Parser.Cell(r, SPTextImporterFieldType.HoleType)?.Trim();
                                        if (!string.IsNullOrEmpty(tempValue))
                                        {
                                            // A type name matches case-insensitively first. A
                                            // number counts from 1 and is clamped to
                                            // 1..MAX_HOLE_TYPES, then shifted to zero-based. With
                                            // a maximum of 10, "0" gives 0 and "99" gives 9.
                                            // Unparsable text ends at -1 and falls back to the
                                            // first type below.
                                            var typeIndex = Array.FindIndex(BlastContext.Context.HoleTypeNames, x => string.Equals(tempValue, x, StringComparison.OrdinalIgnoreCase));
                                            if (typeIndex < 0)
                                            {
                                                if (int.TryParse(tempValue, out typeIndex))
                                                {
                                                    typeIndex = Math.Min(Math.Max(1, typeIndex), CDDefinitions.MAX_HOLE_TYPES) - 1;
                                                }
                                                else
                                                {
                                                    typeIndex = -1;
                                                }
                                            }

                                            if (typeIndex < 0)
                                            {
                                                typeIndex = 0;
                                            }

                                            // From here on the new hole's collar point, creation
                                            // and design fallbacks use this hole type's defaults
                                            // instead of the project design.
                                            defs = BlastContext.Context.SPDesignData.HoleDefaults.HoleTypes[typeIndex];
                                        }
                                    }

                                    // In the toe regime the hole is described by toe position plus
                                    // angle, bearing and design length, so those design values are
                                    // not seeded from defaults below.
                                    var isToeRegime = _Parser.Format.HasAllFields(ALL_TOE_FIELDS) && _Parser.Format.HasAllFields(SPTextImporterFieldType.Angle, SPTextImporterFieldType.Bearing, SPTextImporterFieldType.DesignLength);

                                    // A null collar point skips the row; no hole has been created
                                    // for it yet.
                                    var p = CollarPointFromRow(r, defs);
                                    if (p == null)
                                    {
                                        row++;
                                        continue;
                                    }
                                    h = _Project.CreateHole(p, defs);
                                    // Design coordinates are cleared so the completeness check
                                    // after HoleFromRow depends on the row supplying them.
                                    h.DesignCoords = null;
                                    // Bearing, angle and length come from the defaults only when
                                    // the file has no column for them and the toe regime is off.
                                    // If the column exists but HoleFromRow leaves the value null,
                                    // the completeness check can reject the hole.
                                    h.DesignBearing = isToeRegime || _Parser.Format.HasField(SPTextImporterFieldType.Bearing) ? (double?)null : (defs as HoleDesignData).Bearing;
                                    h.DesignAngle = isToeRegime || _Parser.Format.HasField(SPTextImporterFieldType.Angle) ? (double?)null : (defs as HoleDesignData).Angle;
                                    h.DesignBenchHeight = (defs as HoleDesignData).BenchHeight;
                                    h.DesignGradeRL = (defs as HoleDesignData).GradeRL;
                                    h.DesignLength = isToeRegime || _Parser.Format.HasField(SPTextImporterFieldType.DesignLength) ? (double?)null : (defs as HoleDesignData).Length;
                                    h.Layer = project.LayerManager.LayerByID((int)LayerType.BlastHole);
                                }
                                else
                                {
                                    // The existing hole is recorded for undo before HoleFromRow
                                    // changes it, so its prior state can be restored.
                                    project.UndoManager.MarkForEditUndo(h);
                                }

                                // A dip length below 0.1 sets _FatalError, which later forces
                                // rollback of the whole import. Unparsable values are ignored
                                // here, and the row is still processed.
                                if (_Parser.Format.HasField(SPTextImporterFieldType.DipLength))
                                {
                                    string value = _Parser.Cell(r, SPTextImporterFieldType.DipLength)?.Trim();
                                    if (double.TryParse(value, out double dipLength))
                                    {
                                        if (dipLength < 0.1)
                                        {
                                            _Errors.Add(string.Format(StrResources.stImportZeroDipLength, row, _Parser.Cell(r, SPTextImporterFieldType.ID)));
                                            _FatalError = true;
                                        }
                                    }
                                }
                                if (_Parser.Format.HasField(SPTextImporterFieldType.DrilledLength))
                                {
                                    string value = _Parser.Cell(r, SPTextImporterFieldType.DrilledLength)?.Trim();
                                    if (double.TryParse(value, out double drilledLength))
                                    {
                                        if (drilledLength < 0.1)
                                        {
                                            _Errors.Add(string.Format(StrResources.stImportZeroDrillLength, row, _Parser.Cell(r, SPTextImporterFieldType.ID)));
                                            _FatalError = true;
                                        }
                                    }
                                }
                                // HoleFromRow fills the hole from the row. It reports whether
                                // actual values or measurements were written and whether the
                                // design is complete, and those flags drive the counting and lists
                                // below.
                                HoleFromRow(h, r, defs, project, create, dateOfMeasurement, dataName, designDecksValid, actualDecksValid, row,
                                    out var actualsAssigned, out var measurementsAssigned, out var designComplete);
                                if (create)
                                {
                                    // A new hole is added to the project only when HoleFromRow
                                    // reports the design complete or all five design values are
                                    // set. Otherwise a non-fatal error is recorded and the hole is
                                    // not added.
                                    if (!designComplete && (h.DesignDiameter == null || h.DesignCoords == null || h.DesignLength == null || h.DesignAngle == null || h.DesignBearing == null))
                                    {
                                        _Errors.Add(string.Format(StrResources.stImportNewHoleWithoutDesign, h.HoleID, _Parser.Cell(r, SPTextImporterFieldType.ID)));
                                    }
                                    else
                                    {
                                        project.AddEntity(h, false);
                                        project.UndoManager.MarkForAddUndo(h);
                                        createdHoles += 1;
                                        // Quantities are invalidated for each added hole; updated
                                        // holes below only invalidate their volume calculation.
                                        h.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                                    }
                                }
                                // An existing hole counts as updated only if actual values were
                                // written to it; design-only edits are not counted.
                                if (!create && actualsAssigned)
                                {
                                    h.Invalidate(SPInvalidationSet.INVLD_VOLUME_CALC);
                                    updatedHoles += 1;
                                }
                                // DrillHole is called whenever the importer's data mode equals the
                                // hole's design mode, for new and existing holes alike.
                                if (_DataMode == h.DesignMode)
                                {
                                    h.DrillHole();
                                }
                                if (actualsAssigned)
                                {
                                    affectedHoles.Add(h);
                                }
                                if (measurementsAssigned)
                                {
                                    holesWithMeasurements.Add(h);
                                }

                                row++;
                            }
                        }
                    }

                    // These lists of hole IDs are filled while rows are processed and are each
                    // reported as one joined error line after the loop.
                    if (_ActualsIntoNotDrilledHoles.Count > 0)
                    {
                        _Errors.Add(StrResources.stImportActualFieldsInNotDrilledHole + ": " + string.Join(",", _ActualsIntoNotDrilledHoles));
                    }
                    if (_NotDrilledIntoActualsHoles.Count > 0)
                    {
                        _Errors.Add(StrResources.stImportNotDrilledInHolesWithActuals + ": " + string.Join(",", _NotDrilledIntoActualsHoles));
                    }
                    if (_Errors.Count > 0)
                    {
                        // A fatal error offers only OK and always rolls back. Plain errors offer
                        // OK to keep the import or Cancel to roll it back. Either dialog lists at
                        // most the first 20 errors.
                        if (_FatalError)
                        {
                            // Show the general error message
                            string msg = StrResources.stImportError20A + System.Environment.NewLine + System.Environment.NewLine;
                            for (int i = 0; i < Math.Min(20, _Errors.Count); i++)
                            {
                                msg += _Errors[i] + System.Environment.NewLine;
                            }
                            XtraMessageBox.Show(AppUtils.MainForm, msg, StrResources.stTextImporter, MessageBoxButtons.OK, MessageBoxIcon.Error);


                            project.UndoManager.CommitTransaction();  // Commit so there is no loading of project on undo
                            project.UndoManager.Undo();

                            return false;
                        }

                        // Show the general error message
                        string msg2 = StrResources.stImportError20 + System.Environment.NewLine + System.Environment.NewLine;
                        for (int i = 0; i < Math.Min(20, _Errors.Count); i++)
                        {
                            msg2 += _Errors[i] + System.Environment.NewLine;
                        }
                        if (XtraMessageBox.Show(AppUtils.MainForm, msg2, StrResources.stTextImporter, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                        {
                            project.UndoManager.CommitTransaction();  // Commit so there is no loading of project on undo
                            project.UndoManager.Undo();

                            return false;
                        }
                    }

                    // Holes matching _DuplicateHoleCheck are selected. When duplicates are not
                    // allowed they are deleted inside the still-open transaction and taken off the
                    // created count, so 10 created with 3 duplicates reports 7. Otherwise only a
                    // warning with the count is shown.
                    _Project.SelectDuplicateHoles(_DuplicateHoleCheck);
                    if (!_AllowDuplicates)
                    {
                        createdHoles -= _Project.SelectionCount;
                        _Project.Delete(true);
                    }
                    else
                    {
                        XtraMessageBox.Show(AppUtils.MainForm, string.Format(StrResources.stDuplHoleCordsCount, _Project.SelectionCount), StrResources.stTextImporter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // When any intercept column from A to X is present and no holes were created,
                    // the user is offered automatic creation of strata surfaces.
                    if (_Parser.Format.HasAnyField(SPTextImporterFieldType.InterceptA, SPTextImporterFieldType.InterceptB, SPTextImporterFieldType.InterceptC, SPTextImporterFieldType.InterceptD, SPTextImporterFieldType.InterceptE, SPTextImporterFieldType.InterceptF, SPTextImporterFieldType.InterceptG, SPTextImporterFieldType.InterceptH, SPTextImporterFieldType.InterceptI, SPTextImporterFieldType.InterceptJ, SPTextImporterFieldType.InterceptK, SPTextImporterFieldType.InterceptL, SPTextImporterFieldType.InterceptM, SPTextImporterFieldType.InterceptN, SPTextImporterFieldType.InterceptO, SPTextImporterFieldType.InterceptP, SPTextImporterFieldType.InterceptQ, SPTextImporterFieldType.InterceptR, SPTextImporterFieldType.InterceptS, SPTextImporterFieldType.InterceptT, SPTextImporterFieldType.InterceptU, SPTextImporterFieldType.InterceptV, SPTextImporterFieldType.InterceptW, SPTextImporterFieldType.InterceptX))
                    {
                        if (createdHoles == 0 && XtraMessageBox.Show(StrResources.stImportInterceptsAutoCreate, StrResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            (_Project as SPBlast).CreateStrataSurfaces();
                        }
                    }

                    // Committing only after the duplicate deletion and the strata step puts those
                    // changes in the same undo step as the imported holes.
                    project.UndoManager.CommitTransaction();

                    project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                    using (new Hourglass())
                    {
                        project.RefreshViews();
                    }

                    // The status message is shown after the switch, once feature usage has been
                    // tracked.
                    status = string.Format(StrResources.stImportHoleStatus, createdHoles, updatedHoles);

                    break;
                case ImportType.points:
                    // The import layer group is ensured and kept in _LayerGroup before any row is
                    // read.
                    _LayerGroup = project.LayerManager.EnsureGroupExists((int)LayerType.BlastUserGroup, StrResources.stImportLayerGroupName, (int)LayerType.BlastUserPoints);

                    project.UndoManager.BeginTransaction(StrResources.stAddPoints);

                    // In grouped mode, point coordinates are collected per layer in row order and
                    // turned into one polyline per layer after the error check.
                    var coordsPerLayer = new Dictionary<ILayer, List<T3DVector>>();
                    foreach (var r in _Parser.Rows)
                    {
                        if (!IsEmpty(r) && ValidateDoubleFields(row, r, ALL_COLLAR_FIELDS))
                        {
                            if (groupImportedPoints)
                            {
                                // displayText ends up as the last non-empty text tag in the file,
                                // and every grouped polyline gets that same text.
                                string textTag = _Parser.Cell(r, SPTextImporterFieldType.TextTag);
                                if (_Parser.Format.HasField(SPTextImporterFieldType.TextTag) && !string.IsNullOrEmpty(textTag))
                                {
                                    displayText = textTag;
                                }
                                var designLayer = LayerFromRow(r, project);

                                if (!coordsPerLayer.TryGetValue(designLayer, out var coords))
                                {
                                    coords = new List<T3DVector>();
                                    coordsPerLayer.Add(designLayer, coords);
                                }

                                var point = CollarPointFromRow(r, null);
                                if (point == null)
                                {
                                    row++;
                                    continue;
                                }
                                coords.Add(point);
                            }
                            else
                            {
                                // Ungrouped mode adds each point entity immediately; a null result
                                // adds nothing.
                                var point = PointClassFromRow(r, project);
                                if (point != null)
                                {
                                    project.AddEntity(point, true);
                                    project.UndoManager.MarkForAddUndo(point);
                                }
                            }
                            // createdHoles serves as the point count for the status message in
                            // this path.
                            createdHoles += 1;
                        }

                        row++;
                    }

                    // Same error dialog as the blasthole path but with no fatal case: Cancel rolls
                    // back any points already added.
                    if (_Errors.Count > 0)
                    {
                        // Show the general error message
                        string msg = StrResources.stImportError20 + System.Environment.NewLine + System.Environment.NewLine;
                        for (int i = 0; i < Math.Min(20, _Errors.Count); i++)
                        {
                            msg += _Errors[i] + System.Environment.NewLine;
                        }
                        if (XtraMessageBox.Show(AppUtils.MainForm, msg, StrResources.stTextImporter, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                        {
                            project.UndoManager.CommitTransaction();  // Commit so there is no loading of project on undo
                            project.UndoManager.Undo();

                            return false;
                        }
                    }

                    // Grouped polylines are built only after the user accepts the errors, so a
                    // cancel never creates them.
                    if (groupImportedPoints)
                    {
                        foreach (var groupLayer in coordsPerLayer.Keys)
                        {
                            var polygonData = new PolylineClass(PolylineClassType.Polyline) { DisplayText = displayText, Layer = groupLayer };
                            polygonData.CoordsList.AddRange(coordsPerLayer[groupLayer]);
                            project.AddEntity(polygonData, false);
                            project.UndoManager.MarkForAddUndo(polygonData);
                        }
                    }

                    // One mass add/delete notification is posted for the whole import instead of
                    // one per entity.
                    NotificationMgr.PostNotification(new NotificationMassAddDelete());

                    project.UndoManager.CommitTransaction();

                    using (new Hourglass())
                    {
                        project.RefreshViews();
                    }

                    status = string.Format(StrResources.stImportPointStatus, createdHoles);

                    break;
                // Consecutive rows on the same layer form one polyline. When the file has a Layer
                // column, a change of layer flushes the polyline built so far. Without that column
                // every valid row goes into a single polyline.
                case ImportType.polyline:
                    int pointsAdded = 0;
                    int linesAdded = 0;

                    ILayer lastLayer = null;
                    // Starts at the default layer, is overwritten by every valid row, and is the
                    // layer used for the final flush.
                    ILayer layer = project.LayerManager.DefaultLayer;

                    List<T3DVector> coordsList = new List<T3DVector>();
                    _LayerGroup = project.LayerManager.EnsureGroupExists((int)LayerType.BlastUserGroup, StrResources.stImportLayerGroupName, (int)LayerType.BlastUserPoints);
                    
                    project.UndoManager.BeginTransaction(StrResources.stAddPolyLines);
                    foreach (var r in _Parser.Rows)
                    {
                        if (!IsEmpty(r) && ValidateDoubleFields(row, r, ALL_COLLAR_FIELDS))
                        {
                            // lastLayer takes the first valid row's layer, so the first row never
                            // triggers a flush.
                            layer = LayerFromRow(r, project);
                            if (lastLayer == null)
                            {
                                lastLayer = layer;
                            } 
                            if (_Parser.Format.HasField(SPTextImporterFieldType.Layer) && (layer != lastLayer))
                            {
                                // With layers A, A, B, the third row flushes a two-point polyline
                                // on A, and B's point starts a new list. The flushed line uses the
                                // text tag seen up to the previous row, because this row's tag is
                                // read after the flush. OutputPolyLine updates both counters by
                                // reference.
                                OutputPolyLine(lastLayer, project, displayText, ref pointsAdded, ref linesAdded, ref coordsList);
                                coordsList = new List<T3DVector>();
                                lastLayer = layer;
                            }
                            var p = CollarPointFromRow(r, null);
                            if (p == null)
                            {
                                row++;
                                continue;
                            }
                            coordsList.Add(p);

                            string textTag = _Parser.Cell(r, SPTextImporterFieldType.TextTag);
                            if (_Parser.Format.HasField(SPTextImporterFieldType.TextTag) && !string.IsNullOrEmpty(textTag))
                            {
                                displayText = textTag;
                            }
                        }

                        row++;                        
                    }

                    // Rows left after the last layer change are written here on the layer of the
                    // last valid row.
                    if (coordsList.Count > 0)
                    {
                        OutputPolyLine(layer, project, displayText, ref pointsAdded, ref linesAdded, ref coordsList);
                    }

                    // Cancelling here rolls back every polyline flushed during the loop.
                    if (_Errors.Count > 0)
                    {
                        // Show the general error message
                        string msg = StrResources.stImportError20 + System.Environment.NewLine + System.Environment.NewLine;
                        for (int i = 0; i < Math.Min(20, _Errors.Count); i++)
                        {
                            msg += _Errors[i] + System.Environment.NewLine;
                        }
                        if (XtraMessageBox.Show(AppUtils.MainForm, msg, StrResources.stTextImporter, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                        {
                            project.UndoManager.CommitTransaction();  // Commit so there is no loading of project on undo
                            project.UndoManager.Undo();

                            return false;
                        }
                    }

                    project.UndoManager.CommitTransaction();

                    using (new Hourglass())
                    {
                        project.RefreshViews();
                    }

                    // The status reports lines and points from the counters OutputPolyLine
                    // advanced.
                    status = string.Format(StrResources.stImportPolylineStatus, linesAdded, pointsAdded);

                    break;
                default:
                    return false;
            }

            TrackFeatureUsage();

            if (status != null)
            {
                XtraMessageBox.Show(status);
            }

            return true;
        }

        /// <summary>
        /// Runs as two passes: validated rows become depth/value items for holes that exist, and
        /// after sorting each hole's log under dataName is rebuilt from its items. It uses _Project
        /// rather than a passed-in project, and returns false only when the user cancels at the
        /// error dialog.
        /// </summary>
        public bool ImportMwd(string dataName, out List<BaseHole> affectedHoles)
        {
            var requiredFields = new[]
                                 {
                                     SPTextImporterFieldType.ID
                                 };

            // A row must have an ID and must pass double validation for these columns to be
            // imported.
            var requiredOneORFields = new[]
            {
                SPTextImporterFieldType.RelLevel,
                SPTextImporterFieldType.MwdValue,
                SPTextImporterFieldType.DepthDownHole
            };

            // Column positions are looked up once and reused for every row.
            var idIndex = _Parser.Format.FindField(SPTextImporterFieldType.ID);
            var depthIndex = _Parser.Format.FindField(SPTextImporterFieldType.DepthDownHole);
            var relLevelIndex = _Parser.Format.FindField(SPTextImporterFieldType.RelLevel);
            var valueIndex = _Parser.Format.FindField(SPTextImporterFieldType.MwdValue);

            var mwdItems = new List<MwdImportClass>();

            var row = 1;
            // Declared outside the loop and reused by the grouping pass, which looks each hole up
            // again by ID.
            SPHole hole = null;
            foreach (var r in _Parser.Rows)
            {
                if (!IsEmpty(r))
                {
                    if (ValidateNotEmptyFields(row, r, requiredFields) &&
                        ValidateDoubleFields(row, r, requiredOneORFields))
                    {
                        var id = (_Parser.Cell(r, idIndex) ?? "").Trim();
                        // Rows whose ID matches no hole are dropped here without an error.
                        hole = _Project.FindHoleByID(id) as SPHole;
                        if (hole == null)
                        {
                            row++;
                            continue;
                        }
                        // Depth stays 0 when neither depth nor level columns exist. A
                        // DepthDownHole value is converted from external length units. A RelLevel
                        // column overrides it as collar Z minus the level, so Z 100 with level 92
                        // gives depth 8.
                        double depth = 0.0;
                        
                        if (_Parser.Format.HasField(SPTextImporterFieldType.DepthDownHole))
                        {
                            depth = LocalParse(_Parser.Cell(r, depthIndex)).ConvertExternal(UnitType.Length);
                        }
                        if (_Parser.Format.HasField(SPTextImporterFieldType.RelLevel))
                        {
                            depth = (hole?.Coords.Z ?? 0.0) - LocalParse(_Parser.Cell(r, relLevelIndex)).ConvertExternal(UnitType.Length);
                        }
                        
                        // The measured value is parsed as is, with no unit conversion.
                        var value = LocalParse(_Parser.Cell(r, valueIndex));

                        mwdItems.Add(new MwdImportClass
                                     {
                                         HoleID = id,
                                         DepthDownHole = depth,
                                         MwdValue = value
                                     });
                    }
                }
                row++;
            }

            // The loop below starts a new log whenever the hole ID changes, so it relies on this
            // sort placing the items of one hole next to each other.
            mwdItems.Sort();
            _Project.UndoManager.BeginTransaction(StrResources.stGammaLogging);

            string lastHoleId = "";
            HoleLogData logData = null;
            affectedHoles = new List<BaseHole>();

            // Without depth or level columns each hole gets a constant profile from 0 to its
            // length, taken from its first item only; later items for that hole are ignored.
            bool mwdFormat = !_Parser.Format.HasField(SPTextImporterFieldType.RelLevel) && !_Parser.Format.HasField(SPTextImporterFieldType.DepthDownHole);

            foreach (var item in mwdItems)
            {
                if (item.HoleID == lastHoleId)
                {
                    // Items for a hole that was not found are skipped, since logData is not set up
                    // for it.
                    if (hole != null && logData != null && !mwdFormat)
                    {
                        logData.Data.Add(new HoleLogDataItem(item.DepthDownHole, item.MwdValue));
                    }
                }
                else
                {
                    // Reached for the first item of each hole ID; the previous hole's log is
                    // sorted before moving on.
                    hole = _Project.FindHoleByID(item.HoleID) as SPHole;
                    if (lastHoleId != "")
                    {
                        logData.Data.Sort();
                    }
                    if (hole != null)
                    {
                        _Project.UndoManager.MarkForEditUndo(hole);
                        // A hole without a log container gets a new one so the named profile can
                        // be stored.
                        if (hole.GammaLog == null)
                        {
                            hole.SPGammaLog = new SPGammaLog();
                        }
                        // An existing profile with this data name is emptied rather than appended
                        // to, so importing again replaces its values.
                        logData = hole.GetMWDProfileData(dataName);
                        if (logData == null)
                        {
                            logData = new HoleLogData(dataName, SPGammaLog.GammaLogDataSource.Text);
                            hole.SPGammaLog.LogData.Add(logData);
                        }
                        else
                        {
                            logData.Data.Clear();
                        }
                        if (mwdFormat)
                        {
                            logData.Data.Add(new HoleLogDataItem(0, item.MwdValue));
                            logData.Data.Add(new HoleLogDataItem(hole.Length, item.MwdValue));
                        }
                        else
                        {
                            logData.Data.Add(new HoleLogDataItem(item.DepthDownHole, item.MwdValue));
                        }
                        hole.InvalidateDisplay();
                        affectedHoles.Add(hole);

                        // A snapshot is taken once per hole, when its first item is applied.
                        hole.MakeSnapshot(Galmevo.CommonDesign.Classes.HoleUpdateSource.Import, null, null, null);
                    }
                    lastHoleId = item.HoleID;
                }
                // Sorting after every item keeps the current log ordered even when the loop ends
                // on it.
                logData?.Data.Sort();
            }

            // Only errors raised by the validators appear here; cancelling rolls back every log
            // change made above.
            if (_Errors.Count > 0)
            {
                // Show the general error message
                string msg2 = StrResources.stImportError20 + System.Environment.NewLine + System.Environment.NewLine;
                for (int i = 0; i < Math.Min(20, _Errors.Count); i++)
                {
                    msg2 += _Errors[i] + System.Environment.NewLine;
                }
                if (XtraMessageBox.Show(AppUtils.MainForm, msg2, StrResources.stTextImporter, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                {
                    _Project.UndoManager.CommitTransaction();  // Commit so there is no loading of project on undo
                    _Project.UndoManager.Undo();

                    return false;
                }
            }

            // Ranges are set only after all items are in, so they cover each hole's full imported
            // profile.
            foreach (var affectedHole in affectedHoles.OfType<SPHole>())
            {
                affectedHole.SPGammaLog.SetRanges();
            }

            _Project.UndoManager.CommitTransaction();

            // Both notifications are posted after commit so listeners see the final log data.
            NotificationMgr.PostNotification(new NotificationProjectChanged(true));
            NotificationMgr.PostNotification(new NotifyGammaLogDataChanged());

            using (new Hourglass())
            {
                _Project.RefreshViews();
            }

            return true;
        }
        /// <summary>
        /// Returns an empty string when the format has no ID column, otherwise the trimmed cell,
        /// with a null cell treated as empty.
        /// </summary>
        private string HoleIDFromRow(string[] row)
        {
            if (!_Parser.Format.HasField(SPTextImporterFieldType.ID))
            {
                return "";
            }

            return (_Parser.Cell(row, SPTextImporterFieldType.ID) ?? "").Trim();
        }

        /// <summary>
        /// Accepts YES, Y, X or REDRILL in any letter case, or exactly 1, each after trimming;
        /// anything else, including a missing column or empty cell, gives false.
        /// </summary>
        private bool IsRedrilledFromRow(string[] row)
        {
            if (!_Parser.Format.HasField(SPTextImporterFieldType.IsRedrilled))
            {
                return false;
            }

            var value = _Parser.Cell(row, SPTextImporterFieldType.IsRedrilled);

            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            if (value.ToUpper().Trim() == "YES" || value.ToUpper().Trim() == "X" || value.ToUpper().Trim() == "REDRILL" || value.Trim() == "1" || value.ToUpper().Trim() == "Y")
            {
                return true;
            }

            return false;
        }
    }
}
