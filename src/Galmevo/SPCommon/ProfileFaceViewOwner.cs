/*
 * Builds a printable side view of one hole. The constructor fills the owner with the hole's track
 * polyline and one labelled point per burden-exceedance record, each placed on a layer looked up
 * by ID. GetTransform moves the collar to the origin and turns the view by the slice direction.
 * FaceViewPrintScaleViewport applies that transform and centres the drawing on the midpoint that
 * SetExtents derives from the extents. PrintRender paints the grid about _Origin, then every
 * entity in SurveyEntities, then the title; that list also drives counting and extents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.SPCommon.Printing;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Face-view owner: one hole's track and its burden-exceedance points, drawn in a vertical
    /// plane through the hole.
    /// </summary>
    class ProfileFaceViewOwner : BaseEntityOwner, IScalePrint
    {
        const int MAIN_LAYER_GROUP = 1;
        string strGroup = "group";

        public string _PrintTitle;

        /// <summary>
        /// Set once by the constructor and read only there; GetTransform takes its hole as a
        /// parameter instead.
        /// </summary>
        SPHole _CurrentHole { get; set; }

        /// <summary>
        /// These IDs both create the layers in MakeDefaultLayers and find them when entities are
        /// added, so the two uses must stay in step.
        /// </summary>
        public static int LAYER_HOLETRACK_DATA = 1;
        string strLAYER_HOLETRACK_DATA = "holes";
        public static int LAYER_POINTS_DATA = 2;
        string strLAYER_POINTS_DATA = "points";
        public static int LAYER_GRID_DATA = 3;
        string strLAYER_GRID_DATA = "grid";
        /// <summary>
        /// Handed unchanged to the shared grid printer; nothing in this class assigns it.
        /// </summary>
        public T3DVector _Origin;

        public ProfileFaceViewOwner(SPHole currentHole)
        {
            _CurrentHole = currentHole;

            PolylineClass polyline = new PolylineClass(PolylineClassType.Polyline);
            // The surveyed track is preferred when present; otherwise the hole's design
            // coordinates are used.
            if (_CurrentHole.HasBoretrakData())
                polyline.CoordsList.AddRange(_CurrentHole.Boretrack.TrakPolyline);
            else
                polyline.CoordsList.AddRange(_CurrentHole.CoordsList);
            polyline.Layer = this.LayerManager.LayerByID(LAYER_HOLETRACK_DATA);
            AddEntity(polyline);

            // The deviation profile takes priority over the base profile. If both are null, the
            // loop below throws.
            SPProfile profile = _CurrentHole.DevProfile == null ? _CurrentHole.BaseProfile : _CurrentHole.DevProfile;

            foreach (BurdenExceedanceRec burdenEx in profile.BurdenExceedance)
            {
                PointClass point = new PointClass(burdenEx.BurdenPoint, LayerManager.LayerByID(LAYER_POINTS_DATA));
                point.DisplayText = string.Format("{0:f1}@{1:f1}", burdenEx.BurdenX, burdenEx.DepthX);
                this.AddEntity(point);
            }
        }

        /// <summary>
        /// Rounds x to the nearest multiple of round; Math.Round rounds halves to even, so
        /// NiceNum(15, 10) and NiceNum(25, 10) both give 20.
        /// </summary>
        private double NiceNum(double x, double round)
        {
            return Math.Round(x / round) * round;
        }

        protected override void MakeDefaultLayers()
        {
            // Groups are emptied first, so a repeated call leaves only the three layers built
            // below.
            this.LayerManager.Groups.Clear();

            LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, strGroup, 0);
            // The track layer also serves as the owner's default layer.
            LayerManager.DefaultLayer = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_HOLETRACK_DATA, strLAYER_HOLETRACK_DATA, Color.Black, false, false, BaseLayer.LayerLineStyle.Dotted);
            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_POINTS_DATA, strLAYER_POINTS_DATA, Color.Black, false, false, BaseLayer.LayerLineStyle.Dashed).ShowLabels = true;
            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_GRID_DATA, strLAYER_GRID_DATA, Color.Gray, false, false, BaseLayer.LayerLineStyle.Dotted);
        }

        private ILayer CreateOneLayer(int groupID, int layerID, string layerName, Color color, bool frozen, bool locked, BaseLayer.LayerLineStyle style)
        {
            ILayer resultLayer;
            // Frozen, locked and label settings are applied after the lookup, so they hold whether
            // the layer was just created or already existed.
            resultLayer = LayerManager.EnsureLayerExists(groupID, layerID, layerName, color, style, BaseLayer.LayerPointStyle.None, BaseLayer.LayerBrushStyle.Solid, false);
            resultLayer.Frozen = frozen;
            resultLayer.Locked = locked;
            resultLayer.ShowLabels = true;
            return resultLayer;
        }

        public T3DRectPrism GetExtents()
        {
            T3DRectPrism extents = new T3DRectPrism();
            // SPHole is tested first so that holes also add their base-profile vertices; other
            // entities add a single point or a whole coordinate list.
            foreach (BaseEntity entity in SurveyEntities)
            {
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
                    extents.Include(entity as ICoordinateList);
            }

            return extents;
        }

        /// <summary>
        /// Moves the hole collar to the origin, then rotates by the slice direction, so the slice
        /// plane lines up with the X-Z axes used by FaceViewPrintScaleViewport.
        /// </summary>
        public T3DTransform GetTransform(SPHole currentHole)
        {
            // Translating before rotating makes the turn pivot on the collar, e.g. a point 10 east
            // of the collar becomes (10, 0, 0) and is then turned by SliceDir.
            T3DTransform transform = new T3DTransform();

            transform.Translate(-currentHole.Coords.X, -currentHole.Coords.Y, -currentHole.Coords.Z);
            transform.RotateAboutZ(currentHole.SliceDir);
            // Called last, once both steps are queued.
            transform.ReadyToUse();

            return transform;
        }

        /// <summary>
        /// Grid is drawn first so entities and the title paint over it; _Origin must be set
        /// beforehand by the caller.
        /// </summary>
        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            ProfileWorkboxEntityOwner.PrintGrid(gr, rect, viewport, _Origin, true);

            foreach (BaseEntity entity in SurveyEntities)
            {
                // Holes use the local renderer below; the track polyline and burden points built
                // in the constructor draw themselves.
                if (entity is BaseHole)
                    PrintRender(gr, rect, viewport, entity as BaseHole, true);
                else
                    entity.PrintRender(gr, rect, viewport, screenPrint);
            }

            if (!string.IsNullOrEmpty(_PrintTitle))
            {
                using (Font font = new Font("Tahoma", 8))
                {
                    // The title is measured so it can be centred, e.g. a 100-wide title in a rect
                    // from 0 to 400 starts at x = 150.
                    SizeF size = gr.MeasureString(_PrintTitle, font);
                    // Title is centred horizontally at the top edge of the rectangle.
                    gr.DrawString(_PrintTitle, font, Brushes.Black, new PointF((rect.Left + rect.Right - size.Width) / 2, rect.Top));
                }
            }
        }

        public override int GetCount()
        {
            return SurveyEntities.Count;
        }

        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            base.AddEntity(entity, silent);
            SurveyEntities.Add(entity);
        }

        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            // Only SurveyEntities is updated, so the entity stops being counted, measured and
            // printed while the base owner's collection is left as is.
            SurveyEntities.Remove(entity);
        }

        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, BaseHole hole, bool showLabels)
        {
            int holePointSize = 5;
            Color holeColor = Color.Black;
            Color textColor = Color.Blue;

            // The collar is placed through the viewport, so the hole marker follows the same
            // transform as the other entities.
            Point holePt = viewport.WorldToRect(hole.Coords, rect);

            // draw hole location
            using (Pen holePen = new Pen(holeColor))
            using (Pen dottedHolePen = new Pen(holeColor))
            {
                dottedHolePen.DashStyle = DashStyle.Dot;
                // With size 5, integer halving gives an offset of 2, so the circle spans X-2 to
                // X+3.
                gr.DrawEllipse(holePen, holePt.X - holePointSize / 2, holePt.Y - holePointSize / 2, holePointSize, holePointSize);

                // draw diagonal
                if (hole is SPHole && (hole as SPHole).BaseProfile != null)
                {
                    SPProfile profile = (hole as SPHole).BaseProfile;

                    List<Point> points = new List<Point>();
                    // A present vertical profile is traced solid; otherwise a dotted collar-to-toe
                    // line stands in for it. DrawLines needs at least two points either way.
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
        }

        public object GetAfterPrintRenderData()
        {
            return null;
        }
    }


    public class FaceViewPrintScaleViewport : DefaultReportViewport
    {
        /// <summary>
        /// Held in transformed coordinates, so WorldToRect can subtract it after transforming each
        /// point.
        /// </summary>
        T3DVector _MidPt;
        public FaceViewPrintScaleViewport(int width, int height, T3DTransform transform, double printScale, double textSize, bool blackAndWhite)
            : base(width, height, transform, printScale, textSize, blackAndWhite)
        {
            _PrintFont = new Font("Tahoma", 8);
        }
        /// <summary>
        /// Must be called before WorldToRect, which reads _MidPt. It stores the midpoint of the
        /// transformed extent corners, used to centre the drawing.
        /// </summary>
        public void SetExtents(T3DRectPrism extents)
        {
            // Copies of the corners are transformed, because ApplyTransform changes the vector it
            // is given and the extents must stay unchanged.
            T3DVector minPtTranslatedCoords = new T3DVector(extents.MinPt);
            _Transform.ApplyTransform(minPtTranslatedCoords);

            T3DVector maxPtTranslatedCoords = new T3DVector(extents.MaxPt);
            _Transform.ApplyTransform(maxPtTranslatedCoords);

            // Only the two corners are transformed, so under rotation the midpoint is that of the
            // transformed diagonal, not of a fresh bounding box.
            _MidPt = T3DVector.FindIntermediate(minPtTranslatedCoords, maxPtTranslatedCoords, 0.5);
        }
        /// <summary>
        /// Page X follows negated transformed X and page up follows Z, both offset by _MidPt; the
        /// transformed Y, the depth out of the face, is dropped.
        /// </summary>
        public override Point WorldToRect(T3DVector coords, Rectangle rect)
        {
            T3DVector transformedCoords = new T3DVector(coords);
            _Transform.ApplyTransform(transformedCoords);

            // E.g. _MidPt.X 5, transformed X 15 and scale 2 give -20, which places the point 20
            // pixels left of centre.
            double yPrint = (_MidPt.X - transformedCoords.X) * _PrintScale;
            // E.g. Z 8 with _MidPt.Z 3 at scale 2 gives 10; it is subtracted below, so higher
            // points sit further up the page.
            double xPrint = (transformedCoords.Z - _MidPt.Z) * _PrintScale;

            // The rectangle centre uses integer division, so an odd width or height puts the
            // centre half a pixel toward the top-left.
            return new Point(Convert.ToInt32(yPrint + (rect.Left + rect.Right) / 2),
                Convert.ToInt32(-xPrint + (rect.Top + rect.Bottom) / 2));
        }
    }
}
