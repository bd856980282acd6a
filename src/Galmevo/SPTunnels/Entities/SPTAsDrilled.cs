/*
 * Models a drilled hole as a start point (Coords) and a toe point, plus diameter, hole ID and a
 * drill-to-surface flag. SPTAsDrilledClass holds that record: static factories build it from two
 * surveyed pole points, and Transform/InvTransform return moved copies. SPTAsDrilled wraps one
 * record as a drawable entity with two grips (0 = Coords, 1 = ToePt), extents, status text, DXF
 * export, printing, XML persistence and undo-style copying through AssignData. The wrapper's
 * collection is found through its owner, either a blast's as-drilled list or a survey owner's
 * entity list.
 */
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.ViewObjects;
using QuateLio;
using Galmevo.WinForms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPTunnels.Entities
{
    [XSerializable()]
    public class SPTAsDrilledClass : IXmlSerializable
    {
        //private

        double _DrillDiameter = 0.0;
        /// <summary>
        /// Both vectors are created here so that AssignData, and the copy constructor that calls
        /// it, always has existing objects to copy into; AssignData never reassigns these fields.
        /// </summary>
        T3DVector _Coords = new T3DVector();
        T3DVector _ToePt = new T3DVector();
        string _HoleID = "";
        bool _DrillToSurface = false;

        #region Construction

        // Constructors
        public SPTAsDrilledClass() { }


        /// <summary>
        /// The first point becomes Coords and the second becomes ToePt; diameter, ID and flag keep
        /// their defaults (0, empty, false).
        /// </summary>
        public SPTAsDrilledClass(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            _Coords = new T3DVector(x1, y1, z1);
            _ToePt = new T3DVector(x2, y2, z2);
        }

        public SPTAsDrilledClass(T3DVector p1, T3DVector p2)
        {
            _Coords = new T3DVector(p1);
            _ToePt = new T3DVector(p2);
        }

        /// <summary>
        /// Works only because the field initializers have already created the two vectors. The 0
        /// passed as assignType has no effect, since this class's AssignData ignores it.
        /// </summary>
        public SPTAsDrilledClass(SPTAsDrilledClass asDrilled)
        {
            AssignData(asDrilled, 0);
        }

        #endregion

        #region Public Properties

        public T3DVector Coords
        {
            get { return _Coords; }
            set { _Coords = value; }
        }

        public T3DVector ToePt
        {
            get { return _ToePt; }
            set { _ToePt = value; }
        }

        public double DrillDiameter
        {
            set { _DrillDiameter = value; }
            get { return _DrillDiameter; }
        }

        public string HoleID
        {
            get { return _HoleID; }
            set { _HoleID = value; }
        }

        public bool DrillToSurface
        {
            get { return _DrillToSurface; }
            set { _DrillToSurface = value; }
        }

        /// <summary>
        /// Hole length for 2D view measured along its directional vector
        /// </summary>
        public double HoleLength
        {
            // Straight-line distance between the two points, so it stays correct for holes of any
            // inclination.
            get { return T3DVector.Distance3D(_Coords, _ToePt); }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Takes surveyed pole coordinates and generates an asDrilled entity
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="y1"></param>
        /// <param name="z1"></param>
        /// <param name="x2"></param>
        /// <param name="y2"></param>
        /// <param name="z2"></param>
        /// <param name="poleLength"></param>
        /// <returns></returns>
        public static SPTAsDrilledClass FromPoleSurvey(double x1, double y1, double z1, double x2, double y2, double z2, double poleLength)
        {
            // Builds the two points from raw components and forwards, which leaves DrillToSurface
            // false.
            return FromPoleSurvey(new T3DVector(x1, y1, z1), new T3DVector(x2, y2, z2), poleLength);
        }


        /// <summary>
        /// Takes surveyed pole position (p2) and direction (p1), and generates an asDrilled entity where hole
        /// is drilled poleLength along its directional trajectory
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="poleLength"></param>
        /// <returns></returns>
        public static SPTAsDrilledClass FromPoleSurvey(T3DVector p1, T3DVector p2, double poleLength)
        {
            // Same as the full overload with drillToSurface set to false.
            return FromPoleSurvey(p1, p2, poleLength, false);
        }


        /// <summary>
        /// Takes surveyed pole position (p2) and direction (p1), and generates an asDrilled entity where hole
        /// is drilled poleLength along its directional trajectory
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="poleLength"></param>
        /// <param name="drillToSurface"></param>
        /// <returns></returns>
        public static SPTAsDrilledClass FromPoleSurvey(T3DVector p1, T3DVector p2, double poleLength, bool drillToSurface)
        {
            // The record always starts at p2; only the toe depends on the pole length.
            SPTAsDrilledClass asDrilled = new SPTAsDrilledClass();
            asDrilled._Coords = new T3DVector(p2);

            double distP1P2 = p1.MagnOfDifference(p2);

            // Below 0.01 apart the pole gives no usable direction, and dividing by a near-zero
            // distance would blow up, so the hole gets zero length at p2.
            if (distP1P2 < .01)
            {
                asDrilled._ToePt = new T3DVector(p2);
            }
            else
            {
                // Generate hole with length equal to pole length in the direction
                // of the hole
                asDrilled._ToePt = new T3DVector(p1.X + poleLength * (p2.X - p1.X) / distP1P2,
                                p1.Y + poleLength * (p2.Y - p1.Y) / distP1P2,
                                p1.Z + poleLength * (p2.Z - p1.Z) / distP1P2);
            }

            asDrilled.DrillToSurface = drillToSurface;
            return asDrilled;
        }


        /// <summary>
        /// Variant that finds the toe where the pole direction meets an end plane instead of using
        /// a fixed length; the result is always flagged DrillToSurface.
        /// </summary>
        public static SPTAsDrilledClass FromPoleSurvey(T3DVector p1, T3DVector p2, T3DTransform transform, SPTEndPlane endPlane)
        {
            SPTAsDrilledClass asDrilled = new SPTAsDrilledClass();
            asDrilled._Coords = new T3DVector(p2);

            double distP1P2 = p1.MagnOfDifference(p2);
            // Same 0.01 cutoff as the length-based overload, giving a zero-length hole at p2.
            if (distP1P2 < .01)
            {
                asDrilled._ToePt = new T3DVector(p2);
            }
            else
            {
                // pSide is passed by reference for the intercept call, but its value is not used
                // afterwards.
                int pSide = 0;
                T3DVector toePt;

                // The surveyed points are taken into the transform's local frame with Invert
                // before intersecting, and a found toe is mapped back with Transform, so endPlane
                // works in local coordinates.
                PolarVector holeTraj = new PolarVector(transform.Invert(p1), transform.Invert(p2));
                // A return value of 0 is treated as a found intercept; any other value falls
                // through to the offset fallback.
                if (endPlane.FindLineIntercept(holeTraj, true, out toePt, ref pSide) == 0)
                {
                    asDrilled._ToePt = transform.Transform(toePt);
                }
                else
                {
                    // The fallback extends from p2 (not p1) by endPlane.ZOffset along the pole
                    // direction. Example: p1 = (0,0,0), p2 = (0,0,2), ZOffset 3 gives toe (0,0,5).
                    double zOffset = endPlane.ZOffset;
                    asDrilled._ToePt = new T3DVector(
                            p2.X + zOffset * (p2.X - p1.X) / distP1P2,
                            p2.Y + zOffset * (p2.Y - p1.Y) / distP1P2,
                            p2.Z + zOffset * (p2.Z - p1.Z) / distP1P2);
                }
            }

            asDrilled.DrillToSurface = true;
            return asDrilled;
        }
        /// <summary>
        /// Return a new entity with World Coordinates inverse transformed. Used after loading Survey data
        /// </summary>
        public SPTAsDrilledClass InvTransform(T3DTransform transform)
        {
            // The copy carries over diameter, ID and flag; only the two points are replaced, and
            // this instance's fields are not reassigned.
            SPTAsDrilledClass newEntity = new SPTAsDrilledClass(this);

            newEntity._Coords = transform.Invert(_Coords);
            newEntity._ToePt = transform.Invert(_ToePt);
            return newEntity;
        }

        /// <summary>
        /// Return a new entity with coordinates transformed. Used after local entities are generated from 
        /// Bench coordinate system.
        /// </summary>
        public SPTAsDrilledClass Transform(T3DTransform transform)
        {
            // Mirror of InvTransform using the forward transform; the two are meant to be used as
            // a pair between world and local frames.
            SPTAsDrilledClass newEntity = new SPTAsDrilledClass(this);

            newEntity._Coords = transform.Transform(_Coords);
            newEntity._ToePt = transform.Transform(_ToePt);
            return newEntity;
        }
        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; any other reader leaves xreader null and
            // the first read fails.
            XmlExtendedReader xreader = reader as XmlExtendedReader;

            // Element names and types must match those written by WriteXml.
            _Coords = (T3DVector)xreader.ReadObjectValue("Coords");
            _ToePt = (T3DVector)xreader.ReadObjectValue("ToePt");

            _DrillDiameter = xreader.ReadDouble("DrillDiameter");
            _HoleID = xreader.ReadString("HoleID");
            _DrillToSurface = xreader.ReadBool("DrillToSurface", _DrillToSurface);
        }

        public void WriteXml(XmlWriter writer)
        {
            // The writer must be an XmlExtendedWriter; the element names here are the ones ReadXml
            // looks up.
            XmlExtendedWriter xwriter = writer as XmlExtendedWriter;

            xwriter.WriteValue("Coords", _Coords);
            xwriter.WriteValue("ToePt", _ToePt);

            xwriter.WriteValue("DrillDiameter", _DrillDiameter);
            xwriter.WriteValue("HoleID", _HoleID);
            xwriter.WriteValue("DrillToSurface", _DrillToSurface);
        }


        /// <summary>
        /// Throws ArgumentException for null or any other type. The two points are copied through
        /// the vectors' own AssignData rather than by replacing the fields. assignType is not used.
        /// </summary>
        public void AssignData(Object anObj, UndoManager.AssignDataType assignType)
        {
            SPTAsDrilledClass anAsDrill = anObj as SPTAsDrilledClass;
            if (anAsDrill == null)
                throw new ArgumentException("Attempted AssignData from non SPTAsDrilledClass object");

            _Coords.AssignData(anAsDrill._Coords);
            _ToePt.AssignData(anAsDrill._ToePt);

            _DrillDiameter = anAsDrill._DrillDiameter;
            _HoleID = anAsDrill._HoleID;
            _DrillToSurface = anAsDrill._DrillToSurface;
        }

        /// <summary>
        /// Fills a fresh instance through AssignData, so clone and copy constructor share one
        /// copying path.
        /// </summary>
        public Object Clone()
        {
            SPTAsDrilledClass aClone = new SPTAsDrilledClass();
            aClone.AssignData(this, 0);

            return (aClone);
        }
        #endregion
    }


    /// <summary>
    /// Entity wrapper around one SPTAsDrilledClass. The Coords, ToePt, DrillDiameter and HoleID
    /// getters tolerate a missing record and return null, 0 or empty instead; the drawing, grip,
    /// move and export members use _AsDrilled directly and expect it to be set.
    /// </summary>
    [XSerializable()]
    public class SPTAsDrilled : BaseEntity, IAsDrilled
    {
        #region Private Data
        SPTAsDrilledClass _AsDrilled;
        /// <summary>
        /// Not written by WriteXml here, nor copied by this class's AssignData.
        /// </summary>
        private bool _Existing;
        #endregion
        #region Public Functions
        public SPTAsDrilled() { }

        public SPTAsDrilled(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            _AsDrilled = new SPTAsDrilledClass(x1, y1, z1, x2, y2, z2);
        }

        public SPTAsDrilled(T3DVector p1, T3DVector p2)
        {
            _AsDrilled = new SPTAsDrilledClass(p1, p2);
        }

        /// <summary>
        /// Stores the given record itself, so the caller and this entity share and edit the same
        /// object.
        /// </summary>
        public SPTAsDrilled(SPTAsDrilledClass asDrilled)
        {
            _AsDrilled = asDrilled;
        }

        public bool Existing
        {
            set { _Existing = value; }
            get { return _Existing; }
        }

        public SPTAsDrilledClass AsDrilled { get { return _AsDrilled; } }

        public T3DVector Coords
        {
            get { return _AsDrilled?.Coords; }
        }

        public T3DVector ToePt
        {
            get { return _AsDrilled?.ToePt; }
        }

        public double DrillDiameter
        {
            get { return _AsDrilled?.DrillDiameter ?? 0d; }
        }

        /// <summary>
        /// Returns the same vector as Coords.
        /// </summary>
        public T3DVector AsDrilledCoords
        {
            get { return _AsDrilled?.Coords; }
        }

        public T3DVector AsDrilledToePt
        {
            get { return _AsDrilled?.ToePt; }
        }

        public string HoleID
        {
            get { return _AsDrilled?.HoleID ?? string.Empty; }
            // When there is no record, the assignment is silently dropped.
            set { if (_AsDrilled != null) _AsDrilled.HoleID = value; }
        }
        #endregion

        #region Implementation of Abstract Functions

        /// <summary>
        /// An SPTBlast owner is checked first and supplies its as-drilled list; an
        /// AsDrilledEntityOwner supplies its survey entities; any other owner gives null.
        /// </summary>
        protected override IList GetCollection()
        {
            SPTBlast theBlast = Owner as SPTBlast;
            if (theBlast != null)
                return theBlast.AsDrilled;

            AsDrilledEntityOwner owner = Owner as AsDrilledEntityOwner;
            if (owner != null)
                return owner.SurveyEntities;

            return null;
        }
        #endregion

        #region Reimplemented Virtual Functions

        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Only the OpenGL view gets a view object; other views show nothing for this entity.
            if (viewer is EVOpenGLControl)
                return new SPTAsDrilledViewObj(this, viewer);
            return null;
        }

        public override void GetExtents(T3DRectPrism extents)
        {
            extents.Include(_AsDrilled.Coords);
            extents.Include(_AsDrilled.ToePt);
        }

        public override T3DVector GetOrigin()
        {
            return new T3DVector(_AsDrilled.Coords);
        }

        /// <summary>
        /// The base class is moved first, then both points are transformed through ApplyTransform
        /// on the existing vectors, and the entity is flagged as moved.
        /// </summary>
        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
            aMoveTrans.ApplyTransform(_AsDrilled.Coords);
            aMoveTrans.ApplyTransform(_AsDrilled.ToePt);
            MovedFlag = true;
        }

        public override IEnumerable<T3DVector> Grips()
        {
            yield return _AsDrilled.Coords;
            yield return _AsDrilled.ToePt;
        }

        /// <summary>
        /// Index 0 gives Coords; every other index, including out-of-range ones, gives ToePt.
        /// </summary>
        public override T3DVector GetGrip(int grip)
        {
            if (grip == 0) return _AsDrilled.Coords;
            return _AsDrilled.ToePt;
        }

        public override int GripCount()
        {
            return 2;
        }

        /// <summary>
        /// A negative grip moves the whole hole, 0 moves only Coords and 1 moves only ToePt.
        /// Example: grip -1 with offset (1,0,0) shifts both ends by 1 in X. Any other index moves
        /// nothing, but AfterMove still runs.
        /// </summary>
        public override void Move(T3DVector offset, int grip)
        {
            base.Move(offset, grip);
            if (grip < 0)
            {
                _AsDrilled.Coords.AddVector(offset);
                _AsDrilled.ToePt.AddVector(offset);
            }
            else if (grip == 0)
                _AsDrilled.Coords.AddVector(offset);
            else if (grip == 1)
                _AsDrilled.ToePt.AddVector(offset);
            AfterMove();
        }

        public override void AddInformation(List<string> info, int grip)
        {
            base.AddInformation(info, grip);
            info.Add(string.Format(strResources.stHoleInfo1, _AsDrilled.HoleID));
            info.Add(string.Format(strResources.stHoleInfo2, 
                UIEditControlsMgr.ShowCoords(null, _AsDrilled.Coords.X, _AsDrilled.Coords.Y, _AsDrilled.Coords.Z),
                UIEditControlsMgr.ShowCoords(null, _AsDrilled.ToePt.X, _AsDrilled.ToePt.Y, _AsDrilled.ToePt.Z)));

            // Metric diameters are shown with no decimals, others with two.
            string formatStr = (UnitsMgr.IsMetric) ? "f0" : "f2";
            info.Add(string.Format(strResources.stHoleInfo3, 
                UnitsMgr.DisplayStrWithUnits(_AsDrilled.DrillDiameter, UnitType.Diameter, formatStr)));
        }

        public override string GetStatusString()
        {
            return string.Format(strResources.stHoleInfo1, _AsDrilled.HoleID) + ": " +
                string.Format(strResources.stHoleInfo2, 
                    UIEditControlsMgr.ShowCoords(null, _AsDrilled.Coords.X, _AsDrilled.Coords.Y, _AsDrilled.Coords.Z),
                    UIEditControlsMgr.ShowCoords(null, _AsDrilled.ToePt.X, _AsDrilled.ToePt.Y, _AsDrilled.ToePt.Z));
        }

        /// <summary>
        /// Writes a DXF POLYLINE: flag 70 = 8 marks a 3D polyline, 66 = 1 says vertices follow,
        /// each VERTEX has flag 32 (3D polyline vertex), and SEQEND ends the sequence. Coordinates
        /// are converted to display length units and written with three decimals.
        /// </summary>
        public override bool WriteDXF(StringBuilder sb, int bestColor)
        {
            EVDxfHelper.WriteGroup(sb, 0, "POLYLINE");
            EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));   // Layer name
            EVDxfHelper.WriteGroup(sb, 70, "8");
            EVDxfHelper.WriteGroup(sb, 66, "1");

            EVDxfHelper.WriteGroup(sb, 0, "VERTEX");
            EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
            EVDxfHelper.WriteGroup(sb, 10, UnitsMgr.Convert(Coords.X, UnitType.Length).ToString("f3"));
            EVDxfHelper.WriteGroup(sb, 20, UnitsMgr.Convert(Coords.Y, UnitType.Length).ToString("f3"));
            EVDxfHelper.WriteGroup(sb, 30, UnitsMgr.Convert(Coords.Z, UnitType.Length).ToString("f3"));
            EVDxfHelper.WriteGroup(sb, 70, "32");

            EVDxfHelper.WriteGroup(sb, 0, "VERTEX");
            EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
            EVDxfHelper.WriteGroup(sb, 10, UnitsMgr.Convert(ToePt.X, UnitType.Length).ToString("f3"));
            EVDxfHelper.WriteGroup(sb, 20, UnitsMgr.Convert(ToePt.Y, UnitType.Length).ToString("f3"));
            EVDxfHelper.WriteGroup(sb, 30, UnitsMgr.Convert(ToePt.Z, UnitType.Length).ToString("f3"));
            EVDxfHelper.WriteGroup(sb, 70, "32");

            EVDxfHelper.WriteGroup(sb, 0, "SEQEND");

            return true;
        }

        #endregion

        /// <summary>
        /// World-space output: both points are passed through the given transform before being
        /// added.
        /// </summary>
        public PolylineClass ToWorldPolyline(ILayer layer, T3DTransform transform)
        {
            PolylineClass aPoly = new PolylineClass(PolylineClassType.Polyline, layer);
            aPoly.CoordsList.Add(transform.Transform(Coords));
            aPoly.CoordsList.Add(transform.Transform(ToePt));

            return (aPoly);
        }

        /// <summary>
        /// Local-space output: the two point objects are added as they are, without a transform.
        /// </summary>
        public PolylineClass ToLocalPolyline(ILayer layer)
        {
            PolylineClass aPoly = new PolylineClass(PolylineClassType.Polyline, layer);
            aPoly.CoordsList.Add(Coords);
            aPoly.CoordsList.Add(ToePt);

            return (aPoly);
        }

        #region Public Functions

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            int numberOfsides = EVOpenGLControl.NUM_CIRCLE_SEGMENTS;
            // 2.5 mm converted to display units, used as the radius of the printed hole circles.
            float printScale = DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(2.5f, GraphicsUnit.Millimeter, GraphicsUnit.Display);
            Color worldColor = viewport.CheckPrintColor(_Layer.LayerColor);

            // now setup the pens
            using (Pen layer_pen = EVOpenGLControl.CustomDashPen(worldColor, (float)_Layer.LineWeight, BaseLayer.LayerLineStyle.Solid))
            {
                Point p1 = viewport.WorldToRect(_AsDrilled.Coords, rect);
                Point p2 = viewport.WorldToRect(_AsDrilled.ToePt, rect);
                // The circle at the start point; width and height are the diameter plus one unit.
                gr.DrawEllipse(layer_pen, p1.X - printScale, p1.Y - printScale, (2f * printScale) + 1, (2f * printScale) + 1);

                List<PointF> linePoints = new List<PointF>();
                // For each of numberOfsides + 1 angles from 0 to 2π, a point on a circle around
                // the start and the matching point around the toe are added in turn. The single
                // DrawLines call then zigzags between the two circles, filling the band between
                // hole start and toe with lines. Example: 36 sides give 74 points.
                for (int s = 0; s <= numberOfsides; s++)
                {
                    double angle = (s * (2 * Math.PI)) / numberOfsides;
                    linePoints.Add(new PointF(p1.X + printScale * (float)Math.Cos(angle), p1.Y + printScale * (float)Math.Sin(angle)));
                    linePoints.Add(new PointF(p2.X + printScale * (float)Math.Cos(angle), p2.Y + printScale * (float)Math.Sin(angle)));
                }
                gr.DrawLines(layer_pen, linePoints.ToArray());
            }
        }


        #endregion

        #region Serialisation
        public override void ReadXml(XmlReader reader)
        {
            // Base data is read first, in the same order WriteXml writes it.
            base.ReadXml(reader);

            XmlExtendedReader xreader = reader as XmlExtendedReader;
            // Replaces the record with a newly read object, so references held to the old record
            // no longer follow this entity.
            _AsDrilled = (SPTAsDrilledClass)xreader.ReadObjectValue("AsDrilled");
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            XmlExtendedWriter xwriter = writer as XmlExtendedWriter;
            xwriter.WriteValue("AsDrilled", _AsDrilled);
        }
        #endregion

        #region Implementation of ICloneable

        public override void AssignData(Object anObj, UndoManager.AssignDataType assignType)
        {
            // The base data is copied before the type check, so a wrong source type throws only
            // after the base has been assigned.
            base.AssignData(anObj, assignType);
            SPTAsDrilled aBase = anObj as SPTAsDrilled;
            if (aBase == null)
                throw new ArgumentException("Attempted AssignData from non SPTAsDrilled object");
            // A source without a record clears this one too.
            if (aBase._AsDrilled == null)
            {
                _AsDrilled = null;
                return;
            }
            // Without a record of its own, this entity gets a separate copy. Otherwise the
            // existing record is updated in place, so anyone holding it sees the new values.
            if (_AsDrilled == null)
                _AsDrilled = new SPTAsDrilledClass(aBase._AsDrilled);
            else
                _AsDrilled.AssignData(aBase._AsDrilled, assignType);
        }

        /// <summary>
        /// Built through AssignData with the Clone type, so the clone gets its own copy of the
        /// record.
        /// </summary>
        public override Object Clone()
        {
            SPTAsDrilled aClone = new SPTAsDrilled();
            aClone.AssignData(this, UndoManager.AssignDataType.Clone);
            return (aClone);
        }
        #endregion
    }
}
