/*
 * Represents a timing polyline drawn over a blast and uses its vertices, per-segment items
 * (relief, progress, burn rate) and two angles to compute firing times for the EBS holes of the
 * owning blast. ProgramBlast picks holes by horizon program state, poly order and an optional
 * boundary polygon, gives each hole a raw delay and shifts all delays so the earliest covered hole
 * fires at Offset. Each hole is then programmed, or reported in the problems list if its delay
 * would pass the blaster model's maximum. The raw delay comes from segment formulas for the plain
 * and burn styles, or from AdvCalculateTiming for the advanced style. CalcAngleEnds turns Angle1
 * and Angle2 into two extra grip points on the first vertex; it needs at least two vertices and
 * has to run again after any vertex or angle change. Move, AfterMove, AssignData and ReadXml all
 * call it, and the class also handles XML serialization, cloning and print rendering.
 */
#region using...

using System.Collections;
using System;
using System.Collections.Generic;

using DevExpress.XtraEditors;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using System.Drawing;
using QuateLio;
using Galmevo.WinForms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Galmevo.SPCommon.Properties;
using static QuateLio.UndoManager;
using System.Xml.Serialization;
using System.Linq;

#endregion using...

namespace Galmevo.SPCommon
{
    #region class SPEBSTimingLine...

    /// <summary>
    /// The vertex list (CoordsList, from the base polyline) and _Data are read as parallel
    /// structures: segment i runs from vertex i to i+1 and uses _Data[i], so _Data needs at least
    /// one item per segment used.
    /// </summary>
    [XSerializable]
    public class SPEBSTimingLine : BasePolyline, IXmlSerializable, IEBSTimingObject
    {

        /// <summary>
        /// The time given to the earliest covered hole: every programmed time is its raw delay
        /// minus (earliest raw delay minus Offset).
        /// </summary>
        private double _Offset;
        /// <summary>
        /// A one-based index into each hole's HorizonProgramState; 0 or less means every horizon is
        /// checked for manual states. The value is also passed on when holes are set to auto or
        /// given a time.
        /// </summary>
        private int _Horizon;
        /// <summary>
        /// A selector for the progressive exponent: 0, 1, 2 and 3 give 1.1, 1.2, 1.4 and 1.6, and
        /// any other value gives 2. The default of 1 therefore means 1.2.
        /// </summary>
        private int _ProgressRate = 1;
        /// <summary>
        /// Chooses the timing algorithm and drawing: EBS_TimingLine, EBS_BurnLine and EBS_AdvBurn
        /// each take a different branch in ProgramBlast and PrintRender.
        /// </summary>
        private EBSTimingLineStyle _Style;
        /// <summary>
        /// One item per segment, found by segment index; each item's Owner is pointed back at this
        /// list whenever the list is rebuilt.
        /// </summary>
        private List<SPEBSTimingLineItem> _Data = new List<SPEBSTimingLineItem>();
        private bool _UseProgressive;
        /// <summary>
        /// In this class it only selects the display colour: false gives grey whatever the style.
        /// </summary>
        private bool _Enabled;
        /// <summary>
        /// When true, the plain and burn styles time and draw the vertices last to first; the
        /// advanced style always uses CoordsList as stored.
        /// </summary>
        private bool _ReverseOrder;
        /// <summary>
        /// An optional boundary: when null every hole qualifies, otherwise a hole's 2D position
        /// must be inside it.
        /// </summary>
        private PolylineClass _Polygon;
        /// <summary>
        /// Used only by the advanced style, as the along-line time factor and as the base of the
        /// two across-line factors.
        /// </summary>
        private double _BurdenRelief;
        /// <summary>
        /// Both angles are in degrees; they position the angle grips and, in the advanced style,
        /// set the across-line time factors through their tangents.
        /// </summary>
        private double _Angle1;
        private double _Angle2;
        /// <summary>
        /// Cached grip positions derived from Angle1/Angle2 by CalcAngleEnds; Move edits the
        /// angles, not these vectors.
        /// </summary>
        private T3DVector _AngleEnd1 = new T3DVector();
        private T3DVector _AngleEnd2 = new T3DVector();
        /// <summary>
        /// When true, ProgramBlast skips the prompt and leaves manually timed holes out.
        /// ProgramBlast clears it on every run, and ReadXml forces it false after loading.
        /// </summary>
        private bool _ApplyToManuallyTimed;
        /// <summary>
        /// Set by AfterMove; ProgramBlast returns early unless this is set or an undo is in
        /// progress, and clears it before doing any work.
        /// </summary>
        private bool _RequiresReCalc;
        /// <summary>
        /// -1 means no grip has focus.
        /// </summary>
        private int _FocusedGrip = -1;

        /// <summary>
        /// Olive marks an enabled burn line, green any other enabled style and grey a disabled
        /// line; the pens and brushes below use the same three colours.
        /// </summary>
        private static Color EnabledBurnColor = Color.Olive;
        private static Color EnabledColor = Color.Green;
        private static Color DisabledColor = Color.Gray;

        private static Pen EnabledBurnPen = Pens.Olive;
        private static Pen EnabledPen = Pens.Green;
        private static Pen DisabledPen = Pens.Gray;

        private static Brush EnabledBurnBrush = Brushes.Olive;
        private static Brush EnabledBrush = Brushes.Green;
        private static Brush DisabledBrush = Brushes.Gray;

        /// <summary>
        /// Disabled is checked before style, so a disabled burn line shows grey, not olive.
        /// </summary>
        public Color DisplayColor
        {
            get
            {
                if (!_Enabled)
                    return DisabledColor;

                if (_Style == EBSTimingLineStyle.EBS_BurnLine)
                    return EnabledBurnColor;

                return EnabledColor;
            }
        }

        /// <summary>
        /// Uses the same order of checks as DisplayColor, so printed labels match the line colour.
        /// </summary>
        private Brush DisplayBrush
        {
            get
            {
                if (!_Enabled)
                    return DisabledBrush;

                if (_Style == EBSTimingLineStyle.EBS_BurnLine)
                    return EnabledBurnBrush;

                return EnabledBrush;
            }
        }

        public double BurdenRelief
        {
            get { return _BurdenRelief; }
            set { _BurdenRelief = value; }
        }

        public double Angle1
        {
            get { return _Angle1; }
            set { _Angle1 = value; }
        }

        public double Angle2
        {
            get { return _Angle2; }
            set { _Angle2 = value; }
        }

        public T3DVector AngleEnd1
        {
            get { return _AngleEnd1; }
        }

        public T3DVector AngleEnd2
        {
            get { return _AngleEnd2; }
        }

        public double Offset
        {
            get { return _Offset; }
            set { _Offset = value; }
        }

        public int Horizon
        {
            get { return _Horizon; }
            set { _Horizon = value; }
        }

        public int ProgressRate
        {
            get { return _ProgressRate; }
            set { _ProgressRate = value; }
        }

        public EBSTimingLineStyle Style
        {
            get { return _Style; }
            set { _Style = value; }
        }

        public bool UseProgressive
        {
            get { return _UseProgressive; }
            set { _UseProgressive = value; }
        }

        /// <summary>
        /// Returns the live list. AssignData swaps in a new list, so a reference taken before that
        /// keeps pointing at the old items.
        /// </summary>
        public List<SPEBSTimingLineItem> Data
        {
            get { return _Data; }
        }

        public bool RequiresReCalc
        {
            get { return _RequiresReCalc; }
            set { _RequiresReCalc = value; }
        }

        public bool ApplyToManuallyTimed
        {
            get { return _ApplyToManuallyTimed; }
            set { _ApplyToManuallyTimed = value; }
        }

