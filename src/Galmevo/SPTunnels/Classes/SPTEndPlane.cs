/*
 * Scene entity for a blast face or a tunnel end surface. In Planar and TunnelLine modes the
 * surface is an analytic tilted plane: z = −ZOffset + x·sin(YAngle) − y·sin(XAngle).
 * DrapePointOnSurface and FindLineIntercept both evaluate that plane. In Custom mode heights come
 * from a Delaunay triangulation of the face points. SetProfile builds a draped grid triangulation
 * in non-custom modes, which drawing, extents, grips and segment creation all read, so it must
 * exist before those calls.
 */
using System;
using System.Collections.Generic;
using Galmevo.EVLibrary;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Drawing;
using Galmevo.SPTunnels.ViewObjects;
using Galmevo.SPTunnels.Entities;
using Calnoza.Utils.IO;

namespace Galmevo.SPTunnels.Classes
{
  [XSerializable]
  public partial class SPTEndPlane : BaseEntity, ISurface
  {
    public enum EndPlaneModeType { Planar, TunnelLine, Custom }
    /// <summary>
    /// Initial ZOffset for end planes made with the bool constructor. Untilted, this puts the plane
    /// at z = −5.
    /// </summary>
    private const double DEF_ZOFFSET = 5.0;

    private bool _IsFace = false;
    private EndPlaneModeType _EndPlaneMode = EndPlaneModeType.Planar;
    private double _ZOffset = 0.0;
    private double _XAngle = 0.0;
    private double _YAngle = 0.0;
    private List<T3DVector> _FacePoints = new List<T3DVector>();
    /// <summary>
    /// Created by the constructors through SetProfile, by SetFacePoints, or by ReadXml in Custom
    /// mode. Most members dereference it without a null check.
    /// </summary>
    private EVDelaunay _Delaunay = null;

    /// <summary>
    /// Passing null builds the default 5 × 5 square profile, so a triangulation always exists after
    /// construction.
    /// </summary>
    public SPTEndPlane() : base()
    {
      SetProfile((TunnelProfileObject)null);
    }

    public SPTEndPlane(bool isFace)
    {
      _IsFace = isFace;
      if (!_IsFace)
        _ZOffset = DEF_ZOFFSET;
      SetProfile((TunnelProfileObject)null);
    }

    public bool IsFace
    {
      get
      {
        return _IsFace;
      }
      set
      {
        _IsFace = value;
      }
    }

    public double ZOffset
    {
      get
      {
        return _ZOffset;
      }
      set
      {
        _ZOffset = value;
      }
    }

    public double XAngle
    {
      get
      {
        return _XAngle;
      }
      set
      {
        _XAngle = value;
      }
    }

    public double YAngle
    {
      get
      {
        return _YAngle;
      }
      set
      {
        _YAngle = value;
      }
    }

    public EVDelaunay Delaunay
    {
      get
      {
        return _Delaunay;
      }
    }

    public EndPlaneModeType EndPlaneMode
    {
      get
      {
        return _EndPlaneMode;
      }
      set
      {
        _EndPlaneMode = value;
      }
    }

    /// <summary>
    /// Replaces the stored face points and triangulates them. The mode is left unchanged, so these
    /// points only drive heights in Custom mode.
    /// </summary>
    public void SetFacePoints(List<T3DVector> points)
    {
      _FacePoints.Clear();
      _FacePoints.AddRange(points);
      _Delaunay = new EVDelaunay(_FacePoints, true);
    }

    public void SetProfile(TunnelProfileObject profile)
    {
      if (profile == null)
        profile = new TunnelProfileSquare(5.0, 5.0);
      SetProfile(profile.CoordsList);
    }

