using System;
using System.Drawing;
using System.Collections.Generic;
using QuateLio;
using System.Xml.Serialization;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.ViewObjects;
using static QuateLio.UndoManager;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.Classes;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using static Galmevo.SPTunnels.Classes.SPTHorseshoeCalc;
using System.Collections;
using System.Linq;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.SPTunnels.Entities
{
    [XSerializable()]
    public class TunnelProfileObject : BaseEntity, IXmlSerializable, ICoordinateList
    {
        /// <summary>
        /// Number of points used for circular outlines.
        /// </summary>
        protected const int CIRCLE_POINTS = 20;

        public enum ProfileTypeEnum
        {
            None, Square, Ellipse, HalfRound, Horseshoe, Custom, ArchRoof, HorseshoeCurve
        }

        protected ProfileTypeEnum _ProfileType = ProfileTypeEnum.None;

        protected List<T3DVector> _Points = new List<T3DVector>();

        /// <summary>
        /// Points within this distance of any edge count as inside. For example, 0.005 outside the
        /// boundary still returns true.
        /// </summary>
        public double PTINSIDE_TOLERANCE = 0.01;
        public double MIN_OFFSET_SIDE_LOOKOUT = 0.2;

        protected Guid _OwnerID = Guid.Empty;
        protected string _Tag = "";

        public TunnelProfileObject()
        {

        }

        public Guid OwnerID
        {
            get { return _OwnerID; }
            set { _OwnerID = value; }
        }

        public string Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        public ProfileTypeEnum ProfileType
        {
            get
            {
                return _ProfileType;
            }
        }

        public List<T3DVector> CoordsList
        {
            get { return _Points; }
        }

        public double ProfileArea
        {
            get
            {
                return Math.Abs(EVGeometricAlgor.Get2DArea(_Points));
            }
        }

        /// <summary>
        /// Internal Create used to regenerate points.  Called after some properties are modified (eg width, height)
        /// </summary>
        public virtual void InternalCreate() { }

        /// <summary>
        /// Gets threshold distance from profile to object being piled against profile
        /// </summary>
        public virtual double ProfileMaxHeight()
        {
            // An empty outline reports a height of 0.
            if (_Points.Count == 0)
                return 0.0;

            double yRet = _Points[0].Y;
            foreach (T3DVector pt in _Points)
            {
                yRet = Math.Max(yRet, pt.Y);
            }

            return yRet;
        }

        /// <summary>
        /// Determines if a point x,y is inside the profile.
        /// The profile defines a closed region in the plane.  Points z component is ignored. 
        /// If the point is inside the end faces, this is also considered an point inside.
        /// This function is used for drive backing analysis (face burst/crater)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public virtual bool IsPointInside(double x, double y)
        {
            T3DVector aPt = new T3DVector(x, y, 0);

            // The edge-distance scan below runs only when the polygon test fails, so boundary
            // points within PTINSIDE_TOLERANCE also count as inside.
            bool ret = EVGeometricAlgor.Is2DPtInside(_Points, aPt, 0.000001);

            if (ret == false)
            {
                T3DVector closestPoint = new T3DVector();
                for (int i = 0; i < _Points.Count; ++i)
                {
                    double dummy;
                    // The modulo closes the polygon by testing the segment from the last point
                    // back to the first.
                    if (EVGeometricAlgor.FindClosestApproachSegment(aPt, _Points[(i + 1) % _Points.Count], _Points[i], closestPoint, out dummy) < PTINSIDE_TOLERANCE)
                    {
                        return true;
                    }
                }
            }

            return ret;
        }

        public override bool Delete(bool withUndo, bool massive)
        {
            //our gui is not giving this a proper owner so allow the exception
            if ((Owner is SPTBlast) || (Owner is SPTProfileOwner) || (Owner is SPTProject))
            {
                return base.Delete(withUndo, massive);
            }
            else
            {
                return false;
            }
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            foreach (var pt in _Points)
            {
                rect.Include(pt);
            }
        }

        public override bool WriteDXF(System.Text.StringBuilder sb, int bestColor)
        {
            // The polyline is written closed, so the last point joins the first.
            EVDxfHelper.WriteDxfPolyline(sb, Layer.Name, bestColor, CoordsList, true);
            return true;
        }

        /// <summary>
        /// Creates a profile owner containing the profile's information, including a thumbnail and a clone of itself.
        /// </summary>
        /// <returns></returns>
        public SPTProfileOwner CreateProfileOwner()
        {
            SPTProfileOwner profile = new SPTProfileOwner();
            profile.Guid = Guid.NewGuid();
            profile.FileHeader.Title = ProfileOwnerTitle();
            profile.FileHeader.Author = BlastContext.Context.FileHeader.Author;
            profile.FileHeader.Description = profile.FileHeader.Title;

            profile.DataFileMgr.Thumbnail = GetThumbnail();

            // The owner receives a clone on layer 30, so later edits to this profile do not affect
            // it.
            TunnelProfileObject c = (TunnelProfileObject)(Clone());
            c.Layer = profile.LayerManager.LayerByID(30);
            profile.AddEntity(c, false);

            return profile;
        }

        protected virtual string  ProfileOwnerTitle()
        {
 	        throw new NotSupportedException();
        }

        /// <summary>
        /// Returns -1 when the marker is null, which is the base default.
        /// </summary>
        public virtual int StartPoint { get { return IndexOfNearest(LeftMarker); } }

        public virtual int EndPoint { get { return IndexOfNearest(RightMarker); } }

        public virtual T3DVector LeftMarker { get { return null;  } }

        public virtual T3DVector RightMarker { get { return null; } }

        protected virtual void FixFloorPoints(SPTCustomProfileObject profile)
        {
            throw new NotSupportedException();
        }

        protected virtual Image GetThumbnail()
        {
            throw new NotSupportedException();
        }

        public override object Clone()
        {
            TunnelProfileObject obj = new TunnelProfileObject();
            obj.AssignData(this, AssignDataType.Clone);
            return obj;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader r = reader as XmlExtendedReader;

            r.ReadList("Points", _Points);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            w.WriteList("Points", _Points);
        }

        public override void AssignData(Object anObj, AssignDataType assignType)
        {
            TunnelProfileObject thatObj = anObj as TunnelProfileObject;
            if (thatObj == null) throw new ArgumentException("Attempted AssignData from non TunnelProfileObject object");

            base.AssignData(anObj, assignType);
            // The points are deep-cloned so the two objects never share T3DVector instances.
            _Points = CalnozaUtils.DeepCloneList(thatObj._Points);
            _OwnerID = thatObj._OwnerID;
            _Tag = thatObj._Tag;

        }

        protected override IList GetCollection()
        {
            return null;
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
            {
                return new TunnelProfileViewObj(this, viewer);
            }
            else
            {
                return null;
            }
        }

        public override T3DVector GetOrigin()
        {
            if (_Points.Count == 0) return null;
            return new T3DVector(_Points[0]);
        }
        
        public override void Link()
        {
            base.Link();

            // A profile linked under a blast becomes that blast's active profile.
            if (Owner is SPTBlast)
            {
                (Owner as SPTBlast).Profile = this;
            }

            
        }
        public override void Unlink()
        {
            base.Unlink();
        }

        #region TRANSFORM

        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);

            // The transform is applied to the stored vectors in place, so any caller holding the
            // points from CoordsList or Grips sees them move.
            foreach (var pt in _Points)
            {
                aMoveTrans.ApplyTransform(pt);
            }

            MovedFlag = true;
        }

        #endregion

        #region GRIPS

        public override IEnumerable<T3DVector> Grips()
        {
            for (int i = 0; i < _Points.Count; i++)
                yield return _Points[i];
        }
        public override T3DVector GetGrip(int grip)
        {
            return _Points[grip];
        }
        public override int GripCount()
        {
            return _Points.Count;
        }
        /// <summary>
        /// Grips cannot be dragged because this does nothing.
        /// </summary>
        public override void Move(T3DVector offset, int grip)
        {
            
        }
        public override string GetStatusString()
        {
            return strResources.stTunnelProfile;
        }

        #endregion

        #region TABLE

        public override void AddInformation(List<String> info, int grip)
        {
            if (_Tag == "")
            {
                info.Add(string.Format(strResources.stAreaOfPolygon, UnitsMgr.DisplayStrWithUnits(Math.Abs(EVGeometricAlgor.Get2DArea(_Points)), UnitType.Area, "f1")));
            }
            else
            {
                info.Add(_Tag);
            }

            base.AddInformation(info, grip);
        }

        public override string CopyText()
        {
            string strRet = "";

            foreach (var point in _Points)
            {
                if (strRet != "")
                {
                    strRet += Environment.NewLine;
                }

                strRet += string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3}\t{4}", point.X, point.Y, point.Z, strResources.stTunnelProfile, Layer.Name);
            }
            return strRet;
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            if (Owner is SPTBlast)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stCannotEditProfile);
            }
            return false;
        }

        #endregion

        #region DRAW

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {

            // At least two points are needed to form a polygon.
            if (_Points.Count < 2)
                return;

            Point[] aPts = new Point[_Points.Count];

            for (int i = 0; i < _Points.Count; i++)
            {
                aPts[i] = viewport.WorldToRect(_Points[i], rect);
            }

            Color color = viewport.BlackAndWhite ? Color.Black : _Layer.LayerColor;
            using (Pen pen = EVOpenGLControl.CustomDashPen(color, _Layer.LineWeight, _Layer.LineStyle))
            {
                gr.DrawPolygon(pen, aPts);
            }
        }

        public void DrawToImage(Graphics gr, Rectangle rect)
        {
            T3DRectPrism extents = new T3DRectPrism();
            GetExtents(extents);
            // Adds a margin of 0.2 around the extents so the outline does not touch the image
            // edges.
            extents.Inflate(0.2);

            T3DVector centre = extents.Centre();
            // Uses the smaller of the two axis scales so the whole outline fits while keeping its
            // aspect ratio. For example, a 100×50 box for 10×10 extents gives a scale of 5.
            double scale = (((float)rect.Width / extents.XExtent) < ((float)rect.Height / extents.YExtent)) ? ((float)rect.Width / extents.XExtent) : ((float)rect.Height / extents.YExtent);
            float xq(double x) => (rect.Left + rect.Right) / 2 + (float)((x - centre.X) * scale);
            // Y is subtracted because screen Y grows downward while world Y grows upward.
            float xs(double y) => (rect.Top + rect.Bottom) / 2 - (float)((y - centre.Y) * scale);
            PointF xt(T3DVector x) => new PointF(xq(x.X), xs(x.Y));
            PointF[] aPts = _Points.Select(xt).ToArray();
            gr.DrawPolygon(Pens.Black, aPts);
        }

        public double DistanceToIntercept(T3DVector origin, double a, double b)
        {
            return EVGeometricAlgor.DistanceToIntercept(_Points, origin, a, b);
        }

        #endregion

        #region HELPERS

        /// <summary>
        /// Returns the index of the point nearest p in 3D, or -1 when p is null or the list is
        /// empty. On ties, the first index wins.
        /// </summary>
        public int IndexOfNearest(T3DVector p)
        {
            int ret = -1;

            if (p == null)
            {
                return ret;
            }

            double min = double.MaxValue;

            for (int i = 0; i < _Points.Count; i++)
            {
                T3DVector p2 = _Points[i];

                if (EVGeometricAlgor.Distance3D(p, p2) < min)
                {
                    ret = i;
                    min = EVGeometricAlgor.Distance3D(p, p2);
                }
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// Generate FloorHoles
        /// filling the list aCol with PolarVectors describing vectors from the holes in the floor of the profile.
        /// These will be holes coming out of the profiles floor and will be transformed up by the height of the tunnel floor
        /// when creating holes in the tunnel.
        /// 
        /// The Desired Spacing is the desired spacing between the holes in the spray area of the profile
        /// The Offset from the sides is the desired offset from the sides of the profile
        /// The Offset from the floor is the desired offset from the floor of the profile
        /// The look down angle is the angle that the holes face down
        /// </summary>
        public virtual void GetFloorHoles(double DesiredSpacing, double OffsetFromSides, double OffsetFromFloor, double LookDownAngle, bool SpacingAtToe, double HoleLength, List<PolarVector> aCol, out double AchievedSpacing)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Generate PerimeterHoles filling the list aCol with PolarVectors describing 
        /// vectors from the holes in the perimeter of the profile.  These will be holes going into the sides of the profile (not coming out the floor)
        /// and will be transformed up by the height of the tunnel floor when creating holes in the tunnel
        /// 
        /// DesiredSpacing is the desired spacing between the holes along the perimeter of the profile
        /// OffsetFromSides is the desired offset from the sides of the profile
        /// OffsetFromFloor is the desired offset from the bottom of the profile
        /// LookForwardAngle is the angle from the perimeter of the profile back into the profile (normal the face of the profile)
        /// LookUpAngle is angle off the normal (facing the face of the profile) that the profile will also be turned up towards the roof.
        /// </summary>
        public virtual void GetPerimeterHoles(double DesiredSpacing, double OffsetFromSides, double OffsetFromFloor, double StopHeight, double LookOutAngle, double LookUpAngle, bool StopAt, double offsetAngle, List<PolarVector> aCol, out double AchievedSpacing)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Generate holes along a row specified by LeftPt and RightPt
        /// </summary>
        /// <param name="LeftPt"></param>
        /// <param name="RightPt"></param>
        /// <param name="DesiredSpacing"></param>
        /// <param name="OffsetFromFloor"></param>
        /// <param name="OffsetFromEnd"></param>
        /// <param name="LookUpAngle"></param>
        /// <param name="aCol"></param>
        /// <param name="AchievedSpacing"></param>
        public virtual void GetRowHoles(T3DVector LeftPt, T3DVector RightPt, double DesiredSpacing, double OffsetFromFloor, double OffsetFromEnd, double LookUpAngle, List<PolarVector> aCol, out double AchievedSpacing)
        {
            AchievedSpacing = 0;

            double deltax = RightPt.X - LeftPt.X;
            double deltay = RightPt.Y - LeftPt.Y;
            double l = Math.Sqrt(deltax * deltax + deltay * deltay);
            // Coincident end points give no direction, so the method returns with no holes and
            // AchievedSpacing set to 0.
            if (l == 0)
                return;

            deltax = deltax / l;
            deltay = deltay / l;

            // Holes start and end OffsetFromEnd in from each end of the row.
            double length = EVGeometricAlgor.Distance2D(LeftPt, RightPt) - 2 * OffsetFromEnd;

            // Same rounding as the perimeter: take the nearest count, then prefer n+1 if it fits
            // the request better. For example, a length of 7 at a requested 2 gives 4 (3.5, a miss
            // of 1.5) and 4 gives 1.75 (a miss of 0.25), so 4 is kept. A zero count is raised to 1
            // to avoid dividing by zero.
            int adjustedlength = Convert.ToInt32(length / DesiredSpacing);
            if (adjustedlength == 0) adjustedlength = 1;
            if (Math.Abs(length / adjustedlength - DesiredSpacing) > Math.Abs(length / (adjustedlength + 1) - DesiredSpacing)) adjustedlength += 1;
            AchievedSpacing = length / adjustedlength;

            double fromL = OffsetFromEnd;
            // One hole per gap plus one gives n+1 holes, covering both ends.
            for (int i = 1; i <= adjustedlength + 1; i++)
            {
                PolarVector aPtPolar = new PolarVector();
                // (-deltay, deltax) is the left-hand normal of the row, so OffsetFromFloor shifts
                // each hole perpendicular to the row.
                aPtPolar.StartPt.X = LeftPt.X + deltax * fromL - deltay * OffsetFromFloor;
                aPtPolar.StartPt.Y = LeftPt.Y + deltay * fromL + deltax * OffsetFromFloor;
                aPtPolar.StartPt.Z = 0;

                double horzAngle = 0;
                aPtPolar.AssignFromAngles(horzAngle, LookUpAngle, 1);

                aCol.Add(aPtPolar);

                fromL += AchievedSpacing;
            }
        }

    }
}
