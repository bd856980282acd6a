using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using OpenTK;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Represents a Circle type EVData system
    /// </summary>
    [XSerializable]
    public class CircleClass : BaseEntity, ICoordinate, ICoordinateList
    {
        /// <summary>
        /// Upper bound on radius; it is public and not read anywhere in this class, so nothing here
        /// clamps Radius to it.
        /// </summary>
        public static double MAX_RADIUS = 10000.0;
        /// <summary>
        /// One full turn in radians. The default end angle and the arc fraction in NumberVertices
        /// both measure against it.
        /// </summary>
        private const double DEF_END_ANGLE = 2 * Math.PI;

        private T3DVector _Coords = new T3DVector();

        private double _StartAngle;
        private double _EndAngle = DEF_END_ANGLE;
        /// <summary>
        /// True for full circles. Only the arc constructor clears it in code; it is otherwise
        /// carried through XML and AssignData.
        /// </summary>
        private bool _IsComplete = true;

        private T3DVector _Normal = new T3DVector(0.0, 0.0, 1.0);
        private double _Radius = 5.0;
        private bool _CentreCross = true;
        private bool _SmallMode;

        /// <summary>
        /// Circumference points rebuilt by UpdateGripLocations. VertexCount, GetVertex, Grips and
        /// printing all read this cache, so any change to centre, radius, normal or angles must be
        /// followed by a rebuild.
        /// </summary>
        private List<T3DVector> _StoredGrips = new List<T3DVector>();

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public CircleClass() { }
        /// <summary>
        /// Constructor using location
        /// </summary>
        /// <param name="aPt">Centre point for circle</param>
        public CircleClass(T3DVector aPt)
        {
            _Coords.AssignData(aPt);
        }
        /// <summary>
        /// Constructor using location and layer, set as tmpoary pseudo invalid constructor
        /// </summary>
        /// <param name="aPt">Centre point for circle</param>
        /// <param name="alayer">Associated layer</param>
        public CircleClass(T3DVector aPt, ILayer alayer)
        {
            _Coords.AssignData(aPt);
            Layer = alayer;
        }
        /// <summary>
        /// Direct constructor
        /// </summary>
        /// <param name="aPt">Centre point</param>
        /// <param name="normal">Normal vector for plane</param>
        /// <param name="radius">Radius of circle</param>
        /// <param name="alayer">Associated layer </param>
        public CircleClass(T3DVector aPt, T3DVector normal, double radius, ILayer alayer)
        {
            _Coords.AssignData(aPt);
            _Normal.AssignData(normal);
            // The normal is used as a rotation axis and to place the start point, so it is kept at
            // unit length.
            _Normal.Normalize();
            _Radius = radius;
            Layer = alayer;
            UpdateGripLocations();
        }
        /// <summary>
        /// Direct constructopr with refinement
        /// </summary>
        /// <param name="aPt">Centre point</param>
        /// <param name="normal">Normal vector for plane</param>
        /// <param name="radius">Radius of circle</param>
        /// <param name="alayer">Associated Layer</param>
        /// <param name="fineMode">Refined mode</param>
        public CircleClass(T3DVector aPt, T3DVector normal, double radius, ILayer alayer, bool fineMode)
        {
            _Coords.AssignData(aPt);
            _Normal.AssignData(normal);
            _Normal.Normalize();
            _Radius = radius;
            Layer = alayer;
            _SmallMode = fineMode;
            UpdateGripLocations();
        }
        /// <summary>
        /// Arc constructor
        /// </summary>
        /// <param name="aPt">Centre point</param>
        /// <param name="normal">Normal vector for plane</param>
        /// <param name="radius">Radius of circle</param>
        /// <param name="alayer">Associated Layer</param>
        /// <param name="startangle">Start angle in radians</param>
        /// <param name="endangle">End angle in radians</param>
        public CircleClass(T3DVector aPt, T3DVector normal, double radius, ILayer alayer, double startangle, double endangle)
        {
            _Coords.AssignData(aPt);
            _Normal.AssignData(normal);
            _Normal.Normalize();
            _Radius = radius;
            Layer = alayer;
            _StartAngle = startangle;
            _EndAngle = endangle;
            _IsComplete = false;
            UpdateGripLocations();
        }

        #endregion
        #region Properties

        public T3DVector Coords
        {
            get { return _Coords; }
            // Takes the caller's vector by reference. Later changes made through that reference do
            // not rebuild the grips until UpdateLocation is called.
            set { _Coords = value; UpdateGripLocations(); }
        }

        public T3DVector Normal { get { return _Normal; } }

        public double Radius
        {
            get { return _Radius; }
            set { _Radius = value; UpdateGripLocations(); }
        }

        public double StartAngle { get { return _StartAngle; } set { _StartAngle = value; UpdateGripLocations(); } }

        public double EndAngle { get { return _EndAngle; } set { _EndAngle = value; UpdateGripLocations(); } }

        public bool IsComplete { get { return _IsComplete; } }

        public bool CentreCross { get { return _CentreCross; } set { _CentreCross = value; } }

        public List<T3DVector> CoordsList { get { return _StoredGrips; } }

        #endregion

        #region Interface Implementations

        public override void GetExtents(T3DRectPrism extents)
        {
            // Along each axis the circle reaches out by the radius times the sine of the angle
            // between that axis and the normal, so the box spans the plane of the circle.
            T3DVector radiusVec = new T3DVector(Math.Sqrt(Math.Max(0.0, 1.0 - (_Normal.X * _Normal.X))), Math.Sqrt(Math.Max(0.0, 1.0 - (_Normal.Y * _Normal.Y))), Math.Sqrt(Math.Max(0.0, 1.0 - (_Normal.Z * _Normal.Z))));
            radiusVec.Scale(_Radius);
            extents.Include(T3DVector.Add(_Coords, radiusVec));
            extents.Include(T3DVector.Subtract(_Coords, radiusVec));
        }

        #region ICoordinateList Members
        /// <summary>
        /// Number of points on circle
        /// </summary>
        public int VertexCount { get { return _StoredGrips.Count; } }

        /// <summary>
        /// Gets one of the points
        /// </summary>
        /// <param name="i">Index of vertex</param>
        /// <returns>Coordinate</returns>
        public T3DVector GetVertex(int i)
        {
            return _StoredGrips[i];            // get the stored vertex rather than generating on the fly
        }

        // set coords from location
        public void UpdateLocation()
        {
            UpdateGripLocations();
        }

        #endregion

        /// <summary>
        /// The number of points (both render points for circle, and gripping points on the 
        /// circumference). Proportional to the radius and the part of a full circle covered,
        /// with a minimum of 20 points for a full circle, to a maximum of
        /// 200; in SmallMode the count is increased by a factor of 40 (minimum 40 for a full circle).
        /// </summary>
        /// <returns></returns>
        public int NumberVertices()
        {
            // When start equals end, the whole circle is used. With the defaults (0 and 2π) the
            // fraction works out to 1 as well.
            double _Partswanted = 1;
            if (_StartAngle != _EndAngle)
            {
                // The fraction of a full turn covered. For example, 0 to π/2 gives 0.25.
                _Partswanted = Math.Abs(_EndAngle - _StartAngle) / DEF_END_ANGLE;
            }

            // About one point per unit of radius, or forty in SmallMode. For example, radius 50 on
            // a quarter arc gives 12.5, which rounds to 12. The minimum is 20 × 0.25 = 5, so the
            // result is 12.
            int tmpRes = _SmallMode ? Convert.ToInt32(Radius * 40 * _Partswanted) : Convert.ToInt32(Radius * _Partswanted);
            int minRes = _SmallMode ? Convert.ToInt32(40 * _Partswanted) : Convert.ToInt32(20 * _Partswanted);

            tmpRes = Math.Max(tmpRes, minRes);  /* no less than 20 points in whole */
            // A cap of 200 applies in every mode, so SmallMode hits it once Radius × 40 × fraction
            // exceeds 200.
            tmpRes = Math.Min(tmpRes, 200);     /* no more than 200 points */
            return tmpRes;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Calculates the grip locations from the center, normal and radius and start and end angles
        /// </summary>  
        private void UpdateGripLocations()
        {
            /* start with point on x,y plane normal to normal test */
            double magSqrt;
            T3DVector ptOut;
            // Picks whichever plane (XY or XZ) the normal has more weight in, which avoids
            // dividing by a near-zero magnitude. The resulting vector lies in that plane and is
            // perpendicular to the normal.
            if (((_Normal.X * _Normal.X) + (_Normal.Z * _Normal.Z)) < (_Normal.X * _Normal.X) + (_Normal.Y * _Normal.Y))
            {
                magSqrt = Math.Sqrt((_Normal.X * _Normal.X) + (_Normal.Y * _Normal.Y));
                ptOut = new T3DVector(_Normal.Y / magSqrt, -_Normal.X / magSqrt, 0.0);
            }
            else
            {
                magSqrt = Math.Sqrt((_Normal.X * _Normal.X) + (_Normal.Z * _Normal.Z));
                ptOut = new T3DVector(_Normal.Z / magSqrt, 0.0, -_Normal.X / magSqrt);
            }
            ptOut.Scale(_Radius);

            int resolution = NumberVertices();

            double startAngle = _StartAngle;
            double endAngle    = _EndAngle;
            // An arc that wraps past zero (start > end) is handled by extending the end by a full
            // turn, so the sweep always runs positive.
            if (_StartAngle > _EndAngle)
            {
                endAngle = _EndAngle + DEF_END_ANGLE;
            }
            _StoredGrips.Clear();     // clear and rebuild each time.
            // A full circle divides by resolution so it does not repeat its first point; an arc
            // divides by one step fewer so its last point lands on the end angle.
            int steps = _IsComplete ? resolution : Math.Max(1, resolution - 1);
            for (int i = 0; i < resolution; i++)
            {
                double angle = startAngle + (i * (endAngle - startAngle) / steps);
                Vector4 listPt = new Vector4((float)ptOut.X, (float)ptOut.Y, (float)ptOut.Z, 0);
                // The angle is given in radians about the normal and converted to float, so points
                // carry single-precision error.
                Matrix4 N = Matrix4.CreateFromAxisAngle(new Vector3((float)_Normal.X, (float)_Normal.Y, (float)_Normal.Z), (float)angle);
                Vector4 radiusPt = Vector4.Transform(listPt, N);
                _StoredGrips.Add(new T3DVector(radiusPt.X + _Coords.X, radiusPt.Y + _Coords.Y, radiusPt.Z + _Coords.Z));
            }
        }
        #endregion

        #region BaseEntity implementations

        public override object Clone()
        {
            CircleClass cc = new CircleClass();
            cc.AssignData(this);
            return cc;
        }

        public override void ReadXml(XmlReader reader)
        {
            // dummy values assumed already set but or readXml will override
            base.ReadXml(reader);
            // The reader must be an XmlExtendedReader. Any other reader makes mReader null, and
            // the next line throws.
            XmlExtendedReader mReader = reader as XmlExtendedReader;
            _Coords = (T3DVector)mReader.ReadObjectValue("Coords");
            _Normal = (T3DVector)mReader.ReadObjectValue("Normal");
            _Radius = mReader.ReadDouble("Radius");
            _CentreCross = mReader.ReadBool("CentreCross", _CentreCross);
            _SmallMode = mReader.ReadBool("SmallMode", false);
            _StartAngle = mReader.ReadDouble("StartAngle", _StartAngle);
            _EndAngle = mReader.ReadDouble("EndAngle", _EndAngle);
            _IsComplete = mReader.ReadBool("IsComplete", _IsComplete);
            // Grips are not stored in the XML, so they are rebuilt from the loaded fields.
            UpdateGripLocations();
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter mWriter = writer as XmlExtendedWriter;
            mWriter.WriteValue("Coords", _Coords);
            mWriter.WriteValue("Normal", _Normal);
            mWriter.WriteValue("Radius", _Radius);
            mWriter.WriteValue("CentreCross", _CentreCross);
            mWriter.WriteValue("SmallMode", _SmallMode);
            mWriter.WriteValue("StartAngle", _StartAngle);
            mWriter.WriteValue("EndAngle", _EndAngle);
            mWriter.WriteValue("IsComplete", _IsComplete);
        }

        public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            if (!(anObj is CircleClass aCircle))
            {
                throw new ArgumentException("Attempted AssignData from non CircleClass object");
            }
            base.AssignData(anObj, assignType);
            // The vectors are cloned so the copy never shares centre or normal with its source.
            _Coords = (T3DVector)aCircle._Coords.Clone();
            _Normal = (T3DVector)aCircle._Normal.Clone();
            _Radius = aCircle._Radius;
            _CentreCross = aCircle._CentreCross;
            _SmallMode = aCircle._SmallMode;
            _StartAngle = aCircle._StartAngle;
            _EndAngle = aCircle._EndAngle;
            _IsComplete = aCircle._IsComplete;
            UpdateGripLocations();
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return viewer is EVOpenGLControl ? new EVCircleViewObj(this, viewer) : (IViewObject)null;
        }
        /// <summary>
        /// Get reference point for drawing and editing
        /// </summary>
        /// <returns></returns>
        public override T3DVector GetOrigin()
        {
            return new T3DVector(Coords);
        }
        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
            _Radius *= scale;
            // Only arcs are rotated. A full circle (start 0, end 2π within 0.001) keeps its
            // angles, since rotating it makes no visible change.
            if (_StartAngle != 0.0 || Math.Abs(_EndAngle - DEF_END_ANGLE) >= 0.001)
            {
                _StartAngle += angle;
                _EndAngle += angle;
            }
            aMoveTrans.ApplyTransform(_Coords);
            // Only the rotation part is applied to the normal, so the move does not shift a
            // direction vector.
            rotate.ApplyTransform(_Normal);
            UpdateGripLocations();
            MovedFlag = true;
        }
        /// <summary>
        /// Row where first element is center grip, then circumferance grips
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<T3DVector> Grips()
        {
            yield return _Coords;
            // The count is read from _StoredGrips, so the loop stays within the cache.
            int numberVertices = _StoredGrips.Count;
            for (int i = 0; i < numberVertices; i++)
            {
                T3DVector coordAsPoint = _StoredGrips[i];
                yield return coordAsPoint;
            }
        }

        public override T3DVector GetGrip(int grip)     // grip 0 is the base coords
        {
            // Grip 0 is the centre, and grip n is circumference point n − 1.
            return grip == 0 ? _Coords : _StoredGrips[grip - 1];
        }

        public override int GripCount()  // grip 0 center, grips 1-
        {
            // Only the centre is reported as a grip here, even though Grips yields every
            // circumference point.
            return 1;  // number of extra select points 
        }
        public int SelectCount()      // used only in view culling, should be number results rendered
        {
            return NumberVertices() + 1;
        }
        public override void Move(T3DVector offset, int grip)
        {
            base.Move(offset, grip);
            _Coords.AddVector(offset);
            UpdateGripLocations();
            AfterMove();
        }
        public override string GetStatusString()
        {
            return Properties.strResources.st3DCircle;
        }
        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(Properties.strResources.st3DCircle + " " + WinForms.UIEditControlsMgr.ShowCoords(null, Coords.X, Coords.Y, Coords.Z));
            info.Add(WinForms.UIEditControlsMgr.ShowMeasure(Properties.strResources.stRadius, _Radius));
            base.AddInformation(info, grip);
        }
        public override string CopyText()
        {
            return String.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3:f2}\t{4}\t{5}", 
                _Coords.X, _Coords.Y, _Coords.Z, _Radius, Properties.strResources.st3DCircle, Layer.Name);
        }
        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return Forms.frmEditCircleDlg.Execute(Calnoza.WinForms.AppUtils.MainForm, Owner, group);
        }

        /// <summary>
        /// Specific render for this class for printing, or screen            
        /// </summary>
        /// <param name="gr"></param>
        /// <param name="rect"></param>
        /// <param name="viewport"></param>
        /// <param name="screenPrint"></param>
        public override void PrintRender(System.Drawing.Graphics gr, System.Drawing.Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            System.Drawing.Color drawingColor = GetColor(viewport.BlackAndWhite, viewport.UseLayerColor);

            using (System.Drawing.Pen pen = new System.Drawing.Pen(drawingColor))
            {
                pen.DashStyle = EVOpenGLControl.DashStyleFromLayerLineStyle(_Layer.LineStyle);
                pen.Width = (float)_Layer.LineWeight;
                System.Drawing.Point startPt;
                System.Drawing.Point endPt;

                // The first vertex is kept so the outline can be closed back to it after the loop.
                if (VertexCount > 0)
                {
                    T3DVector vertex = new T3DVector(GetVertex(0));
                    endPt = viewport.WorldToRect(vertex, rect);
                    for (int i = 1; i < VertexCount; i++)
                    {
                        vertex.AssignData(GetVertex(i));
                        startPt = viewport.WorldToRect(vertex, rect);
                        gr.DrawLine(pen, endPt.X, endPt.Y, startPt.X, startPt.Y);
                        endPt = startPt;
                    }
                    // A complete circle joins its last point back to the first; an arc stays open.
                    if (_IsComplete)
                    {
                        startPt = viewport.WorldToRect(GetVertex(0), rect);
                        gr.DrawLine(pen, endPt.X, endPt.Y, startPt.X, startPt.Y);
                    }
                }

                if (_CentreCross)
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    startPt = viewport.WorldToRect(_Coords, rect);
                    // The centre cross is fixed at five device units each way and is drawn solid,
                    // whatever the layer line style.
                    gr.DrawLine(pen, startPt.X - 5, startPt.Y, startPt.X + 5, startPt.Y);
                    gr.DrawLine(pen, startPt.X, startPt.Y - 5, startPt.X, startPt.Y + 5);
                }
            }
        }
        /// <summary>
        /// Used for calculating size of undo data - how bit a circle to store.    
        /// </summary>
        /// <returns></returns>
        public override int UndoSize()
        {
            return VertexCount;
        }

        public override bool WriteDXF(StringBuilder sb, int bestColor)
        {
            // This uses the same full-circle test as TransformMove. Anything else is exported as
            // an arc with its current angles.
            if (StartAngle == 0.0 && Math.Abs(EndAngle - DEF_END_ANGLE) < 0.001)
            {
                Classes.EVDxfHelper.WriteDxfCircle(sb, Layer.Name, bestColor, Coords, Radius, Normal.Normalized());
            }
            else
            {
                Classes.EVDxfHelper.WriteDxfArc(sb, Layer.Name, bestColor, Coords, Radius, StartAngle, EndAngle, Normal.Normalized());
            }
            return true;
        }
        #endregion
    }
}
