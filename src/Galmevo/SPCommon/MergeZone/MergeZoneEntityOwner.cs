/*
 * Keeps a merge zone's entities in SurveyEntities, on four fixed layers in one group, and hands
 * them out for extents, display, printing and selection. Adding a polyline deletes a polygon
 * already on the polyline layer. AddHolesAlongSelectedLines places SPMergeZoneHole entities at
 * even spacing along a line inside one undo transaction, skipping any point within 0.2 in plan of
 * an existing hole.
 */
using System.Collections.Generic;
using System.Drawing;
using Calnoza.Utils;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.MergeZone {
  public class MergeZoneEntityOwner : BaseEntityOwner, IScalePrint {

    private readonly Set<SPHoleVisibilityType> _HoleVisibility;


    public MergeZoneEntityOwner() {
      _HoleVisibility = new Set<SPHoleVisibilityType> {SPHoleVisibilityType.HoleCollar, SPHoleVisibilityType.HoleDesignTrack};
    }

    public T3DRectPrism GetExtents() {
      // One prism is passed to every entity so each can widen it; with no entities the prism comes
      // back as constructed.
      T3DRectPrism temp = new T3DRectPrism();
      foreach (BaseEntity entity in SurveyEntities) {
        entity.GetExtents(temp);
      }
      return temp;
    }

    protected override void MakeDefaultLayers() {
      // Groups are cleared first, so calling this again rebuilds group 1 and its four layers, and
      // the polyline layer becomes the default layer.
      LayerManager.Groups.Clear();
      LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, StrResources.stMergeZoneLayerGroup, 0);

      LayerManager.DefaultLayer = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_POLYLINE_DATA, StrResources.stMergeZoneLayerPolylines, Color.Green, false, false, BaseLayer.LayerLineStyle.Solid);;
      CreateOneLayer(MAIN_LAYER_GROUP, LAYER_HOLETRACK_DATA, StrResources.stMergeZoneLayerHoles, Color.Maroon, false, false, BaseLayer.LayerLineStyle.Solid); ;
      CreateOneLayer(MAIN_LAYER_GROUP, LAYER_BLAST_BOUNDS, StrResources.stMergeZoneLayerBlastBounds, Color.Magenta, false, false, BaseLayer.LayerLineStyle.Solid); ;
      CreateOneLayer(MAIN_LAYER_GROUP, LAYER_DELAUNAY, StrResources.stMergeZoneLayerDelaunay, Color.Cyan, false, false, BaseLayer.LayerLineStyle.Solid); ;
    }

    private ILayer CreateOneLayer(int groupID, int layerID, string layerName, Color color, bool frozen, bool locked, BaseLayer.LayerLineStyle style) {
      // Frozen, Locked and ShowLabels are set after EnsureLayerExists, so they apply whether the
      // layer was just made or already existed.
      ILayer layer = LayerManager.EnsureLayerExists(groupID, layerID, layerName, color, style, BaseLayer.LayerPointStyle.Cross, BaseLayer.LayerBrushStyle.None, false);
      layer.Frozen = frozen;
      layer.Locked = locked;
      layer.ShowLabels = true;
      return layer;
    }


    public override int GetCount() {
      return SurveyEntities.Count;
    }


    readonly int MAIN_LAYER_GROUP = 1;

    public static int LAYER_HOLETRACK_DATA = 1;
    public static int LAYER_POLYLINE_DATA = 2;
    public static int LAYER_BLAST_BOUNDS = 3;
    public static int LAYER_DELAUNAY = 4;

    /// <summary>
    /// Returns the first polygon found on the polyline layer, or null if there is none.
    /// </summary>
    private PolylineClass GetPolygon() {
      foreach (BaseEntity entity in SurveyEntities) {
        if (entity.Layer == LayerManager.LayerByID(LAYER_POLYLINE_DATA) && entity is PolylineClass && (entity as PolylineClass).PolylineType == PolylineClassType.Polygon) {
          return entity as PolylineClass;
        }
      }

      return null;
    }

    public override void AddEntity(BaseEntity entity, bool silent = false) {
      base.AddEntity(entity, silent);

      // GetPolygon runs before the entity joins SurveyEntities, so the entity being added is not
      // among the candidates; the first polygon found on the polyline layer is deleted.
      if (entity is PolylineClass) {
        // delete the polygon if we are a polyline
        PolylineClass polygon = GetPolygon();
        if (polygon != null) {
          polygon.Delete(true);
        }
      }

      SurveyEntities.Add(entity);
      entity.Selected = false;
    }

    public override void RemoveEntity(BaseEntity entity, bool massive) {
      SurveyEntities.Remove(entity);
    }

    public void ClearEntities() {
      foreach (BaseEntity entity in SurveyEntities) {
        entity.Unlink();
      }

      SurveyEntities.Clear();
      SelectNone();
    }

    public override IEnumerable<EVBaseViewObject> ViewObjects(IDataView view) {
      // Draws from the layer manager's visible entities rather than SurveyEntities, so entities on
      // hidden layers give no view objects; the cast expects a BaseLayerManager.
      foreach (BaseEntity entity in (LayerManager as BaseLayerManager).EnumerateVisibleEntities())
        yield return entity.GetViewObject(view) as EVBaseViewObject;
    }


    public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint) {
      foreach (BaseEntity entity in SurveyEntities) {
        entity.PrintRender(gr, rect, viewport, screenPrint);
      }
    }

    public object GetAfterPrintRenderData() {
      return null;
    }

    public void SetLockSelected(bool locked) {
      // Only selected SPMergeZoneHole entities change; other selected entities are skipped, and
      // one full invalidation follows the loop.
      foreach (BaseEntity entity in Selected()) {
        if (entity is SPMergeZoneHole) {
          var hole = entity as SPMergeZoneHole;
          hole.SetLock(locked);
        }
      }
      Invalidate(SPInvalidationSet.INVLD_ALL);
    }


    public void AddHolesAlongSelectedLines(PolylineClass line, double spacing, double offset, bool useEntire, bool reverseLine) {
      int countAdded = 0;

      // The coordinates are copied into a new polyline so that reversing it leaves the caller's
      // line unchanged.
      EVPolyline usedLine = new EVPolyline(false);

      foreach (T3DVector coord in line.CoordsList) {
        usedLine.CoordsList.Add(coord);
      }

      if (reverseLine) {
        usedLine.CoordsList.Reverse(); // change direction
      }

      UndoManager.BeginTransaction(StrResources.stAddAlongLine);

      double d;
      double status = 0;
      T3DVector p;
      // With useEntire the walk starts at the line's beginning and offset is ignored; otherwise
      // the first hole goes at offset.
      double start = useEntire ? 0 : offset;
      T3DVector lastPoint = new T3DVector();
      // Distances step by spacing up to and including the line length, so spacing must be above
      // zero for the loop to end. Example: length 10, spacing 3 and useEntire give holes at 0, 3,
      // 6 and 9.
      for (d = start; d <= usedLine.LineLength(); d += spacing) {
        p = usedLine.FindPointAlong(d, out status);
        if (p != null && !IsDuplicateHole(p)) {
          SPMergeZoneHole newHole = new SPMergeZoneHole(p, LayerManager.LayerByID(LAYER_HOLETRACK_DATA));
          AddEntity(newHole);
          UndoManager.MarkForAddUndo(newHole);
          newHole.Invalidate(SPInvalidationSet.INVLD_ALL);
          newHole.Selected = true;

          ++countAdded;
          lastPoint.AssignData(newHole.Coords);
        }
      }

      // For an open polyline the walk can stop short of the end; in the example the last hole is
      // at 9, 1 from the end and so over 0.1, so one more hole goes at 10.
      if (useEntire && line.PolylineType == PolylineClassType.Polyline && EVGeometricAlgor.Distance2D(lastPoint, usedLine.CoordsList[usedLine.CoordsList.Count - 1]) > 0.1) {
        p = usedLine.FindPointAlong(usedLine.LineLength(), out status);
        if (p != null && !IsDuplicateHole(p)) {
          SPMergeZoneHole newHole = new SPMergeZoneHole(p, LayerManager.LayerByID(LAYER_HOLETRACK_DATA));
          AddEntity(newHole);
          UndoManager.MarkForAddUndo(newHole);
          newHole.Invalidate(SPInvalidationSet.INVLD_ALL);
          newHole.Selected = true;

          ++countAdded;
        }
      }

      // The transaction is committed only when at least one hole was added; otherwise it is
      // aborted so no empty undo step remains.
      if (countAdded > 0) {
        UndoManager.CommitTransaction();

        LayerManager.LayerByID(LAYER_HOLETRACK_DATA).Visible = true;
        XtraMessageBox.Show(string.Format(StrResources.stHolesAddedAlongLines, countAdded));
      }
      else {
        UndoManager.AbortTransaction();
      }

    }


    private bool IsDuplicateHole(T3DVector p) {
      foreach (BaseEntity entity in SurveyEntities) {
        if (entity is SPMergeZoneHole) {
          var hole = entity as SPMergeZoneHole;

          // Plan distance only, so elevation is ignored. Holes added earlier in the same walk
          // count too: with spacing 0.15 the point at 0.15 is skipped and the one at 0.30 is kept.
          if (EVGeometricAlgor.Distance2D(hole.Coords, p) < 0.200) {
            return true;
          }
        }
      }

      return false;
    }

  }
}