        public int FocusedGrip
        {
            get { return _FocusedGrip; }
            set
            {
                // Only the upper end is clamped, to the last vertex index. With 3 vertices,
                // setting 7 gives 2, so the angle grips at indices 3 and 4 cannot be focused this
                // way; negative values are stored as given.
                if (value > (CoordsList.Count - 1))
                    _FocusedGrip = CoordsList.Count - 1;
                else
                    _FocusedGrip = value;
            }
        }

        public bool ReverseOrder
        {
            get { return _ReverseOrder; }
            set { _ReverseOrder = value; }
        }

        #region constructor...

        public SPEBSTimingLine() : base()
        {
            _ReverseOrder = false;
        }
        #endregion constructor...

        #region Serialization...

        // custom communications portion of serialization code...
        public double GetRelief(int i)
        {
            // No bounds check: i must be a valid index into _Data. PrintRender passes the segment
            // index of the drawn (possibly reversed) order.
            return _Data[i].Relief;
        }

        //			System.Xml.Serialization.IXmlSerializable Members
        XmlSchema IXmlSerializable.GetSchema()
        {
            // No schema is supplied; ReadXml and WriteXml define the element layout between them.
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // The base polyline state, vertices included, is read first; CalcAngleEnds at the end
            // depends on those vertices.
            base.ReadXml(reader);

            XmlExtendedReader rdr = reader as XmlExtendedReader;

            _Offset = rdr.ReadDouble("Offset");
            _Horizon = rdr.ReadInt("Horizon");
            _ProgressRate = rdr.ReadInt("ProgressRate");
            _Style = (EBSTimingLineStyle)rdr.ReadEnum("Style", typeof(EBSTimingLineStyle));

            // The list is filled in place, and the loop after it points each loaded item back at
            // it.
            rdr.ReadList("Data", _Data);

            //Get a new reference to data
            foreach (SPEBSTimingLineItem item in _Data)
                item.Owner = _Data;

            _UseProgressive = rdr.ReadBool("UseProgressive");
            // ReverseOrder, Enabled and ApplyManuallyTimed fall back to false when the element is
            // absent, so data written without them still loads.
            _ReverseOrder = rdr.ReadBool("ReverseOrder", false);
            _Enabled = rdr.ReadBool("Enabled", false);
            _Angle1 = rdr.ReadDouble("Angle1");
            _Angle2 = rdr.ReadDouble("Angle2");
            _BurdenRelief = rdr.ReadDouble("BurdenRelief");
            _ApplyToManuallyTimed = rdr.ReadBool("ApplyManuallyTimed", false);
            // The stored value is read but then overwritten, so a loaded line always asks again
            // before overwriting manual times.
            _ApplyToManuallyTimed = false;
            // Reads CoordsList[1], so a loaded line must have at least two vertices.
            CalcAngleEnds();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Element names and order must match ReadXml; note that ApplyToManuallyTimed is
            // written under the name ApplyManuallyTimed.
            base.WriteXml(writer);

            XmlExtendedWriter wtr = writer as XmlExtendedWriter;

            wtr.WriteValue("Offset", _Offset);
            wtr.WriteValue("Horizon", _Horizon);
            wtr.WriteValue("ProgressRate", _ProgressRate);
            wtr.WriteValue("Style", _Style);

            wtr.WriteList("Data", _Data);

            wtr.WriteValue("UseProgressive", _UseProgressive);
            wtr.WriteValue("ReverseOrder", _ReverseOrder);
            wtr.WriteValue("Enabled", _Enabled);
            wtr.WriteValue("Angle1", _Angle1);
            wtr.WriteValue("Angle2", _Angle2);
            wtr.WriteValue("BurdenRelief", _BurdenRelief);
            wtr.WriteValue("ApplyManuallyTimed", _ApplyToManuallyTimed);
        }
        #endregion Serialization...
        #region EVEntity Overrides...

        /// <summary>
        /// Builds a 20-unit vector along the first segment and turns it about Z by 90°+Angle1 one
        /// way and 90°+Angle2 the other, both anchored at the first vertex. With the first segment
        /// along +X and both angles 0, the ends lie 20 units to either side, at right angles to it;
        /// at 90° a grip points straight back, away from the second vertex.
        /// </summary>
        public void CalcAngleEnds()
        {
            _AngleEnd1.AssignData(CoordsList[0]);
            _AngleEnd2.AssignData(CoordsList[0]);

            //Calc offsets...
            T3DVector D = (CoordsList[1] - CoordsList[0]);
            // Normalizing before scaling makes the grip distance a fixed 20 units, whatever the
            // segment length.
            D.Normalize();
            D.Scale(20);

            _AngleEnd1.AssignData(D);
            // Degrees are converted to radians here; Move does the opposite conversion when a grip
            // is dragged.
            _AngleEnd1.Rotate(T3DVector.ZUnitVector, System.Math.PI * 0.5 + Angle1 * Math.PI / 180.0);
            _AngleEnd1.AddVector(CoordsList[0]);

            _AngleEnd2.AssignData(D);
            // The negated angle places the second grip on the opposite side of the segment from
            // the first.
            _AngleEnd2.Rotate(T3DVector.ZUnitVector, -(System.Math.PI * 0.5 + Angle2 * Math.PI / 180.0));
            _AngleEnd2.AddVector(CoordsList[0]);

        }

        public override void InvalidateCalculations()
        {
            // Besides the base flags, this marks hole timing and EBS timing objects as stale so
            // that they are recalculated.
            base.InvalidateCalculations();
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            Invalidate(SPInvalidationSet.INVLD_EBSTIMINGOBJ);
        }

        public override object Clone()
        {
            // The copy is made by AssignData, so _Data is deep-cloned and not shared with the
            // source.
            SPEBSTimingLine item = new SPEBSTimingLine();
            item.AssignData(this);
            return item;
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            // Note: we are saying that we want just these attributes of the class included as stored for Undo...
            base.AssignData(anObj, assignType);

            SPEBSTimingLine aLine = anObj as SPEBSTimingLine;
            // The base data has already been copied when this check throws, so a wrong type can
            // leave the target partly updated.
            if (aLine == null) throw new ArgumentException("Attempted AssignData from non SPEBSTimingLine object");

            _Offset = aLine._Offset;
            _Horizon = aLine._Horizon;
            _ProgressRate = aLine._ProgressRate;
            _Style = aLine._Style;
            // A deep clone, with owners relinked below, keeps edits to the copy's items from
            // reaching the source line.
            _Data = CalnozaUtils.DeepCloneList(aLine._Data);

            //Get a new reference to data
            foreach (SPEBSTimingLineItem item in _Data)
                item.Owner = _Data;

            // Enabled, Polygon, ApplyToManuallyTimed and RequiresReCalc are not copied, so a clone
            // starts with Enabled false and no boundary polygon.
            _UseProgressive = aLine._UseProgressive;
            _ReverseOrder = aLine._ReverseOrder;

            _Angle1 = aLine._Angle1;
            _Angle2 = aLine._Angle2;
            _BurdenRelief = aLine._BurdenRelief;
            // The grip positions are rebuilt from the copied angles and the vertices set by
            // base.AssignData.
            CalcAngleEnds();
        }

        public override bool CanGroup()
        {
            // Returning false keeps timing lines out of entity groups.
            return false;
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Only the OpenGL view gets a view object; any other viewer gets null and shows
            // nothing for this line.
            if (viewer is EVOpenGLControl)
                return new SPEBSTimingLineViewObj(this, viewer);
            else
                return null;
        }

        public override string GetStatusString()
        {
            return StrResources.stEBSTimingLineStatus;
        }

        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(string.Format(StrResources.stEBSTimingLineInfo));