    /// <summary>
    /// In Custom mode this does nothing, keeping the face-point triangulation.
    /// </summary>
    public void SetProfile(List<T3DVector> profile)
    {
      if (_EndPlaneMode != EndPlaneModeType.Custom)
      {
        List<T3DVector> CoordsList = global::SPTunnels.Classes.GeometricCalculations.ExpandPolygon(profile, 1.0);
        // i only advances when an edge is short enough. A split edge is therefore rechecked until
        // every edge, including the closing last-to-first edge, is at most 0.5 long.
        for (int i = 0; i < CoordsList.Count; )
        {
          T3DVector v1 = CoordsList[i];
          T3DVector v2 = CoordsList[(i + 1) % CoordsList.Count];
          if (EVGeometricAlgor.Distance3D(v1, v2) > 0.5)
            CoordsList.Insert(i + 1, T3DVector.FindIntermediate(v1, v2, 0.5));
          else
            i++;
        }
        T3DRectPrism extents = new T3DRectPrism();
        foreach (T3DVector v in CoordsList)
          extents.Include(v);
        extents.Dilate(1.1);

        // Grid spacing is 1 unless the dilated box exceeds 20 on an axis. For example, a 50-wide
        // box gives a spacing of 2.5, keeping roughly 20 steps per axis.
        double resolution = 1.0;
        if (extents.XExtent > 20.0 || extents.YExtent > 20.0)
          resolution = Math.Max(extents.XExtent, extents.YExtent) / 20.0;

        List<T3DVector> points = new List<T3DVector>();
        for (double x = extents.MinX; x <= extents.MaxX; x += resolution)
          for (double y = extents.MinY; y < extents.MaxY; y += resolution)
          {
            T3DVector v = new T3DVector(x, y, 0.0);
            if (EVGeometricAlgor.Is2DPtInside(CoordsList, v, 1e-6))
            {
              DrapePointOnSurface(v);
              points.Add(v);
            }
          }
        // Outline vertices are copied before draping so CoordsList keeps its original Z values.
        foreach (T3DVector v in CoordsList)
        {
          T3DVector newv = new T3DVector(v);
          DrapePointOnSurface(newv);
          points.Add(newv);
        }

        _Delaunay = new EVDelaunay(points, true);
      }
    }

    /// <summary>
    /// Re-drapes the existing vertices in place after ZOffset or the angles change. Custom surfaces
    /// are left untouched.
    /// </summary>
    public void RecalculateElevations()
    {
      if (_EndPlaneMode != EndPlaneModeType.Custom)
        for (int iPt = 0; iPt < _Delaunay.NumPoints; ++iPt)
        {
          Tagged3DVector v = _Delaunay.GetPt(iPt);
          DrapePointOnSurface(v);
        }
    }

    /// <summary>
    /// Smallest dot product between vec and the draped outline points. A null profile uses the
    /// default 5 × 5 square, and an empty outline returns Double.MaxValue.
    /// </summary>
    public double MinDistanceToProjectedPoint(TunnelProfileObject profile, T3DVector vec)
    {
      if (profile == null)
        profile = new TunnelProfileSquare(5.0, 5.0);
      double minDist = Double.MaxValue;
      foreach (var p in profile.CoordsList)
      {
        T3DVector v = new T3DVector(p);
        DrapePointOnSurface(v);
        minDist = Math.Min(minDist, v.DotProduct(vec));
      }
      return minDist;
    }

    public double MaxDistanceToProjectedPoint(TunnelProfileObject profile, T3DVector vec)
    {
      if (profile == null)
        profile = new TunnelProfileSquare(5.0, 5.0);
      // Maximum of each draped outline point's dot product with vec, starting from
      // Double.MinValue.
      double maxDist = Double.MinValue;
      foreach (var p in profile.CoordsList)
      {
        T3DVector v = new T3DVector(p);
        DrapePointOnSurface(v);
        maxDist = Math.Max(maxDist, v.DotProduct(vec));
      }
      return maxDist;
    }

    #region ISurface Members

    /// <summary>
    /// Derived from IsFace; assignments are ignored.
    /// </summary>
    public SPSurfaceType SurfaceID
    {
      get
      {
        return _IsFace ? SPSurfaceType.BlastFace : SPSurfaceType.EndOfTunnel;
      }
      set
      {
      }
    }

    /// <summary>
    /// Planar modes solve for the ray parameter t at which the ray meets the plane and return 0.
    /// For example, ZOffset 5 with no tilt and a ray from the origin along (0, 0, −1) gives t = 5
    /// and the point (0, 0, −5). Custom mode defers to the triangulation.
    /// </summary>
    public int FindLineIntercept(PolarVector Vec, bool forwardOnly, out T3DVector intP, ref int triFound)
    {
      if (_EndPlaneMode == EndPlaneModeType.Planar || _EndPlaneMode == EndPlaneModeType.TunnelLine)
      {
        double a = -Math.Sin(_YAngle);
        double b = Math.Sin(_XAngle);
        // Normal components are the sines of the tilt angles with c = 1, the plane that
        // DrapePointOnSurface drapes onto.
        double c = 1.0;
        double t = (-_ZOffset - (a * Vec.StartPt.X + b * Vec.StartPt.Y + c * Vec.StartPt.Z)) / (a * Vec.a + b * Vec.b + c * Vec.c);
        intP = new T3DVector(Vec.StartPt.X + Vec.a * t, Vec.StartPt.Y + Vec.b * t, Vec.StartPt.Z + Vec.c * t);
        return 0;
      }
      else
      if (_EndPlaneMode == EndPlaneModeType.Custom)
        { intP = null; return _Delaunay.FindLineIntercept(Vec, true, ref intP, ref triFound); }
      else
      {
        intP = null;
        return 1;
      }
    }

