/*
 * Models a survey peg whose bearing and dip define an inclined plane through its coordinates, and
 * answers surface queries against that plane. CalculatePlaneEquation turns the peg's position, dip
 * and bearing into the plane Ax + By + Cz = D. The draping, segment, Delaunay, intercept and
 * above/below methods each call it again, so they always use the current field values and nothing
 * is cached. The surface type in _SurfaceID links the peg to the blast's surface manager: it
 * decides which calculations are invalidated and is unregistered first on delete. XML reading and
 * writing and AssignData all carry the same four fields: bearing, dip, surface type and ID string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using C5;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;
using static QuateLio.UndoManager;
using Galmevo.WinForms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// A point entity that also acts as a planar surface; _Dip and _Bearing are in radians, since
    /// Math.Tan works on them directly and they are only converted through UnitsMgr for display.
    /// </summary>
    [XSerializable]
    public class SPGradePegClass : BasePoint, ISurface
    {
        /// <summary>
        /// Dip is the only stored slope value: Grade and Percent are both read from it and write
        /// back to it.
        /// </summary>
        protected double     _Dip;
        protected double     _Bearing;
        private   string     _ID          = "A";
        private   SPSurfaceType _SurfaceID   = SPSurfaceType.None;

        public SPGradePegClass()
        {
        }

        public SPGradePegClass(T3DVector aPt)
        {
            _Coords.AssignData(aPt);
        }

        public SPGradePegClass(T3DVector aPt, ILayer alayer)
        {
            _Coords.AssignData(aPt);
            Layer = alayer;
        }

        public double                            Bearing{ get { return _Bearing; } set { _Bearing = value; } }
        public double                            Dip { get { return _Dip; } set{ _Dip = value;} }

        /// <summary>
        /// Grade is the run per unit rise, 1/tan(dip): a grade of 10 gives dip = atan(0.1) ≈ 0.0997
        /// rad, which Percent then reports as 10%.
        /// </summary>
        public double Grade
                    {
                        get
                        {
                            // A flat plane would give an infinite grade, so a zero dip is reported
                            // as grade 0 instead.
                            if (_Dip != 0.0)
                                return 1.0/Math.Tan(_Dip);

                            return 0.0;
                        }

                       set
                        {
                            // The reverse mapping: a grade of zero makes the plane flat, not
                            // vertical.
                            if (value == 0.0)
                                _Dip = 0.0;
                            else
                                _Dip = Math.Atan(1.0/value);
                        }
                    }
        public double Percent
                        {
                            get
                            {
                                // Percent rise over run: a dip of 0.0997 rad gives tan ≈ 0.1, so
                                // 10.0.
                                return Math.Tan(_Dip)*100.0;
                            }

                            set
                            {
                                _Dip = Math.Atan(value/100.0);
                            }
                        }

        public string                            ID{ get { return _ID; } set { _ID = value; } }

        /// <summary>
        /// Builds a triangulated surface over the boundary outline, with each boundary point lifted
        /// onto the peg's plane; the caller's points are copied, not moved.
        /// </summary>
        public EVDelaunay NewDelaunay(List<T3DVector> boundary)
        {
            double a, b, c, d;
            CalculatePlaneEquation(out a, out b, out c, out d);

            List<T3DVector> pointCol = new List<T3DVector>();

            foreach (T3DVector bpt in boundary)
            {
                T3DVector del = new T3DVector(bpt);

                // With C zero the plane is vertical and Z cannot be solved from X and Y, so Z is
                // set to D here.
                if(c == 0.0)
                    del.Z = d;

                else
                    del.Z = (d - a * bpt.X - b * bpt.Y) / c;

                pointCol.Add(del);
            }

            return new EVDelaunay(pointCol, true);
        }

        /// <summary>
        /// A peg can be registered as a strata surface, a drill surface or neither; both checks
        /// run, so each matching dependent set is invalidated.
        /// </summary>
        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();

            if (SPSurfaceMgr.IsStrataSurface(_SurfaceID))
            {
                Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
            }

            if (SPSurfaceMgr.IsDrillSurface(_SurfaceID))
            {
                Invalidate(SPInvalidationSet.INVLD_DRILLSURFACES);
            }
        }

        //--------------------------------------------------------------

        public override object Clone()
        {
            SPGradePegClass retVal = new SPGradePegClass();
            retVal.AssignData(this);
            return retVal;
        }

        public override bool CanGroup()
        {
            return false;
        }

        //--------------------------------------------------------------

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            base.ReadXml(reader);

            XmlExtendedReader xmlReader = reader as XmlExtendedReader;

            // The field order and key names here must match WriteXml, or saved blasts would load
            // with the wrong values.
            _Bearing   = xmlReader.ReadDouble("Bearing");
            _Dip       = xmlReader.ReadDouble("Dip");
            // The "ID" key holds the surface type as an integer, defaulting to None; the peg's own
            // text ID is under "IDString".
            _SurfaceID = (SPSurfaceType)xmlReader.ReadInt("ID", (int)SPSurfaceType.None);

            _ID = xmlReader.ReadString("IDString", "");
        }
        //--------------------------------------------------------------

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            base.WriteXml(writer);

            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteValue("Bearing", _Bearing);
            xmlWriter.WriteValue("Dip",       _Dip);
            xmlWriter.WriteValue("ID",        _SurfaceID);

            xmlWriter.WriteValue("IDString",  _ID);
        }

        //------------------------------------------------------------------------------

        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            // Only another grade peg is accepted; any other type throws before the base data is
            // touched.
            SPGradePegClass grade = anObj as SPGradePegClass;

            if (grade == null)
            {
                throw new ArgumentException("Attempted AssignData from non GradePegClass object");
            }

            base.AssignData(grade, assignType);

            _Bearing   = grade._Bearing;
            _Dip       = grade._Dip;
            _SurfaceID = grade._SurfaceID;
            _ID        = grade._ID;
        }

        //------------------------------------------------------------------------------

        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
                return new SPGradePegViewObj(this, viewer);

            return null;
        }
        //-------------------------------------------------

        public override String GetStatusString()
        {
            return StrResources.stGradePeg;
        }

        //--------------------------------------------------------------

        public override void AddInformation(List<string> info, int grip)
        {
            // Builds the info panel lines in order: name and coordinates, surface registration,
            // then bearing, percent slope and dip in display units.
            info.Add(StrResources.stGradePeg + " " + _ID + " " + UIEditControlsMgr.ShowCoords(null, Coords.X, Coords.Y, Coords.Z));

            if (_SurfaceID == SPSurfaceType.None)
                info.Add(StrResources.stNotSurfaceRegistered);
            else
                info.Add(string.Format(StrResources.stRegisteredSurfAs, SPSurfaceMgr.SurfaceName(_SurfaceID)));

            info.Add(string.Format(StrResources.stBearingDip, UnitsMgr.Convert(_Bearing, UnitType.Angle).ToString("f0"), Percent.ToString("f1"), 
                UnitsMgr.Convert(_Dip, UnitType.Angle).ToString("f1")));

            base.AddInformation(info, grip);
        }

        //--------------------------------------------------------------

        public override string CopyText()
        {
            // Tab-separated line of X, Y, Z to three decimals, bearing and dip in display angle
            // units with no decimals, the type label and the layer name.
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3}\t{4}\t{5}\t{6}", _Coords.X, _Coords.Y, _Coords.Z,
                                                                                                                                 UnitsMgr.Convert(_Bearing, UnitType.Angle).ToString("f0"),
                                                                                                                                 UnitsMgr.Convert(_Dip,     UnitType.Angle).ToString("f0"),
                                                                                                                                 StrResources.stGradePeg, Layer.Name);
        }

        //--------------------------------------------------------------

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return Forms.frmEditGradePegClassDlg.Execute(AppUtils.MainForm, Owner, group);
        }

        //----------------------------------------------------------------------

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
           // Render related to the viewport

           Color actualColor = viewport.BlackAndWhite ? Color.Black : _Layer.LayerColor;

           // Draws a fixed-size marker in canvas units, so it does not scale with the viewport: a
           // 5-unit cross centred on the peg.
           using (Pen p = new Pen(actualColor))
           {
              Point canvasPt = viewport.WorldToRect(_Coords, rect);

              gr.DrawLine(p, new PointF(canvasPt.X - 2.5f, canvasPt.Y), new PointF(canvasPt.X + 2.5f, canvasPt.Y));
              gr.DrawLine(p, new PointF(canvasPt.X, canvasPt.Y - 2.5f), new PointF(canvasPt.X, canvasPt.Y + 2.5f));

              // Below the cross, two vertical strokes from 4.5 to 9.5 units down and a slanted bar
              // across them form a small symbol.
              gr.DrawLine(p, new PointF(canvasPt.X - 2.5f, canvasPt.Y + 4.5f), new PointF(canvasPt.X - 2.5f, canvasPt.Y + 9.5f));
              gr.DrawLine(p, new PointF(canvasPt.X + 3.0f, canvasPt.Y + 4.5f), new PointF(canvasPt.X + 3.0f, canvasPt.Y + 9.5f));
              gr.DrawLine(p, new PointF(canvasPt.X - 3.5f, canvasPt.Y + 6.0f), new PointF(canvasPt.X + 4.0f, canvasPt.Y + 8.5f));

              // The ID text is drawn at the peg's canvas point only when its layer has labels
              // turned on.
              if (_Layer.ShowLabels)
              {
                 using (Brush b = new SolidBrush(actualColor))
                 {
                    gr.DrawString(ID, viewport.TextPrintFont, b, canvasPt);
                 }
              }
           }
        }

        //--------------------------------------------------------------
        // Galmevo.EVLibrary.IViewObject
        //--------------------------------------------------------------

        protected override int GetRank()
        {
           return 8;
        }

        //--------------------------------------------------

        public override bool Delete(bool withUndo, bool massive)
        {
           // If this is a surface - remove the surface first

           if (_SurfaceID != SPSurfaceType.None)
              {
              // Deleting a registered peg first removes its registration from the blast's surface
              // manager; with undo on, that manager's state is recorded before it changes.
              if (withUndo)
                 Owner.UndoManager.MarkForEditUndo((Owner as SPBlast).SurfaceMgr as IUndoDataObject);

              // The surface type is kept across the unregister call and written back afterwards,
              // so the deleted peg still records the type it had.
              SPSurfaceType oldSurfaceID = _SurfaceID;

              (Owner as SPBlast).SurfaceMgr.RegisterSurface(SPSurfaceType.None, this, null);

              _SurfaceID = oldSurfaceID;
              }

           return base.Delete(withUndo, massive); 
        }

        //-------------------------------------------------------

        void CalculatePlaneEquation(out double a, out double b, out double c, out double d)
        {
           // The plane normal starts as straight up and is tilted by the dip about X, then turned
           // by the bearing about Z. Example: dip 0 leaves the normal at (0,0,1), so A = B = 0, C
           // = 1, D = peg Z, the horizontal plane through the peg.
           T3DVector normal = new T3DVector(T3DVector.ZUnitVector);

           normal.Rotate(T3DVector.XUnitVector, -_Dip);
           normal.Rotate(T3DVector.ZUnitVector, -_Bearing);

           a = normal.X;
           b = normal.Y;
           c = normal.Z;

           // D places the plane through the peg's own coordinates.
           d = (a * Coords.X + b * Coords.Y + c * Coords.Z);
        }

        //-------------------------------------------------------
        // ISurface interface

        public SPSurfaceType SurfaceID
        {
           get { return _SurfaceID; }
           set { _SurfaceID = value; }
        }

        /// <summary>
        /// Finds the intersect of a vector with a plane. 
        /// </summary>
        /// <param name="Vec">Defines a vector with start point and dulay.</param>
        /// <param name="forwardOnly">If true then only returns intersections in the forward direction.</param>
        /// <param name="intP">The intersection point.
        /// If the vector doesn't hit the surface then return null.
        /// </param>
        /// <param name="triFound">NOT USED FOR THIS SURFACE TYPE. Always -1.
        /// </param>
        public int FindLineIntercept(PolarVector Vec, bool forwardOnly, out T3DVector intP, ref int triFound)
        {
            double a, b, c, d;
            double dz1, dz2;

            intP = null;

            // Planes have no triangles, so the triangle index is always -1 for this surface.
            triFound = -1;

            CalculatePlaneEquation(out a, out b, out c, out d);

            // Plane equation is
            // Ax + By + Cz = D
            // Therefore:
            // (x,y,z).(A,B,C) = D  dot product of (x,y,z) & (A,B,C) = D 
            // (x,y,z).N = D

            // When intersecting a line, we'll say that the direction of the line is defined by unit vector L. The start of the line is S.
            // (x,y,z) = S + uL at the intersect then the plane equation becomes

            double totDist = Vec.a * a + Vec.b * b + Vec.c * c;

            // Is the line parallel to the plane?
            if (Math.Abs(totDist) < 0.000001)
            {
                // The line's direction is nearly perpendicular to the normal, so it runs parallel
                // to the plane and there is no single hit point; 1 signals no intercept.
                intP = null;
                return 1;
            }

            // dz1 is the plane value N·S at the start point; dz2 is how far that falls short of D.
            dz1 = a * Vec.StartPt.X + b * Vec.StartPt.Y + c * Vec.StartPt.Z;
            dz2 = d - dz1;

            // Distance along the line to the plane, in multiples of the direction. Example: plane
            // z = 10, start (0,0,0), direction (0,0,1): totDist 1, dz2 10, dist 10, hit at
            // (0,0,10).
            double dist = dz2 / totDist;

            // A negative distance means the plane lies behind the start point, which a
            // forward-only query rejects.
            if ((forwardOnly) && (dist < 0))
            {
                intP = null;
                return 1;
            }

            T3DVector TotTravel = dist * Vec;
            intP = Vec.StartPt + TotTravel;
            // 0 signals a valid intercept in intP.
            return 0;
        }

        //--------------------------------------------------------------

        /// <summary>
        /// Attempts to drape a point on the surface. If this is a planar surface and the point falls exactly
        /// on the planar surface return true. Otherwise the return result is indeterminate (will possibly
        /// return true).
        /// </summary>
        /// <param name="p">The point to drape</param>
        /// <returns>True if the point falls on the surface.</returns>
        public bool DrapePointOnSurface(T3DVector p)
        {
            double a, b, c, d;

            // Only Z of the caller's point is changed; X and Y stay as given.
            CalculatePlaneEquation(out a, out b, out c, out d);

            // For a vertical plane the point takes the peg's own height instead.
            if (c == 0)
            {
                p.Z = _Coords.Z;
            }
            else
            {
                p.Z = (d - a * p.X - b * p.Y) / c;
            }

            // The result is true in every branch, whether or not the point was changed.
            return true;
        }

        //--------------------------------------------------------------

        public int CreateSegment(T3DVector P1, T3DVector P2, out List<T3DVector> resultCol)
        {
           double a, b, c, d;
           // Drapes both segment end points onto the plane. A plane needs no intermediate
           // vertices, so the result always holds exactly two copies, and the inputs are not
           // changed.
           CalculatePlaneEquation(out a, out b, out c, out d);

           resultCol = new List<T3DVector>();

           T3DVector pt1 = new T3DVector(P1);

           // For a vertical plane Z is set to D, the same fallback as NewDelaunay.
           if (c == 0)
           {
              pt1.Z = d;
           }
           else
           {
              pt1.Z = (d - a * P1.X - b * P1.Y) / c;
           }
           T3DVector pt2 = new T3DVector(P2);

           if (c == 0)
           {
              pt2.Z = d;
           }
           else
           {
              pt2.Z = (d - a * P2.X - b * P2.Y) / c;
           }

           resultCol.Add(pt1);
           resultCol.Add(pt2);

           return 0;
        }

        //------------------------------------------------------
        // Creates a region between coordinates in a polygon
        // closePoly is true if the polygon is closed circuit - all points in polyPts are joined
        // -------------------------------------------------------------------------------

        public void CreatePolySegment(List<T3DVector> poly, out List<T3DVector> resultCol, bool closePoly)
        {
           // Wrapper that hands back the list through an out parameter for callers of that
           // signature.
           resultCol = CreatePolySegment(poly, closePoly);
        }

        //--------------------------------------------------------------
        // ISurface interface

        public List<T3DVector> CreatePolySegment(List<T3DVector> poly, bool closePoly)
        {
           List<T3DVector> result = new List<T3DVector>();

           // A path needs at least two points; fewer throws EDelaunay.
           if (poly.Count < 2)
           {
              throw new EDelaunay("CreatePolySegment error");
           }

           // zLast is the index of the first point of the last open segment, so the loop covers
           // segments (0,1) … (n-2,n-1); the modulo never wraps inside it.
           int zLast = poly.Count - 2;

           for (int ii = 0; ii <= zLast; ii++)
           {
              // Actually creates a line

              List<T3DVector> temp;
              CreateSegment(poly[ii], poly[((ii + 1) % poly.Count)], out temp);

              // Every segment after the first would repeat its start point, so only its end is
              // added. For an open path the first segment also adds its start: an open 3-point
              // path gives [p0, p1, p2].
              if (!closePoly && (ii == 0))
              {
                 result.AddRange(temp);
              }
              else
              {
                 // Pt 0 should be same as pt last of previous.
                 for (int jj = 1; jj < temp.Count; jj++)
                 {
                    result.Add(temp[jj]);
                 }
              }
           }

           // A closed path adds the closing segment's end, draped p0, last. Since the first
           // segment also skipped its start, a closed 3-point path gives [p1, p2, p0].
           if (closePoly)
           {
              List<T3DVector> temp;

              CreateSegment(poly[zLast + 1], poly[0], out temp);

              for (int jj = 1; jj < temp.Count; jj++)
              {
                 result.Add(temp[jj]);
              }
           }

           return result;
        }

        //--------------------------------------------------------------

        public bool IsActual()
        {
           // A peg plane is never reported as an actual surface.
           return false;
        }

        //--------------------------------------------------------------

        public bool IsAbove(T3DVector p, out bool isOutside)
        {
           double A, B, C, D;

           // A plane has no edge, so a point is never outside it.
           isOutside = false;

           // Get the distance to this plane

           CalculatePlaneEquation(out A, out B, out C, out D);

           // For a vertical plane the test falls back to the peg's own height.
           if (C == 0.0)
              return p.Z > _Coords.Z;

           // True only when p is strictly higher than the plane at p's plan position; a point
           // exactly on the plane is not above.
           return p.Z > (D - A * p.X - B * p.Y) / C;
        }

        //--------------------------------------------------------------

        /// <summary>The point of the peg's plane straight below (or above) p; -1 for a vertical plane.</summary>
        public int FindDownHoleGridIntercept(T3DVector p, ref T3DVector intercept, ref int triFaceIndex)
        {
           CalculatePlaneEquation(out double A, out double B, out double C, out double D);
           // A vertical plane has no single point straight above or below, so the caller's
           // intercept is left unchanged.
           if (C == 0.0)
              return -1;
           // A new vector is assigned to intercept, so the caller's original object is not
           // modified; triFaceIndex is set to 0 since a plane has one face.
           intercept = new T3DVector(p.X, p.Y, (D - A * p.X - B * p.Y) / C);
           triFaceIndex = 0;
           return 0;
        }

        public bool SkipCalculation { get; set; }
    }
}
