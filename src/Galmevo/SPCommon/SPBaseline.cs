/*
 * Lays out the rows of a blast design from a straight baseline and defines connection point nodes
 * for the same designs. Each row sits at an offset at right angles to the baseline: the first row
 * offset plus the burdens of the rows before it, and plus the row's own burden. AddRow creates a
 * row, attaches it to the owning SPBlast and this baseline, positions it with UpdateRowPositions,
 * fills it with holes and relabels them. It takes the next hole ID from the blast's design data
 * and writes the advanced ID back. The blast owner also supplies the bench surface used for
 * draping, the baselines list used for reports, and the undo manager. SPConnectionPoint is a tie
 * node whose height can be matched to another node and checked against it; it keeps a non-empty
 * Guid across save and load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Xml.Serialization;

using Galmevo.WinForms;
using QuateLio;
using Calnoza.WinForms;
using Galmevo.RMLibrary;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using Galmevo.SPReporting.Classes;
using C5;
using Galmevo.SPCommon.Forms;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Defines a baseline from which the rows of an SPBlast are laid out
    /// </summary>
    [XSerializable]
    public class SPBaseline : BaseBaseline
    {
        /// <summary>
        /// Offset of the first row from the baseline, in the row offset direction;
        /// UpdateRowPositions starts its running total from this value, and it may be negative.
        /// </summary>
        private double _FirstRowOfs = 0.0;
        private string _LeftMarkerID = "LM";
        private string _RightMarkerID = "RM";
        /// <summary>
        /// When set, UpdateRowPositions anchors each row's start at this baseline's EndCoords and
        /// its end at StartCoords, so rows run in the opposite direction.
        /// </summary>
        private bool _ReferFromRight = false;
        /// <summary>
        /// Turns staggering on for alternate rows; the index parity that gets staggered is chosen
        /// in AddRow and UpdateRowPositions.
        /// </summary>
        private bool _StaggerRows = true;
        /// <summary>
        /// When set, AddRow takes the stagger flag from the hole design data, and
        /// UpdateRowPositions leaves each row's stagger as it is unless this is a rear baseline.
        /// </summary>
        private bool _IgnoreBaselineStagger = false;

        /// <summary>
        /// A rear baseline uses the row count to choose the stagger parity, and
        /// AdjustRearbaselineBurdens moves its first row offset so the last row lies on the
        /// baseline.
        /// </summary>
        private bool _RearBaseline = false;

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public double FirstRowOfs
        {
            get { return _FirstRowOfs; }
            set { _FirstRowOfs = value; }
        }

        public string LeftMarkerID
        {
            get { return _LeftMarkerID; }
            set { _LeftMarkerID = value; }
        }

        public string RightMarkerID
        {
            get { return _RightMarkerID; }
            set { _RightMarkerID = value; }
        }

        public bool ReferFromRight
        {
            get { return _ReferFromRight; }
            set { _ReferFromRight = value; }
        }

        public bool StaggerRows
        {
            get { return _StaggerRows; }
            set { _StaggerRows = value; }
        }

        public bool IgnoreBaselineStagger
        {
            get { return _IgnoreBaselineStagger; }
            set { _IgnoreBaselineStagger = value; }
        }

        public bool RearBaseline
        {
            get { return _RearBaseline; }
            set { _RearBaseline = value; }
        }

        public SPBaseline()
            : base()
        {
            _FirstRowOfs = 0.0;
            _LeftMarkerID = "LM";
            _RightMarkerID = "RM";
            _ReferFromRight = false;
            _StaggerRows = true;
            _IgnoreBaselineStagger = false;
            _RearBaseline = false;
        }

        /// <summary>
        /// Copies the two points into the existing start and end vectors rather than keeping the
        /// caller's objects, then takes the offset, names and flags from the design data;
        /// IgnoreBaselineStagger always starts false here.
        /// </summary>
        public SPBaseline(T3DVector point1, T3DVector point2,BaselineDesignData data)
            : base()
        {
            _StartCoords.AssignData(point1);
            _EndCoords.AssignData(point2);
            _FirstRowOfs = data.RowOffset;
            _ID = data.Name;
            _LeftMarkerID = data.LeftMarkerName;
            _RightMarkerID = data.RightMarkerName;
            _StaggerRows = data.Stagger;
            _ReferFromRight = data.RefRight;
            _IgnoreBaselineStagger = false;
            _RearBaseline = data.RearBaseline;
        }

        /// <summary>
        /// The row is added to the owner and marked for add undo before any of its properties are
        /// set. The hole ID prefix becomes the row ID, and the burden, spacing and offsets come
        /// from the design data. The row is then positioned, and only after that are holes added
        /// along it and relabelled.
        /// </summary>
        public SPRow AddRow(HoleDesignData holeData)
        {
            SPRow newRow = new SPRow();
            newRow.Layer = Owner.LayerManager.LayerByID(14);   // Rows added in Blast layer
            Owner.AddEntity(newRow, false);   // Already been Undo stored by undo manager copy on draw end
            Owner.UndoManager.MarkForAddUndo(newRow);

            // NextHoleID is only split here to get its prefix; the full value is passed by ref to
            // RelabelHoles below, and whatever it advances to is written back to the design data.
            string nextHoleID = (Owner as SPBlast).SPDesignData.NextHoleID;
            string phead, dummy1, dummy2;
            BaseHole.SplitHoleID(nextHoleID, out phead, out dummy1, out dummy2);
            newRow.ID = phead;
            newRow.RevLabelOrder = (Owner as SPBlast).SPDesignData.LabelFromRight;
            newRow.LabelStep = (Owner as SPBlast).SPDesignData.LabelStep;
            // Side offsets start at zero, so in UpdateRowPositions both row ends sit at the same
            // distance from the baseline.
            newRow.LeftOfs = 0.0;
            newRow.RightOfs = 0.0;

            int irow = Rows.Count;

            // This stagger value is provisional, because UpdateRowPositions below recomputes it
            // for this row unless IgnoreBaselineStagger is set on a front baseline. On a front
            // baseline, row indices 1, 3, 5 are staggered when StaggerRows is set.
            int checkRow = RearBaseline ? (Rows.Count % 2) : 1;
            if (!IgnoreBaselineStagger)
            {
                newRow.Staggered = (StaggerRows && Convert.ToBoolean(irow & 1)==Convert.ToBoolean(checkRow));  // if this is an odd numbered row && StaggerRows is true
            }
            else
            {
                newRow.Staggered = holeData.Staggered;
            }

            // The first row gets a zero burden, so it sits exactly at the first row offset. The
            // baseline's offset is overwritten with the design value, which moves every row on the
            // next reposition.
            if (irow == 0)
            {
                //Burden is computed from 1st burden after row offset
                newRow.Burden = 0.0;
                _FirstRowOfs = holeData.RowOffset;
            }
            else
            {
                newRow.Burden = holeData.Burden;
            }
            newRow.Spacing = holeData.Spacing;
            newRow.HoleOfs = holeData.HoleOffset;
            newRow.SquareOpts = holeData.SquareOpts;

            // The row must be in Rows before UpdateRowPositions is called, because that method
            // returns false for an index at or beyond Rows.Count.
            AddRow(newRow);

            // POS Do this after we have rehomed the row to its baseline so the rows line position is correct
            UpdateRowPositions(irow, false, true);   // ajust row baseline calculation, no undo, do adjust row to line
            newRow.Invalidate(QuateLio.UndoOperation.UndoOperationType.Add);
            // The bearing is read after positioning so that holes placed along the row use the
            // row's final direction.
            holeData.Bearing = newRow.HorizontalAnglePlus90();

            // A hole count of 0 is passed when the full baseline width is wanted; otherwise the
            // design's hole count is used.
            if (holeData.BaselineWidth)
            {
                // Use the whole width of the baseline
                newRow.AddHolesAlongRow(0, true, null, holeData);
            }
            else
            {
                newRow.AddHolesAlongRow(holeData.NHoles, true, null, holeData);
            }
            // Relabelling starts from the ID that was current before the holes were added; the ref
            // parameter returns the next free ID.
            newRow.RelabelHoles(ref nextHoleID, newRow.RevLabelOrder, newRow.LabelStep, false);
            (Owner as SPBlast).SPDesignData.NextHoleID = nextHoleID;
            return newRow;
        }

        /// <summary>
        /// Works on a copy, so the point passed in is not changed. If the owner is not an SPBlast,
        /// the copy is returned without draping.
        /// </summary>
        public T3DVector GetDrapeCoords(T3DVector point)
        {
            T3DVector dc = new T3DVector(point);
            // Snap the baseline to the bench surface if it's present  POS
            if (Owner != null && (Owner is SPBlast))
            {
                (Owner as SPBlast).SurfaceMgr.DrapePointOnBench(dc);
            }

            return dc;
        }

        public T3DVector GetStartDrapeCoords()
        {
            return GetDrapeCoords(StartCoords);
        }

        public T3DVector GetEndDrapeCoords()
        {
            return GetDrapeCoords(EndCoords);
        }

        /// <summary>The start and end points themselves (not copies), so callers can move them in place.</summary>
        public List<T3DVector> CoordsList => new List<T3DVector> { _StartCoords, _EndCoords };

        /// <summary>
        /// The list holds the baseline's own start and end vectors. When a bench surface is
        /// available, the result is whatever DrapeLineOnBench returns for them; otherwise that
        /// two-point list is returned as is.
        /// </summary>
        public List<T3DVector> GetDrapedLine()
        {
            List<T3DVector> result = new List<T3DVector>();
            result.Add(_StartCoords);
            result.Add(_EndCoords);

            if (Owner != null && (Owner is SPBlast) && ((Owner as SPBlast).SurfaceMgr.BenchSurfaceAvailable))
            {
                return ((Owner as SPBlast).DrapeLineOnBench(result));
            }

            return result;
        }

        /// <summary>
        /// Sets the first row offset to minus the sum of the burdens of rows 1 onward, so the last
        /// row lands on the baseline. For example, burdens 0, 3 and 4 give an offset of -7, which
        /// puts the rows at -7, -4 and 0.
        /// </summary>
        public void AdjustRearbaselineBurdens(bool withUndo)
        {
            if (RearBaseline)
            {
                // The baseline is marked for undo whenever it is a rear baseline, even when the
                // offset then turns out to need no change.
                BlastContext.Context.UndoManager.MarkForEditUndo(this);

                // The loop starts at 1 because row 0's burden is not part of the spacing, as
                // AddRow gives the first row a zero burden.
                double currentDrillLine = 0;
                for (int i = 1; i < Rows.Count; i++)
                {
                    currentDrillLine += ((SPRow)Rows[i]).Burden;
                }
                // A 0.01 tolerance stops repeated repositioning from small floating-point
                // differences; rows are moved only when the offset is really off.
                if (Math.Abs(currentDrillLine + _FirstRowOfs) > 0.01)
                {
                    _FirstRowOfs = -currentDrillLine;

                    UpdateRowPositions(0, withUndo, true);
                }
            }
        }

        /// <summary>
        /// Repositions rows irow through the last one. Each row's ends are set along the local X
        /// axis at the running offset from the baseline end points, then its holes are
        /// recalculated. knownRows, when not -1, replaces Rows.Count only in the rear baseline
        /// stagger parity.
        /// </summary>
        public override bool UpdateRowPositions(int irow, bool provUndo, bool allowAdjust, int knownRows = -1)
        {
            // Returns false for an empty Rows list or an out-of-range index, leaving every row
            // unchanged.
            if (irow < 0 || irow >= Rows.Count)
            {
                return false;
            }

            // Rotating the X unit vector by pi minus the baseline's horizontal angle gives the
            // direction in which row offsets are measured.
            T3DVector lcsX = new T3DVector(T3DVector.XUnitVector);
            lcsX.Rotate(T3DVector.ZUnitVector, Math.PI - HorizontalAngle); //local coord sys X axis

            // Running offset up to the row before irow. With offset 2 and burdens 0, 3 and 3, the
            // rows land at 2, 5 and 8, and starting at irow 2 begins the total at 5.
            double prevRow = _FirstRowOfs;   // 1st row offset
            for (int i = 0; i < irow; i++)
            {
                prevRow += ((SPRow)Rows[i]).Burden;
            }

            // When undo is requested, every row and every hole on the baseline is marked, not only
            // the rows from irow on.
            if (provUndo)
            {
                foreach (SPRow row in Rows)
                {
                    BlastContext.Context.UndoManager.MarkForEditUndo(row);
                    foreach (BaseNode holes in row.Holes)
                    {
                        BlastContext.Context.UndoManager.MarkForEditUndo(holes);
                    }
                }
            }

            // Taken before the loop, so the stagger parity stays the same for every row in this
            // pass.
            int nrows = knownRows == -1 ? Rows.Count : knownRows;
            for (int i = irow; i < Rows.Count; i++)
            {
                // Make sure the line is the same
                SPRow thisRow = (SPRow)Rows[i];
                // The transform is built before the row's end points are overwritten, so
                // RecalcHoles receives the row's previous local frame.
                T3DTransform thisRowLCS = thisRow.MakeLCSTransform();

                // On a rear baseline the parity follows the row count, so the last row (index
                // nrows - 1) never matches it and is never staggered. With 4 rows, rows 0 and 2
                // are staggered; with 3 rows, only row 1 is.
                int checkRow = RearBaseline? (nrows % 2) : 1;

                // A rear baseline always gets its stagger recomputed, even when
                // IgnoreBaselineStagger is set.
                if (!IgnoreBaselineStagger || RearBaseline)
                {
                    thisRow.Staggered = (i % 2 == checkRow) && StaggerRows;
                }
                // The row's own burden is added before it is placed, so the burden is the distance
                // from the previous row.
                prevRow += thisRow.Burden;   // Add the burden after the row is set

                // Left and right offsets let the two ends of the row sit at different distances
                // from the baseline, which slants the row against it.
                double step1 = prevRow + thisRow.LeftOfs;
                double step2 = prevRow + thisRow.RightOfs;

                // Swapping the anchors with the step values keeps each row end at its own offset
                // from the baseline end it is measured from.
                if (ReferFromRight)
                {
                    // Requires flipping the direction of the lines
                    thisRow.StartCoords.AssignData(lcsX);
                    thisRow.StartCoords.Scale(step2);
                    thisRow.StartCoords.AddVector(EndCoords);

                    thisRow.EndCoords.AssignData(lcsX);
                    thisRow.EndCoords.Scale(step1);
                    thisRow.EndCoords.AddVector(StartCoords);
                }
                else
                {
                    // Start offset from the baseline start and end offset from the baseline end,
                    // so the row runs the same way as the baseline.
                    thisRow.StartCoords.AssignData(lcsX);
                    thisRow.StartCoords.Scale(step1);
                    thisRow.StartCoords.AddVector(StartCoords);

                    thisRow.EndCoords.AssignData(lcsX);
                    thisRow.EndCoords.Scale(step2);
                    thisRow.EndCoords.AddVector(EndCoords);
                }

                // Hole recalculation does no undo of its own; callers rely on the marking done
                // above when provUndo is set.
                thisRow.RecalcHoles(false, allowAdjust, false, 0, thisRowLCS, false);   // No undos done ok.
            }

            return true;
        }

        /// <summary>
        /// One label counter is passed by ref through all rows in list order, so hole numbering
        /// continues from one row to the next.
        /// </summary>
        public void RelabelRows(string newLabel, bool fromRight, int labelStep, bool makeUndo)
        {
            string currenthole = newLabel;
            foreach (SPRow thisRow in Rows)
            {
                thisRow.RelabelHoles(ref currenthole, fromRight, labelStep, makeUndo);
            }
        }

        /// <summary>
        /// Sets the same stagger flag on every row without checking the index parity used by
        /// UpdateRowPositions; the next reposition may change it again.
        /// </summary>
        public void ResetStagger(bool stagger, bool makeUndo)
        {
            // Resets rows to remain staggered between baselines
            foreach (SPRow thisRow in Rows)
            {
                if (makeUndo)
                {
                    BlastContext.Context.UndoManager.MarkForEditUndo(thisRow);
                }
                thisRow.Staggered = stagger;
            }
        }

        public override string ToString()
        {
            // The format indices are not in argument order: {6} is the row count and {7} is the
            // rear baseline flag.
            return string.Format("SPBaseline ID {0}, Start {1}, End {2}, Rows {6}, Offset {3}, ReferRight {4}, Stagger {5}, Rear baseline{7}",
                  _ID, _StartCoords.asCoordsText(), _EndCoords.asCoordsText(), _FirstRowOfs, _ReferFromRight, _StaggerRows, Count, RearBaseline);
        }

        public override object Clone()
        {
            // Clones by copying through AssignData with the Undo assign type onto a newly built
            // baseline.
            SPBaseline newObj = new SPBaseline();
            newObj.AssignData(this, UndoManager.AssignDataType.Undo);
            return newObj;
        }

        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            // The base data is copied before the type check, so a wrong type throws only after the
            // base fields have been assigned.
            base.AssignData(anObj, assignType);
            SPBaseline assignObj = anObj as SPBaseline;
            if (assignObj == null)
            {
                throw new ArgumentException("SPBaseline.AssignData anObj is not a SPBaseline");
            }
            _ID = assignObj._ID;
            _FirstRowOfs = assignObj._FirstRowOfs;
            _LeftMarkerID = assignObj._LeftMarkerID;
            _RightMarkerID = assignObj._RightMarkerID;
            _ReferFromRight = assignObj._ReferFromRight;
            _StaggerRows = assignObj._StaggerRows;
            _IgnoreBaselineStagger = assignObj._IgnoreBaselineStagger;
            _RearBaseline = assignObj._RearBaseline;
        }

        /// <summary>
        /// Returns the owner blast's baselines list, or null when there is no owner or the owner is
        /// not an SPBlast.
        /// </summary>
        protected override IList GetCollection()
        {
            // Dangerous function -> BASELINES may be shared between multiple blast objects!!
            if (Owner != null && Owner is SPBlast)
            {
                return (Owner as SPBlast).Baselines;
            }
            else
            {
                return null;
            }
        }

        #region - I/O routines -

        /// <summary>
        /// Reads the baseline from file
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXml(XmlReader reader)
        {
            // Fields are read by element name, in the same order in which WriteXml writes them.
            XmlExtendedReader er = reader as XmlExtendedReader;

            base.ReadXml(reader);
            _ID = er.ReadString("ID");
            _FirstRowOfs = er.ReadDouble("RowOffset");
            _LeftMarkerID = er.ReadString("LeftID");
            _RightMarkerID = er.ReadString("RightID");
            _ReferFromRight = er.ReadBool("ReferRight");
            _StaggerRows = er.ReadBool("Stagger");
            _IgnoreBaselineStagger = er.ReadBool("IgnoreBaselineStagger");
            // The RearBaseline read is given a default of false, so a file without that element
            // loads as a front baseline.
            _RearBaseline = er.ReadBool("RearBaseline",false);

        } //ReadXml(XmlReader r)

        /// <summary>
        /// Saves the baseline to a file
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter ew = writer as XmlExtendedWriter;

            // Base data is written first, to match ReadXml, which reads the base data before these
            // fields.
            base.WriteXml(writer);
            ew.WriteValue("ID", _ID);
            ew.WriteValue("RowOffset", _FirstRowOfs);
            ew.WriteValue("LeftID", _LeftMarkerID);
            ew.WriteValue("RightID", _RightMarkerID);
            ew.WriteValue("ReferRight", _ReferFromRight);
            ew.WriteValue("Stagger", _StaggerRows);
            ew.WriteValue("IgnoreBaselineStagger", _IgnoreBaselineStagger);
            ew.WriteValue("RearBaseline", _RearBaseline);
        }
        #endregion

        #region  - General methods -

        public override void Move(T3DVector offset, int grip)
        {
            // AfterMove runs after every move, whichever grip was dragged.
            base.Move(offset, grip);
            AfterMove();
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
                return new SPBaselineViewObj(this, viewer);
            else
                return null;
        }

        public override string GetStatusString()
        {
            return string.Format(StrResources.stBaselineStatus,
                ID, UnitsMgr.Convert(Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length),
                UnitsMgr.Convert(HorizontalAnglePlus90(), UnitType.Angle), UnitsMgr.Convert(FirstRowOfs, UnitType.Length), Count);
        }


        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(StrResources.stBaseline + " " + _ID);
            info.Add(_LeftMarkerID + " " + UIEditControlsMgr.ShowCoords(null, _StartCoords.X, _StartCoords.Y, _StartCoords.Z));
            info.Add(_RightMarkerID + " " + UIEditControlsMgr.ShowCoords(null, _EndCoords.X, _EndCoords.Y, _EndCoords.Z));
            info.Add(string.Format(StrResources.stBaselineInfo1,
                                    UIEditControlsMgr.DisplayLengthValue(Length, "MEASURE"), UnitsMgr.UnitStr(UnitType.Length),
                                    UIEditControlsMgr.DisplayAngleValue(HorizontalAnglePlus90(), "BEARING")));
            info.Add(string.Format(StrResources.stBaselineInfo2,
                                    UIEditControlsMgr.DisplayLengthValue(FirstRowOfs, "HOLE_MEASURE"),
                                    UnitsMgr.UnitStr(UnitType.Length), Count));
                                    
            info.Add(string.Format(StrResources.stBaselineInfo3, _ReferFromRight, _StaggerRows, _RearBaseline));
            base.AddInformation(info, grip);
        }

        public override string CopyText()
        {
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3:f3}\t{4:f3}\t{5:f3}\t{6}\t{7}",
                                   _StartCoords.X, _StartCoords.Y, _StartCoords.Z,
                                    _EndCoords.X, _EndCoords.Y, _EndCoords.Z,
                                    StrResources.stBaseline, _ID);
        }

        public override bool IsExact(IEntity testEntity)
        {
            //There's no need to test for exact, as spotting a line is good enough,
            //we don't want multiples
            return false;
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return Forms.frmEditBaselineDlg.Execute(AppUtils.MainForm, Owner, group);
        }

        public override bool Verify(List<string> messages)
        {
            bool Result = base.Verify(messages);

            // The first row offset must lie within plus or minus MAX_ROW_OFFSET; anything outside
            // adds a message and fails the check, while base failures carry through.
            if ((FirstRowOfs < -CDDefinitions.MAX_ROW_OFFSET) || (FirstRowOfs > CDDefinitions.MAX_ROW_OFFSET))
            {
                messages.Add(string.Format("Baseline {0} invalid design first row offset {1}", this.GetID(), FirstRowOfs));
                Result = false;
            }
            return Result;

        }

        #endregion

        #region - Print Render methods - 

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            if (Owner == null)
                return;

            SPBlast blast = Owner as SPBlast;
            // Black and white printing overrides the layer colour for both the line and the
            // labels.
            Color printColor = viewport.BlackAndWhite ? Color.Black : _Layer.LayerColor;
            //Print out the main segment; always dashed
            using (Pen pen = new Pen(printColor))
            {
                pen.DashStyle = DashStyle.Dash;
                gr.DrawLine(pen, viewport.WorldToRect(_StartCoords, rect), viewport.WorldToRect(_EndCoords, rect));
            }
            
            if (_Layer.ShowLabels)
            {
                //Print out labels
                Point startpoint = viewport.WorldToRect(_StartCoords, rect);
                Point endpoint = viewport.WorldToRect(_EndCoords, rect);
                using (Brush brush = new SolidBrush(printColor))
                {
                    // The left marker is measured so that it can be drawn ending at the start
                    // point; the right marker is drawn starting at the end point.
                    SizeF sz = gr.MeasureString(_LeftMarkerID, viewport.TextPrintFont);

                    gr.DrawString(_LeftMarkerID, viewport.TextPrintFont, brush, startpoint.X - sz.Width, startpoint.Y);
                    gr.DrawString(_RightMarkerID, viewport.TextPrintFont, brush, endpoint.X, endpoint.Y);
                }
            }
        }
        #endregion

        #region - Report routines -

        protected override void MakeReportItem()
        {
            MakeReportItem(false);
        }

        /// <summary>
        /// Creates a report item by calling the report item of the nodes, and then of the rows, and all 
        /// stored in a baseline report item linked to the baseline
        /// </summary>
        public void MakeReportItem(bool selectedOnly)
        {
            double distLeft;
            double distRight;
            double heightStart;
            double heightEnd;

            BaseBaseline master = this;
            // Local measures are always taken against the first baseline of the owning blast,
            // which can be this baseline itself.
            if ((Owner as SPBlast).Baselines.Count > 0)
            {
                master = (Owner as SPBlast).Baselines[0];
            }
            // The start point gives the two distance values and the end point gives the two height
            // values; the RPTBaseline constructor below takes them in the order right, left, end,
            // start.
            master.GetLocalMeasures(StartCoords, out distLeft, out distRight);
            master.GetLocalMeasures(EndCoords, out heightStart, out heightEnd);

            // The reported length is the 3D length of the line draped on the bench, or of the
            // plain two-point line when there is no bench surface.
            double drapedLength = EVGeometricAlgor.Get3DLength(GetDrapedLine());
            
            RPTBaseline baseLine = new RPTBaseline((Owner as SPBlast).Baselines.IndexOf(this),
                this.ID,
                UnitsMgr.Convert(StartCoords.X, UnitType.Length), UnitsMgr.Convert(StartCoords.Y, UnitType.Length), UnitsMgr.Convert(StartCoords.Z, UnitType.Length),
                UnitsMgr.Convert(EndCoords.X, UnitType.Length), UnitsMgr.Convert(EndCoords.Y, UnitType.Length), UnitsMgr.Convert(EndCoords.Z, UnitType.Length),
                UnitsMgr.Convert(distRight, UnitType.Length), UnitsMgr.Convert(distLeft, UnitType.Length), UnitsMgr.Convert(heightEnd, UnitType.Length), UnitsMgr.Convert(heightStart, UnitType.Length),
                    (master as SPBaseline).ID, UnitsMgr.Convert(drapedLength, UnitType.Length));

            // Selected-only mode rebuilds the report item of each SPRow that is selected or has
            // selected content, and skips all other rows.
            if (selectedOnly)
            {
                foreach (BaseRow row in Rows)
                {
                    if (row.Selected || row.HasSelected())
                    {
                        if (row is SPRow)
                            (row as SPRow).MakeReportItem(selectedOnly);

                        baseLine.Rows.Add(row.ReportData as RPTRow);
                    }
                }
            }
            else
            {
                // This path adds each row's existing ReportData without rebuilding it, so rows
                // must already hold current report items.
                foreach (BaseRow row in Rows)
                {
                    baseLine.Rows.Add(row.ReportData as RPTRow);
                }
            }
            ReportData = baseLine;
        }

        /// <summary>
        /// Gets if a row is selected
        /// </summary>
        /// <returns>bool.</returns>
        public bool HasSelected()
        {
            // Returns true on the first row that is selected or holds something selected, and
            // false for a baseline with no rows.
            foreach (BaseRow row in Rows)
            {
                if (row.Selected || row.HasSelected())
                    return true;
            }
            return false;
        }

        #endregion
    }

    /// <summary>
    /// Defines a connection point design node for SPBlast
    /// </summary>
    [XSerializable]
    public class SPConnectionPoint : BaseNode
    {
        /// <summary>
        /// Rank of connection points, placed between holes and dummy nodes as the comment says.
        /// </summary>
        public const int CONN_RANK = 72;   //lower rank than holes, higher than dummies
		
		// Height tolerance for checking connection node with ties does not have extreme height difference which produce non-planar blaston
		private const double HEIGHT_MISMATCH_TOL = 50.0;

		#region - Construction -

        public SPConnectionPoint()
            : base()
        {
            // Only this constructor assigns a new Guid here; the coordinate constructor leaves the
            // Guid to the base class.
            Guid = Guid.NewGuid();
        }

        public SPConnectionPoint(T3DVector coords, ILayer layer)
            : base(coords, layer)
        {
        }

		/// <summary>
		/// Copies only Z from the other node, leaving X and Y as they are, then updates the ties so
		/// they follow the new height.
		/// </summary>
		public void AdjustHeight(BaseNode node)
		{
			// Update height to that of other node, e.g. adjust for existing hole
			Coords.Z = node.Coords.Z;
			UpdateTies();
		}
		
		public bool HasHeightProblem(BaseNode node)
		{
			// The check is strict: heights of 100 and 149 pass, while 100 and 151 exceed the 50.0
			// tolerance and report a problem.
			return ( Math.Abs(Coords.Z - node.Coords.Z) > HEIGHT_MISMATCH_TOL );
		}
		
		#endregion
		
		#region - General methods -

        public override string ToString()
        {
            return "SPConnectionPoint";
        }

		public override string GetID()
		{
			return "Connection point";
		}

        /// <summary>
        /// Only calls the base implementation; Move below calls this after every base move.
        /// </summary>
        public override void AfterMove()
        {
            base.AfterMove();
        }

        public override object Clone()
        {
            SPConnectionPoint newObj = new SPConnectionPoint();
            newObj.AssignData(this);
            return newObj;
        }
        /// <summary>
        /// Returns the points collection that this belongs to
        /// </summary>
        /// <returns></returns>
        protected override IList GetCollection()
        {
            // Dangerous function -> POINTS may be shared between multiple blast objects!!
            if (Owner != null && Owner is SPBaseBlast)
            {
                return (Owner as SPBaseBlast).Nodes;
            }
            else
            {
                return null;
            }
        }

        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            SPConnectionPoint assignObj = anObj as SPConnectionPoint;
            if (assignObj == null)
            {
                throw new Exception("ConnectionPoint.AssignData anObj is not a ConnectionPoint");
            }
        }
        #endregion

        #region - IO routines - 

        /// <summary>
        /// Reads the object
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;

            base.ReadXml(reader);   // CDO ReadXml reads all standard attribute including Guid, but may have a 0 guid written for backwards compatibility
            // The Guid is read again after the base read; an empty value is replaced by a new
            // Guid, so every loaded point ends up with a non-empty one.
            _Guid = er.ReadGuid("Guid");
            if ((_Guid == null) || (_Guid == Guid.Empty))    // read (or set to an empty guid) will give null as the value if not present
            {
                _Guid = Guid.NewGuid();  
            }
        }

        /// <summary>
        /// Saves the connection point to a file
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter ew = writer as XmlExtendedWriter;

            base.WriteXml(writer);
            ew.WriteValue("Guid", _Guid);
        }
        #endregion

        #region  - Methods -

        public override void Move(T3DVector offset, int grip)
        {
            base.Move(offset, grip);
            AfterMove();
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return frmEditConnectionPointDlg.Execute(AppUtils.MainForm, Owner, group);
        }

        public override string CopyText()
        {
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}", _Coords.X, _Coords.Y, _Coords.Z);
        }

        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(StrResources.stConnPoint);
            info.Add(UIEditControlsMgr.ShowCoords(null, Coords.X, Coords.Y, Coords.Z));
            info.Add("Nominal time " + _NominalTime.ToString("f0"));
            info.Add("Mean time " + _MeanTime.ToString("f2"));
            base.AddInformation(info, grip);
        }

        public override string GetStatusString()
        {
            return StrResources.stConnPoint;

        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
                return new SPConnPointViewObj(this, viewer);
            else
                return null;
        }

        #endregion

        #region - Delete methods - 

        /// <summary>
        /// Need to implement in order to delete a selector belonging to me
        /// </summary>
        /// <param name="selector"></param>
        public override void DeleteSelector(RMISSelector selector)
        {
            //Now destroy all the selectors that came from someone else
            //Range is done backwards; otherwise it won't work!
            for (int i = (_ForwardTies.Count - 1); i >= 0; i--)
            {
                // Only SPTie entries whose selector is the one given are deleted; other forward
                // ties are kept.
                if (_ForwardTies[i] is SPTie)
                {
                    if ((_ForwardTies[i] as SPTie).Selector == selector)
                        _ForwardTies[i].Delete(true, false);
                }
            }
        }
        #endregion

        #region - Print Render methods - 

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            Color printColor = viewport.BlackAndWhite ? Color.Black : _Layer.LayerColor;   //The layer tells the colour
            Color elevColor = viewport.BlackAndWhite ? Color.Black : Color.Red;
            using (Pen pen = new Pen(printColor))
            using (Brush brush = new SolidBrush(printColor))
            {
                // The circle is 5 pixels wide, offset by 2 so that it is centred on the projected
                // point; it is outlined, then filled in the same colour.
                Point pos = viewport.WorldToRect(_Coords, rect);
                //Printed out as a small filled circle
                gr.DrawEllipse(pen, pos.X - 2, pos.Y - 2, 5, 5);
                gr.FillEllipse(brush, pos.X - 2, pos.Y - 2, 5, 5);

                //Print information - 2 numbers at left and right hand ends
                if (_Layer.ShowLabels)
                {
                    TextBlock leftBlock = TextBlock.CreateLeftBlock();
                    if ((Owner as SPBaseBlast).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.SurfaceNominal))
                    {
                        // Nominal times at or above MAX_FIRING_TIME are printed as a dash instead
                        // of a number.
                        if (_NominalTime < MAX_FIRING_TIME)
                        {
                            leftBlock.Add(_NominalTime.ToString("F0"), elevColor, Color.White);
                        }
                        else
                        {
                            leftBlock.Add(" - ", elevColor, Color.White);
                        }
                    }

                    TextBlock rightBlock = TextBlock.CreateRightBlock();
                    if ((Owner as SPBaseBlast).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Elevation))
                    {
                        rightBlock.Add(UIEditControlsMgr.DecimalFormatStr("COORD", _Coords.Z, UnitType.Length), printColor, Color.White);
                    }

                    Point apos = viewport.WorldToRect(_Coords, rect);
                    SizeF sz = gr.MeasureString("A", viewport.TextPrintFont);
                    // The label offsets are the width and height of one "A" in the print font,
                    // scaled by the visibility manager's text offsets and halved.
                    int xOfs = Convert.ToInt32(sz.Width * Convert.ToSingle((Owner as SPBaseBlast).HoleVisibilityMgr.TextXOffset) / 2.0);
                    int yOfs = Convert.ToInt32(sz.Height * Convert.ToSingle((Owner as SPBaseBlast).HoleVisibilityMgr.TextYOffset) / 2.0);
                    leftBlock.PrintRender(gr, viewport, apos, xOfs, yOfs, (Owner as SPBaseBlast).HoleVisibilityMgr.TextAngle, screenPrint);
                    // The right block gets the negated X offset, so the two blocks are shifted by
                    // the same distance in opposite directions.
                    rightBlock.PrintRender(gr, viewport, apos, -xOfs, yOfs, (Owner as SPBaseBlast).HoleVisibilityMgr.TextAngle, screenPrint);
                }

            }
        }
		
		#endregion

        #region - Visibility related methods - 

        /// <summary>
        /// Visible only when the base visibility holds and the owner's visibility manager accepts
        /// this node's hole and material type with all state flags.
        /// </summary>
        public override bool IsVisible()
        {
            return base.IsVisible() && (Owner as SPBaseBlast).HoleVisibilityMgr.IsHoleVisible(GetHoleType(),
                                                                                              GetMaterialType(),
                                                                                              false, 0, CosmosHoleStateFlags.All);
        }

        #endregion

    }
}
