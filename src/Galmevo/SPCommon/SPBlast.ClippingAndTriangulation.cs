/*
 * Methods of the blast project that turn selected drawing entities into new geometry. They export
 * triangulated surfaces to a text TIN file, create centroid points, clip polylines and point sets
 * against one selected polygon, build Delaunay surfaces, point clouds and contours, and add points
 * at hole toes. Most public methods read Selected(), gather coordinates, then wrap AddEntity and
 * UndoManager.MarkForAddUndo calls in one undo transaction that is committed when something was
 * made and aborted otherwise. Clipping projects world coordinates into a view plane, works in 2D
 * there and maps results back with Invert.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Clipper;
using Galmevo.EVLibrary.Forms;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Galmevo.SPReporting;
using DevExpress.XtraEditors;

#endregion

namespace Galmevo.SPCommon
{
  /// <summary>
  /// Represents a blast project. Holes, Layers, other objects, reference to data from other products.
  /// </summary>
  public partial class SPBlast : SPBaseBlast,  ITieOwner, IBlastContext,  IModuleAppSettings, IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner,
    Vibration.IMSWVibrationProvider
  {
    /// <summary>
    /// Exports the TIN file.
    /// </summary>
    /// <param name="surface">The surface.</param>
    /// <param name="filename">The filename.</param>
    public void ExportTINSurface(SPSurfaceClass surface, string filename)
    {
      // The export list holds only the given surface, or every selected surface when surface is
      // null.
      List<SPSurfaceClass> list = new List<SPSurfaceClass>();
      if (surface != null)
      {
        list.Add(surface);
      }
      else
      {
        list = Selected().OfType<SPSurfaceClass>().ToList();
      }
      // Passing false overwrites any existing file rather than appending to it.
      using (StreamWriter sw = new StreamWriter(filename, false))
      {
        sw.WriteLine("TIN");
        foreach (SPSurfaceClass s in list)
        {
          sw.WriteLine("BEGT");
          string name = s.IDString;
          // A surface with a null or empty IDString is written under its layer's name instead.
          if (string.IsNullOrEmpty(name))
            name = s.Layer.Name;
          sw.WriteLine("TNAM " + name);
          sw.WriteLine(string.Format("TCOL {0} {1} {2}", s.Layer.LayerColor.R, s.Layer.LayerColor.G, s.Layer.LayerColor.B));
          // The vertex count is written first, then one line per point with two decimals per
          // coordinate.
          sw.WriteLine(string.Format("VERT {0}", s.Delaunay.NumPoints));
          for (var i = 0; i < s.Delaunay.NumPoints; i++)
            sw.WriteLine(string.Format("{0:F2}  {1:F2} {2:F2}", s.Delaunay.GetPt(i).X, s.Delaunay.GetPt(i).Y, s.Delaunay.GetPt(i).Z));
          // The header uses NumValidTri, and the loop below writes only triangles for which
          // IsValid() returns true.
          sw.WriteLine("TRI " + s.Delaunay.NumValidTri.ToString());
          foreach (var t in s.Delaunay.Triangles)
          {
            if (t.IsValid())
            {
              // Vertex indices are written 1-based, so internal vertex 0 is written as 1.
              sw.WriteLine(string.Format("{0} {1} {2}", t.GetV(1) + 1, t.GetV(2) + 1, t.GetV(3) + 1));
            }
          }
          sw.WriteLine("ENDT");
        }
      }
    }

    /// <summary>
    /// Places a point at the 2D centroid of each polyline, either every polyline or only the
    /// selected ones, on the layer with ID 1, as one undo step that is aborted when no polyline
    /// qualifies.
    /// </summary>
    public void AddCentreOfGravity(bool all)
    {
      UndoManager.BeginTransaction(StrResources.stUndoCreateCentreOfGravity);
      ILayer layer = LayerManager.LayerByID(1);
      List<PointClass> Centroids = new List<PointClass>();
      // Centroids are collected first and added after the loop, so the entity collection is not
      // changed while it is being enumerated.
      foreach (var e in Entities())
      {
        if (e is PolylineClass)
        {
          if (all || e.Selected)
          {
            var val = EVGeometricAlgor.Get2DPolygonCentroid((e as PolylineClass).CoordsList);
            Centroids.Add(new PointClass(val, layer));
          }
        }
      }
      if (Centroids.Count > 0)
      {
        foreach (var item in Centroids)
        {
          AddEntity(item);
          UndoManager.MarkForAddUndo(item);
          item.InvalidateDisplay();
        }
        UndoManager.CommitTransaction();
        RefreshViews();
      }
      else
        UndoManager.AbortTransaction();
    }

    /// <summary>
    /// Intersects segment p1-p2 with every edge of a closed polygon in XY; the modulo joins the
    /// last vertex back to the first. Hits are returned in ResultCol sorted by their position along
    /// the segment, with Z interpolated along p1-p2.
    /// </summary>
    private void CountIntersectionsLineToPolygon(T3DVector p1, T3DVector p2, List<T3DVector> aPoly, List<EVGeometricAlgor.T4DVector> ResultCol)
    {
      ResultCol.Clear();
      for (int i = 0; i < aPoly.Count; i++)
      {
        var q1 = aPoly[i];
        var q2 = aPoly[(i + 1) % aPoly.Count];
        // denom is the 2D cross product of the edge and segment directions; near zero means
        // parallel or degenerate, and such edges (including collinear overlaps) yield no hit.
        double denom = (q2.Y - q1.Y) * (p2.X - p1.X) - (q2.X - q1.X) * (p2.Y - p1.Y);
        if (Math.Abs(denom) < 0.000001)
        {
          // parallel lines
          continue;
        }
        // mu is the parameter along p1-p2 and nu along q1-q2. Example: p1=(0,0), p2=(2,0),
        // q1=(1,-1), q2=(1,1) gives denom=4, mu=0.5, nu=0.5, so the hit is (1,0). Bounds are
        // inclusive, so a hit at a polygon vertex can be reported once for each adjacent edge.
        double mu = ((q2.X - q1.X) * (p1.Y - q1.Y) - (q2.Y - q1.Y) * (p1.X - q1.X)) / denom;
        double nu = ((p2.X - p1.X) * (p1.Y - q1.Y) - (p2.Y - p1.Y) * (p1.X - q1.X)) / denom;
        if (mu >= 0 && mu <= 1 && nu >= 0 && nu <= 1)
        {
          //	yes - we have an intersection
          EVGeometricAlgor.T4DVector temp = new EVGeometricAlgor.T4DVector(p1.X + mu * (p2.X - p1.X),
                                  p1.Y + mu * (p2.Y - p1.Y), p1.Z + mu * (p2.Z - p1.Z));
          // Mu is kept on the result so later hits can be ordered along the segment.
          temp.Mu = mu;
          //	store in sorted order
          int j = 0;
          bool done = false;
          // Linear insertion sort; a hit with a mu equal to an existing one goes after it.
          while (!done && j < ResultCol.Count)
          {
            if (mu < ResultCol[j].Mu)
              done = true;	//	we want to insert before this point
            else
              j++;			//	move to next
          }
          if (done)			//	break out (found our insertion point)
            ResultCol.Insert(j, temp);
          else
            ResultCol.Add(temp);
        }
      }
    }

    /// <summary>
    /// Writes each point as three comma-separated values with three decimals, replacing any
    /// existing file.
    /// </summary>
    private static void DumpPointList(IEnumerable<T3DVector> pts, string filename)
    {
      var lines = new List<string>();
      foreach (var pt in pts)
      {
        lines.Add(string.Format("{0:f3}, {1:f3}, {2:f3}", pt.X, pt.Y, pt.Z));
      }
      File.WriteAllLines(filename, lines.ToArray());
    }

    /// <summary>
    /// Clipper-based clip: the polyline is projected into the same plane as the already projected
    /// polygon, and each clipped piece is mapped back with Invert and added as a new polyline. The
    /// source polyline is left in place, and undo marks assume the caller has an open transaction.
    /// </summary>
    private void ClipPolyLineToPolygon(PolylineClass aPolyLine, List<T3DVector> transPolygon, T3DBaseViewTrans Trans)
    {
      var transPolyline = new List<T3DVector>();
      foreach (T3DVector pt in aPolyLine.CoordsList)
      {
        transPolyline.Add(Trans.Transform(pt));
      }

      // run polyline through the clipper
      var pLines = ClipperInterface.IntersectPolygonPolyline(transPolygon, transPolyline, aPolyLine.PolylineType == PolylineClassType.Polygon, false);

      // determine layer
      var group = LayerManager.GroupByID(1);
      // Pieces go to a converted layer, ID 71 in group 1, created if needed, or to the default
      // layer when group 1 does not exist.
      var layer = group == null ? LayerManager.DefaultLayer : LayerManager.EnsureLayerExists(group.ID, 71, StrResources.stLayerConverted, Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);

      foreach (var pLine in pLines)
      {
        var polyline = new PolylineClass(PolylineClassType.Polyline, layer);
        foreach (T3DVector pt in pLine)
        {
          polyline.CoordsList.Add(Trans.Invert(pt));
        }
        AddEntity(polyline);
        UndoManager.MarkForAddUndo(polyline);
        polyline.InvalidateDisplay();
      }
      // Layer properties are invalidated because EnsureLayerExists may have just created a layer.
      Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);
    }

    /// <summary>
    /// Walks the polyline segment by segment, toggling the OutSide flag at each intersection found
    /// by CountIntersectionsLineToPolygon. While the flag is true, vertices are collected into the
    /// current piece. Finished pieces are added with the source layer, and the source polyline is
    /// deleted at the end.
    /// </summary>
    private void ClipPolyLineToPolygon(PolylineClass aPolyLine, List<T3DVector> aPolygon, T3DBaseViewTrans Trans, double eps)
    {
      // With fewer than two vertices there is no segment to clip, so the original is left
      // untouched.
      if (aPolyLine.Count < 2)
      {
        return;
      }
      var pCol = new List<EVGeometricAlgor.T4DVector>();
      var newPoly = new PolylineClass(PolylineClassType.Polyline);
      T3DVector p1 = new T3DVector();
      T3DVector p2 = new T3DVector();
      T3DVector p3 = new T3DVector();
      // p1, p2 and p3 are reused as buffers for every segment, and the flag starts as the
      // Is2DPtInside result for the first projected vertex.
      Trans.Transform(aPolyLine.CoordsList[0], p1);
      bool OutSide = EVGeometricAlgor.Is2DPtInside(aPolygon, p1, eps);
      if (OutSide)
      {
        // The first vertex is cloned so the new piece does not share its vector with the source
        // polyline.
        newPoly.CoordsList.Add((T3DVector)aPolyLine.CoordsList[0].Clone());
      }
      for (int i = 0; i < aPolyLine.Count - 1; i++)
      {
        Trans.Transform(aPolyLine.CoordsList[i], p1);
        Trans.Transform(aPolyLine.CoordsList[i + 1], p2);
        CountIntersectionsLineToPolygon(p1, p2, aPolygon, pCol);
        for (int j = 0; j < pCol.Count; j++)
        {
          Trans.Invert(pCol[j], p3);
          T3DVector last = null;
          if (newPoly.CoordsList.Count > 0)
          {
            last = newPoly.CoordsList[newPoly.CoordsList.Count - 1];
          }
          // An intersection within 0.001 of the last kept vertex is ignored and does not toggle
          // the flag. This drops duplicate hits such as the one reported by both edges meeting at
          // a polygon vertex.
          if (last == null || EVGeometricAlgor.Distance3D(last, p3) >= 0.001)
          {
            newPoly.CoordsList.Add(new T3DVector(p3));
            // When the flag is true, this intersection ends the current piece; the piece is added
            // and a fresh polyline started, whose first vertex will be the next intersection.
            if (OutSide)
            {
              newPoly.Layer = aPolyLine.Layer;
              AddEntity(newPoly);
              UndoManager.MarkForAddUndo(newPoly);
              newPoly.InvalidateDisplay();
              newPoly = new PolylineClass(PolylineClassType.Polyline);
            }
            OutSide = !OutSide;
          }
        }
        // After all intersections on the segment, its end vertex is kept only if the flag is true
        // at that point.
        if (OutSide)
        {
          newPoly.CoordsList.Add(new T3DVector(aPolyLine.CoordsList[i + 1]));
        }
      }
      // Adds the piece still open when the walk ends, if it has any vertices.
      if (newPoly.Count != 0)
      {
        newPoly.Layer = aPolyLine.Layer;
        AddEntity(newPoly);
        UndoManager.MarkForAddUndo(newPoly);
        newPoly.InvalidateDisplay();
      }
      //remove line under consideration
      aPolyLine.Delete(true, false);
    }

    /// <summary>
    /// Clips the polylines to the polygon.
    /// </summary>
    /// <param name="transform">The transform.</param>
    public void ClipPolylinesToPolygon(T3DTransform transform)
    {
      // Exactly one selected polygon is required; Count detects a selection with more than one.
      PolylineClass findPoly = null;
      int Count = 0;
      foreach (BaseEntity selected in Selected())
      {
        if (selected is PolylineClass && (selected as PolylineClass).PolylineType == PolylineClassType.Polygon)
        {
          findPoly = selected as PolylineClass;
          ++Count;
        }
      }
      if (findPoly == null || Count > 1)
      {
        XtraMessageBox.Show(StrResources.stSelectOnePolygon);
        return;
      }
      var polyPts = new List<T3DVector>();
      // Zeroing the centre and setting the scale to 1 means the projection adds no offset or
      // scaling, so clip tolerances stay in world units.
      var ortho = new T3DOrthoViewTrans(transform);

      ortho.Centre.AssignValues(0.0, 0.0, 0.0);
      ortho.ScaleFactor = 1.0;
      foreach (T3DVector t3DVector in findPoly.CoordsList)
        polyPts.Add(ortho.Transform(t3DVector));
      var plList = new List<PolylineClass>();
      // Every other selected polyline is a clip candidate; only Points and Polyline types are
      // handled by the switch, others are skipped.
      foreach (BaseEntity selected in Selected())
      {
        if (selected is PolylineClass && !ReferenceEquals(selected, findPoly))
        {
          plList.Add(selected as PolylineClass);
        }
      }
      if (plList.Count == 0)
        return;
      UndoManager.BeginTransaction(StrResources.stUndoClipPolylines);
      foreach (PolylineClass p in plList)
      {
        switch (p.PolylineType)
        {
          case PolylineClassType.Points:
            // Points are clipped on a deep copy, so the entity is changed only after its undo
            // state is recorded.
            var copy = p.CoordsList.DeepCloneList<T3DVector>();
            //clip points and delete entity if no points left
            EVGeometricAlgor.ClipPointsToPolygon(polyPts, copy, ortho, 0.000001);
            if (copy.Count == 0)
            {
              // The delete undo is marked before deleting, so the entity can be restored.
              UndoManager.MarkForDeleteUndo(p);
              p.Delete(false, false);
            }
            else
            {
              // The edit undo is marked before CoordsList is replaced, so undo captures the old
              // coordinates.
              UndoManager.MarkForEditUndo(p);
              p.CoordsList = copy.DeepCloneList<T3DVector>();
              if (p.CoordsList.Count == 1)
                p.PolylineType = PolylineClassType.Points;
              p.InvalidateDisplay();
            }
            break;
          case PolylineClassType.Polyline:
            //clip poly
            ClipPolyLineToPolygon(p, polyPts, ortho);
            break;
        }
      }
      UndoManager.CommitTransaction();
      RefreshViews();
    }

    /// <summary>
    /// Gets the selected polygon.
    /// </summary>
    /// <returns></returns>
    public PolylineClass GetSelectedPolygon()
    {
      // Returns the first selected polygon in selection order, or null when none is selected.
      foreach (BaseEntity selected in Selected())
      {
        if (selected is PolylineClass && (selected as PolylineClass).PolylineType == PolylineClassType.Polygon)
        {
          return selected as PolylineClass;
        }
      }
      return null;
    }

    /// <summary>
    /// Builds the simple delaunay.
    /// </summary>
    /// <param name="includeBoundary">if set to <c>true</c> [include boundary].</param>
    public void BuildSimpleDelaunay(bool includeBoundary)
    {
      var poly = includeBoundary ? GetSelectedPolygon() : null;

      if (poly != null)
      {
        // Any answer other than Yes drops the boundary. The polygon is then no longer skipped in
        // the loop below, and no boundary is passed to EVDelaunay.
        if (XtraMessageBox.Show(StrResources.stCreateDelaunayIgnoreBoundary, StrResources.stConfirmation, MessageBoxButtons.YesNo) != DialogResult.Yes)
          poly = null;
      }

      var pts = new List<T3DVector>();
      // Coordinates are gathered by entity type; the first matching branch wins for each entity.
      foreach (BaseEntity selected in Selected())
      {
        if (selected == poly)
        {
          continue;
        }
        if (selected is BasePoint)
        {
          pts.Add((selected as BasePoint).Coords);
        }
        else if (selected is BasePolyline)
        {
          foreach (T3DVector t3DVector in (selected as BasePolyline).CoordsList)
            pts.Add(t3DVector);
        }
        else if (selected is SPSurfaceClass)
        {
          foreach (T3DVector t3DVector in (selected as SPSurfaceClass).Delaunay.WorldPoints())
            pts.Add(t3DVector);
        }
        else if (selected is CompositePolyline)
        {
          var poly2 = selected as CompositePolyline;
          foreach (var line in poly2.Lines)
          {
            foreach (T3DVector t3DVector in line.CoordsList)
              pts.Add(t3DVector);
          }
        }
      }

      // Boundary vertices are added as ordinary points as well as being passed to EVDelaunay as
      // the boundary.
      if (includeBoundary && poly != null) //add boundary points
      {
        foreach (var pt in poly.CoordsList)
          pts.Add(pt);
      }

      // At least three points are needed to form a triangle.
      if (pts.Count <= 2)
      {
        XtraMessageBox.Show(StrResources.stCreateDelaunayNotEnoughPoints);
        return;
      }

      // The layer dialog offers group 4. Cancelling returns before any transaction is started.
      if (!frmSelectLayerDlg.Execute(AppUtils.MainForm, StrResources.stCreateDelaunaySelectLayer, LayerManager as BaseLayerManager, (LayerManager as BaseLayerManager).GroupByID(4), LayerManager.DefaultLayer, true, out ILayer layer))
        return;

      var surface = new SPSurfaceClass();
      surface.Delaunay = new EVDelaunay(pts, poly);
      surface.Layer = layer;
      layer.Visible = true;
      // The transaction covers only the add, since building the triangulation changes no entity.
      UndoManager.BeginTransaction(StrResources.stCreateDelaunayUndo);
      AddEntity(surface);
      UndoManager.MarkForAddUndo(surface);
      UndoManager.CommitTransaction();
      surface.InvalidateDisplay();
      RefreshViews();
    }


    /// <summary>
    /// Builds the constrained delaunay.
    /// </summary>
    /// <param name="includeBoundary">if set to <c>true</c> [include boundary].</param>
    public void BuildConstrainedDelaunay(bool includeBoundary)
    {
      // Here the layer is chosen before the selection is examined, and no minimum point count is
      // checked.
      ILayer layer;
      if (!frmSelectLayerDlg.Execute(AppUtils.MainForm, StrResources.stCreateDelaunaySelectLayer, LayerManager as BaseLayerManager, (LayerManager as BaseLayerManager).GroupByID(4), LayerManager.DefaultLayer, true, out layer))
        return;

      var poly = includeBoundary ? GetSelectedPolygon() : null;
      if (poly != null)
      {
        if (XtraMessageBox.Show(StrResources.stCreateDelaunayIgnoreBoundary, StrResources.stConfirmation, MessageBoxButtons.YesNo) != DialogResult.Yes)
          poly = null;
      }
      var constraints = new List<T3DVector>();
      var polylines = new List<PolylineClass>();
      foreach (BaseEntity selected in Selected())
      {
        if (selected == poly)
          continue;
        // Single points and Points-type polylines become point constraints; any other
        // PolylineClass becomes a line constraint.
        if (selected is BasePoint )
        {
          constraints.Add((selected as BasePoint).Coords);
        }
        else if (selected is BasePolyline && (selected as BasePolyline).PolylineType == PolylineClassType.Points)
        {
          foreach (T3DVector t3DVector in (selected as BasePolyline).CoordsList)
            constraints.Add(t3DVector);
        }
        else if (selected is PolylineClass)
        {
          polylines.Add(selected as PolylineClass);
        }
      }

      if (includeBoundary && poly != null) //add boundary points
      {
        // The accepted boundary polygon is both a line constraint and the boundary argument.
        polylines.Add(poly);
      }
      var surface = new SPSurfaceClass();
      surface.Delaunay = new EVDelaunay(constraints, polylines, poly, 0.1, 0.25);
      surface.Layer = layer;
      layer.Visible = true;
      UndoManager.BeginTransaction(StrResources.stCreateDelaunayUndo);
      AddEntity(surface);
      UndoManager.MarkForAddUndo(surface);
      UndoManager.CommitTransaction();
      surface.InvalidateDisplay();
      RefreshViews();
    }

    /// <summary>
    /// Builds the point cloud.
    /// </summary>
    public void BuildPointCloud()
    {
      // Merges cloned vertices of every selected surface into one Points-type polyline.
      var pline = new PolylineClass(PolylineClassType.Points);
      foreach (BaseEntity selected in Selected())
      {
        if (selected is SPSurfaceClass)
        {
          //gather up points
          foreach (T3DVector t3DVector in (selected as SPSurfaceClass).Delaunay.WorldPoints())
            pline.CoordsList.Add(t3DVector.Clone() as T3DVector);
        }
      }
      // Without any surface points, a message is shown and no layer dialog opens.
      if (pline.CoordsList.Count == 0)
      {
        XtraMessageBox.Show(StrResources.stBuildPointCloudNoSurfacesSelected);
        return;
      }
      ILayer layer;
      if (!frmSelectLayerDlg.Execute(AppUtils.MainForm, StrResources.stBuildPointCloudNewLayer, LayerManager as BaseLayerManager, (LayerManager as BaseLayerManager).GroupByID(1), LayerManager.DefaultLayer, true, out layer))
        return;
      pline.Layer = layer;
      layer.Visible = true;
      UndoManager.BeginTransaction(StrResources.stBuildPointCloudUndo);
      AddEntity(pline);
      UndoManager.MarkForAddUndo(pline);
      UndoManager.CommitTransaction();
      pline.InvalidateDisplay();
      RefreshViews();
    }


    /// <summary>
    /// Creates contours.
    /// </summary>
    public void CreateContours()
    {
      // With several surfaces selected, the last one in selection order is used.
      EVDelaunay d = null;
      foreach (BaseEntity selected in Selected())
      {
        if (selected is SPSurfaceClass)
        {
          d = (selected as SPSurfaceClass).Delaunay;
        }
      }
      if (d == null || d.NumPoints == 0)
      {
        XtraMessageBox.Show(StrResources.stCreateContoursNoSelection);
        return;
      }
      //find range for surface
      double minZ = double.MaxValue;
      double maxZ = double.MinValue;
      // The surface's Z range, with a spacing of 2, seeds the dialog, which may change all three
      // through ref.
      foreach (T3DVector pt in d.WorldPoints())
      {
        minZ = Math.Min(minZ, pt.Z);
        maxZ = Math.Max(maxZ, pt.Z);
      }
      double Spacing = 2;
      ILayer layer;
      if (!frmSelectContourIntervals.Execute(AppUtils.MainForm, LayerManager, LayerManager.DefaultLayer, out layer, ref minZ, ref maxZ, ref Spacing))
        return;
      UndoManager.BeginTransaction(StrResources.stCreateContoursUndo);
      // The transaction is opened before calculating, so the empty case can abort it.
      var levels = d.CalcContours(minZ, maxZ, Spacing);
      if (levels != null && levels.Count > 0)
      {
        foreach (var level in levels)
        {
          // Each contour line becomes its own polyline on the chosen layer.
          foreach (var c in level._Lines)
          {
            var poly = new PolylineClass(PolylineClassType.Polyline);
            poly.CoordsList.AddRange(c.Line);
            poly.Layer = layer;
            AddEntity(poly);
            UndoManager.MarkForAddUndo(poly);
            poly.InvalidateDisplay();
          }
        }
        UndoManager.CommitTransaction();
      }
      else
      {
        XtraMessageBox.Show(StrResources.stCreateContoursNoneCreated);
        UndoManager.AbortTransaction();
      }
      RefreshViews();
    }

    /// <summary>
    /// Creates the points along line.
    /// </summary>
    /// <param name="startPoint">The start point.</param>
    /// <param name="endPoint">The end point.</param>
    /// <param name="collection">The collection.</param>
    /// <param name="interval">The interval.</param>
    /// <param name="slack">The slack.</param>
    private void CreatePointsAlongLine(T3DVector startPoint, T3DVector endPoint, List<T3DVector> collection, double interval, ref double slack)
    {
      // Places points every interval along a chain of segments, with slack carrying the distance
      // from the last placed point to the end of the previous segment. Example: interval 5, slack
      // 0, length 12 puts points at 5 and 10 and leaves slack 2. The next segment then starts at
      // 5-2=3.
      double distance = T3DVector.Distance3D(startPoint, endPoint);
      // Segments shorter than 0.01 are skipped and add nothing to slack.
      if (distance < 0.01)
        return;
      double dist = interval - slack;
      // No point fits on this segment, so its whole length is added to slack; both branches give
      // slack plus distance.
      if (dist >= distance)
      {
        if (slack == 0)
          slack = distance;
        else
          slack = slack + distance;
        return;
      }
      while (dist < distance)
      {
        collection.Add(T3DVector.FindIntermediate(startPoint, endPoint, dist / distance));
        slack = distance - dist;
        dist += interval;
      }
    }

    /// <summary>
    /// Relabels the holes.
    /// </summary>
    public void RelabelHoles()
    {
      // Relabelling is handled entirely by the dialog, which receives this blast.
      frmRelabelDuplsDlg.Execute(AppUtils.MainForm, this);
    }
    /// <summary>
    /// Adds one point per selected hole on a layer chosen from group 4, as a single undo step.
    /// </summary>
    public void CreatePointsAtToe()
    {
      ILayer layer;
      if (!frmSelectLayerDlg.Execute(AppUtils.MainForm, StrResources.stAddPointsSelectLayer, LayerManager as BaseLayerManager, (LayerManager as BaseLayerManager).GroupByID(4), LayerManager.DefaultLayer, true, out layer))
      {
        return;
      }
      layer.Visible = true;
      UndoManager.BeginTransaction(StrResources.stAddPointsAtToe);
      int Count = 0;
      foreach (SPHole hole in Holes())
      {
        if (hole.Selected)
        {
          var p = new PointClass();
          p.Layer = layer;
          // The bottom of the Boretrak trace is used when the hole has that data; otherwise the
          // design toe point ToePt is used.
          if (hole.HasBoretrakData())
          {
            p.Coords.AssignData(hole.BottomOfBoretrak());
          }
          else
            p.Coords.AssignData(hole.ToePt);
          AddEntity(p);
          UndoManager.MarkForAddUndo(p);
          ++Count;
        }
      }
      // The transaction is committed only when at least one hole was selected, and aborted
      // otherwise.
      if (Count > 0)
      {
        UndoManager.CommitTransaction();
      }
      else
        UndoManager.AbortTransaction();
    }
  }
}