    /// <summary>
    /// Sets p.Z in place. For example, ZOffset 5, YAngle 0.1 and p = (10, 0) give about −5 + 0.998
    /// = −4.002. Custom mode tries CalcElevationSuper first and falls back to FitLocalElevation,
    /// which counts as success when it returns 0.
    /// </summary>
    public bool DrapePointOnSurface(T3DVector p)
    {
      if (_EndPlaneMode == EndPlaneModeType.Planar || _EndPlaneMode == EndPlaneModeType.TunnelLine)
      {
        p.Z = -_ZOffset + p.X * Math.Sin(_YAngle) - p.Y * Math.Sin(_XAngle);
        return true;
      }
      else
      if (_EndPlaneMode == EndPlaneModeType.Custom)
      {
        int superIndex = -1;
        if (_Delaunay.CalcElevationSuper(p, out superIndex))
          return true;
        else
          return _Delaunay.FitLocalElevation(p, 50d, 0, false, false) == 0;
      }
      else
        return false;
    }

    /// <summary>True when p lies above the end plane; isOutside when the plane has no level under p.</summary>
    public bool IsAbove(T3DVector p, out bool isOutside)
    {
      // A copy is draped so the caller's point keeps its own Z for the comparison.
      T3DVector v = new T3DVector(p);
      isOutside = !DrapePointOnSurface(v);
      return !isOutside && p.Z > v.Z;
    }

    /// <summary>The point of the end plane straight below (or above) p; 0 when found, -1 off the plane.</summary>
    public int FindDownHoleGridIntercept(T3DVector p, ref T3DVector intercept, ref int triFaceIndex)
    {
      T3DVector v = new T3DVector(p);
      if (!DrapePointOnSurface(v)) return -1;
      intercept = v;
      return 0;
    }

    public int CreateSegment(T3DVector P1, T3DVector P2, out List<T3DVector> resultCol)
    {
      return _Delaunay.CreateSegment(P1, P2, out resultCol);
    }

    public void CreatePolySegment(List<T3DVector> poly, out List<T3DVector> resultCol, bool closePoly)
    {
      _Delaunay.CreatePolySegment(poly, out resultCol, closePoly);
    }

    #endregion

    public override void GetExtents(T3DRectPrism rect)
    {
      _Delaunay.GetExtents(rect);
    }

    /// <summary>
    /// Only OpenGL viewers get a view object; any other viewer gets null.
    /// </summary>
    public override IViewObject GetViewObject(IDataView viewer)
    {
      if (viewer is EVOpenGLControl)
        return new SPTEndPlaneViewObject(this, viewer);
      return null;
    }

    /// <summary>
    /// The generator form opens only when the owner is an SPTBlast. The method returns true either
    /// way.
    /// </summary>
    public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
    {
      if (Owner is SPTBlast)
        Forms.frmEndPlaneGenerator.Execute(Calnoza.WinForms.AppUtils.MainForm, Owner as SPTBlast, this);
      return true;
    }

    /// <summary>
    /// End planes cannot be deleted; this always reports failure.
    /// </summary>
    public override bool Delete(bool withUndo, bool massive)
    {
      return false;
    }

    public override bool CanGroup()
    {
      return false;
    }
    
    public override T3DVector GetGrip(int grip)
    {
      return null;
    }

    /// <summary>
    /// Returns +ZOffset as Z, while the plane itself sits at −ZOffset at the origin.
    /// </summary>
    public override T3DVector GetOrigin()
    {
      return new T3DVector(0.0, 0.0, _ZOffset);
    }

    public override int GripCount()
    {
      return 0;
    }

    /// <summary>
    /// Yields the triangulation's boundary points.
    /// </summary>
    public override IEnumerable<T3DVector> Grips()
    {
      List<T3DVector> retList = _Delaunay.GetBoundaryPoints();
      foreach (var v in retList)
        yield return v;
      yield break;
    }

    public override bool IsLike(IEntity testEntity)
    {
      return testEntity is SPTEndPlane;
    }

    /// <summary>
    /// Like only matches another end plane; exact also requires the same face or end kind.
    /// </summary>
    public override bool IsExact(IEntity testEntity)
    {
      return testEntity is SPTEndPlane && _IsFace == (testEntity as SPTEndPlane)._IsFace;
    }

    public override void Move(T3DVector offset, int grip)
    {
      //no movement allowed
    }

    public override string GetStatusString()
    {
      return IsFace ? Properties.strResources.stFacePlaneStatus : Properties.strResources.stEndPlaneStatus;
    }

    public override void AddInformation(List<string> info, int grip)
    {
      info.Add(IsFace ? Properties.strResources.stFacePlaneStatus : Properties.strResources.stEndPlaneStatus);
      info.Add(string.Format(Properties.strResources.stEndPlaneZOffset, QuateLio.UnitsMgr.DisplayStrWithUnits(ZOffset, QuateLio.UnitType.Length, "f2")));
      base.AddInformation(info, grip);
    }

