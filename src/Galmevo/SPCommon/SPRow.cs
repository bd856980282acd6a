/*
 * Models a row of blast holes as a segment from StartCoords to EndCoords that holds an ordered
 * list of hole and connection nodes, and lays those nodes out along it. Most geometry runs in the
 * row's local frame from MakeLCSTransform, where X is chainage along the row and Y is the offset
 * across it. Nodes are inverted into that frame, positioned by chainage, then transformed back to
 * world. Spacing is stretched by GetSpacingAlongRow, and the stagger and square-off options shift
 * the first or last hole by half a space. Connection points take a hole's place where a collar
 * falls outside fill polygons. Draping onto the owning blast's bench surface feeds markout offsets
 * and report data, while the XML, clone, verify and display members carry the row's design values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Linq;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Galmevo.SPReporting.Classes;
using QuateLio;
using static QuateLio.UndoOperation;
using static QuateLio.UndoManager;
using Galmevo.WinForms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Serialized through ReadXml and WriteXml below, which handle the eight design fields as named
    /// elements in the same order.
    /// </summary>
    [XSerializable()]
    public class SPRow : BaseRow
    {
        private int _LabelStep = 1;
        /// <summary>
        /// AddHolesAlongRow and RecalcHoles branch on this to decide whether the first or last hole
        /// sits at a full or a half spacing.
        /// </summary>
        private RowSquareOffOptions _SquareOpts;
        private double _Burden;
        private double _Spacing;
        private double _LeftOfs;
        private double _RightOfs;
        private double _HoleOfs;
        /// <summary>
        /// When set, rows whose row number has the parity given by the baseline-derived modResult
        /// are shifted by half a spacing, so their holes alternate with the neighbouring rows.
        /// </summary>
        private bool   _Staggered;
        /// <summary>
        /// Set by RelabelHoles when labels run from the row end; RecalcHoles then continues
        /// numbering from the first hole's ID instead of the last.
        /// </summary>
        private bool _RevLabelOrder;

        #region Constructors
        public SPRow() : base ()
        {
            // A new row starts staggered with burden 6 and spacing 7, no square-off and zero
            // offsets.
            _Burden = 6;
            _Spacing = 7;
            _SquareOpts = RowSquareOffOptions.None;
            _Staggered = true;
            _LeftOfs = 0.0;
            _RightOfs = 0.0;
            _HoleOfs = 0.0; // offset from highest node at front, or lowest hole at back
            _RevLabelOrder = false;
        }

        /// <summary>
        /// Rows built from two points are not staggered; the points are assigned into StartCoords
        /// and EndCoords.
        /// </summary>
        public SPRow(T3DVector point1, T3DVector point2) : this()
        {
            _Staggered = false;
            StartCoords.AssignData(point1);
            EndCoords.AssignData(point2);
        }
        #endregion

        #region Properties
        public RowSquareOffOptions SquareOpts
        {
            get { return _SquareOpts; }
            set { _SquareOpts = value; }
        }
        public double Burden
        {
            get { return _Burden; }
            set { _Burden = value; }
        }

        public double Spacing
        {
            get { return _Spacing; }
            set { _Spacing = value; }
        }

        public double LeftOfs
        {
            get { return _LeftOfs; }
            set { _LeftOfs = value; }
        }

        public double RightOfs
        {
            get { return _RightOfs; }
            set { _RightOfs = value; }
        }

        public double HoleOfs
        {
            get { return _HoleOfs; }
            set { _HoleOfs = value; }
        }

        public bool Staggered
        {
            get { return _Staggered; }
            set { _Staggered = value; }
        }

        public bool RevLabelOrder
        {
            get { return _RevLabelOrder; }
            set { _RevLabelOrder = value; }
        }

        public int LabelStep
        {
            get { return _LabelStep; }
            set { _LabelStep = value; }
        }

        #endregion

        /// <summary>
        /// Gets the starting point for the row, drapped on the surface.
        /// </summary>
        /// <returns></returns>
        public T3DVector GetStartDrapeCoords()
        {
            return GetDrapeCoords(StartCoords);
        }

        /// <summary>
        /// Gets the ending point for the row, drapped on the surface.
        /// </summary>
        /// <returns></returns>
        public T3DVector GetEndDrapeCoords()
        {
            return GetDrapeCoords(EndCoords);
        }

        /// <summary>
        /// Gets the point drapped to surface if hole is operating on surface.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public T3DVector GetDrapeCoords(T3DVector point)
        {
            // A new vector is draped, so the point passed in, such as StartCoords itself, is not
            // moved. Without an SPBlast owner the copy comes back undraped.
            T3DVector newPt = new T3DVector(point);
            if (Owner != null && Owner is SPBlast)
            {
                (Owner as SPBlast).SurfaceMgr.DrapePointOnBench(newPt);
            }
            return newPt;
        }

        /// <summary>
        /// Gets the markout points for the row, drapped on the surface.
        /// </summary>
        /// <param name="point"></param>
        /// <param name="distance"></param>
        /// <param name="offset"></param>
        public void GetMarkoutOffsets(T3DVector point, out double distance, out double offset)
        {
            // The distance runs from the draped row start to the draped axis point at the input
            // point's chainage. It is measured in local X and Z, so slope along the surface adds
            // length, and it takes the sign of the point's local X, so points behind the start
            // give negative values.
            T3DVector pointOnSurface = GetStartDrapeCoords();
            T3DVector localPt = GetLocalCoords(pointOnSurface);; 
            T3DVector rowLocalInte = GetLocalCoords(point);
            // surfPoint is the row-axis point (local Y and Z of zero) at the input's chainage,
            // taken to world and then draped.
            T3DVector surfPoint = new T3DVector();
            GetWorldCoord(rowLocalInte.X, 0, 0, surfPoint);
            surfPoint = GetDrapeCoords(surfPoint);
            T3DVector surfPAsLoc = GetLocalCoords(surfPoint);

            distance = System.Math.Sign (rowLocalInte.X) * System.Math.Sqrt(System.Math.Pow(surfPAsLoc.X - localPt.X, 2) + System.Math.Pow(surfPAsLoc.Z - localPt.Z, 2));

            // The offset is the local Y–Z distance from that draped axis point to the input point,
            // signed by the input's local Y so the two sides of the row are told apart.
            offset = System.Math.Sign (rowLocalInte.Y) * System.Math.Sqrt(System.Math.Pow(surfPAsLoc.Y - rowLocalInte.Y, 2) + System.Math.Pow(surfPAsLoc.Z - rowLocalInte.Z, 2));
        }
        
        /// <summary>
        /// Break
        /// COM002572 - Stop calculating markout offset on Baseline and Row
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private double FindDistanceAlongDrapedRow(T3DVector point)
        {
            // Returns the distance along the row as draped over the drill bench mesh. It returns
            // -1 when there is no bench surface, the surface is not an SPSurfaceClass, draping
            // yields no points, or the polyline reports a negative distance.
            T3DVector checkPoint = new T3DVector(point);
            if (Owner != null && Owner is SPBlast && (Owner as SPBlast).SurfaceMgr.BenchSurfaceAvailable)
            {
                Galmevo.EVLibrary.ISurface surface = (Owner as SPBlast).SurfaceMgr.SurfaceByID(Galmevo.EVLibrary.SPSurfaceType.DrillBench);
                if (surface != null && surface is SPSurfaceClass)
                {
                    SPSurfaceClass spSurface = surface as SPSurfaceClass;
                    List<T3DVector> drapedPts;
                    spSurface.Delaunay.CreatePolySegment(new List<T3DVector> { StartCoords, EndCoords }, out drapedPts, false);
                    if (drapedPts != null && drapedPts.Count > 0)
                    {
                        EVPolyline drapedRow = new EVPolyline(false, drapedPts);
                        double returnValue = drapedRow.FindDistanceAlongToPoint(point);
                        if (returnValue >= 0.0)
                            return returnValue;
                    }
                }
            }
            return -1.0;
        }

        public void GetMarkoutPointsRelBaseline(out T3DVector leftPt, out T3DVector rightPt, bool drape)
        {
            // The outputs start as copies of the row ends. They are returned unchanged when there
            // is no baseline, or when both ends share the same baseline-local X, so the row is
            // perpendicular to the baseline in plan.
            leftPt = new T3DVector(StartCoords);
            rightPt = new T3DVector(EndCoords);
            if (Baseline != null)
            {
                // INPUT POINTS
                double sx, sy, sz, ex, ey, ez;
                Baseline.GetLocalCoords(StartCoords, out sx, out sy, out sz);
                Baseline.GetLocalCoords(EndCoords, out ex, out ey, out ez);

                // The row's plan line y = m·x + c in baseline coordinates is extended to x = 0 and
                // x = Baseline.Length, and Z is interpolated linearly along X. Example: start
                // (2,1,10), end (6,3,14) and baseline length 10 give m = 0.5 and c = 0, a left
                // point (0,0,8) and a right point (10,5,18).
                if (ex - sx != 0)
                {
                    double m = (ey - sy) / (ex - sx);
                    double c = sy - m * sx;

                    // OUTPUT POINTS
                    double bx = Baseline.Length;
                    double bz = ez;
                    double az = sz;

                    // INSERT CALCULATED POINT
                    az = (ex * az - sx * bz) / (ex - sx);
                    bz = ((ex - Baseline.Length) * sz + (Baseline.Length - sx) * ez) / (ex - sx);
                    sx = 0;
                    ex = bx;
                    sy = c;
                    ey = m * Baseline.Length + c;

                    leftPt.AssignValues(sx, sy, az);
                    rightPt.AssignValues(ex, ey, bz);

                    // The extended points are still in baseline-local coordinates, so the
                    // baseline's LCS transform takes them back to world.
                    var transform = Baseline.MakeLCSTransform();
                    transform.ApplyTransform(leftPt);
                    transform.ApplyTransform(rightPt);
                }
            }
        }

        /// <summary>
        /// Relabels the holes, from the beginning of the row to the end of the row.
        /// </summary>
        /// <param name="newLabel">New label for the first hole.</param>
        /// <param name="fromRight"></param>
        public void RelabelHoles(ref string newLabel, bool fromRight, int labelStep, bool provUndo)
        {
            string prefix;
            string holeNum;
            string suffix;

            // Going from the right, every node takes a label and advances the counter, connection
            // points included. Going from the left, only BaseHole nodes advance it.
            if (fromRight)
            {
                for (int j = Count - 1; j >= 0; j--)
                {
                    // Undo is marked before each ID change so the old label can be restored.
                    if (provUndo)
                        BlastContext.Context.UndoManager.MarkForEditUndo(Holes[j]) ;
                    if (Holes[j] is BaseHole)
                        (Holes[j] as BaseHole).HoleID = newLabel;
                    newLabel = BaseHole.ChangeHoleIDHole(newLabel, labelStep);
                }
            }
            else
            {
                for (int j = 0; j < Count; j++)
                {
                    if (provUndo)
                        BlastContext.Context.UndoManager.MarkForEditUndo(Holes[j]);
                    if (Holes[j] is BaseHole)
                    {
                        (Holes[j] as BaseHole).HoleID = newLabel;
                        newLabel = BaseHole.ChangeHoleIDHole(newLabel, labelStep);
                    }
                }
            }
            // After the loop, newLabel already holds the label after the last node. Its prefix
            // becomes the row ID, and the ref parameter is moved to a new row part through
            // ChangeHoleIDRow for the caller's next row.
            if (provUndo)
                BlastContext.Context.UndoManager.MarkForEditUndo(this);
            BaseHole.SplitHoleID(newLabel, out prefix, out holeNum, out suffix);
            ID = prefix;        // remove hole id

            // set row suffix 
            newLabel = BaseHole.ChangeHoleIDRow(newLabel, true);
            // Recorded so RecalcHoles continues numbering from the end the labels started at.
            this.RevLabelOrder = fromRight;
        }

        /// <summary>
        /// Adds the holes along the row.
        /// </summary>
        /// <param name="nholes">The number of holes to add, if all holes should be added, 0 should be passed.</param>
        /// <param name="provUndo">indicates whether or not undo should be provoked.</param>
        //COM001651 - polylines not being checked since had issues with baseline polyline checking. Just made the check for fill polygons only currently.
        public void AddHolesAlongRow(int nholes, bool provUndo, List<BasePolyline> aFillPolys, HoleDesignData data)
        {
            // Places new nodes from HoleOfs onward, stepping by the slope-corrected spacing. An
            // nholes of zero fills up to the row length, while a positive nholes stops on a count
            // regardless of length.
            int rowNum = GetRowNum();
            bool isFirstRow = rowNum == 0;
            int nholesAdded = 0;

            T3DVector CollarVector = new T3DVector();
            T3DVector difVector = new T3DVector();
            bool squareOffStart = false;
            bool squareOffFinish = false;
            // Chainage is distance from StartCoords in the row's direction.
            double chainageAlongRow = this.HoleOfs;                 // chainage along row at which hole is to be added
            double spaceAlongRow = GetSpacingAlongRow();

            // A near-zero step would make the fill loop run almost without end, so nothing is
            // added. A negative spacing from GetSpacingAlongRow lands here too.
            if (spaceAlongRow < 0.01)
                return;

            // setup vector pointing along row
            difVector = this.EndCoords - this.StartCoords;
            double lengthOfRow = difVector.Magnitude();
            difVector.Normalize();
            int modResult = 0;

            // For a rear baseline the shifted parity follows whether the baseline has an odd or
            // even number of rows; otherwise even-numbered rows are the shifted ones.
            if (Baseline != null)
            {
                modResult = ((SPBaseline)Baseline).RearBaseline ? Baseline.Rows.Count % 2 : 0;
            }

            switch (this.SquareOpts)
            {
                case RowSquareOffOptions.None:
                    //if it's staggered, then a column of regular rows
                    //must be even rows - don't react to a hole being 'squared off'
                    if (_Staggered && rowNum % 2 == modResult)
                    {
                        // Example: HoleOfs 0, spacing 7 and row length 21 give holes at 3.5, 10.5
                        // and 17.5 instead of 0, 7, 14 and 21.
                        chainageAlongRow += spaceAlongRow / 2;
                    }
                    break;
                case RowSquareOffOptions.Start:
                    squareOffStart = true;
                    break;
                case RowSquareOffOptions.End:
                    squareOffFinish = true;
                    if (_Staggered && rowNum % 2 == modResult)
                    {
                        chainageAlongRow += spaceAlongRow / 2;
                        // The usable length is cut to a whole number of spacings past HoleOfs, so
                        // the end hole pulled back by half a space lands on a spacing mark. A
                        // length of 21 with spacing 7 stays 21, while 20 becomes 14.
                        lengthOfRow = spaceAlongRow * System.Math.Truncate((lengthOfRow - HoleOfs) / spaceAlongRow) + HoleOfs;
                    }
                    break;
                case RowSquareOffOptions.Both:
                    squareOffStart = true;
                    squareOffFinish = true;
                    if (_Staggered && rowNum % 2 == modResult)
                    {
                        // Starting the count at -1 means a positive nholes places one node more
                        // than requested for a staggered, shifted row squared at both ends.
                        nholesAdded--;
                        lengthOfRow = spaceAlongRow * System.Math.Truncate((lengthOfRow - HoleOfs) / spaceAlongRow) + HoleOfs;
                    }
                    break;
            }

            // Only polygons are used for the inside test; a null list is treated as empty.
            var fillPolys = aFillPolys?.Where(p => p.PolylineType == PolylineClassType.Polygon).ToList() ?? new List<BasePolyline>();

            while (true)
            {
                // The loop places a node before it tests whether to stop, so at least one node is
                // added once the spacing check passes.
                CollarVector = StartCoords + chainageAlongRow * difVector;
                var isInsideFillPoly = true;

                // COM001651 - if the hole isn't inside the fill polygon then add a connection node instead
                if (data.FillPolygon && fillPolys.Any())
                {
                    // Plan-view test with a tolerance of 0.00001; a collar inside any polygon
                    // counts as inside. When FillPolygon is off or no polygons remain, every
                    // position gets a real hole. data is read on every pass, so it must be
                    // supplied.
                    isInsideFillPoly = fillPolys.Any(p => p.Is2DPointInside(CollarVector, 0.00001));
                }

                if (isInsideFillPoly)
                {
                    // Each new hole gets a fresh Guid and is appended to the row before its
                    // snapshot is taken.
                    SPHole newHole = SPHole.AddHole(Owner, CollarVector, data, Guid.NewGuid(), false);
                    AddHole(newHole, false);
                    newHole.MakeSnapshot(HoleUpdateSource.User);
                }
                else
                {
                    // Outside the fill area a connection point keeps its slot in the node
                    // sequence, so later chainages are unchanged. It is registered with the owner
                    // and with undo before it joins the row.
                    var connPt = new SPConnectionPoint(CollarVector, Owner.LayerManager.LayerByID(91));
                    Owner.AddEntity(connPt, false);
                    Owner.UndoManager.MarkForAddUndo(connPt);
                    AddHole(connPt, false);
                }

                // After the squared-off first hole, a shifted row steps only half a space into its
                // staggered pattern, while other rows step a full space.
                if (squareOffStart)
                {
                    squareOffStart = false;
                    if (_Staggered && rowNum % 2 == modResult)
                    {
                        chainageAlongRow += spaceAlongRow / 2;
                    }
                    else
                    {
                        chainageAlongRow += spaceAlongRow;
                    }
                }
                else
                {
                    chainageAlongRow += spaceAlongRow;
                }

                // make the last hole slightly indented towards the other end of the row if square off is set for end.
                if (((nholes == 0 && chainageAlongRow > (lengthOfRow + 0.00001)) || (nholes > 0 && nholesAdded == (nholes - 2)))
                    && squareOffFinish && _Staggered && rowNum % 2 == modResult)
                {
                    // This fires once: when the next chainage would pass the row end, or when the
                    // second-to-last node of a fixed count is placed. The chainage is pulled back
                    // half a space so a final hole sits at the end. Example: length 21, spacing 7
                    // and staggered End give 3.5, 10.5 and 17.5, then 24.5 is pulled back to 21
                    // and a fourth hole goes there.
                    squareOffFinish = false;
                    chainageAlongRow -= spaceAlongRow / 2;
                }

                nholesAdded++;

                // The 0.00001 tolerance keeps a hole that lands exactly on the row end despite
                // rounding. With length 21 and spacing 7, the hole at 21 is placed and 28 stops
                // the loop.
                if (((nholes == 0) && (chainageAlongRow < (lengthOfRow + 0.00001)))
                    || ((nholes > 0) && (nholesAdded < nholes)))
                {
                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Recalculates the positions of existing holes along the row.
        /// </summary>
        /// <param name="provMoveUndo">indicates whether or not undo should be provoked to record changes to the hole movement</param>
        /// <param name="allowAdjust">Indicates whether or not holes should be reprojected to have even spaces, or adjusted to suit</param>
        /// <param name="provAddUndo">indicates whether or not undo should be provoked.</param>
        /// <param name="extraHoles">Used in the case of deleting holes along a row. If there are holes at the end of the row 
        /// and the line is deleted, the holes must be deleted. This says how many holes to add/delete along the row</param>
        public void RecalcHoles(bool provMoveUndo, bool allowAdjust, bool provAddUndo, int extraHoles,
                                            T3DTransform oldLCS, bool addExtraFromStart=false)
        {
            // Reworks existing nodes in the row's local frame: first positions, then added or
            // removed holes, then the return to world and a possible stretch of the end point. An
            // empty row is left untouched, end points included.
            if (Count <= 0)
                return;

            BaseHole LastHole;
            string HoleDgn;

            // Collects the nodes whose positions were set or created here, so only they get
            // AfterMove once back in world space.
            HashSet<BaseNode> MovedHoles = new HashSet<BaseNode>();
            void AddHoleToSet(BaseNode node)
            {
                if (!MovedHoles.Contains(node))
                    MovedHoles.Add(node);
            }
            // Turns the connection point at ihole into a real hole copied from LastHole, with its
            // own Guid, CosmosGuid cleared, hole data cleared, the dummy's position and the next
            // free label. It reads LastHole and HoleDgn, so it is only called after both are set
            // below.
            void ReplaceDummy(int ihole)
            {
                SPConnectionPoint dummy = (SPConnectionPoint)Holes[ihole];
                SPHole newHole = new SPHole();
                // The new hole's own Guid is saved before AssignData copies LastHole and is put
                // back with SetGuid.
                Guid g = new Guid(newHole.Guid.ToString());

                newHole.AssignData(LastHole);
                newHole.CosmosGuid = null;
                newHole.ClearAssignedHoleData();
                newHole.SetGuid(g);
                // The dummy's coordinates are in row-local form at this point, because
                // ReplaceDummy runs before the world-space loop.
                newHole.Coords.AssignData(dummy.Coords);
                newHole.DesignBearing = this.HorizontalAnglePlus90();
                newHole.SetNotionalNodeCoords(newHole.Coords);
                HoleDgn = NextAvailableID(HoleDgn);
                newHole.HoleID = HoleDgn;
                Owner.AddEntity(newHole, false);
                newHole.Invalidate(UndoOperationType.Add);
                Owner.UndoManager.MarkForAddUndo(newHole);
                if (dummy.Row != null)
                    newHole.SetPlaceInRow(dummy.Row, dummy.RowIndex);
                newHole.MakeSnapshot(HoleUpdateSource.User);
                dummy.Delete(true, false);
                AddHoleToSet(newHole);
            }

            double spaceAlongRow = GetSpacingAlongRow();
            // oldRowToGlobal reflects the row's current ends. oldLCS, when given, is the frame the
            // nodes were last placed in, so nodes are read through it and unlocked ones are
            // written back through the current frame.
            T3DTransform oldRowToGlobal = this.MakeLCSTransform();
            if (oldLCS == null)
                oldLCS = oldRowToGlobal;

            // put holes in row LCS
            foreach (BaseNode node in Holes)
            {
                if (provMoveUndo)
                    BlastContext.Context.UndoManager.MarkForEditUndo(node);
                // Every node, locked or not, is moved into row-local coordinates here, so each one
                // must go back through the final loop.
                oldLCS.ApplyInversion(node.Coords);
                node.MovedFlag = true;
            }


            double chainageAlongRow = HoleOfs;       // chainage along row at which hole is to be added
            bool squareOffStart = false;
            bool squareOffFinish = false;

            int rowNum = GetRowNum();
            int modResult = 0;

            if (Baseline != null)
            {
                // For a rear baseline the parity is taken from the baseline's row count plus one;
                // otherwise even rows are the shifted ones.
                modResult = ((SPBaseline)Baseline).RearBaseline ? (((SPBaseline)Baseline).Rows.Count + 1) % 2 : 0;
            }

            switch (this.SquareOpts)
            {
                case RowSquareOffOptions.None:
                    //if it's staggered, then a column of regular rows
                    //must be even rows - don't react to a hole being 'squared off'
                    if (_Staggered && rowNum % 2 == modResult)
                    {
                        chainageAlongRow += spaceAlongRow / 2;
                    }
                    break;
                case RowSquareOffOptions.Start:
                    squareOffStart = true;
                    break;
                case RowSquareOffOptions.End:
                    squareOffFinish = true;
                    if (_Staggered && rowNum % 2 == modResult)
                    {
                        chainageAlongRow += spaceAlongRow / 2;
                    }
                    break;
                case RowSquareOffOptions.Both:
                    squareOffStart = true;
                    squareOffFinish = true;
                    break;
            }

            // With allowAdjust, unlocked nodes are snapped onto the row axis at successive
            // chainages. Without it, positions stay as they are and chainage only tracks the last
            // node's X plus one spacing, ready for any extra holes.
            foreach (BaseNode node in Holes)
            {
                if (allowAdjust)
                {
                    // Only adjust if it's not a locked hole
                    if (!(node is SPHole) || !(node as SPHole).CollarLocked)
                    {
                        node.Coords.X = chainageAlongRow;
                        node.Coords.Y = 0;
                        AddHoleToSet(node);
                    }
                }

                if (!squareOffStart)
                {
                    chainageAlongRow += spaceAlongRow;
                }
                else
                {
                    squareOffStart = false;
                    // The half step after a squared start is keyed on even row numbers here, not
                    // on modResult.
                    if ((Staggered) && (rowNum % 2 == 0))
                    {
                        chainageAlongRow += spaceAlongRow / 2;
                    }
                    else
                    {
                        chainageAlongRow += spaceAlongRow;
                    }
                }

                // chainage along row is pushed back onto the actual hole.
                if (!allowAdjust)
                {
                    chainageAlongRow = node.Coords.X + spaceAlongRow;
                }
            }

            // LastHole ends as the last BaseHole in the row and lastBottomHole as the first;
            // connection points are skipped.
            LastHole = null;

            // Get the last top hole and the last bottom hole.
            BaseHole lastBottomHole = null;
            foreach (BaseNode node in Holes)
            {
                if (node is BaseHole)
                    LastHole = node as BaseHole;

                if ((node is BaseHole) && (lastBottomHole == null))
                    lastBottomHole = node as BaseHole;
            }

            // Extra holes need a template hole and a row of non-zero length. Otherwise any add or
            // remove request is dropped.
            if ((LastHole == null) || (System.Math.Abs(this.Length) < 0.001))
                extraHoles = 0;

            // New labels continue from the last hole's ID, or from the first hole's ID when labels
            // run in reverse.
            HoleDgn = (LastHole == null) ? null : LastHole.HoleID;

            if (this.RevLabelOrder == true)
                HoleDgn = (lastBottomHole == null) ? null : lastBottomHole.HoleID;


            if (extraHoles > 0)
            {
                //Look through the holes within the row to see the number of connection nodes at the beginning and at the end.
                int indexBeforeStart = -1;              //The hole before the rows true start (count of connection nodes at beginning of row).
                // indexBeforeStart ends as the index of the last connection point before the first
                // hole, or -1 if the row starts with a hole; nodes [C, C, H, H] give 1.
                while (indexBeforeStart < Holes.Count - 1)
                {
                    if (Holes[indexBeforeStart + 1] is BaseHole)
                        break;
                    else
                        indexBeforeStart++;
                }

                // indexAfterEnd ends as the index of the first connection point after the last
                // hole, or Count if the row ends with a hole; [H, H, C] gives 2.
                int indexAfterEnd = Holes.Count;        //The hole after the rows end (count of connection nodes at end of row).
                while(indexAfterEnd>0)
                {
                    if (Holes[indexAfterEnd - 1] is BaseHole)
                        break;
                    else
                        indexAfterEnd--;
                }

                //Replace connection nodes with holes of the correct type.
                bool reachedFacilityLimit = false;
                // Connection points at the chosen end are turned into holes first, working outward
                // from the holes. The loop stops when the requested count is met or no connection
                // points are left there.
                while (!reachedFacilityLimit && extraHoles > 0)
                {
                    if (addExtraFromStart)
                    {
                        //See if there are any connection nodes at start of row to replace.
                        if (indexBeforeStart > -1)
                        {
                            ReplaceDummy(indexBeforeStart);
                            indexBeforeStart--;
                            extraHoles--;
                        }
                        else
                        {
                            reachedFacilityLimit = true;
                        }
                    }
                    else
                    {
                         //See if there are any connection nodes at end of row to replace.
                         if (indexAfterEnd < Holes.Count)
                         {
                             ReplaceDummy(indexAfterEnd); 
                             indexAfterEnd++;
                             extraHoles--;
                         }
                         else
                         {
                             reachedFacilityLimit = true;
                         }
                    }
                }

                //Finish adding holes. Used either when not enough connection nodes at the end of row, 
                //or when addExtraFromStart is set, which should prefer to add more connection nodes.
                double addHolesSpace = addExtraFromStart? -spaceAlongRow : spaceAlongRow;
                chainageAlongRow = addExtraFromStart ?  Holes[0].Coords.X + addHolesSpace :
                                        Holes[Count - 1].Coords.X + addHolesSpace;
                for (int i = 0; i < extraHoles; i++)
                {
                    SPHole newHole = new SPHole();
                    Guid g = new Guid(newHole.Guid.ToString());
                    newHole.AssignData(LastHole);
                    newHole.CosmosGuid = null;
                    newHole.ClearAssignedHoleData();

                    newHole.SetGuid(g);

                    newHole.Coords.X = chainageAlongRow;
                    newHole.Coords.Y = 0;
                    newHole.Coords.Z = 0;
                    newHole.DesignBearing = this.HorizontalAnglePlus90();
                    newHole.SetNotionalNodeCoords(newHole.Coords); 
                    // The new hole is in row-local coordinates (on the axis, Z 0) until the
                    // world-space loop below.
                    AddHole(newHole, addExtraFromStart);

                    // NextAvailableID skips any label already used by a hole in the row.
                    HoleDgn = NextAvailableID(HoleDgn);
                    newHole.HoleID = HoleDgn;
                    Owner.AddEntity(newHole, false);
                    BlastContext.Context.UndoManager.MarkForAddUndo(newHole);
                    chainageAlongRow += addHolesSpace;
                    
                    newHole.MakeSnapshot(HoleUpdateSource.User);
                    AddHoleToSet(newHole);
                }
            }
            else if (extraHoles < 0)
            {
                // remove extra holes
                for (int i = 0; i < -extraHoles; i++)
                {
                    if (Count > 0)      // don't think this will ever be false at this point...
                    {
                        BaseNode aHole = Holes[Count - 1];
                        aHole.Delete(true, false);
                        chainageAlongRow -= spaceAlongRow;
                    }
                }
            }
            else if (allowAdjust && squareOffFinish && Staggered && (rowNum % 2 == 0))
            {
                // When no holes are added or removed, an even, staggered row squared at the end
                // has its last node pulled back half a space.
                Holes[Count - 1].Coords.X = Holes[Count - 1].Coords.X - (spaceAlongRow / 2);
                Holes[Count - 1].Coords.Y = 0;
            }

            // put all holes back into world space
            foreach (BaseNode node in Holes)
            {
                // Locked collars go back through oldLCS, the frame they were read with, so they
                // return to their previous world position; everything else follows the current row
                // frame.
                bool hasLockedCollar = node is SPHole && (node as SPHole).CollarLocked;

                if (!hasLockedCollar)
                {
                    oldRowToGlobal.ApplyTransform(node.Coords);
                }
                else
                {
                    oldLCS.ApplyTransform(node.Coords);
                }
                // Design coordinates follow the recalculated position, and best available data is
                // refreshed, for holes only.
                if (node is BaseHole)
                {
                    (node as BaseHole).DesignCoords.AssignData(node.Coords);
                    (node as BaseHole).UpdateBestAvailableData(false, false);
                }

                node.NotionalCoords = node.Coords;

                // AfterMove fires only for nodes this call placed or created.
                if (MovedHoles.Contains(node))
                {
                    node.AfterMove();
                }
            }
           
            if (allowAdjust || (extraHoles != 0))
            {
                // lets use chainageAlongRow as same for Normal and Square both ends
                // we set chainageAlongRow to chainageAlongRow + 0.001 then if Count > 0 we take 1 space off presuming last hole added was +1 spacing after the last set
                // this gives us a small extra length to prevent rounding from not aligning to BRW properly when matching to last hole added if spaces along the row fit exactly
                // eg: BRW 70m long, 3m spacing, staggered, square ends would return 22 holes, 66m length and the BRW will be invalid
                // otherwise this last hole ends up being at 3 + 3m so subtracting the 3m gives us 70.001m.  
                // The extra 1mm is barely noticeable and resolves rounding issues in loading
                if (!addExtraFromStart)
                {
                    // chainageAlongRow2 is the current row length and acts as the scale
                    // denominator; a zero-length row keeps its end point. Example: a row 20 long
                    // with final chainage 24.5 and spacing 7 gives 24.501 − 7 = 17.501. With a
                    // baseline of 18 this becomes 18, and EndCoords moves to 18/20 of the old
                    // vector from StartCoords.
                    double chainageAlongRow2 = this.Length;
                    chainageAlongRow += 0.001;

                    if (Count > 0)
                    {
                        chainageAlongRow -= spaceAlongRow;
                    }
                    // Here a row attached to a baseline is not shortened below the baseline's
                    // length.
                    if (Baseline != null && chainageAlongRow < Baseline.Length)
                    {
                        chainageAlongRow = Baseline.Length;
                    }
                    if (chainageAlongRow2 > 0.0)
                    {
                        T3DVector v = EndCoords - StartCoords;
                        v.Scale(chainageAlongRow / chainageAlongRow2);
                        EndCoords.AssignData(StartCoords);
                        EndCoords.AddVector(v);
                    }
                }
            }
        }

        private string NextAvailableID(string holeID)
        {
            // Returns holeID unchanged when no BaseHole in the row carries it; otherwise advances
            // it with ChangeHoleIDHole until it is free. Connection points are not checked.
            string checkID = holeID;

            while (this._Holes.OfType<BaseHole>().Where(x => x.HoleID == checkID).Any())
            {
                checkID = BaseHole.ChangeHoleIDHole(checkID, true);
            }
            return checkID;
        }

        public void AttachHoleToRow(BaseNode aHole, bool provUndo, bool changeBearing)
        {
            // The node's chainage is its local X in the current row frame. It is inserted before
            // the first existing node with a greater chainage.
            var oldLCS  = this.MakeLCSTransform();
            var holeLcs = new T3DVector(aHole.Coords);
            oldLCS.ApplyInversion(holeLcs);

            double chainageAlongRow = holeLcs.X;

            // We want to place the hole in the correct place along the list of holes on the row
            // Loop through all existing holes to check if node should be inserted before the first hole.
            int insertIdx = -1;
       
            // insertIdx stays -1 for an empty row or a node beyond every existing one, and is
            // passed to SetPlaceInRow as is. A chainage equal to a node's X goes after it, except
            // at the first node, where it goes before.
            if (Count > 0)
            {
                holeLcs.AssignData(Holes[0].Coords);
                oldLCS.ApplyInversion(holeLcs);
                if (chainageAlongRow > holeLcs.X)
                {
                    // check if it should be inserted somewhere in between existing holes
                    for (var i = 1; i < Count; i++)
                    {
                        holeLcs.AssignData(Holes[i].Coords);
                        oldLCS.ApplyInversion(holeLcs);
                        if (chainageAlongRow < holeLcs.X)
                        {
                            insertIdx = i;
                            break;
                        }
                    }
                }
                else
                {
                    insertIdx = 0;
                }
            }
            
            if (provUndo)
            {
                BlastContext.Context.UndoManager.MarkForEditUndo(this);
            }

            // check if this is now the first hole
            if (insertIdx == 0)
            {
                // A node placed first becomes the row's reference, so HoleOfs is reset to its
                // chainage; a node at local X 2.5 ahead of the old first hole sets HoleOfs to 2.5.
                HoleOfs = chainageAlongRow;
            }

            if (provUndo)
            {
                BlastContext.Context.UndoManager.MarkForEditUndo(aHole);
            }

            // Bearing, slice direction and drilled path are redone only for holes without
            // HasBoretrakData, so those holes keep their bearing.
            if (changeBearing && aHole is BaseHole && !(aHole as SPHole).HasBoretrakData())
            {
                (aHole as BaseHole).DesignBearing = HorizontalAnglePlus90();
                (aHole as BaseHole).SliceDir      = HorizontalAnglePlus90();
                (aHole as BaseHole).DrillHole();
            }

            // insert hole
            aHole.SetPlaceInRow(this, insertIdx);

            // recalculate notional coords for node
            if (aHole is BaseHole)
            {
                // The notional position is the node projected onto the row axis: the same local X
                // and Z, with Y forced to 0.
                holeLcs.AssignData(aHole.Coords);
                oldLCS.ApplyInversion(holeLcs);
                holeLcs.Y = 0;
                oldLCS.ApplyTransform(holeLcs);
                (aHole as BaseHole).NotionalCoords = holeLcs;
            }
        }

        public void ResetRowEndPoints(bool provUndo)
        {
            // Fits the row to its nodes: the start moves to the smallest node chainage minus
            // HoleOfs and the end to the largest chainage, each keeping its own local Y and Z.
            // Nodes at local X 3, 10 and 17 with HoleOfs 1 put the start at X 2 and the end at 17.
            T3DVector vLCS = new T3DVector();
            T3DTransform oldRowToGlobal = this.MakeLCSTransform();
            double xmin = double.MaxValue;
            double xmax = double.MinValue;

            foreach (BaseNode node in this.Holes)
            {
                vLCS.AssignValues(oldRowToGlobal.Invert(node.Coords));
                if (vLCS.X < xmin) xmin = vLCS.X;
                if (vLCS.X > xmax) xmax = vLCS.X;
            }

            if (provUndo)
                BlastContext.Context.UndoManager.MarkForEditUndo(this);

            vLCS.AssignValues(oldRowToGlobal.Invert(this.StartCoords));
            vLCS.X = xmin - this.HoleOfs;
            this.StartCoords.AssignValues(oldRowToGlobal.Transform(vLCS));

            vLCS.AssignValues(oldRowToGlobal.Invert(this.EndCoords));
            vLCS.X = xmax;
            this.EndCoords.AssignValues(oldRowToGlobal.Transform(vLCS));
        }

        /// <summary>
        /// Calculates average hole spacing from 2 closest primary spacings
        /// </summary>
        /// <param name="aHole"></param>
        /// <param name="eleva"></param>
        /// <param name="useDev"></param>
        /// <param name="aSpace">Returns the average spacing (right and left holes) at the elevation</param>
        /// <param name="lSpace">Returns the spacing to the right hole at the elevations</param>
        /// <param name="rSpace">Returns the spacing to the left hole at the elevation</param>
        /// <returns></returns>
        public bool CalcHoleAvgSpaceAtElevation(BaseHole aHole, double eleva, bool useDev,
                                        out double aSpace, out double lSpace, out double rSpace)
        {
            // The neighbours are the nodes directly before and after aHole in the row; a
            // connection point there counts as no neighbour.
            BaseHole LeftHole = null;
            BaseHole RightHole = null;
            int hIndex;
            
            // aSpace keeps the design spacing only on the early false returns. lSpace and rSpace
            // stay -1 when a neighbour is missing or its down-hole point is not found.
            aSpace = Spacing;
            lSpace = -1;
            rSpace = -1;
            if (Count == 0)
                return false;

            if (aHole == null)
                return false;

            hIndex = Holes.IndexOf(aHole);
            if (hIndex < 0)
                return false;

            if(hIndex > 0)
            {
                if (Holes[hIndex - 1] is BaseHole)
                    LeftHole = Holes[hIndex - 1] as BaseHole;
            }

            if (hIndex < (Count - 1))
            {
                if (Holes[hIndex + 1] is BaseHole)
                    RightHole = Holes[hIndex + 1] as BaseHole;
            }

            if ((LeftHole == null) && (RightHole == null))
                return false;

            // Design version
            double sa, sb;
            sb = 0;
            sa = 0;
            // Spacings are measured at depth 0 when the elevation is within 0.01 of the hole's
            // Coords.Z. Otherwise the end of the hole is used.
            bool holeEnd = System.Math.Abs(eleva - aHole.Coords.Z) < 0.01 ? false : true;
            GetSpacingDownHole(aHole, holeEnd, ref sb);
            // Spacings are differences of local X (chainage). The earlier node fills rSpace and
            // the later node fills lSpace. aHole at 10 with neighbours at 3 and 18 gives rSpace 7,
            // lSpace 8 and aSpace 7.5.
            if ((LeftHole != null) && GetSpacingDownHole(LeftHole, holeEnd, ref sa))
                rSpace = System.Math.Abs(sa - sb);
            if ((RightHole != null) && GetSpacingDownHole(RightHole, holeEnd, ref sa))
                lSpace = System.Math.Abs(sa - sb);

            // With one neighbour, aSpace is that side's value, which may still be -1 if its point
            // was not found; true is returned whenever any neighbour exists.
            if (LeftHole == null)
                aSpace = lSpace;
            else if (RightHole == null)
                aSpace = rSpace;
            else
                aSpace = (lSpace + rSpace) / 2;
            return true;
        }

        public double GetHoleOffset(BaseNode hole)
        {
            // Returns the signed along-row distance from the draped row start to the draped axis
            // point at the node's chainage. It uses local X and Z so surface slope counts, and the
            // sign follows the node's local X.
            double rsStartX, rsStartY, rsStartZ;
            double rsCollarX, rsCollarY, rsCollarZ;
            T3DVector startInRC = new T3DVector();
            T3DTransform transformLCS = new T3DTransform();

            startInRC = this.GetStartDrapeCoords();
            this.GetLocalCoords(startInRC, out rsStartX, out rsStartY, out rsStartZ);

            double rsToeX, rsToeY, rsToeZ;
            this.GetLocalCoords(hole.Coords, out rsToeX, out rsToeY, out rsToeZ);

            // pointbelow top hole on surface
            transformLCS = this.MakeLCSTransform();
            startInRC.AssignValues(rsToeX, 0, 0);
            transformLCS.ApplyTransform(startInRC);
            startInRC = this.GetDrapeCoords(startInRC);
            this.GetLocalCoords(startInRC, out rsCollarX, out rsCollarY, out rsCollarZ);

            return System.Math.Sign(rsToeX) * System.Math.Sqrt(System.Math.Pow(rsCollarX - rsStartX, 2) + System.Math.Pow(rsCollarZ - rsStartZ, 2));
        }

        /// <summary>
        /// Gets the average holes toe offset.
        /// </summary>
        /// <returns></returns>
        public double GetAvgHolesToeOffset()
        {
            // Averages the local Y, the across-row offset, of each hole's reference point.
            // Connection points are left out, and a row without nodes gives 0.
            double averageOffset = 0;

            if (Count <= 0)
                return 0;

            List<SPHole> shotHoles = new List<SPHole>();
            foreach (BaseNode hole in Holes)
            {
                if (hole is BaseHole)
                    shotHoles.Add(hole as SPHole);
            }

            if (shotHoles.Count > 0)
            {
                double totOffset = 0;
                foreach (SPHole hole in shotHoles)
                {
                    T3DVector drillPoint;

                    // For holes with HasBoretrakData, the point is taken at hole depth less design
                    // subdrill, with an unset subdrill treated as 0. It falls back to GradePt if
                    // no point exists there, and other holes use GradePt directly.
                    if (hole.HasBoretrakData())
                    {
                        double elevaRequest = hole.GetHoleDepth(true) - hole.DesignSubDrill.GetValueOrDefault();
                        drillPoint = hole.GetDesignPointDownHole(elevaRequest, true);

                        if (drillPoint is null)
                            drillPoint = hole.GradePt;
                    }
                    else
                        drillPoint = hole.GradePt;

                    double rsCollarX, rsCollarY, rsCollarZ;
                    GetLocalCoords(drillPoint, out rsCollarX, out rsCollarY, out rsCollarZ);
                    totOffset += rsCollarY;
                }
                // Example: offsets 1.0, -0.5 and 2.0 average to about 0.833.
                averageOffset = totOffset / shotHoles.Count;
            }
            else
                averageOffset = 0;
            
            return averageOffset;
        }

        public double GetSpacingAlongRow()
        {
            // The spacing is divided by the sine of the row vector's VertAngle; spacing 7 with a
            // sine of 0.5 gives 14. A sine of exactly zero keeps the design spacing.
            double spaceAlongRow = this._Spacing;
            T3DVector tempVector = new T3DVector(this.EndCoords);

            tempVector.SubVector(this.StartCoords);
            double sinAngle = System.Math.Sin(tempVector.VertAngle());
            if (sinAngle != 0.0)
            {
                spaceAlongRow = this._Spacing / sinAngle;
            }

            return spaceAlongRow;
        }

        public int CommonHoleType()
        {
            // Returns the HoleType shared by every SPHole in the row, or -1 when there is no
            // SPHole or the types differ; types 2, 2, 3 return -1 at the third hole. Other node
            // kinds are ignored.
            int commonType = -1;
            foreach (BaseNode hole in this._Holes)
            {
                if (hole is SPHole)
                {
                    SPHole spHole = (SPHole)hole;
                    if (commonType == -1)
                    {
                        commonType = spHole.HoleType;
                    }
                    else if (spHole.HoleType != commonType)
                    {
                        return -1;
                    }
                }
            }

            return commonType;
        }

        public override string ToString()
        {
            return string.Format("SPRow ID {0}, #Holes {1}, burden {2}, spacing {3}, left ofs {4}, right ofs {5}", ID, Count, _Burden, _Spacing, _LeftOfs, _RightOfs);
        }

        public override void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader. Base data is read first, then the row
            // fields under the element names WriteXml uses.
            XmlExtendedReader exReader = reader as XmlExtendedReader;

            base.ReadXml(reader);

            this._SquareOpts    = (RowSquareOffOptions)exReader.ReadEnum("SquareOff", typeof(RowSquareOffOptions));
            this._Burden        = exReader.ReadDouble("Burden");
            this._Spacing       = exReader.ReadDouble("Spacing");
            this._LeftOfs       = exReader.ReadDouble("LeftOfs");
            this._RightOfs      = exReader.ReadDouble("RightOfs");
            this._HoleOfs       = exReader.ReadDouble("HoleOfs");
            this._Staggered     = exReader.ReadBool("Stagger");
            this._RevLabelOrder = exReader.ReadBool("RevLabel");
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Writes base data first, then the same elements, in the same order, that ReadXml
            // reads back.
            XmlExtendedWriter exWriter = writer as XmlExtendedWriter;

            base.WriteXml(writer);
            exWriter.WriteValue("SquareOff", _SquareOpts);
            exWriter.WriteValue("Burden", _Burden);
            exWriter.WriteValue("Spacing", _Spacing);
            exWriter.WriteValue("LeftOfs", _LeftOfs);
            exWriter.WriteValue("RightOfs", _RightOfs);
            exWriter.WriteValue("HoleOfs", _HoleOfs);
            exWriter.WriteValue("Stagger", _Staggered);
            exWriter.WriteValue("RevLabel", _RevLabelOrder);
        }

        public override object Clone()
        {
            // A fresh default row takes all base and row design values through AssignData.
            SPRow aRow = new SPRow();
            aRow.AssignData(this);
            return aRow;
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            // Base data is assigned first. The row-specific fields below are copied only from
            // another SPRow; any other object raises an exception.
            base.AssignData(anObj, assignType);
            SPRow aRow = anObj as SPRow;

            // Error handling -ve, for release use
            if (aRow == null)
            {
                throw new Exception("SPRow.AssignData anObj is not a SPRow");
            }

            this._SquareOpts    = aRow._SquareOpts;
            this._Burden        = aRow._Burden;
            this._Spacing       = aRow._Spacing;
            this._LeftOfs       = aRow._LeftOfs;
            this._RightOfs      = aRow._RightOfs;
            this._HoleOfs       = aRow._HoleOfs;
            this._Staggered     = aRow._Staggered;
            this._RevLabelOrder = aRow._RevLabelOrder;
        }

        protected override IList GetCollection()
        {
            // A row's collection is the owning blast's Rows list, or null when there is no SPBlast
            // owner.
            if ((Owner != null) && (Owner is SPBlast))
                return (Owner as SPBlast).Rows;
            else
                return null;
        }

        public override void Move(T3DVector offset, int grip)
        {
            // AfterMove runs once the base class has applied the offset.
            base.Move(offset, grip);
            AfterMove();
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            // Editing opens the row dialog for the owner and the whole selection group, and
            // returns its result.
            return frmEditRowDlg.Execute(AppUtils.MainForm, Owner, group);
        }

        public override string CopyText()
        {
            // Ten tab-separated columns: ID, node count, length, bearing, burden, spacing,
            // stagger, then left, right and hole offsets, with lengths and the angle converted to
            // display units.
            return string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
                                ID,
                                Count,
                                UnitsMgr.Convert(Length, UnitType.Length),
                                UnitsMgr.Convert(HorizontalAnglePlus90(), UnitType.Angle),
                                UnitsMgr.Convert(Burden, UnitType.Length),
                                UnitsMgr.Convert(_Spacing, UnitType.Length),
                                CalnozaUtils.BoolToString(_Staggered),
                                UnitsMgr.Convert(_LeftOfs, UnitType.Length),
                                UnitsMgr.Convert(_RightOfs, UnitType.Length),
                                UnitsMgr.Convert(_HoleOfs, UnitType.Length));
        }
        
        public override void AddInformation(List<string> info, int grip)
        {
            // Lines are added as title, start and end coordinates, then two formatted summaries
            // whose argument order must match the stRowInfo1 and stRowInfo2 resource strings; base
            // rules come last.
            info.Add(StrResources.stRow + " " + ID);
            info.Add(UIEditControlsMgr.ShowCoords(null, StartCoords.X, StartCoords.Y, StartCoords.Z));
            info.Add(UIEditControlsMgr.ShowCoords(null, EndCoords.X, EndCoords.Y, EndCoords.Z));
            //NOTE Update this if StrResources.stRowInfo1 is updated!!
            info.Add(String.Format(StrResources.stRowInfo1,
                                    UnitsMgr.Convert(Length, UnitType.Length).ToString(UIEditControlsMgr.DecimalFormatStr("HOLE_MEASURE")),
                                    UnitsMgr.UnitStr(UnitType.Length),
                                    UnitsMgr.Convert(HorizontalAnglePlus90(), UnitType.Angle).ToString(UIEditControlsMgr.UINumberFormat("BEARING")),
                                    UnitsMgr.Convert(Burden, UnitType.Length).ToString(UIEditControlsMgr.DecimalFormatStr("HOLE_MEASURE")),
                                    UnitsMgr.Convert(Spacing, UnitType.Length).ToString(UIEditControlsMgr.DecimalFormatStr("HOLE_MEASURE")),
                                    CalnozaUtils.BoolToString(_Staggered)
                                    )
                    );
            info.Add(String.Format(StrResources.stRowInfo2,
                                    UnitsMgr.Convert(_LeftOfs, UnitType.Length).ToString(UIEditControlsMgr.DecimalFormatStr("HOLE_MEASURE")),
                                    UnitsMgr.UnitStr(UnitType.Length),
                                    UnitsMgr.Convert(_RightOfs, UnitType.Length).ToString(UIEditControlsMgr.DecimalFormatStr("HOLE_MEASURE")),
                                    UnitsMgr.Convert(_HoleOfs, UnitType.Length).ToString(UIEditControlsMgr.DecimalFormatStr("HOLE_MEASURE"))
                                   )
                   );
            //add business rules
            base.AddInformation(info, grip);
        }

        public override string GetStatusString()
        {
            // The argument order is bound to the placeholders in stRowStatus.
            return String.Format(StrResources.stRowStatus,
                                  ID,
                                  Count,
                                  UnitsMgr.Convert(Burden, UnitType.Length),
                                  UnitsMgr.Convert(_Spacing, UnitType.Length),
                                  UnitsMgr.Convert(_LeftOfs, UnitType.Length),
                                  UnitsMgr.Convert(_RightOfs, UnitType.Length),
                                  UnitsMgr.Convert(_HoleOfs, UnitType.Length),
                                  UnitsMgr.Convert(HorizontalAnglePlus90(), UnitType.Angle));
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Only the OpenGL view gets a row view object; other viewers get null.
            if (viewer is EVOpenGLControl)
                return new SPRowViewObj(this, viewer);
            else
                return null;
        }

        #region Virtual Functions

        public virtual bool IsExact(SPRow testRow)
        {
            // Two rows match when they share the same baseline reference, including both having
            // none; geometry and hole data are not compared.
            if (testRow == null)
                return false;

            // both null
            if (Baseline == null && testRow.Baseline == null)
                return true;

            // same null
            return Baseline == testRow.Baseline;
        }

        public override bool IsExact(IEntity testEntity)
        {
            // Any entity that is not an SPRow becomes null here and so does not match.
            return IsExact(testEntity as SPRow);
        }

        public override bool Verify(List<String> messages)
        {
            // Every check runs, so all problems are reported together. Burden may be negative
            // within ±MAX_HOLE_BURDENS, spacing must lie between 0 and that same limit, and the
            // three offsets must stay within ±MAX_HOLE_OFFSET.
            bool returnValue = base.Verify(messages);

            if (_Burden < -CDDefinitions.MAX_HOLE_BURDENS || _Burden > CDDefinitions.MAX_HOLE_BURDENS)
            {
                messages.Add(string.Format("Row {0} invalid design burden {1}", GetID(), _Burden));
                returnValue = false;
            }

            if (_Spacing < 0 || _Spacing > CDDefinitions.MAX_HOLE_BURDENS)
            {
                messages.Add(string.Format("Row {0} invalid design spacing {1}", GetID(), _Spacing));
                returnValue = false;
            }

            if (_LeftOfs < -CDDefinitions.MAX_HOLE_OFFSET || _LeftOfs > CDDefinitions.MAX_HOLE_OFFSET)
            {
                messages.Add(string.Format("Row {0} invalid design left offset {1}", GetID(), _LeftOfs));
                returnValue = false;
            }

            if (_RightOfs < -CDDefinitions.MAX_HOLE_OFFSET || _RightOfs > CDDefinitions.MAX_HOLE_OFFSET)
            {
                messages.Add(string.Format("Row {0} invalid design right offset {1}", GetID(), _RightOfs));
                returnValue = false;
            }

            if (_HoleOfs < -CDDefinitions.MAX_HOLE_OFFSET || _HoleOfs > CDDefinitions.MAX_HOLE_OFFSET)
            {
                messages.Add(string.Format("Row {0} invalid design hole offset {1}", GetID(), _HoleOfs));
                returnValue = false;
            }

            return returnValue;
        }

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            if (Owner == null)
                return;

            SPBlast blast = Owner as SPBlast;
            // Black-and-white output forces the line to black. The dashed row line runs from start
            // to end, and the ID is drawn in black at the end point.
            Color lineColor = viewport.BlackAndWhite ? Color.Black : this._Layer.LayerColor;

            using (Pen p = new Pen(lineColor))
            {
                p.DashStyle = DashStyle.Dash;
                gr.DrawLine(p, viewport.WorldToRect(StartCoords, rect), viewport.WorldToRect(EndCoords, rect));
            }

            if (this._Layer.ShowLabels)
            {
                Color textColor = Color.Black;
                Point textLocation = viewport.WorldToRect(EndCoords, rect);

                using (Brush brRow = new SolidBrush(textColor))
                {
                    gr.DrawString(ID, viewport.TextPrintFont, brRow, (float)(textLocation.X), (float)(textLocation.Y));
                }
            }
        }

        public override bool Delete(bool withUndo, bool massive)
        {
            // After the base delete, an attached baseline recomputes its rear baseline burdens,
            // with undo when requested.
            bool rval = base.Delete(withUndo, massive);

            // recalculate rear baseline burdens for rows attached to baseline if required
            SPBaseline baseline = (SPBaseline)this.Baseline;
            if (baseline != null)
            {
                baseline.AdjustRearbaselineBurdens(withUndo);
            }
            return rval;

        }

        protected override void MakeReportItem()
        {
            // The default report includes every hole, not just the selected ones.
            MakeReportItem(false);
        }

        public void MakeReportItem(bool selectedOnly)
        {
            double spLen = 0;
            double rsLen = 0;
            double spDist = 0;
            double rsDist = 0;
            string baselineId = "";
            int baselineIndex = -1;

            // Without a baseline the measures stay 0 and the index -1; the last argument flags
            // that case.
            if (Baseline != null)
            {
                baselineId = (Baseline as SPBaseline).ID;
                baselineIndex = (Owner as SPBlast).Baselines.IndexOf(Baseline);
                // Baseline measures come from the draped start and end, while the reported
                // coordinates are the undraped ends.
                Baseline.GetLocalMeasures(this.GetStartDrapeCoords(), out spDist, out spLen);
                Baseline.GetLocalMeasures(this.GetEndDrapeCoords(), out rsDist, out rsLen);
            }

            RPTRow reportItem = new RPTRow(
                                ID,
                                UnitsMgr.Convert(StartCoords.X, UnitType.Length),
                                UnitsMgr.Convert(StartCoords.Y, UnitType.Length),
                                UnitsMgr.Convert(StartCoords.Z, UnitType.Length),
                                UnitsMgr.Convert(EndCoords.X, UnitType.Length),
                                UnitsMgr.Convert(EndCoords.Y, UnitType.Length),
                                UnitsMgr.Convert(EndCoords.Z, UnitType.Length),
                                UnitsMgr.Convert(spLen, UnitType.Length),
                                UnitsMgr.Convert(spDist, UnitType.Length),
                                UnitsMgr.Convert(rsLen, UnitType.Length),
                                UnitsMgr.Convert(rsDist, UnitType.Length),
                                UnitsMgr.Convert(HoleOfs, UnitType.Length),
                                baselineIndex,
                                baselineId,
                                Baseline == null
                                );
            List<SPHole> sortHoles = new List<SPHole>();
            foreach (BaseNode node in Holes)
            {
                if (node is SPHole)
                    sortHoles.Add(node as SPHole);
            }
            // Holes are sorted with HoleIDComparison, so the report follows label order rather
            // than row order; connection points are left out.
            sortHoles.Sort(SPHole.HoleIDComparison);
            foreach (SPHole hole in sortHoles)
            {
                if (!selectedOnly || (hole as BaseEntity).Selected)
                reportItem.Holes.Add((hole as BaseEntity).ReportData as RPTHole);
            }
            this.ReportData = reportItem;
        }
        #endregion

        #region Helpers

        private bool GetSpacingDownHole(BaseHole aH, bool holeEnd, ref double d)
        {
            double curHoleX;
            double curHoleY;
            double curHoleZ;
            T3DVector pt = new T3DVector();

            // Depth 0 gives the collar-level design point and holeEnd the point at full hole
            // depth. d receives that point's local X in this row's frame; when no point exists, d
            // is left unchanged and false is returned.
            bool rval = false;
            if (!holeEnd)
            {
                pt = aH.GetDesignPointDownHole(0, true);
            } else
            {
                pt = aH.GetDesignPointDownHole(aH.GetHoleDepth(true), true);
            }

            if (pt != null)
            {
                GetLocalCoords(pt, out curHoleX, out curHoleY, out curHoleZ);
                d = curHoleX;
                rval = true;
            }

            return rval;
        }
        #endregion
    }
}