            // Coordinates are listed only for vertex grips; for angle grips (index Count or
            // Count+1) only the header line and the base information are added.
            if ((grip > -1) && (grip < CoordsList.Count))
                info.Add(StrResources.stEBSTimingLine + " "
                    + UIEditControlsMgr.ShowCoords(null, CoordsList[grip].X, CoordsList[grip].Y, CoordsList[grip].Z));

            base.AddInformation(info, grip);
        }

        public override string ToString()
        {
            return string.Format(StrResources.stEBSTimingLineToString, GetID(), CoordsList.Count.ToString(), Layer.Name);
        }

        #endregion EVEntityData Overrides...
        #region IViewObject Overrides

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            // The advanced style opens a dialog that also receives the view object and grip, so
            // one grip can be edited; the other styles use the plain dialog.
            if (_Style == EBSTimingLineStyle.EBS_AdvBurn)
                return Forms.frmEditAdvEBSTimingLineDlg.Execute(AppUtils.MainForm, Owner, this, editViewObj, grip);

            return Forms.frmEditEBSTimingLineDlg.Execute(AppUtils.MainForm, Owner, this);
        }

        public override void AfterMove()
        {
            // Angle ends are rebuilt before RequiresReCalc is set, so the next ProgramBlast run
            // retimes from current geometry.
            CalcAngleEnds();
            _RequiresReCalc = true;
            base.AfterMove();
        }

        public override IEnumerable<T3DVector> Grips()
        {
            // Grips are vertices first, then AngleEnd1, then AngleEnd2; this order must match
            // GetGrip, GripCount and Move.
            foreach (T3DVector vector in CoordsList)
                yield return vector;

            if (CoordsList.Count > 1)
            {
                yield return _AngleEnd1;
                yield return _AngleEnd2;
            }
        }

        // used for tracking mouse move
        public override T3DVector GetGrip(int grip)
        {
            // With 3 vertices, grips 0–2 are vertices, 3 is AngleEnd1, 4 is AngleEnd2, and 5 or
            // more (or negative) gives null.
            if (grip >= 0 && grip < GripCount())
            {
                // With fewer than two vertices GripCount equals the vertex count, so any grip that
                // passed the range check is a vertex.
                if (CoordsList.Count < 2)
                    return CoordsList[grip];
                else if (grip < CoordsList.Count)
                    return CoordsList[grip];
                else if (grip == CoordsList.Count)
                    return _AngleEnd1;

                return _AngleEnd2;
            }

            return null;
        }

        public override int GripCount()
        {
            // The angle grips exist only when there is a first segment to measure them from.
            if (CoordsList.Count <= 1)
                return CoordsList.Count;

            return CoordsList.Count + 2;
        }

        public override void Move(T3DVector offset, int grip)
        {
            // StartMove is called before any change and AfterMove after it, so the base class sees
            // both ends of the edit.
            StartMove();

            // Grip -1 moves the whole line; the angle ends follow because AfterMove recomputes
            // them.
            if (grip == -1)
            {
                foreach (T3DVector vector in CoordsList)
                    vector.AddVector(offset);
            }
            else
            {
                // GetGrip returns the stored vertex vector, so AddVector moves that vertex in
                // place.
                if (grip < CoordsList.Count)
                    GetGrip(grip).AddVector(offset);
                else if (CoordsList.Count > 1)
                {
                    if (grip == CoordsList.Count)
                    {
                        // The dragged grip position is measured from the first vertex and turned
                        // into an angle; the grip vector is left alone because AfterMove rebuilds
                        // it from the angle.
                        T3DVector delta = _AngleEnd1.Add(offset).Sub(CoordsList[0]);
                        // The axis points from the second vertex back to the first, so it matches
                        // the 90° grip direction.
                        T3DVector axis = CoordsList[0] - CoordsList[1];
                        delta.Normalize();
                        axis.Normalize();
                        // Angle = 90° minus the angle between the drag direction and the backward
                        // axis. Example: first segment (0,0)→(10,0), drag toward (-10,10): dot =
                        // 0.707, acos = 45°, so Angle1 = 45°.
                        double angle = System.Math.PI * 0.5 - System.Math.Acos(axis.DotProduct(delta));
                        // Drag positions ahead of the perpendicular, toward the second vertex,
                        // give a negative result and are clamped to 0°.
                        if (angle < 0) angle = 0;
                        _Angle1 = angle * 180 / Math.PI;
                    }
                    else if (grip == (CoordsList.Count + 1))
                    {
                        T3DVector delta = _AngleEnd2.Add(offset).Sub(CoordsList[0]);
                        T3DVector axis = CoordsList[0] - CoordsList[1];
                        delta.Normalize();
                        axis.Normalize();
                        double angle = System.Math.PI * 0.5 - System.Math.Acos(axis.DotProduct(delta));
                        if (angle < 0) angle = 0;
                        _Angle2 = angle * 180 / Math.PI;
                    }

                }
            }

            // Recomputes both angle ends from the stored angles and flags the line for retiming.
            AfterMove();
        }

        #endregion IViewObject Overrides

        #region Printing

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Black-and-white output replaces the style colour for the plain and burn drawing and
            // for label text.
            Color DColor = (viewport.BlackAndWhite ? Color.Black : DisplayColor);
            Brush DBrush = (viewport.BlackAndWhite ? Brushes.Black : DisplayBrush);

            // Advanced Angle burn...
            if (Style == EBSTimingLineStyle.EBS_AdvBurn)
            {
                // start marker...
                using (Pen EBSPen = new Pen(Color.Red))
                {
                    // The advanced style shows a red ring of radius 10 pixels on the first vertex
                    // and a red dashed path; it has no relief labels.
                    EBSPen.Width = 3;
                    Point p0 = viewport.WorldToRect(CoordsList[0], rect);
                    gr.DrawEllipse(EBSPen, p0.X - 10, p0.Y - 10, 20, 20);

                    // The same pen is reused for the path, so the path keeps the width of 3 and
                    // only the dash style changes.
                    EBSPen.DashStyle = DashStyle.Dash;
                    Point[] points = new Point[CoordsList.Count];
                    for (int i = 0; i < CoordsList.Count; i++)
                        points[i] = viewport.WorldToRect(CoordsList[i], rect);

                    gr.DrawLines(EBSPen, points);
                }

                // draw the angle grip lines...
                if (CoordsList.Count > 1)
                {
                    // The grip lines are rebuilt from the current angles, not from
                    // _AngleEnd1/_AngleEnd2, using the same 20-unit rule as CalcAngleEnds.
                    using (Pen EBSPen = new Pen(DisplayColor))
                    {
                        EBSPen.Width = 3;
                        EBSPen.DashStyle = DashStyle.Solid;
                        T3DVector D = CoordsList[1] - CoordsList[0];
                        D.Normalize();
                        D.Scale(20);

                        T3DVector D2 = new T3DVector(D);
                        D2.Rotate(T3DVector.ZUnitVector, System.Math.PI * 0.5 + Angle1 * Math.PI / 180.0);
                        D2.AddVector(CoordsList[0]);
                        Point p0 = viewport.WorldToRect(D2, rect);
                        Point p1 = viewport.WorldToRect(CoordsList[0], rect);
                        gr.DrawLine(EBSPen, p0, p1);

                        D2.AssignData(D);
                        D2.Rotate(T3DVector.ZUnitVector, -(System.Math.PI * 0.5 + Angle2 * Math.PI / 180.0));
                        D2.AddVector(CoordsList[0]);
                        p0 = viewport.WorldToRect(D2, rect);
                        gr.DrawLine(EBSPen, p0, p1);
                    }
                }

                // Returns so the advanced style skips the arrowheads and labels below.
                return;
            }

            List<T3DVector> coords = new List<T3DVector>();

            // Copying the vertices lets the list be reversed for drawing without changing
            // CoordsList.
            coords.AddRange(CoordsList);

            if (_ReverseOrder)
                coords.Reverse();

            // Draw the burn timing line elements
            using (Pen EBSPen = new Pen(DisplayColor))
            {
                EBSPen.Width = 3;
                EBSPen.DashStyle = DashStyle.Solid;

                // draw actual lines...
                Point[] points = new Point[coords.Count];
                for (int i = 0; i < coords.Count; i++)
                    points[i] = viewport.WorldToRect(coords[i], rect);

                // Every segment is drawn as one connected line; arrowheads and labels are then
                // added one segment at a time.
                gr.DrawLines(EBSPen, points);

                // add the arrowheads...
                for (int i = 0; i < coords.Count - 1; i++)
                {
                    Point p0 = viewport.WorldToRect(coords[i], rect);
                    Point p1 = viewport.WorldToRect(coords[i + 1], rect);

                    // A little trig to calc angle...
                    float xc = p1.X - p0.X;
                    float yc = p1.Y - p0.Y;
                    // This is the segment's length in screen pixels; a length of zero (both ends
                    // on the same pixel) skips the arrowhead and label, which avoids dividing by
                    // zero.
                    float m = (float)Math.Sqrt(xc * xc + yc * yc);
                    if (m != 0)
                    {
                        xc /= m; yc /= m;

                        // Start drawing arrowhead
                        string str = " " + UnitsMgr.Convert(GetRelief(i), QuateLio.UnitType.Relief).ToString("f1") + " ";
                        // The label's measured size sets the chevron size, so the chevron always
                        // fits around its relief text.
                        SizeF msize = gr.MeasureString(str, viewport.TextPrintFont);

                        // The chevron is centred on the segment's screen midpoint.
                        float x3 = (p0.X + p1.X) / 2;
                        float y3 = (p0.Y + p1.Y) / 2;

                        // dx,dy is half the label width along the segment and dx2,dy2 is the label
                        // height across it. Example: horizontal segment (0,0)→(100,0), label 40×12
                        // gives chevron points (70,0),(70,12),(50,18),(30,12),(30,0).
                        float dx = (xc * msize.Width / 2);
                        float dy = yc * msize.Width / 2;
                        float dx2 = -yc * msize.Height;
                        float dy2 = xc * msize.Height;
                        PointF[] parray = new PointF[5];
                        parray[0] = new PointF(x3 + dx, y3 + dy);
                        parray[1] = new PointF(x3 + dx + dx2, y3 + dy + dy2);
                        parray[2] = new PointF(x3 + dx2 * 3 / 2, y3 + dy2 * 3 / 2);
                        parray[3] = new PointF(x3 - dx + dx2, y3 - dy + dy2);
                        parray[4] = new PointF(x3 - dx, y3 - dy);

                        gr.DrawLines(EBSPen, parray);
                        //End drawing first arrowhead

                        //Start drawing text
                        T3DVector coordCenter = coords[i].Add(coords[i + 1]).Multiply(0.5);

                        // The label is turned to the segment's screen angle and aligned Near, so
                        // it sits on the chevron's side of the line.
                        GDIGraphicsUtils.RotateText(gr, viewport.TextPrintFont, DBrush, str, (p0.X + p1.X) / 2,
                            (p0.Y + p1.Y) / 2, (float)Math.Atan2(yc, xc), StringAlignment.Center, StringAlignment.Near);

                        // The burn style adds a mirrored chevron and label on the other side (Far
                        // alignment) and a closed direction triangle at the segment end.
                        if (_Style == EBSTimingLineStyle.EBS_BurnLine)
                        {
                            parray = new PointF[5];
                            parray[0] = new PointF(x3 + dx, y3 + dy);
                            parray[1] = new PointF(x3 + dx - dx2, y3 + dy - dy2);
                            parray[2] = new PointF(x3 - dx2 * 3 / 2, y3 - dy2 * 3 / 2);
                            parray[3] = new PointF(x3 - dx - dx2, y3 - dy - dy2);
                            parray[4] = new PointF(x3 - dx, y3 - dy);

                            gr.DrawLines(EBSPen, parray);

                            //Start drawing text
                            GDIGraphicsUtils.RotateText(gr, viewport.TextPrintFont, DBrush, str, (p0.X + p1.X) / 2,
                                (p0.Y + p1.Y) / 2, (float)Math.Atan2(yc, xc), StringAlignment.Center, StringAlignment.Far);
                            //End drawing text
                            dx2 /= 3;
                            // The triangle's half-base is a third of the label height and its
                            // length is half the label width, with its tip on the segment's end
                            // point.
                            dy2 /= 3;
                            parray = new PointF[3];
                            parray[0] = new PointF(p1.X, p1.Y);
                            parray[1] = new PointF(p1.X - dx + dx2, p1.Y - dy + dy2);
                            parray[2] = new PointF(p1.X - dx - dx2, p1.Y - dy - dy2);

                            gr.DrawPolygon(EBSPen, parray);
                        }
                    }
                }
            }
        }
        #endregion Printing

        #region Implementation

        // Custom, non-EV properties...

        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }

        public PolylineClass Polygon
        {
            get { return _Polygon; }
            set { _Polygon = value; }
        }

        public bool HasManualTimes()
        {
            bool isManual = false;

            // Owner must be an SPBlast, or the cast throws. The result is true as soon as one hole
            // has EBS, is manual in the checked horizon, has the same PolyOrder and lies inside
            // Polygon (if one is set).
            foreach (BaseNode node in ((SPBlast)Owner).Nodes)
            {
                if (node is SPHole)
                {
                    SPHole hole = (SPHole)node;

                    // check the correct horizon...
                    int i = Horizon - 1;
                    // Horizon 0 or less scans every horizon state for Manual; otherwise only
                    // HorizonProgramState[Horizon - 1] is checked.
                    if (i < 0)
                    {
                        // check them all...
                        foreach (HoleProgramState state in hole.HorizonProgramState)
                        {
                            if (state == HoleProgramState.Manual)
                            {
                                isManual = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        isManual = (hole.HorizonProgramState[i] == HoleProgramState.Manual);
                    }

                    if (hole.ContainsEBS() && isManual && (PolyOrder == hole.PolyOrder))
                        if ((Polygon == null) || (EVGeometricAlgor.Is2DPtInside(Polygon.CoordsList, hole.Coords, 0.000001)))
                        {
                            return true;
                        }
                }
            }
            return false;
        }

        #endregion Implementation

        #region Programming...

        public void ProgramBlast(List<string> problems)
        {
            // Skips all work unless the line moved or an undo is in progress; when the undo
            // manager is not a QuateLio.UndoManager, this counts as not in undo.
            if (!_RequiresReCalc && !((Owner.UndoManager as QuateLio.UndoManager)?.InUndo ?? false)) return;
            // The flag is cleared before any work, so an exception later on does not bring a retry
            // on the next call.
            _RequiresReCalc = false;

            List<SPHole> holes = new List<SPHole>();
            double bestdelay;
            List<T3DVector> Segments = new List<T3DVector>();
            List<T3DVector> Normals = new List<T3DVector>();
            List<T3DVector> TestPts = new List<T3DVector>();
            List<T3DVector> TestNorms = new List<T3DVector>();
            for (int i = 0; i < 3; i++)
            {
                TestPts.Add(new T3DVector());
                TestNorms.Add(new T3DVector());
            }
            T3DVector H = new T3DVector();
            // Count is used as the vertex count here: one length per segment and one test flag per
            // vertex.
            double[] SegLengs = new double[Count - 1];
            bool[] TestResult = new bool[Count];

            //This should always be true if executing from the menu...
            bool AllHorizon = !ApplyToManuallyTimed;
            // When manual holes would be affected, the user is asked; Yes includes them
            // (AllHorizon becomes false), No leaves them out. No question is asked during undo.
            if (HasManualTimes() && !ApplyToManuallyTimed && !((Owner.UndoManager as QuateLio.UndoManager)?.InUndo ?? false))
                if (XtraMessageBox.Show(StrResources.stAskApplyToManual, StrResources.stTimingLineCalc, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                    == DialogResult.Yes)
                    AllHorizon = false;
            // Reset so the question comes up again on the next calculation.
            ApplyToManuallyTimed = false;

            //Select all the holes...
            List<BaseNode> holesToProgram = new List<BaseNode>();

            // Two lists are built: holesToProgram holds the manual holes that will be overwritten
            // (for undo), and holes holds every EBS hole that will be retimed.
            foreach (BaseNode node in ((SPBlast)Owner).Nodes)
            {
                if (node is SPHole)
                {
                    bool ok = false;
                    SPHole hole = (SPHole)node;

                    // check the correct horizon...
                    int i = Horizon - 1;
                    // A hole with no manual state is always allowed; a manual hole is allowed only
                    // when AllHorizon is false.
                    bool allowed = true;
                    if (i < 0)
                    {

                        // check them all...
                        foreach (HoleProgramState state in hole.HorizonProgramState)
                        {
                            if (state == HoleProgramState.Manual)
                            {
                                // Under an all-horizon check a single manual horizon marks the
                                // whole hole, and when manual holes are excluded it stops the
                                // scan.
                                ok = true;
                                if (AllHorizon)
                                {
                                    allowed = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (hole.HorizonProgramState[i] == HoleProgramState.Manual)
                        {
                            ok = true;
                            allowed = !AllHorizon;
                        }
                    }

                    // Only manual holes that will really be overwritten are saved for undo.
                    if (ok && allowed)
                        holesToProgram.Add(hole);


                    // A hole is retimed only if it has EBS, is allowed, shares this line's
                    // PolyOrder and lies in Polygon (when set), using a 1e-6 tolerance.
                    if (hole.ContainsEBS() && allowed && PolyOrder == hole.PolyOrder)
                        if (Polygon == null || EVGeometricAlgor.Is2DPtInside(Polygon.CoordsList, hole.Coords, 0.000001))
                        {
                            holes.Add(hole);
                        }
                }
            }

            // check whether undo manager has transaction...
            bool ownsTransaction = false;
            // The manual holes are saved for undo before any times change, so an undo brings back
            // their manual values.
            if (holesToProgram.Count > 0)
            {
                // A transaction is opened only if none is running, and only that one is committed
                // here; otherwise the marks join the caller's transaction.
                if (!Owner.UndoManager.InTransaction())
                {
                    ownsTransaction = true;
                    Owner.UndoManager.BeginTransaction(StrResources.stUndoManualTiming);
                }

                foreach (BaseHole hole in holesToProgram)
                {
                    Owner.UndoManager.MarkForEditUndo(hole);
                }

                // end Undo transaction...
                if (ownsTransaction)
                    Owner.UndoManager.CommitTransaction();
            }

            // With Horizon 0, covered holes lose their existing EBS programming before they are
            // retimed, once the manual holes' state has been marked for undo.
            if (Horizon == 0)
                foreach (SPHole hole in holes)
                    hole.UnProgramEBS();


            //Advanced timed burnline
            if (Style == EBSTimingLineStyle.EBS_AdvBurn)
            {
                // Along-line factor = BurdenRelief both ways, across factors =
                // BurdenRelief·tan(Angle1) and ·tan(Angle2), start at distance 0, two-sided.
                // Example: BurdenRelief 5 and Angle1 45° give an across factor of 5. The advanced
                // path uses CoordsList without ReverseOrder.
                AdvCalculateTiming(problems, BurdenRelief, BurdenRelief, BurdenRelief * System.Math.Tan(Angle1 * Math.PI / 180.0), BurdenRelief * System.Math.Tan(Angle2 * Math.PI / 180.0),
                    0, false, true, Offset, CoordsList, holes);
                return;
            }

            //Other type of timing lines
            double[] bestdelays = new double[holes.Count];

            // Raw delays from here on are parallel to holes; the vertex copy below can be reversed
            // without changing CoordsList.
            List<T3DVector> coords = new List<T3DVector>();

            coords.AddRange(CoordsList);

            if (_ReverseOrder)
                coords.Reverse();

            // Each segment gets a planar unit direction, a length and a unit normal Segment × Z.
            // For a segment along +X the normal is (0,-1,0), so normals point to the right of
            // travel.
            for (int i = 0; i <= Count - 2; i++)
            {
                T3DVector Segment = new T3DVector();
                Segment.AssignData(coords[i + 1]);
                Segment.SubVector(coords[i]);
                Segment.Z = 0;
                SegLengs[i] = Segment.Magnitude();
                Segment.Normalize();
                Segments.Add(Segment);
                // Z is zeroed on the segment first, so the normal stays horizontal.
                T3DVector Normal = T3DVector.CrossProduct(Segment, T3DVector.ZUnitVector);
                Normal.Z = 0;
                Normal.Normalize();
                Normals.Add(Normal);
            }

            // TestPts[0] and TestPts[1] are the interior vertices 1 and 2, where the timing-line
            // style decides which segment governs a hole.
            if (Count > 1)
            {
                TestPts[0].AssignData(coords[1]);
                TestPts[0].Z = 0;
            }

            if (Count > 2)
            {
                TestPts[1].AssignData(coords[2]);
                TestPts[1].Z = 0;
            }
            // TestNorms[0] = N0·Relief0 − N1·Relief1 at vertex 1, flipped to point along the first
            // segment's direction; holes on its positive side fall under segment 1.
            if (Count > 2)
            {
                TestNorms[0].AssignData(Normals[0]);
                TestNorms[0].Scale(_Data[0].Relief);
                H.AssignData(Normals[1]);
                H.Scale(_Data[1].Relief);
                TestNorms[0].SubVector(H);
                H.AssignData(coords[1]);
                H.SubVector(coords[0]);
                if (H.DotProduct(TestNorms[0]) < 0)
                    TestNorms[0].Scale(-1);
            }
            // TestNorms[1] is the same dividing rule at vertex 2 for segments 1 and 2;
            // TestNorms[2] compares segments 0 and 2 and is oriented after the intersection below.
            if (Count > 3)
            {
                TestNorms[1].AssignData(Normals[1]);
                TestNorms[1].Scale(_Data[1].Relief);
                H.AssignData(Normals[2]);
                H.Scale(_Data[2].Relief);
                TestNorms[1].SubVector(H);
                H.AssignData(coords[2]);
                H.SubVector(coords[1]);
                if (H.DotProduct(TestNorms[1]) < 0)
                    TestNorms[1].Scale(-1);

                TestNorms[2].AssignData(Normals[0]);
                TestNorms[2].Scale(_Data[0].Relief);
                H.AssignData(Normals[2]);
                H.Scale(_Data[2].Relief);
                TestNorms[2].SubVector(H);
            }
            // The two dividing lines through vertices 1 and 2 run at right angles to TestNorms[0]
            // and TestNorms[1]; where they meet becomes TestPts[2], which is used for the
            // three-way choice.
            if (Count > 3)
            {
                double a1, b1, a2, b2, a, b;
                a1 = 10;
                // (a1,b1) is set at right angles to TestNorms[0]. Example: TestNorms[0] = (2,1)
                // gives (10,-20), since 10·2 − 20·1 = 0. When both parts are zero, Normals[0] is
                // used in its place.
                if (TestNorms[0].Y != 0)
                    b1 = -a1 * TestNorms[0].X / TestNorms[0].Y;
                else
                    if (TestNorms[0].X != 0)
                    {
                        b1 = 10;
                        a1 = -b1 * TestNorms[0].Y / TestNorms[0].X;
                    }
                    else
                    {
                        a1 = Normals[0].X;
                        b1 = Normals[0].Y;
                    }
                a2 = 10;
                if (TestNorms[1].Y != 0)
                    b2 = -a2 * TestNorms[1].X / TestNorms[1].Y;
                else
                    if (TestNorms[1].X != 0)
                    {
                        b2 = 10;
                        a2 = -b2 * TestNorms[1].Y / TestNorms[1].X;
                    }
                    else
                    {
                        a2 = Normals[1].X;
                        b2 = Normals[1].Y;
                    }

                a = 0;

                // a is the parameter along the first dividing line, so TestPts[2] = vertex1 +
                // a·(a1,b1). When the lines do not meet, TestPts[2].Z is set to -1.
                if (EVVectorLib.LineIntersectionExt(coords[1].X, coords[1].Y, coords[1].X + a1, coords[1].Y + b1,
                    coords[2].X, coords[2].Y, coords[2].X + a2, coords[2].Y + b2, ref a))
                {
                    TestPts[2].X = a * (coords[1].X + a1) + (1 - a) * coords[1].X;
                    TestPts[2].Y = a * (coords[1].Y + b1) + (1 - a) * coords[1].Y;
                    TestPts[2].Z = 0;
                    H.AssignData(coords[0]);
                    H.SubVector(TestPts[2]);
                    // TestNorms[2] is flipped when needed so that it points away from the first
                    // vertex.
                    if (H.DotProduct(TestNorms[2]) > 0)
                        TestNorms[2].Scale(-1);
                }
                else
                    TestPts[2].Z = -1;
            }

            // mindelay is a running minimum of the valid raw delays of the holes being retimed.
            double mindelay = 1E32;

            double Prograte = 1;
            // Example: ProgressRate 1 → exponent 1.2, ProgRateNorm = 10^1.2 ≈ 15.85; the
            // progressive term is (|d|/10)^Prograte·Progress, so a hole 10 units away gets exactly
            // Progress extra.
            switch (_ProgressRate)
            {
                case 0: Prograte = 1.1; break;
                case 1: Prograte = 1.2; break;
                case 2: Prograte = 1.4; break;
                case 3: Prograte = 1.6; break;
                default: Prograte = 2; break;
            }
            double ProgRateNorm = Math.Exp(Prograte * System.Math.Log(10));

            // Captures and changes H, TestResult and bestdelay, so calls must not overlap. It is
            // used both for the retimed holes and for the scan for the earliest time.
            double BestDelay(SPHole hole)
            {
                // The timing-line style picks one governing segment j from the first three
                // segments and times a hole by its signed distance along that segment's normal.
                if (_Style == EBSTimingLineStyle.EBS_TimingLine)
                {
                    for (int i = 0; i <= Count - 2; i++)
                    {
                        H.AssignData(hole.GetEBSTimingCoords());
                        H.SubVector(TestPts[i]);
                        TestResult[i] = H.DotProduct(TestNorms[i]) > 0;
                    }
                    // With 2 vertices j = 0; with 3, j = 1 when the hole is past vertex 1's
                    // dividing line; with 4 or more, the tests at vertices 1, 2 and TestPts[2]
                    // choose among 0, 1 and 2.
                    int j;
                    if (Count == 2)
                        j = 0;
                    else
                        if (Count == 3)
                        {
                            if (TestResult[0]) j = 1;
                            else j = 0;
                        }
                        else
                            if (TestResult[0] && (!TestResult[1])) j = 1;
                            else
                                if ((!TestResult[0]) && (!TestResult[2])) j = 0;
                                else
                                    j = 2;

                    H.AssignData(hole.GetEBSTimingCoords());
                    H.SubVector(coords[j]);
                    H.Z = 0;
                    // Only the hole's offset along the chosen normal is kept.
                    H.ProjectOnto(Normals[j], H);
                    double y = H.DotProduct(Normals[j]);
                    // Normals point right, so holes on the left (y < 0) get positive delays.
                    // Example: segment along +X, hole 4 to its left: y = -4, delay = 4·Relief.
                    bestdelay = -y * _Data[j].Relief;
                    // The progressive term is added only on the positive-delay side.
                    if (y < 0 && _UseProgressive && (ProgRateNorm != 0))
                        bestdelay += Math.Exp(Prograte * System.Math.Log(Math.Abs(y))) * _Data[j].Progress / ProgRateNorm;
                }
                else
                {
                    // The other non-advanced styles (burn) treat the line as a fuse: d2 is the
                    // burn time to the start of segment i, and a hole's delay is the smallest of
                    // across-time plus along-time over the segments that cover it.
                    double d2 = 0;
                    bestdelay = 1E32;
                    for (int i = 0; i <= Count - 2; i++)
                    {
                        H.AssignData(hole.GetEBSTimingCoords());
                        H.SubVector(coords[i]);
                        H.Z = 0;
                        double d1 = H.DotProduct(Segments[i]);
                        // A segment covers a hole whose projection falls within it, with 0.001
                        // slack; the last segment also covers anything past its end and the first
                        // anything before its start.
                        if (d1 <= SegLengs[i] + 0.001 || i == Count - 2)
                            if (d1 > -0.001 || i == 0)
                            {
                                double d4 = Math.Abs(H.DotProduct(Normals[i]));
                                double d3 = d4 * _Data[i].Relief;
                                if (_UseProgressive && ProgRateNorm != 0)
                                    d3 += Math.Exp(Prograte * System.Math.Log(Math.Abs(d4))) * _Data[i].Progress / ProgRateNorm;

                                // Example: two 10-unit segments with BurnRate 2, Relief 3; a hole
                                // 5 along segment 1 and 4 off it gets 4·3 + 5·2 + 20 = 42.
                                double d5 = d1 * _Data[i].BurnRate + d2;
                                double d6 = d3 + d5;
                                if (d6 < bestdelay)
                                    bestdelay = d6;
                            }
                        // The whole segment's burn time is added whether or not it covered the
                        // hole, so later segments start at the right time.
                        d2 += SegLengs[i] * _Data[i].BurnRate;
                    }
                    // No segment covered the hole, so it lies in the outer wedge past a vertex;
                    // each such vertex gives the larger of its two neighbouring segments' times.
                    if (bestdelay > 1E30)
                    {
                        double wc = -1E32;
                        d2 = 0;
                        for (int i = 0; i <= Count - 3; i++)
                        {
                            H.AssignData(hole.GetEBSTimingCoords());
                            H.SubVector(coords[i]);
                            H.Z = 0;
                            double d1A = H.DotProduct(Segments[i]);
                            double d4A = Math.Abs(H.DotProduct(Normals[i]));
                            H.AssignData(hole.GetEBSTimingCoords());
                            H.SubVector(coords[i + 1]);
                            H.Z = 0;
                            double d1Ap1 = H.DotProduct(Segments[i + 1]);
                            double d4Ap1 = Math.Abs(H.DotProduct(Normals[i + 1]));
                            // The wedge test: the projection lies past the end of segment i and
                            // before the start of segment i+1.
                            if (d1A > SegLengs[i] - 0.001 && d1Ap1 < 0.001)
                            {
                                double d3 = d4A * _Data[i].Relief;
                                if (_UseProgressive && ProgRateNorm != 0)
                                    d3 += Math.Exp(Prograte * System.Math.Log(Math.Abs(d4A))) * _Data[i].Progress / ProgRateNorm;
                                double d5 = d1A * _Data[i].BurnRate + d2;
                                double d6 = d3 + d5;
                                if (d6 > wc) wc = d6;

                                d3 = d4Ap1 * _Data[i + 1].Relief;
                                if (_UseProgressive && ProgRateNorm != 0)
                                    d3 += Math.Exp(Prograte * System.Math.Log(Math.Abs(d4Ap1))) * _Data[i + 1].Progress / ProgRateNorm;
                                // The next segment's along-time is counted from segment i's start,
                                // adding SegLengs[i] at segment i's burn rate.
                                d5 = (d1Ap1 + SegLengs[i]) * _Data[i].BurnRate + d2;
                                d6 = d3 + d5;
                                if (d6 > wc) wc = d6;
                            }
                            d2 += SegLengs[i] * _Data[i].BurnRate;
                        }
                        // When no wedge matched, wc stays at -1e32, which the caller treats as
                        // having no valid time.
                        bestdelay = wc;
                    }
                }
                // The timing-line branch always gives a finite value; only the burn branch can
                // return one of ±1e32.
                return bestdelay;
            }

            // Delays of magnitude 1e30 or more are stored as -1e30; such holes end up set to auto
            // but given no time.
            for (int k = 0; k < holes.Count; k++)
            {
                SPHole hole = holes[k];

                bestdelay = BestDelay(hole);

                if (Math.Abs(bestdelay) < 1E30)
                {
                    bestdelays[k] = bestdelay;
                    if (bestdelay < mindelay)
                        mindelay = bestdelay;
                }
                else
                    bestdelays[k] = -1E30;
            }

            double firstTime = 1E32;
            // The earliest time is looked for among every EBS hole in this PolyOrder and polygon,
            // manual ones included, so skipping manual holes does not shift the time base.
            foreach (SPHole hole in ((SPBlast)Owner).Holes().OfType<SPHole>())
            {
                if (hole.ContainsEBS() && (PolyOrder == hole.PolyOrder))
                    if (Polygon == null || EVGeometricAlgor.Is2DPtInside(Polygon.CoordsList, hole.Coords, 0.000001))
                    {
                        double dTmp = BestDelay(hole);
                        if ((Math.Abs(dTmp) < 1E30) && (dTmp < firstTime))
                            firstTime = dTmp;
                    }
            }

            // Example: earliest raw 12, Offset 5 → shift 7, so a hole with raw 30 is given 23 and
            // the earliest hole 5.
            double mindelayfixed = firstTime - this.Offset;
            // The maximum delay allowed depends on the configured blaster model.
            double mdp = BlastContext.Context.SPDefaultValues.EBSMaxDelayTime(
                BlastContext.Context.SPDefaultValues.EBSBlasterModel);

            for (int k = 0; k < holes.Count; k++)
            {
                SPHole hole = holes[k];

                // The hole's loading MaxOffset counts toward the maximum check but is not added to
                // the programmed time.
                if ((bestdelays[k] - mindelayfixed + hole.Loading.MaxOffset) > mdp)
                    problems.Add(string.Format(StrResources.stMaxDelayExceeded1, (long)(BlastContext.Context.
                        SPDefaultValues.EBSMaxDelayTime(BlastContext.Context.SPDefaultValues.EBSBlasterModel)), hole.HoleID));
                else
                {
                    // A hole that passes the check is switched to auto for this horizon before its
                    // time is set.
                    hole.SetHorizonToAuto(Horizon);
                    // Times below -0.001 are not written; such holes stay set to auto with no new
                    // time.
                    if (bestdelays[k] - mindelayfixed > -0.001)
                        hole.SetHorizonProgramTime(bestdelays[k] - mindelayfixed, Horizon);
                }
            }

            // Flags timing and EBS timing objects as stale after the holes are programmed.
            InvalidateCalculations();
        }
        #endregion
        #region Implementation

        // advanced timing calculation...
        public List<T3DVector> TestCoords
        {
            // Returns the live vertex list, not a copy.
            get { return CoordsList; }
        }

        // new advanced trigonometric calculation...
        private void AdvCalculateTiming(List<string> problems, double tcl1, double tcl2, double tcp1, double tcp2, double startPoint, bool doubleEnd, bool doubleSide,
                double startTime, List<T3DVector> timingLine, List<SPHole> holes)
        {
            #region Multiple Line Burnline path

            #region Members

            // These lists, filled once per call, hold each segment's planar direction, midpoint,
            // length and distance from the line start.
            List<T3DVector> segments = new List<T3DVector>();
            List<T3DVector> segmentMidPoints = new List<T3DVector>();
            List<double> segmentLengths = new List<double>();
            List<double> segmentStartDist = new List<double>();
            List<double> phTime = new List<double>();
            double lineLength = 0;

            #endregion Members

            #region Determine whether left of line

            //Function to determine whether point is left or right of line defined by two points
            //The function returns positive if v1 is to the left of v2 and negative if it is the right
            bool isLeft(T3DVector v1, T3DVector v2)
            {
                // True when the 2D cross product v1×v2 is positive. Example: v1 = (0,-1), v2 =
                // (1,0) gives 1, so a point clockwise from the segment direction gives true and
                // callers make its away distance negative.
                double result = v1.X * v2.Y - v1.Y * v2.X;
                return result > 0;
            }

            #endregion Determine whether left of line

            #region Calculate time of holes

            //Calculate the time of each subpolyline
            for (int i = 0; i < timingLine.Count - 1; i++)
            {
                // Z is dropped, so lengths and directions are measured in plan.
                T3DVector Segment = timingLine[i + 1] - timingLine[i];
                Segment.Z = 0;
                segmentLengths.Add(Segment.Magnitude());
                segmentStartDist.Add(lineLength);
                lineLength += Segment.Magnitude();
                Segment.Normalize();
                segments.Add(Segment);
                // The midpoints are filled here but are not read again in this method.
                segmentMidPoints.Add(new T3DVector(timingLine[i]));
                segmentMidPoints[i] += timingLine[i + 1];
                segmentMidPoints[i].Scale(0.5);
            }

            //Record the first time which will be closest bit to start - typically top left
            double firstTime = Double.MaxValue;

            //This function calculates the time for one hole
            double CalcTime(BaseHole hole)
            {
                // Returned only when there are no segments: any pass through the loop returns when
                // it reaches segment 0.
                double noTime = Double.MaxValue;
                double tm;

                T3DVector segment, prevSegment;

                // Segments are checked from last to first; the first case that places the hole
                // decides its time, and otherwise the walk moves to the previous segment.
                double lAlong = 0;
                double lAway = 0;
                double lPrevAlong = 0;
                double lPrevAway = 0;

                //Work through each sub segment backwards
                for (int i = segments.Count - 1; i >= 0; i--)
                {
                    //Let v be vector from first timing point
                    segment = new T3DVector(hole.Coords);
                    // lAlong is the hole's distance along segment i from its start vertex and
                    // lAway its signed distance across it.
                    segment.SubVector(timingLine[i]);
                    segment.Z = 0;

                    //Calculate distance along segment and distance from, can be negative
                    lAlong = segment.DotProduct(segments[i]);
                    // The magnitude drops the side, so the sign is set by isLeft just after.
                    lAway = segment.CrossProduct(segments[i]).Magnitude();

                    //Sign of the cross product is negative if to right of line
                    if (isLeft(segment, segments[i])) lAway = -lAway;

                    //Get the time already calculated from another segment
                    tm = GetTime(lAlong, lAway, segmentStartDist[i]);

                    //If last segment give time
                    if (i == segments.Count - 1 && lAlong > segmentLengths[segments.Count - 1])
                        return tm;

                    //If first segment give time
                    if (i == 0)
                        return tm;

                    //Calculate distance along and away from previous segment
                    prevSegment = new T3DVector(hole.Coords);
                    prevSegment.SubVector(timingLine[i - 1]);
                    prevSegment.Z = 0;

                    //Calculate distance along segment and distance from, can be negative
                    lPrevAlong = prevSegment.DotProduct(segments[i - 1]);
                    lPrevAway = prevSegment.CrossProduct(segments[i - 1]).Magnitude();

                    //Sign of the cross product is negative if to right of line
                    if (isLeft(prevSegment, segments[i - 1])) lPrevAway = -lPrevAway;

                    // Past the previous segment's end and not before this segment's start, the
                    // hole belongs to this segment alone.
                    if (lAlong >= 0 && lPrevAlong > segmentLengths[i - 1])
                    {
                        tm = GetTime(lAlong, lAway, segmentStartDist[i]);
                        return tm;
                    }
                    else
                        if (lAlong > 0 && lPrevAlong <= segmentLengths[i - 1])
                        {
                            //In between vertices
                            //Calculate perpendicular
                            T3DVector perp = new T3DVector(segments[i].Y + segments[i - 1].Y, -segments[i].X - segments[i - 1].X, 0);

                            //Calculate direction of hole
                            if (!isLeft(segment, perp))
                            {
                                //Hole from previous segment
                                if (lAlong < 0) lAlong = 0;
                                // The vertex's bisector is the line at right angles to the sum of
                                // the two segment directions; holes on one side use this segment
                                // (along clamped at 0), the others use the previous segment
                                // (clamped to its length).
                                tm = GetTime(lAlong, lAway, segmentStartDist[i]);
                            }
                            else
                            {
                                //Hole from right
                                if (lPrevAlong > segmentLengths[i - 1]) lPrevAlong = segmentLengths[i - 1];
                                // The time is measured on the previous segment, using its own
                                // start distance.
                                tm = GetTime(lPrevAlong, lPrevAway, segmentStartDist[i - 1]);
                            }
                            return tm;
                        }
                        else
                            if (lAlong < 0 && lPrevAlong > segmentLengths[i - 1])
                            {
                                //In between vertices
                                //Calculate perpendicular
                                T3DVector perp = new T3DVector(segments[i].Y + segments[i - 1].Y, -segments[i].X - segments[i - 1].X, 0);

                                //Calculate direction of hole
                                if (!isLeft(segment, perp))
                                {
                                    //Hole from previous segment
                                    if (lAlong < 0) lAlong = 0;
                                    tm = GetTime(lAlong, lAway, segmentStartDist[i]);
                                }
                                else
                                {
                                    //Hole from right
                                    if (lPrevAlong > segmentLengths[i - 1]) lPrevAlong = segmentLengths[i - 1];
                                    tm = GetTime(lPrevAlong, lPrevAway, segmentStartDist[i - 1]);
                                }
                                return tm;
                            }
                }
                // Any hole with this time is reported as over the maximum, because MaxValue passes
                // any limit.
                return noTime;
            }

            // time = across × side factor + total along distance × along factor. Example: along
            // factors 5, Angle1 45° (factor 5), hole 10 along and 4 to the positive side → 4·5 +
            // 10·5 = 70.
            double GetTime(double distAlong, double distAway, double segStart)
            {
                // Start with the factors for after the start point and the positive side; the two
                // checks below switch to tcl2 or tcp2.
                double tcpA = tcl1;
                double tcpC = tcp1;

                // Distance from startPoint along the whole line; points before it use tcl2 and,
                // with doubleEnd, count that distance as positive.
                double distAlongTotalStart = distAlong + segStart - startPoint;
                if (distAlongTotalStart < 0)
                    tcpA = tcl2;

                // ProgramBlast passes doubleEnd false, so holes before the first vertex get a
                // negative along-time.
                if (doubleEnd) distAlongTotalStart = Math.Abs(distAlongTotalStart);

                // The negative (isLeft) side uses tcp2, from Angle2; doubleSide then makes the
                // distance positive so both sides add time.
                if (distAway < 0)
                    tcpC = tcp2;

                if (doubleSide) distAway = Math.Abs(distAway);

                // With an angle of 0 the tangent is 0, so the across distance adds nothing and
                // only the along distance counts.
                double aTime = distAway * tcpC + distAlongTotalStart * tcpA;

                // Every computed time also updates the shared firstTime minimum.
                if (aTime < firstTime)
                    firstTime = aTime;

                return aTime;
            }

            #endregion Calculate time of holes

            #region Get holding holes

            //Calculate the times for these holes
            List<double> bestdelays = new List<double>();

            //Calculate the time for relevant holes
            foreach (BaseHole hole in holes)
            {
                // Raw times are kept in the same order as holes for the programming loop below.
                double dTmp = CalcTime(hole);
                if (dTmp < firstTime) firstTime = dTmp;
                bestdelays.Add(dTmp);
            }

            //Find the earliest time of all the holes covered by this line
            double earliestTime = 1E32;
            // The earliest time comes from every EBS hole in this PolyOrder and polygon, so holes
            // left out of retiming still set the zero point.
            foreach (SPHole hole in ((SPBlast)Owner).Holes().OfType<SPHole>())
            {
                if (hole.ContainsEBS() && (PolyOrder == hole.PolyOrder))
                    if (Polygon == null || EVGeometricAlgor.Is2DPtInside(Polygon.CoordsList, hole.Coords, 0.000001))
                    {
                        double dTmp = CalcTime(hole);
                        if ((Math.Abs(dTmp) < 1E30) && (dTmp < earliestTime))
                            earliestTime = dTmp;
                    }
            }

            #endregion Get holding holes

            #region Adjust Times and program holes

            // Same shift as the plain path: the earliest covered hole ends up at Offset.
            double delayMinFix = earliestTime - this.Offset;

            // The maximum depends on the configured blaster model.
            double maxDelayAllowed = BlastContext.Context.SPDefaultValues.EBSMaxDelayTime(BlastContext.Context.
                                    SPDefaultValues.EBSBlasterModel);

            //Check for overtime delays or over maximum...
            for (int k1 = 0; k1 < holes.Count; k1++)
            {
                SPHole hole = holes[k1];

                // Loading MaxOffset counts only toward this check; the programmed time does not
                // include it.
                if ((bestdelays[k1] - delayMinFix + hole.Loading.MaxOffset) > maxDelayAllowed)
                    problems.Add(string.Format(StrResources.stMaxDelayExceeded1,
                        maxDelayAllowed, hole.HoleID));
                else
                {
                    // Passing holes switch to auto, and only times of -0.001 or more are written.
                    hole.SetHorizonToAuto(Horizon);
                    if (bestdelays[k1] - delayMinFix > -0.001)
                        hole.SetHorizonProgramTime(bestdelays[k1] - delayMinFix, Horizon);
                }
            }
            #endregion Adjust Times and program holes

            #endregion Multiple Line Burnline path
            // Marks timing as stale once all holes in the list are handled.
            InvalidateCalculations();
        }

        #endregion
        #region IEBSTimingObject Members

        /// <summary>
        /// The explicit interface member reads and writes the base PolyOrder, the value hole
        /// selection compares against.
        /// </summary>
        int IEBSTimingObject.PolyOrder
        {
            get { return base.PolyOrder; }
            set { base.PolyOrder = value; }
        }

        #endregion
    }
    #endregion
}
