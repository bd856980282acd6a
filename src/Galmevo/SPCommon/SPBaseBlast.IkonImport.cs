/*
 * Imports detonator data uploaded from a blast logger into the blast design and exports harness
 * detonator data back out in logger form. ImportIkonData opens one undo transaction and marks
 * every affected node for undo. It then walks the uploaded records in order, handing each to a
 * chain of handlers, where the first handler that returns true ends that record's processing.
 * ProcessPreviousExtraHole and the ref locals carry per-hole-group state from one record to the
 * next. GetSurfaceDets and GetHarnessHoles walk the tie graph depth-first from a leadin's node.
 * Helpers cover hole lookup, spacing statistics and polygon area.
 */
namespace Galmevo.SPCommon
{
    using DevExpress.XtraEditors;
    using Galmevo.CommonDesign;
    using Galmevo.CommonDesign.Classes;
    using Galmevo.CommonDesign.Interfaces;
    using Galmevo.EVLibrary;
    using Galmevo.RMLibrary;
    using Galmevo.SPCommon.Classes;
    using Galmevo.SPCommon.Properties;
    using QuateLio;
    using RestSharp;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Newtonsoft.Json;
    using System.Globalization;

    /// <summary>
    /// SPBaseBlast class represents the blast.
    /// All actions made within the blast will impact all holes.
    /// </summary>
    public abstract partial class SPBaseBlast : BaseEntityOwner, INodeOwner, IHoleOwner, IScalePrint, IResourceOwner
    , IHoleVisibilityOwner
    {
        /// <summary>
        /// Returns holes with at least one EBS initiation point whose program time still equals the
        /// undefined-time marker. restrictedSet and visibleOnly are passed straight to
        /// FindMatchingHoles.
        /// </summary>
        private List<BaseHole> FindHolesWithUnprogrammedEBSInits(IEnumerable<BaseHole> restrictedSet = null,
            bool visibleOnly = false)
        {
            return FindMatchingHoles(x => x.InitPoints
                .Where(y => y.EBS)
                .Where(y => y.InitPt.ProgramTime == ISResource.EBS_UNDEF_TIME)
                .Any(), restrictedSet, visibleOnly);
        }

        /// <summary>
        /// A hole matches when its InitPoints sequence is empty.
        /// </summary>
        private List<BaseHole> FindHolesWithNoInitiators(IEnumerable<BaseHole> restrictedSet = null,
            bool visibleOnly = false)
        {
            return FindMatchingHoles(x => !x.InitPoints.Any(), restrictedSet, visibleOnly);
        }

        public double VibrationCalculateAverageSpacing()
        {
            int numHoles = 0;
            double average = 0.0;
            foreach (BaseHole hole in Holes())
            {
                ++numHoles;
                double minDist = double.MaxValue;
                foreach (BaseNode neighbour in Holes())
                {
                    if (neighbour != hole)
                    {
                        minDist = Math.Min(minDist, T3DVector.Distance3D(hole.Coords, neighbour.Coords));
                    }
                }
                // With a single hole minDist stays double.MaxValue, but the sum is then discarded
                // by the numHoles > 1 test below.
                average += minDist;
            }
            // The sum of nearest distances is divided by numHoles - 1, not numHoles. With zero or
            // one hole a fixed spacing of 10.0 is used.
            double spacing = (numHoles > 1) ? (average / (numHoles - 1)) : 10.0;
            double connectionRadius = Math.Sqrt(2.0) * spacing;
            double meanDirectConnections = 0.0;
            // numHoles is reused as the count of holes already folded into the running mean, so it
            // only counts holes that had at least one neighbour in range.
            numHoles = 0;
            foreach (BaseNode hole in Holes())
            {
                int numConnections = 0;
                double totArea = 0.0;
                foreach (BaseHole neighbour in Holes())
                {
                    if (neighbour != hole)
                    {
                        double dist = T3DVector.Distance3D(hole.Coords, neighbour.Coords);
                        if (dist < connectionRadius)
                        {
                            totArea += dist;
                            ++numConnections;
                        }
                    }
                }
                if (numConnections != 0)
                {
                    double boundaryArea = totArea / numConnections;
                    // Incremental mean: the new value weighs the previous mean by the number of
                    // holes already included. Example: the mean 7.5 after one hole, plus 5, gives
                    // (7.5 + 5) / 2 = 6.25.
                    meanDirectConnections = (numHoles * meanDirectConnections + boundaryArea) / (numHoles + 1);
                    ++numHoles;
                }
            }
            // Returns 0.0 when no hole has any neighbour inside the connection radius, including
            // an empty blast.
            return meanDirectConnections;
        }

        /// <summary>
        /// Routes nodes, ties and leadins to this blast's own typed lists, checked in that order.
        /// Any other entity type falls through to the base owner's collection.
        /// </summary>
        public override IList GetCollection(BaseEntity entity)
        {
            if (entity is BaseNode)
            {
                return _Nodes;
            }
            else if (entity is BaseTie)
            {
                return _Ties;
            }
            else if (entity is BaseLeadin)
            {
                return _Leadins;
            }
            else
            {
                return base.GetCollection(entity);
            }
        }

        /// <summary>
        /// Returns false and shows a message unless exactly one polygon is selected. In that case
        /// area is left at 0.
        /// </summary>
        public bool Calculate3DPolygonArea(out double area)
        {
            area = 0;
            if (SelectionCount == 0)
            {
                XtraMessageBox.Show(StrResources.stNoneSelected);
                return false;
            }
            PolylineClass poly=null;
            // poly ends up as the last selected entity cast to PolylineClass. This is null when
            // that entity is not a polyline.
            foreach (BaseEntity ent in Selected())
            {
                poly = ent as PolylineClass;
            }
            if (SelectionCount==1 && poly != null &&
                poly.PolylineType == PolylineClassType.Polygon)
            {
                T3DVector org, tang;
                // The plane fit supplies the origin that Get3DArea measures the polygon's area
                // against.
                EVGeometricAlgor.OrthogonalPlaneFit(poly.CoordsList, out org, out tang);
            
                area = EVGeometricAlgor.Get3DArea(poly.CoordsList,org);       
                return true;
            }           
            else
            {
                XtraMessageBox.Show(StrResources.stYouMustSelectOnePolygon);
                return false;
            }
        }

        /// <summary>
        /// Base version adds no hole: it sets initPt to null and returns null. Virtual so that
        /// derived blasts can create the extra hole.
        /// </summary>
        protected virtual BaseHole AddExtraIkonHole(IWin32Window owner, int detNum, BaseHole lastHole, string newId,
            out InitiationPoint initPt, bool dontAddHole, bool generateHoleGuid = false,IEBSDataHolder leadin=null)
        {
            initPt = null;
            return null;
        }

        /// <summary>
        /// Base version creates no detonator and returns null.
        /// </summary>
        protected virtual InitiationPoint AddExtraIkonDet(BaseHole hole, int position)
        {
            return null;
        }

        /// <summary>
        /// Base version removes nothing and reports false.
        /// </summary>
        protected virtual bool RemoveIkonDet(BaseHole hole, int detNum)
        {
            return false;
        }

        /// <summary>
        /// Depth-first walk from the leadin's node that builds one logger hole record per harness
        /// tie reached. Bazooka and jumper ties only extend the walk, and other tie types are
        /// ignored. Each record lists that hole's uploaded dets from leadin.DetData, matched by
        /// hole Guid and sorted by DetNum.
        /// </summary>
        public List<rootPatternBlasterLoggerHole> GetSurfaceDets(SPEBSLeadin leadin)
        {
            List<rootPatternBlasterLoggerHole>  holes = new List<rootPatternBlasterLoggerHole>();
            Stack<BaseNode> stack = new Stack<BaseNode>();
            // Positions are written only for the LtoB logger model, and only when a spatial
            // transform exists and is valid.
            bool mapping = (_Defaults.EBSBlasterModel == CDDefinitions.EBSBlasterType.PatternBlasterLoggerLtoB);
            BaseNode parent = leadin.Node;
            stack.Clear();
            stack.Push(parent);
            do
            {
                parent = stack.Pop();
                parent.ProcessedFlag = true;

                foreach (SPTie tie in parent.ForwardTies.OfType<SPTie>())
                {
                    if ((tie.Selector.ItemType == SelectorType.BazookaSelector)
                        || (tie.Selector.ItemType == SelectorType.JumperSelector))
                    {
                        stack.Push(tie.Node2);
                    }
                    rootPatternBlasterLoggerHole det = null;
                    if (tie.Selector.ItemType == SelectorType.HarnessSelector)
                    {
                        det = new rootPatternBlasterLoggerHole();
                        det.UUID = tie.Node1.Guid.ToString();
                        det.Name = parent.Handle.ToString();
                        // The record's lat/long come from inverting the spatial transform on the
                        // parent hole's coordinates, with Hmsl fixed at 0. The position is skipped
                        // when the parent node is not a hole.
                        if ((mapping) && (_SpatialTransform != null) && (_SpatialTransform.IsValid))
                        {
                            BaseHole hole = parent as BaseHole;
                            if (hole != null)
                            {
                                var coords = _SpatialTransform.Inverse(hole.Coords);
                                det.Position = new rootPatternBlasterLoggerHolePosition()
                                {
                                    Lat = (decimal)coords.Latitude,
                                    Long = (decimal)coords.Longitude,
                                    Hmsl = 0
                                };
                            }
                        }
                        List<rootPatternBlasterLoggerHoleDet> dets = new List<rootPatternBlasterLoggerHoleDet>();
                        foreach (IkonDetUpData upData in leadin.DetData.Where(x => (x.HoleGuid != null
                            && (x.HoleGuid.Value == tie.Node1.Guid))).OrderBy(x => x.DetNum))
                        {
                            rootPatternBlasterLoggerHoleDet dt = new rootPatternBlasterLoggerHoleDet();
                            // A DetID of 0 or less leaves RimId unset. Otherwise it is eight
                            // upper-case hex digits; for example, 255 becomes "000000FF".
                            if (upData.DetID > 0)
                            {
                                dt.RimId = upData.DetID.ToString("X8");
                            }
                            if (upData.LoggerIIDetFlags != null)
                            {
                                dt.Flags = new rootPatternBlasterLoggerHoleDetFlags()
                                {
                                    Extra = upData.LoggerIIDetFlags.Extra,
                                    Leaky = upData.LoggerIIDetFlags.Leaky,
                                    Missing = upData.LoggerIIDetFlags.Missing,
                                    Retrace = upData.LoggerIIDetFlags.Retrace
                                };
                            }
                            dt.Order = 1;
                            // Sub-millisecond delays need both the design setting and the leadin
                            // in sub-ms mode. Example: 12.34 gives "12.3". Otherwise
                            // Convert.ToInt32 rounds to the nearest integer with ties to even, so
                            // 12.5 gives "12".
                            if (BlastContext.Context.SPDesignData.AllowSubMSTiming && leadin.IsSubMSMode)
                            {
                                dt.DelaySP5 = upData.Delay.ToString("#0.0", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                dt.DelaySP5 = Convert.ToInt32(upData.Delay).ToString();
                            }
                            if (upData.Timestamp != null)
                            {
                                dt.Timestamp = upData.Timestamp.Value;
                                dt.TimestampSpecified = true;
                            }
                            // A det position of exactly 0/0 is treated as no position and left
                            // unset. Example: latitude -33.5 becomes -335000000.
                            if ((upData.Latitude != 0) || (upData.Longitude != 0))
                            {
                                dt.Position = new rootPatternBlasterLoggerHoleDetPosition();
                                dt.Position.Lat = ((decimal)upData.Latitude) * 10000000;  // convert to 'nanodegrees'. Thats 10x *1000000
                                dt.Position.Long = ((decimal)upData.Longitude) * 10000000;
                                dt.Position.Hmsl = 0;
                            }
                            dets.Add(dt);
                        }
                        det.Det = dets.ToArray();
                    }
                    if(det != null)
                    {
                        holes.Add(det);
                    }
                }                
            }            
            while (stack.Count > 0);
            return holes;
        }

        /// <summary>
        /// Uses the same depth-first walk as GetSurfaceDets but collects the holes themselves, and
        /// also follows the EBS trunk ties, as the timing calculation walks the harness when it lists
        /// the leadin's detonators. The leadin's own node is included if it is a hole.
        /// </summary>
        public List<BaseHole> GetHarnessHoles(BaseLeadin leadin)
        {
            Stack<BaseNode> stack = new Stack<BaseNode>();
            List<BaseHole> holes = new List<BaseHole>();
            BaseNode parent = leadin.Node;

            stack.Clear();
            stack.Push(parent);
            do
            {
                parent = stack.Pop();
                parent.ProcessedFlag = true;

                if (parent is BaseHole)
                {
                    holes.Add(parent as BaseHole);
                }

                foreach (SPTie tie in parent.ForwardTies.OfType<SPTie>())
                {
                    if ((tie.Selector.ItemType == SelectorType.BazookaSelector)
                        || (tie.Selector.ItemType == SelectorType.JumperSelector) || tie.Selector.IsEBS())
                    {
                        stack.Push(tie.Node2);
                    }
                }
            }
            while (stack.Count > 0);
            return holes;
        }

        /// <summary>
        /// If the position part of the split id parses as an integer, the id is rebuilt with that
        /// number's plain form. For example, a position of "007" becomes "7", dropping leading
        /// zeros. Otherwise the id is returned unchanged.
        /// </summary>
        private string IkonHoleId(string holeid)
        {
            string row, pattern, pos;
            BaseHole.SplitHoleID(holeid, out row, out pattern, out pos);
            if (Int32.TryParse(pos, out int iPos))
            {
                holeid = row + pattern + iPos.ToString();
            }
            return holeid;
        }

        /// <summary>
        /// Finds the ascending DetNum run that contains record idet, then returns the first hole
        /// flagged ExtraHole that matches a positive DetID in that run. Example: DetNums
        /// [1,2,3,1,2] with idet 4 backs up to index 3 and checks indices 3 and 4. Returns null if
        /// none match.
        /// </summary>
        private BaseHole ExtraHoleExists(List<IkonDetUpData> data, int idet)
        {
            int det = data[idet].DetNum;

            // Steps back while the previous record's DetNum is smaller, so idet lands on the first
            // record of the run.
            while ((idet > 0) && (data[idet - 1].DetNum < det))
            {
                --idet;
                det = data[idet].DetNum;
            }
            // Each step checks the current record before advancing, so the last record of the run
            // is left for the check after the loop.
            while ((idet < data.Count - 1) && (data[idet + 1].DetNum > det))
            {
                List<BaseHole> holes = FindHoleListByDetID(data[idet].DetID);
                foreach (BaseHole hole in holes)
                {
                    if ((data[idet].DetID > 0) && (hole != null) &&
                            ((hole.LoggingException & (int)LoggingExceptionType.ExtraHole) != 0))
                    {
                        return hole;
                    }
                }
                ++idet;
                det = data[idet].DetNum;
            }

            // check final one 
            List<BaseHole> finalHoles = FindHoleListByDetID(data[idet].DetID);
            foreach (BaseHole hole in finalHoles)
            {
                if ((data[idet].DetID > 0) && (hole != null) &&
                       ((hole.LoggingException & (int)LoggingExceptionType.ExtraHole) != 0))
                {
                    return hole;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts the records in the ascending DetNum run that contains idet, using the same run
        /// bounds as ExtraHoleExists. Example: DetNums [1,2,3,1,2] with idet 4 gives 2. The result
        /// is at least 1.
        /// </summary>
        private int DetCountInList(List<IkonDetUpData> data, int idet)
        {
            int count = 1;
            int det = data[idet].DetNum;
            while ((idet > 0) && (data[idet - 1].DetNum < det))
            {
                --idet;
                det = data[idet].DetNum;
            }
            while ((idet < data.Count - 1) && (data[idet + 1].DetNum > det))
            {
                ++count;
                ++idet;
                det = data[idet].DetNum;
            }
            return count;
        }

        /// <summary>
        /// Removes the last underscore and everything after it. Example: "B12_3" becomes "B12",
        /// "A_B_2" becomes "A_B", and "B12" is unchanged.
        /// </summary>
        private string HoleIdWithoutVersion(string id)
        {
            int index = id.LastIndexOf('_');
            if (index > -1)
            {
                return id.Substring(0, index);
            }
            return id;
        }

        /// <summary>
        /// Records undo state for every harness node before the import changes it. Each hole's
        /// loading is also made to enforce depth ordering.
        /// </summary>
        public void MarkHarnessedNodesForEditUndo(IEBSDataHolder leadin)
        {
            foreach (BaseNode node in leadin.HarnessNodes())
            {
                UndoManager.MarkForEditUndo(node);
                if (node is BaseHole)
                    (node as BaseHole).Loading.EnforceDepthOrdering();
            }
        }

        public void MarkUploadedDataForEditUndo(IEBSDataHolder leadin)
        {
            // Clears each record's Notes so that only notes written by this import remain
            // afterwards.
            foreach (IkonDetUpData data in leadin.UploadedData)
            {
                data.Notes = "";
                BaseHole hole = FindHole(leadin.LoggerType, data);
                if (hole != null)
                {
                    // Holes matched by uploaded records are marked for undo and invalidated as an
                    // edit, even when no handler later changes them.
                    UndoManager.MarkForEditUndo(hole);
                    hole.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
                }
            }
        }

        /// <summary>
        /// Chooses the lookup by logger type. The root pattern logger matches by hole Guid.
        /// Otherwise a non-empty HoleString is looked up by plain id for format 2 or the JSON
        /// logger, or by the Ikon 1 id form for anything else. Returns null when HoleString is null
        /// or empty.
        /// </summary>
        public BaseHole FindHole(CDDefinitions.EBSLoggerType loggerType, IkonDetUpData  detdata)
        {
            if (detdata.RowID != null)
            {
                // Trims RowID on the record itself, so the caller's data is changed as a side
                // effect.
                detdata.RowID = detdata.RowID.Trim();
            }
            if (loggerType == CDDefinitions.EBSLoggerType.RootPatternBlasterLogger)
            {
                return FindHoleByGuid(detdata.HoleGuid);
            }
            else if (!string.IsNullOrEmpty(detdata.HoleString))
            {
                if ((detdata.Format == 2) ||
                    (loggerType == CDDefinitions.EBSLoggerType.RootPatternBlasterLoggerJson))
                {
                    return FindHoleByID(detdata.HoleString);
                }
                else
                {
                    return FindHoleByIDIkon1(detdata.HoleString);
                }
            }
            return null;
        }

        /// <summary>
        /// Everything between BeginTransaction and the commit forms one undoable step. On any
        /// exception the transaction is aborted and the exception rethrown. Views are refreshed
        /// only after a normal run.
        /// </summary>
        public void ImportIkonData(IWin32Window owner, IEBSDataHolder leadin, bool copyTimes)
        {
            BaseHole lastHole = null;
            BaseHole currentHole = null;

            // Reset to -1 before the import begins.
            NewHoleType = -1;

            List<BaseHole> extraAffected = new List<BaseHole>();
            List<string> lostExtras = new List<string>();
            HashSet<uint> detIdsUpdatedToUnknown = new HashSet<uint>();
            // Holds the last non-zero DetNum seen. A record whose DetNum is positive and not above
            // it is treated as the start of a new hole group. Example: after DetNum 3, a record
            // with DetNum 1 starts a new group even when its UniqueHoleId repeats.
            int lastPos = 0;
            BaseHole extraHole = null;
            bool firstInhole;
            string lastHoleId = "";
            // Count of extra dets in the current hole group. It is reset when a new group starts
            // and passed by ref to the handlers that update it.
            int nextra = 0;           

            UndoManager.BeginTransaction(StrResources.stUndoImportDetData);
            try
            {
                // Undo marks must be taken before the loop, because the handlers edit these nodes
                // and holes.
                MarkHarnessedNodesForEditUndo(leadin);
                MarkUploadedDataForEditUndo(leadin);
                for (int idet=0; idet < leadin.UploadedData.Count()  ; ++idet)
                {
                    firstInhole = false;
                    IkonDetUpData data = leadin.UploadedData[idet];
                    // Runs before currentHole is updated for this record, so a group change hands
                    // the previous group's hole over as lastHole.
                    ProcessPreviousExtraHole(ref lastHole, currentHole, lastPos, ref extraHole, ref firstInhole, ref lastHoleId, ref nextra, data);
                    if (data.DetNum != 0)
                    {
                        lastPos = data.DetNum;
                    }

                    // A record with neither a DetID nor a flag only sets the current hole from its
                    // Guid; no handlers run for it.
                    if ((data.DetID == 0) && (data.Flag == 0))
                        currentHole = FindHoleByGuid(data.HoleGuid);
                    else
                    {
                        BaseHole hole = FindHole(leadin.LoggerType, data);
                        // The record's DetID is looked up both among current holes and including
                        // deleted holes, for the handlers below.
                        BaseHole det = FindHoleByDetID(data.DetID);
                        BaseHole detINWellIncDeleted = FindHoleByDetIDIncDeleted(data.DetID);

                        if (leadin.LoggerType == CDDefinitions.EBSLoggerType.RootPatternBlasterLogger ||
                            leadin.LoggerType == CDDefinitions.EBSLoggerType.RootPatternBlasterLoggerJson)
                        {
                            // Extra-hole handling differs by logger family. If no hole matched the
                            // record but an extra hole is active, the record is applied to that
                            // extra hole.
                            if (ProcessLoggerIIExtraHoleForImportIkonData(owner, leadin, copyTimes, ref data, ref extraHole, 
                                ref currentHole, lastHole, idet, firstInhole, ref extraAffected, ref lostExtras))
                            { 
                                continue;
                            }
                            if ((hole.IsNull()) && (extraHole.IsNotNull())) { hole = extraHole; }
                        }
                        else
                        {
                            if (ProcessExtraHoleForImportIkonData(owner, leadin, copyTimes, ref data, ref extraHole,
                             ref currentHole, lastHole, idet, firstInhole, ref extraAffected, ref lostExtras))
                            {
                                continue;
                            }
                            if ((hole.IsNull()) && (extraHole.IsNotNull())) { hole = extraHole; }
                        }

                        // Handler order matters: each handler returns true once it has fully dealt
                        // with the record, and later handlers then never see it. The generic data
                        // handler runs last.
                        if (ProcessExtraDetForImportIkonData(leadin, copyTimes, ref data, ref currentHole, idet, firstInhole, ref hole, ref nextra, det, lastPos))
                        {
                            continue;
                        }

                        if (ProcessLoggerIIMissingDetFlagForImportIkonData(leadin, ref data, ref currentHole, ref hole))
                        { 
                            continue;
                        }

                        if (ProcessBlockedDetForImportIkonData(ref data, ref currentHole, ref hole, ref nextra))
                        {
                            continue;
                        }

                        if (ProcessNotDrilledDetForImportIkonData(ref data, ref currentHole, ref hole, ref nextra))
                        {
                            continue;
                        }

                        if (ProcessNoLogDetForImportIkonData(ref data, ref currentHole, ref hole, ref nextra))
                        {
                            continue;
                        }

                        if (ProcessMissingDetFlagForImportIkonData(owner, leadin, copyTimes, ref data, ref currentHole, lastHole,
                            ref hole, firstInhole, ref nextra, ref detINWellIncDeleted))
                        {
                            continue;
                        }
                        if (ProcessNotLoggedDetForImportIkonData(owner, leadin, copyTimes, ref data, ref currentHole, lastHole,
                            ref hole, firstInhole, ref nextra, ref detINWellIncDeleted))
                        {
                            continue;
                        }

                        if (ProcessDeletedDetForImportIkonData(owner, leadin, copyTimes, ref data, ref currentHole, lastHole,
                            ref hole, firstInhole, ref nextra, ref detINWellIncDeleted))
                        {
                            continue;
                        }

                        ProcessDataForImportIkonData(leadin, copyTimes, ref data, ref currentHole, ref hole, ref nextra, idet);
                    }  
                }

                // After all records, extra holes are reconciled, then every hole's logging
                // exceptions and display are refreshed.
                ReconcileExtraHolesForImportIkonData(leadin, ref extraAffected, ref lostExtras);
                RefreshNodesForImportIkonData();
            }
            catch
            {
                UndoManager.AbortTransaction();
                throw;
            }
            finally
            {
                // Commits whenever a transaction is still open at this point.
                if (UndoManager.InTransaction())
                {
                    UndoManager.CommitTransaction();
                }
            }
            RefreshViews();

        }

        /// <summary>
        /// Copies position and comment from each logger hole onto the design hole with the same
        /// UUID, creating the EBS properties on first use. Returns at once when the leadin or its
        /// logger is null.
        /// </summary>
        public void SetRdiPositionProperties(IEBSDataHolder leadin)
        {
            rootPatternBlasterLogger logger = leadin?.BlasterLogger;
            if (logger == null)
            {
                return;
            }
            foreach (rootPatternBlasterLoggerHole rdiHole in logger.Holes)
            {
                // Guid.Parse throws on a malformed UUID. A UUID that matches no SPHole is skipped.
                SPHole hole = FindHoleByGuid(Guid.Parse(rdiHole.UUID)) as SPHole;
                if (hole != null)
                {
                    if (hole.EbsHoleProperties == null)
                    {
                        hole.EbsHoleProperties = new SPEbsHoleProperties();
                    }
                    hole.EbsHoleProperties.Latitude = Convert.ToDouble(rdiHole.Position.Lat);
                    hole.EbsHoleProperties.Longitude = Convert.ToDouble(rdiHole.Position.Long);
                    // Convert.ToInt32 rounds the decimal Hmsl to the nearest integer, with ties to
                    // even.
                    hole.EbsHoleProperties.Hmsl = System.Convert.ToInt32(rdiHole.Position.Hmsl);
                    hole.EbsHoleProperties.Comment = rdiHole.Comment;
                }
            }
        }

        /// <summary>
        /// Runs for every record. It acts only when the record starts a new hole group, either
        /// because the UniqueHoleId changed or because a positive DetNum fails to rise above
        /// lastPos.
        /// </summary>
        private static void ProcessPreviousExtraHole(ref BaseHole lastHole, BaseHole currentHole, int lastPos, ref BaseHole extraHole, ref bool firstInhole, ref string lastHoleId, ref int nextra, IkonDetUpData detData)
        {
            if (detData.UniqueHoleId != lastHoleId || (detData.DetNum > 0 && detData.DetNum <= lastPos))
            {
                // An extra hole created during the group just finished is moved into the harness
                // right after lastHole, unless it is already connected there. It is placed 2.5
                // units along Y from that hole, and AfterMove is called.
                if (extraHole != null && lastHole != null && !extraHole.IsPreviousConnection(lastHole))
                {
                    extraHole.RemoveFromHarness();
                    extraHole.InsertInHarnessAfter(lastHole);
                    extraHole.Coords.AssignValues(lastHole.Coords.Add(new T3DVector(0, 2.5, 0)));
                    extraHole.AfterMove();
                }

                // Resets the per-group state: the group's extra hole and extra-det count are
                // cleared, and the new group's first record is flagged.
                extraHole = null;
                lastHole = currentHole;
                firstInhole = true;
                lastHoleId = detData.UniqueHoleId;
                nextra = 0;
            }
        }

        /// <summary>
        /// Runs once after all records so that logging exceptions reflect every change from the
        /// import before the display is redrawn.
        /// </summary>
        private void RefreshNodesForImportIkonData()
        {
            IEnumerable<BaseHole> holes = Holes();
            foreach (BaseHole hole in holes)
            {
                hole.UpdateLoggingExceptions();
                hole.InvalidateDisplay();
            } 
        }

        /// <summary>
        /// Fallback handler for records no earlier handler took. It finds the initiation point by
        /// DetID, or by det position when the DetID is not found. It then applies the logger status
        /// and, when asked, the delay, and writes a note into the record.
        /// </summary>
        private void ProcessDataForImportIkonData(IEBSDataHolder leadin, bool copyTimes, ref IkonDetUpData detData, ref BaseHole currentHole, ref BaseHole hole, ref int nextra, int idet)
        {
            if (hole == null)
            {
                detData.Notes = string.Format(StrResources.stNoHoleMatchingDet, detData.HoleString);
                return;
            }
            InitiationPoint det = hole.ContainsDetId(detData.DetID);

            if (det == null)
            {
                if (leadin.LoggerType == CDDefinitions.EBSLoggerType.RootPatternBlasterLogger)
                {
                    if (hole.IsNotNull())
                    {
                        // Root pattern logger: starting at the record's DetNum, the position steps
                        // down while the det found is an extra det, stopping at position 1.
                        int dnum = detData.DetNum;

                        det = hole.Loading.ContainsIkonDet(dnum);
                        while ((dnum > 1) && (det != null) && det.IsExtraDet)
                        {
                            det = hole.Loading.ContainsIkonDet(--dnum);
                        }
                    }
                }
                else
                {
                    // Other loggers: each earlier record for the same HoleString with DetNum 0
                    // counts as an extra det and shifts the position. Example: records DetNum 0
                    // then DetNum 1 for hole "A1" give nextra 1, so position 2 is looked up.
                    nextra = 0;
                    for (int i = idet - 1; (i >= 0) && (detData.HoleString == leadin.UploadedData[i].HoleString); --i)
                    {
                        if (leadin.UploadedData[i].DetNum == 0)
                        {
                            nextra++;
                        }
                    }
                    det = hole.Loading.ContainsIkonDet(detData.DetNum + nextra);
                }
            }

            if (det != null)
            {
                // The flag is stored even when the DetID is undefined, and in-hole timing is
                // recalculated in both cases.
                det.IkonFlag = (int)detData.Flag;
                if (detData.DetID != ISResource.EBS_UNDEF_ID)
                {
                    det.SetIkonData(detData.DetID, detData.DetStatus, detData.DetStatus2, leadin.Programmed, leadin.Format,
                        (int)detData.Flag, leadin.LoggerType, detData.IsPartOfExtraHole, detData?.LoggerIIDetStatus,
                        detData?.LoggerIIDetFlags, detData?.LoggerIIDetTestResult, detData?.LoggerIIDetExtraHole, detData?.LoggerIIDetDeletedHole,
                        detData?.BoosterID, detData?.DrxID);
                    if (copyTimes && det.ProgramTime != detData.Delay)
                    {
                        detData.Notes = string.Format(StrResources.stUpdatedDet, hole.HoleID);
                        // AutoTime is saved and then put back after the program time is copied,
                        // keeping the det's auto-time setting as it was before the copy.
                        bool auto = det.AutoTime;
                        det.ProgramTime = detData.Delay;
                        det.AutoTime = auto;
                    }
                    else
                    {
                        detData.Notes = string.Format(StrResources.stUpdatedDetStatus, hole.HoleID);
                    }
                }
                hole.CalcInholeTiming();
            }
            else
            {
                detData.Notes = string.Format(StrResources.stNoDetInHole, hole.HoleID);
            }
            // Only reached when a hole matched, so the current hole stays unchanged for unmatched
            // records.
            currentHole = hole;
        }
    }

}
