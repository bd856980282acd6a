/*
 * Keeps the entities of one profile view in SurveyEntities, each drawn on one of fifteen layers
 * created in a single group, and renders them both on screen and to a print viewport. Entities
 * enter through AddEntity, which gives an entity with no layer the design-track layer and clears
 * its selection, and ClearEntities unlinks and drops them all. RefreshViews runs the base refresh
 * and then the screen-data callback, so the caller's table updates after every redraw. GetExtents
 * and PrintRender walk the same list for scale printing, and the static PrintGrid draws a labelled
 * distance and elevation grid on the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Printing
{
    /// <summary>
    /// Holds what the profile tool draws for one hole: its tracks, charges, grade and stemming
    /// marks, the burden profiles and markers and the face triangles near it, each kind on its
    /// own layer. The same owner is printed to scale in the profile reports.
    /// </summary>
    public class ProfileWorkboxEntityOwner : BaseEntityOwner, IScalePrint
    {
        /// <summary>
        /// Every layer below is created in this one group.
        /// </summary>
        private const int MAIN_LAYER_GROUP = 1;

        /// <summary>
        /// IDs of the layers created in MakeDefaultLayers, one for each kind of drawn item.
        /// </summary>
        public static int LAYER_DESIGN_TRACK = 1;
        public static int LAYER_DEVIATION_TRACK = 2;
        public static int LAYER_STEMMING_CHARGE = 3;
        public static int LAYER_EXPLOSIVE_CHARGE = 4;
        public static int LAYER_GRADE = 5;
        public static int LAYER_STEMMING = 6;
        public static int LAYER_PROFILE_LIMITS = 7;
        public static int LAYER_MAXMIN_BURDEN = 8;
        public static int LAYER_LIGHT_BURDENS = 9;
        public static int LAYER_FACE_TRIANGLES = 10;
        public static int LAYER_FIX_DESIGN_PROFILE = 11;
        public static int LAYER_FIX_DEV_PROFILE = 12;
        public static int LAYER_EDIT_DESIGN_PROFILE = 13;
        public static int LAYER_HORIZ_PROFILE = 14;
        public static int LAYER_BURDEN_MARKERS = 15;

        /// <summary>
        /// Which burden the profiles are drawn with.
        /// </summary>
        public BurdenValRec.BurdenType _BurdenDisplayMode = BurdenValRec.BurdenType.Perpendicular;

        /// <summary>
        /// Called after each refresh so the workbox's table follows edits made in the view.
        /// </summary>
        public Action _UpdateScreenDataCallback;

        protected override void MakeDefaultLayers()
        {
            // All groups are cleared first, so only the group and layers created here remain
            // afterwards.
            LayerManager.Groups.Clear();
            LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, "profile", 0);
            // The design track becomes the default layer, which AddEntity gives to any entity that
            // arrives without a layer.
            LayerManager.DefaultLayer = CreateOneLayer(LAYER_DESIGN_TRACK, "design track", Color.Black, BaseLayer.LayerLineStyle.Dashed);
            CreateOneLayer(LAYER_DEVIATION_TRACK, "deviation track", Color.Maroon, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_STEMMING_CHARGE, "stemming charge", Color.Gray, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_EXPLOSIVE_CHARGE, "explosive charge", Color.Red, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_GRADE, "grade", Color.Green, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_STEMMING, "stemming", Color.DarkGoldenrod, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_PROFILE_LIMITS, "profile limits", Color.DarkGray, BaseLayer.LayerLineStyle.Dotted);
            CreateOneLayer(LAYER_MAXMIN_BURDEN, "max/min burden", Color.Blue, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_LIGHT_BURDENS, "light burdens", Color.Red, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_FACE_TRIANGLES, "face", Color.LightSteelBlue, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_FIX_DESIGN_PROFILE, "design profile", Color.Blue, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_FIX_DEV_PROFILE, "deviation profile", Color.Purple, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_EDIT_DESIGN_PROFILE, "edit profile", Color.Orange, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_HORIZ_PROFILE, "horizontal profile", Color.Teal, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(LAYER_BURDEN_MARKERS, "burden markers", Color.Red, BaseLayer.LayerLineStyle.Solid);
        }

        private ILayer CreateOneLayer(int layerID, string layerName, Color color, BaseLayer.LayerLineStyle style)
        {
            // Every layer gets dot points and no fill, and is then left unfrozen and unlocked with
            // its labels shown.
            ILayer layer = LayerManager.EnsureLayerExists(MAIN_LAYER_GROUP, layerID, layerName, color, style, BaseLayer.LayerPointStyle.Dot, BaseLayer.LayerBrushStyle.None, false);
            layer.Frozen = false;
            layer.Locked = false;
            layer.ShowLabels = true;
            return layer;
        }

        public override int GetCount()
        {
            // The count covers only SurveyEntities.
            return SurveyEntities.Count;
        }

        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            if (entity.Layer == null)
                entity.Layer = LayerManager.DefaultLayer;

            // The base call runs first; the selection is cleared afterwards, so a new entity
            // always starts unselected whatever the base did.
            base.AddEntity(entity, silent);
            SurveyEntities.Add(entity);
            entity.Selected = false;
        }

        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            // Removal only takes the entity out of SurveyEntities.
            SurveyEntities.Remove(entity);
        }

        public void ClearEntities()
        {
            // Each entity is unlinked before the list is cleared, and the selection is reset
            // afterwards so that no removed entity stays selected.
            foreach (BaseEntity entity in SurveyEntities)
                entity.Unlink();

            SurveyEntities.Clear();
            SelectNone();
        }

        public override void RefreshViews(bool inUndo = false)
        {
            base.RefreshViews(inUndo);
            // The callback runs after the base refresh and is skipped when it is not set.
            _UpdateScreenDataCallback?.Invoke();
        }

        public T3DRectPrism GetExtents()
        {
            // Point lists and single points widen the box, and other entity kinds are ignored; an
            // empty list returns the new box unchanged.
            T3DRectPrism extents = new T3DRectPrism();
            foreach (BaseEntity entity in SurveyEntities)
            {
                if (entity is ICoordinateList)
                    extents.Include(entity as ICoordinateList);
                else if (entity is ICoordinate)
                    extents.Include((entity as ICoordinate).Coords);
            }
            return extents;
        }

        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            foreach (BaseEntity entity in SurveyEntities)
            {
                // Entities with no layer are always printed, and those on hidden layers are
                // skipped.
                if (entity.Layer == null || entity.Layer.Visible)
                    entity.PrintRender(gr, rect, viewport, screenPrint);
            }
        }

        /// <summary>
        /// Draws a grid through origin in the printed plane: lines one grid step apart in the
        /// page's horizontal direction and in elevation, labelled with the distance from the
        /// origin and the elevation when labels is set. The step is the round length nearest to
        /// a tenth of the rectangle's width.
        /// </summary>
        public static void PrintGrid(Graphics gr, Rectangle rect, IScalePrintViewport viewport, T3DVector origin, bool labels)
        {
            // The origin and points one metre along X, Y and Z are projected to find how the page
            // axes scale.
            Point o = viewport.WorldToRect(origin, rect);
            Point px = viewport.WorldToRect(new T3DVector(origin.X + 1, origin.Y, origin.Z), rect);
            Point py = viewport.WorldToRect(new T3DVector(origin.X, origin.Y + 1, origin.Z), rect);
            Point pz = viewport.WorldToRect(new T3DVector(origin.X, origin.Y, origin.Z + 1), rect);

            // page pixels per metre across (whichever plan axis moves most on the page) and up
            Point across = Math.Abs(px.X - o.X) >= Math.Abs(py.X - o.X) ? px : py;
            // For example, if one metre of X moves 4 px across the page and one metre of Y moves 1
            // px, X is used and the horizontal scale is 4 px per metre.
            double horizPerMetre = Math.Abs(across.X - o.X);
            double vertPerMetre = Math.Abs(pz.Y - o.Y);
            // In a view where elevation or the plan axes do not move on the page, nothing is
            // drawn; this also avoids dividing by zero below.
            if (horizPerMetre < 1e-6 || vertPerMetre < 1e-6)
                return;

            // For example, an 800 px wide rectangle at 4 px per metre gives 800 / 10 / 4 = 20 m,
            // which NiceStep keeps at 20, so the lines fall 80 px apart.
            double step = NiceStep(rect.Width / 10.0 / horizPerMetre);
            using (Pen pen = new Pen(viewport.CheckPrintColor(Color.LightGray)) { DashStyle = DashStyle.Dot })
            using (Font font = new Font("Tahoma", 6))
            using (Brush brush = new SolidBrush(viewport.CheckPrintColor(Color.Gray)))
            {
                // Line indices cover the whole rectangle. With o.X = 100, a rectangle from 0 to
                // 800 and 80 px spacing, first = floor(-1.25) = -2 and last = ceil(8.75) = 9.
                int first = (int)Math.Floor((rect.Left - o.X) / (horizPerMetre * step));
                int last = (int)Math.Ceiling((rect.Right - o.X) / (horizPerMetre * step));
                for (int i = first; i <= last; i++)
                {
                    float x = (float)(o.X + i * step * horizPerMetre);
                    // Indices at the ends can land just outside the rectangle, as i = -2 does at x
                    // = -60, so those lines are skipped.
                    if (x < rect.Left || x > rect.Right) continue;
                    gr.DrawLine(pen, x, rect.Top, x, rect.Bottom);
                    if (labels)
                        gr.DrawString((i * step).ToString("0.#"), font, brush, x, rect.Bottom - font.Height);
                }

                // Page Y grows downward, so the index range is measured from the origin upward;
                // horizontal lines use the same step in metres as vertical ones.
                first = (int)Math.Floor((o.Y - rect.Bottom) / (vertPerMetre * step));
                last = (int)Math.Ceiling((o.Y - rect.Top) / (vertPerMetre * step));
                for (int i = first; i <= last; i++)
                {
                    float y = (float)(o.Y - i * step * vertPerMetre);
                    if (y < rect.Top || y > rect.Bottom) continue;
                    gr.DrawLine(pen, rect.Left, y, rect.Right, y);
                    if (labels)
                        gr.DrawString((origin.Z + i * step).ToString("0.#"), font, brush, rect.Left, y);
                }
            }
        }

        /// <summary>
        /// Rounds to 1, 2, 5 or 10 times a power of ten. For example, 37 gives mag 10 and norm 3.7,
        /// so it returns 50; 0.3 gives mag 0.1 and norm 3, so it returns 0.2; a value of zero or
        /// less returns 1.
        /// </summary>
        private static double NiceStep(double approx)
        {
            if (approx <= 0) return 1;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(approx)));
            double norm = approx / mag;
            double nice = norm < 1.5 ? 1 : norm < 3.5 ? 2 : norm < 7.5 ? 5 : 10;
            return nice * mag;
        }
    }
}