    /// <summary>
    /// Projects every vertex once, then draws triangle edges 1→2, 2→3 and 3→1 via Edge % 3 + 1. An
    /// edge is drawn only when GetE(Edge) exceeds iTri and both vertex indices are non-negative.
    /// </summary>
    public override void PrintRender(System.Drawing.Graphics gr, System.Drawing.Rectangle rect, IScalePrintViewport viewport, float screenPrint)
    {
      Point[] points = new Point[_Delaunay.NumPoints];
      for (int i = 0; i < _Delaunay.NumPoints; ++i)
        points[i] = viewport.WorldToRect(_Delaunay.GetPt(i), rect);
      Color penColor = viewport.BlackAndWhite ? Color.Black : _Layer.LayerColor;
      using (Pen eLinePen = new Pen(penColor))
      {
        for (int iTri = 0; iTri < _Delaunay.Triangles.Count; ++iTri)
        {
          DelTriangle tri = (DelTriangle)_Delaunay.Triangles[iTri];
          for (int Edge = 1; Edge < 4; ++Edge)
            if (tri.GetE(Edge) > iTri)
              if (((tri.GetV(Edge) >= 0) && (tri.GetV(Edge % 3 + 1) >= 0)))
                gr.DrawLine(eLinePen, points[tri.GetV(Edge)], points[tri.GetV(Edge % 3 + 1)]);
        }
      }
    }

    /// <summary>
    /// Missing elements keep their current values. Curvature is read and discarded. The
    /// triangulation is rebuilt from the face points only in Custom mode; other modes keep the
    /// constructor's default grid until SetProfile is called.
    /// </summary>
    public override void ReadXml(System.Xml.XmlReader reader)
    {
      base.ReadXml(reader);
      XmlExtendedReader extReader = reader as XmlExtendedReader;
      _ZOffset = extReader.ReadDouble("ZOffset", _ZOffset);
      _XAngle = extReader.ReadDouble("XAngle", _XAngle);
      _YAngle = extReader.ReadDouble("YAngle", _YAngle);
      double _Curvature = extReader.ReadDouble("Curvature", 0.0);
      _EndPlaneMode = (EndPlaneModeType)(extReader.ReadEnum("EndPlaneMode", typeof(EndPlaneModeType)));
      _IsFace = extReader.ReadBool("IsFace", false);
      extReader.ReadList("FacePoints", _FacePoints);
      if (_EndPlaneMode == EndPlaneModeType.Custom)
        _Delaunay = new EVDelaunay(_FacePoints, true);
    }

    public override void WriteXml(System.Xml.XmlWriter writer)
    {
      base.WriteXml(writer);
      XmlExtendedWriter extWriter = writer as XmlExtendedWriter;
      extWriter.WriteValue("ZOffset", _ZOffset);
      extWriter.WriteValue("XAngle", _XAngle);
      extWriter.WriteValue("YAngle", _YAngle);
      // Always writes 0 for Curvature, which ReadXml reads and ignores.
      extWriter.WriteValue("Curvature", 0);
      extWriter.WriteValue("EndPlaneMode", _EndPlaneMode);
      extWriter.WriteValue("IsFace", _IsFace);
      extWriter.WriteList("FacePoints", _FacePoints);
    }

    /// <summary>
    /// The face points are deep-cloned. The source triangulation is copied into this entity's
    /// existing _Delaunay object, so this entity must already have one, as every constructor
    /// ensures.
    /// </summary>
    public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
    {
      SPTEndPlane aSPTEndPlane = anObj as SPTEndPlane;
      if (aSPTEndPlane == null)
        throw new System.ArgumentException("Attempted AssignData from non SPTEndPlane object");

      base.AssignData(aSPTEndPlane, assignType);
      _ZOffset = aSPTEndPlane._ZOffset;
      _XAngle = aSPTEndPlane._XAngle;
      _YAngle = aSPTEndPlane._YAngle;
      _EndPlaneMode = aSPTEndPlane._EndPlaneMode;
      _IsFace = aSPTEndPlane._IsFace;
      _FacePoints = Calnoza.Utils.CalnozaUtils.DeepCloneList<T3DVector>(aSPTEndPlane._FacePoints);
      _Delaunay.AssignData(aSPTEndPlane._Delaunay, QuateLio.UndoManager.AssignDataType.Clone);
    }

    /// <summary>
    /// The new instance first builds the default triangulation, which AssignData then overwrites
    /// with this entity's data.
    /// </summary>
    public override object Clone()
    {
      SPTEndPlane retSPTEndPlane = new SPTEndPlane();
      retSPTEndPlane.AssignData(this);
      return retSPTEndPlane;
    }
  }
}
