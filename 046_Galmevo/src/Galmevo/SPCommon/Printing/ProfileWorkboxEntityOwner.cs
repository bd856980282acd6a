using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Printing
{
    /// <summary>
    /// The model behind the profile workbox and the profile prints: the section of one hole
    /// (its tracks, charges, profiles and burden markers), each kind on its own layer, printable
    /// to scale.
    /// </summary>
    public class ProfileWorkboxEntityOwner : BaseEntityOwner, IScalePrint
    {
        private const int MAIN_LAYER_GROUP = 1;
        public const int LAYER_DESIGN_TRACK = 1;
        public const int LAYER_DEVIATION_TRACK = 2;
        public const int LAYER_EXPLOSIVE_CHARGE = 3;
        public const int LAYER_STEMMING_CHARGE = 4;
        public const int LAYER_STEMMING = 5;
        public const int LAYER_GRADE = 6;
        public const int LAYER_FACE_TRIANGLES = 7;
        public const int LAYER_HORIZ_PROFILE = 8;
        public const int LAYER_FIX_DESIGN_PROFILE = 9;
        public const int LAYER_FIX_DEV_PROFILE = 10;
        public const int LAYER_EDIT_DESIGN_PROFILE = 11;
        public const int LAYER_PROFILE_LIMITS = 12;
        public const int LAYER_MAXMIN_BURDEN = 13;
        public const int LAYER_LIGHT_BURDENS = 14;
        public const int LAYER_BURDEN_MARKERS = 15;

        /// <summary>Which burden the profiles and markers show.</summary>
        public BurdenValRec.BurdenType _BurdenDisplayMode = BurdenValRec.BurdenType.Perpendicular;

        /// <summary>Called when the screen data (the workbox's table) must be refreshed.</summary>
        public Action _UpdateScreenDataCallback;

        protected override void MakeDefaultLayers()
        {
            LayerManager.Groups.Clear();
            LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, "Profile");
            LayerManager.DefaultLayer = CreateOneLayer(LAYER_DESIGN_TRACK, "Design track", Color.Black, BaseLayer.LayerLineStyle.Dash);
            CreateOneLayer(LAYER_DEVIATION_TRACK, "Deviation track", Color.Maroon, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_EXPLOSIVE_CHARGE, "Explosive", Color.Red, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_STEMMING_CHARGE, "Stemming deck", Color.Gray, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_STEMMING, "Stemming", Color.DarkGray, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_GRADE, "Grade", Color.Green, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_FACE_TRIANGLES, "Face", Color.LightBlue, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_HORIZ_PROFILE, "Horizontal profile", Color.Blue, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_FIX_DESIGN_PROFILE, "Design profile", Color.Navy, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_FIX_DEV_PROFILE, "Deviation profile", Color.Purple, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_EDIT_DESIGN_PROFILE, "Edit profile", Color.Orange, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_PROFILE_LIMITS, "Profile limits", Color.Fuchsia, BaseLayer.LayerLineStyle.Dash);
            CreateOneLayer(LAYER_MAXMIN_BURDEN, "Min/max burden", Color.DarkRed, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_LIGHT_BURDENS, "Light burdens", Color.Gold, BaseLayer.LayerLineStyle.Line);
            CreateOneLayer(LAYER_BURDEN_MARKERS, "Burden markers", Color.DarkGreen, BaseLayer.LayerLineStyle.Line);
        }

        private ILayer CreateOneLayer(int layerID, string layerName, Color color, BaseLayer.LayerLineStyle style)
        {
            var res = LayerManager.EnsureLayerExists(MAIN_LAYER_GROUP, layerID, layerName, color,
                style, BaseLayer.LayerPointStyle.Dot, BaseLayer.LayerBrushStyle.NoFill);
            res.Frozen = true;
            res.Locked = true;
            res.ShowLabels = true;
            return res;
        }

        public override int GetCount()
        {
            return SurveyEntities.Count;
        }

        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            if (entity.Layer == null)
                entity.Layer = LayerManager.LayerByID(LAYER_DESIGN_TRACK);

            base.AddEntity(entity, silent);

            SurveyEntities.Add(entity);
            entity.Selected = false;
        }

        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            SurveyEntities.Remove(entity);
        }

        public void ClearEntities()
        {
            foreach (var entity in SurveyEntities)
                entity.Unlink();

            SurveyEntities.Clear();
            SelectNone();
        }

        public override IEnumerable<EVBaseViewObject> ViewObjects(IDataView view)
        {
            foreach (var entity in (LayerManager as BaseLayerManager).EnumerateVisibleEntities())
                yield return entity.GetViewObject(view) as EVBaseViewObject;
        }

        /// <summary>The extents of every entity held (empty when there is none).</summary>
        public T3DRectPrism GetExtents()
        {
            var ext = new T3DRectPrism();
            foreach (var entity in SurveyEntities)
                ext.Include(entity.GetExtents());
            return ext;
        }

        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            foreach (var entity in SurveyEntities)
                entity.PrintRender(gr, rect, viewport, screenPrint);
        }

        /// <summary>
        /// Draws a grid of light lines over the print rectangle, one line each 10 world units from
        /// the origin in the print's horizontal and vertical directions, with the labels at the
        /// left and bottom edges when asked.
        /// </summary>
        public static void PrintGrid(Graphics gr, Rectangle rect, IScalePrintViewport viewport, T3DVector origin, bool labels)
        {
            if (origin == null)
                origin = new T3DVector();

            Point o = viewport.WorldToRect(origin, rect);
            Point ox = viewport.WorldToRect(new T3DVector(origin.X + 10, origin.Y, origin.Z), rect);
            Point oz = viewport.WorldToRect(new T3DVector(origin.X, origin.Y, origin.Z + 10), rect);
            double stepX = Math.Abs(ox.X - o.X);
            double stepY = Math.Abs(oz.Y - o.Y);

            using (var pen = new Pen(Color.LightGray))
            using (var font = new Font(FontFamily.GenericSansSerif, 6))
            {
                if (stepX >= 2)
                {
                    int first = (int)Math.Ceiling((rect.Left - o.X) / stepX);
                    for (int i = first; o.X + i * stepX <= rect.Right; i++)
                    {
                        float x = (float)(o.X + i * stepX);
                        gr.DrawLine(pen, x, rect.Top, x, rect.Bottom);
                        if (labels)
                            gr.DrawString((i * 10).ToString(), font, Brushes.Gray, x + 1, rect.Bottom - font.Height);
                    }
                }
                if (stepY >= 2)
                {
                    int first = (int)Math.Ceiling((o.Y - rect.Bottom) / stepY);
                    for (int i = first; o.Y - i * stepY >= rect.Top; i++)
                    {
                        float y = (float)(o.Y - i * stepY);
                        gr.DrawLine(pen, rect.Left, y, rect.Right, y);
                        if (labels)
                            gr.DrawString((origin.Z + i * 10).ToString("f0"), font, Brushes.Gray, rect.Left + 1, y);
                    }
                }
            }
        }
    }
}
