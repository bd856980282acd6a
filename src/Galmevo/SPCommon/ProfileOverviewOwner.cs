/*
 * Builds a plan-view overview of a blast for scaled printing. The constructor copies each profiled
 * SPHole into the holes layer and each contour into the contours layer, and SetGrid can add a
 * labelled grid. Every entity added through AddEntity is also kept in SurveyEntities, which
 * GetExtents, GetCount and PrintRender walk. GetTransform centres the view on the baseline
 * midpoint, or on the extents centre when there is no baseline. OverviewPrintScaleViewport inverts
 * that transform to turn world points into print-rectangle pixels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.SPCommon.Printing;

namespace Galmevo.SPCommon
{
    class ProfileOverviewOwner : BaseEntityOwner, IScalePrint
    {
        /// <summary>
        /// The hole that PrintRender highlights, matched by Guid; it may be null, and then no hole
        /// is highlighted.
        /// </summary>
        SPHole CurrentHole;
        public BaseBaseline Baseline { get; set; }

        /// <summary>
        /// These layer IDs and names are used by MakeDefaultLayers, and entities are placed on the
        /// layers through LayerByID.
        /// </summary>
        const int MAIN_LAYER_GROUP = 1;
        string strGroup = "group";
        public static int LAYER_HOLETRACK_DATA = 1;
        string strLAYER_HOLETRACK_DATA = "holes";
        public static int LAYER_POLYLINE_DATA = 2;
        string strLAYER_POLYLINE_DATA = "contours";
        public static int LAYER_GRID_DATA = 3;
        string strLAYER_GRID_DATA = "grid";

        public ProfileOverviewOwner(SPBlast blast, List<EVPolyline> contours, SPHole currentHole)
        {
            CurrentHole = currentHole; 

            // Only holes that are SPHole and report HasProfile are added, each as a clone placed
            // on the holes layer.
            foreach (BaseHole hole in blast.Holes())
                if (hole is SPHole && (hole as SPHole).HasProfile())
                {
                    BaseHole copyHole = (BaseHole)hole.Clone();
                    copyHole.Layer = null;
                    copyHole.Layer = this.LayerManager.LayerByID(LAYER_HOLETRACK_DATA);
                    AddEntity(copyHole);
                }

            
            //Set baseline
            if (currentHole != null && currentHole.Row != null && currentHole.Row.Baseline != null)
                this.Baseline = currentHole.Row.Baseline;
            else
                this.Baseline = (blast.Baselines.Count == 0 ? null : blast.Baselines[0]);

            foreach (EVPolyline polyline in contours)
            {
                // The contour's points are added to a new PolylineClass on the contours layer; the
                // EVPolyline itself is not added.
                PolylineClass polylineclass = new PolylineClass(PolylineClassType.Polyline); 
                polylineclass.CoordsList.AddRange(polyline.CoordsList);
                polylineclass.Layer = this.LayerManager.LayerByID(LAYER_POLYLINE_DATA);
                this.AddEntity(polylineclass);
            }
        }

        /// <summary>
        /// Rounds x to the nearest multiple of round, for example NiceNum(1234, 10) gives 123.4,
        /// which rounds to 123, and 123 × 10 = 1230.
        /// </summary>
        private double NiceNum(double x, double round)
        {
            return Math.Round(x / round) * round;
        }

        public void SetGrid(T3DRectPrism extents)
        {
            double unitDistance = UnitsMgr.IsMetric ? 10 : UnitsMgr.ConvertExternal(20, UnitType.Length);

            // The minimum is snapped to a grid multiple in display units, converted back, and then
            // moved out by a margin of five spacings. For example, with metric units, MinX 1234
            // snaps to 1230, so startX is 1180. The end is not snapped: MaxX 1300 gives endX 1350,
            // which gives vertical lines at 1180, 1190 and so on up to 1350.
            double startX = UnitsMgr.ConvertExternal(NiceNum(UnitsMgr.Convert(extents.MinX, UnitType.Length), UnitsMgr.Convert(unitDistance, UnitType.Length)), UnitType.Length) - unitDistance * 5;
            double endX = extents.MaxX + unitDistance * 5;

            double startY = UnitsMgr.ConvertExternal(NiceNum(UnitsMgr.Convert(extents.MinY, UnitType.Length), UnitsMgr.Convert(unitDistance, UnitType.Length)), UnitType.Length) - unitDistance * 5;
            double endY = extents.MaxY + unitDistance * 5;

            for (double x = startX; x <= endX; x += unitDistance)
            {
                PolylineClass polylineclass = new PolylineClass(PolylineClassType.Polyline);
                polylineclass.Layer = this.LayerManager.LayerByID(LAYER_GRID_DATA);
                polylineclass.CoordsList.Add(new T3DVector(x, startY, 0));
                polylineclass.CoordsList.Add(new T3DVector(x, endY, 0));
                this.AddEntity(polylineclass);

                // Each label sits six spacings in from the start edge, which is about one spacing
                // inside the snapped extents. It shows the coordinate in display units with no
                // decimals.
                SimpleText textEntity = new SimpleText(new T3DVector(x, startY + 6 * unitDistance, 0),
                    this.LayerManager.LayerByID(LAYER_GRID_DATA), UnitsMgr.Convert(x, UnitType.Length).ToString("f0"));
                textEntity.TextSize = 8;
                this.AddEntity(textEntity);
            }

            for (double y = startY; y <= endY; y += unitDistance)
            {
                PolylineClass polylineclass = new PolylineClass(PolylineClassType.Polyline);
                polylineclass.Layer = this.LayerManager.LayerByID(LAYER_GRID_DATA);
                polylineclass.CoordsList.Add(new T3DVector(startX, y, 0));
                polylineclass.CoordsList.Add(new T3DVector(endX, y, 0));
                this.AddEntity(polylineclass);

                SimpleText textEntity = new SimpleText(new T3DVector(startX + 6 * unitDistance, y, 0),
                    this.LayerManager.LayerByID(LAYER_GRID_DATA), UnitsMgr.Convert(y, UnitType.Length).ToString("f0"));
                textEntity.TextSize = 8;
                this.AddEntity(textEntity);
            }
        }

        protected override void MakeDefaultLayers()
        {
            // Existing groups are cleared, so the owner ends up with one group and three layers,
            // with the holes layer as the default.
            this.LayerManager.Groups.Clear();

            LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, strGroup, 0);
            LayerManager.DefaultLayer = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_HOLETRACK_DATA, strLAYER_HOLETRACK_DATA, Color.Black, false, false, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_POLYLINE_DATA, strLAYER_POLYLINE_DATA, Color.Navy, false, false, BaseLayer.LayerLineStyle.Dashed);
            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_GRID_DATA, strLAYER_GRID_DATA, Color.Gray, false, false, BaseLayer.LayerLineStyle.Dotted);
        }

        /// <summary>
        /// Frozen and locked come from the arguments, and labels are always switched on.
        /// </summary>
        private ILayer CreateOneLayer(int groupID, int layerID, string layerName, Color color, bool frozen, bool locked, BaseLayer.LayerLineStyle style)
        {
            ILayer resultLayer;
            resultLayer = LayerManager.EnsureLayerExists(groupID, layerID, layerName, color, style, BaseLayer.LayerPointStyle.None, BaseLayer.LayerBrushStyle.Solid, false);
            resultLayer.Frozen = frozen;
            resultLayer.Locked = locked;
            resultLayer.ShowLabels = true;
            return resultLayer;
        }

        public T3DRectPrism GetExtents()
        {
            T3DRectPrism extents = new T3DRectPrism();
            foreach (BaseEntity entity in SurveyEntities)
            {
                // SPHole is tested before ICoordinate, so a hole adds its collar and every
                // vertical-profile point to the extents. Entities that are neither ICoordinate nor
                // ICoordinateList do not affect the extents.
                if (entity is SPHole)
                {
                    extents.Include((entity as SPHole).Coords);

                    if ((entity as SPHole).BaseProfile != null && (entity as SPHole).BaseProfile.VertProfile != null)
                        foreach (T3DVector profilePt in (entity as SPHole).BaseProfile.VertProfile)
                            extents.Include(profilePt);
                }
                else if (entity is ICoordinate)
                    extents.Include((entity as ICoordinate).Coords);
                else if (entity is ICoordinateList)
                    foreach (T3DVector coord in (entity as ICoordinateList).CoordsList)
                        extents.Include(coord);
            }

            return extents;
        }

        /// <summary>
        /// With no baseline, the view is rotated a quarter turn about the extents centre. Otherwise
        /// the rotation works out to Baseline.HorizontalAngle itself, because π/2 − (π/2 − HA) =
        /// HA. For example, a baseline bearing of π/2 gives xAngle 0 and a rotation of π/2.
        /// </summary>
        public T3DTransform GetTransform()
        {
            T3DTransform transform = new T3DTransform();
            if (Baseline == null)
            {
                T3DRectPrism box = GetExtents();

                transform.RotateAboutZ(Math.PI / 2);
                transform.Translate(box.Centre());
            }
            else
            {
                // The baseline's direction in plan measured from +X (its bearing is measured from +Y).
                double xAngle = Math.PI / 2 - Baseline.HorizontalAngle;

                transform.RotateAboutZ(Math.PI / 2 - xAngle);
                transform.Translate(T3DVector.FindIntermediate(Baseline.StartCoords, Baseline.EndCoords, 0.5));
            }
            // The transform is finalised only after both the rotation and the translation have
            // been set.
            transform.ReadyToUse();
            return transform;
        }


        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Holes use this owner's own drawing with labels on, while every other entity draws
            // itself.
            foreach (BaseEntity entity in SurveyEntities)
            {
                if (entity is BaseHole)
                    PrintRender(gr, rect, viewport, entity as BaseHole, true);
                else
                    entity.PrintRender(gr, rect, viewport, screenPrint);
            }
        }

        public object GetAfterPrintRenderData()
        {
            return null;
        }

        public override int GetCount()
        {
            return SurveyEntities.Count;
        }

        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            base.AddEntity(entity, silent);
            // Each entity is also appended to SurveyEntities, which is the list that GetExtents,
            // GetCount and PrintRender iterate.
            SurveyEntities.Add(entity);
        }

        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            // The entity is removed only from SurveyEntities, and the base class is not called.
            SurveyEntities.Remove(entity);
        }

        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, BaseHole hole, bool showLabels)
        {
            int holePointSize = 5;
            Color holeColor = Color.Black;
            Color textColor = Color.Blue;

            // The current hole is drawn 10 px wide in red with a red label; other holes are 5 px
            // wide in black with blue labels.
            if (CurrentHole != null && hole.Guid == CurrentHole.Guid)
            {
                holePointSize = 10;
                holeColor = Color.Red;
                textColor = Color.Red;
            }

            Point holePt = viewport.WorldToRect(hole.Coords, rect);

            // draw hole location
            using (Pen holePen = new Pen(holeColor))
            using (Pen dottedHolePen = new Pen(holeColor))
            {
                dottedHolePen.DashStyle = DashStyle.Dot;
                // Integer halving centres the circle, so a 5 px marker is offset by 2 px.
                gr.DrawEllipse(holePen, holePt.X - holePointSize / 2, holePt.Y - holePointSize / 2, holePointSize, holePointSize);

                // draw diagonal
                if (hole is SPHole && (hole as SPHole).BaseProfile != null)
                {
                    SPProfile profile = (hole as SPHole).BaseProfile;

                    List<Point> points = new List<Point>();
                    // When a vertical profile exists, a solid path is drawn through its points;
                    // otherwise a dotted straight line runs from collar to toe.
                    if (profile.VertProfile != null)
                    {
                        foreach (T3DVector profilePt in profile.VertProfile)
                            points.Add(viewport.WorldToRect(profilePt, rect));
                        gr.DrawLines(holePen, points.ToArray());
                    }
                    else
                    {
                        points.Add(viewport.WorldToRect(hole.Coords, rect));
                        points.Add(viewport.WorldToRect(hole.ToePt, rect));
                        gr.DrawLines(dottedHolePen, points.ToArray());
                    }
                }
            }

            // label hole
            if (showLabels)
            {
                // The hole ID is drawn in a right-side text block anchored at the collar pixel.
                TextBlock tb = TextBlock.CreateRightBlock();
                tb.Add(hole.HoleID, textColor, Color.White);
                tb.PrintRender(gr, viewport, holePt, 0, 0, 0, 0);
            }
        }
    }


    /// <summary>
    /// A report viewport whose screen axes are rotated relative to local coordinates.
    /// </summary>
    public class OverviewPrintScaleViewport : DefaultReportViewport
    {
        public OverviewPrintScaleViewport(int width, int height, T3DTransform transform, double printScale, double textSize, bool blackAndWhite)
            : base(width, height, transform, printScale, textSize, blackAndWhite)
        {
            // The font size comes from textSize in millimetres converted to points.
            _PrintFont = new Font("Tahoma", MMToPoint((float)textSize));
        }
        public override Point WorldToRect(T3DVector coords, Rectangle rect)
        {
            // The inverse transform works on a copy, so the caller's vector is left unchanged.
            T3DVector position = new T3DVector(coords);

            if (_Transform != null)
                _Transform.ApplyInversion(position);

            double yPrint = -position.Y * _PrintScale;
            double xPrint = position.X * _PrintScale;

            // Local +X maps up the page and local +Y maps left, both around the rectangle centre.
            // For example, at print scale 2, local (10, 0) lands 20 px above the centre.
            return new Point(Convert.ToInt32(yPrint + (rect.Left + rect.Right) / 2),
                Convert.ToInt32(-xPrint + (rect.Top + rect.Bottom) / 2));
        }
    }
}
