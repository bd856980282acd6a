/*
 * Keeps the entities of a front-row view, sorts them into a fixed set of layers, and draws them in
 * two ways: as view objects for a data view, or straight onto a Graphics surface for scaled
 * printing. MakeDefaultLayers builds one layer group with seven layers. AddEntity gives any entity
 * without a layer a text, polyline or default layer and records every added entity in
 * SurveyEntities, which GetCount, RemoveEntity, ClearEntities and PrintRender all use. The
 * design-track flag serves both paths: SetVisibilities turns it into hole visibility options for
 * the view objects, and PrintRenderHole reads it to choose between the design line and the drilled
 * track with its charges.
 */
using Calnoza.Utils;
using Galmevo.EVLibrary;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;

namespace Galmevo.SPCommon
{
    public class FrontRowViewEntityOwner : BaseEntityOwner, IScalePrint
    {
        /// <summary>
        /// Group ID under which MakeDefaultLayers creates every layer.
        /// </summary>
        private static readonly int MAIN_LAYER_GROUP = 1;

        /// <summary>
        /// Layer IDs used both to create the layers and to look them up later; AddEntity relies on
        /// the text, polyline and default IDs.
        /// </summary>
        public static int LAYER_LINES_DATA = 1;
        public static int LAYER_HOLETRACK_DATA = 2;
        public static int LAYER_TEXT_DATA = 3;
        public static int LAYER_POLYLINE_DATA = 4;
        public static int LAYER_DEFAULT = 5;
        public static int LAYER_ROW = 6;
        public static int LAYER_FRONT_FACE = 7;

        /// <summary>
        /// Visibility options handed to each SPSimpleHoleViewObj. The constructor sets only the
        /// design-track flag, so this set stays empty until SetVisibilities fills it.
        /// </summary>
        private readonly Set<SPHoleVisibilityType> _HoleVisibility = new Set<SPHoleVisibilityType>();

        /// <summary>
        /// When true, printed holes show their design line; when false, they show the drilled track
        /// and charges.
        /// </summary>
        private Boolean _DesignTrack = true;

        public FrontRowViewEntityOwner(Boolean designTrack)
        {
            _DesignTrack = designTrack;
        }

        /// <summary>
        /// Clears the set first so that options from an earlier call do not linger. Collar, grade
        /// point and depth are always added, then either the design track or, in its place, charges
        /// and deviation.
        /// </summary>
        public void SetVisibilities(bool designTrack)
        {
            _DesignTrack = designTrack;
            _HoleVisibility.Clear();
            _HoleVisibility.Add(SPHoleVisibilityType.HoleCollar);
            _HoleVisibility.Add(SPHoleVisibilityType.GradePoint);
            _HoleVisibility.Add(SPHoleVisibilityType.Depth);
            if (designTrack)
            {
                _HoleVisibility.Add(SPHoleVisibilityType.HoleDesignTrack);
            }
            else
            {
                _HoleVisibility.Add(SPHoleVisibilityType.Charges);
                _HoleVisibility.Add(SPHoleVisibilityType.HoleDeviation);
            }
        }

        protected override void MakeDefaultLayers()
        {

            // Removing all groups first means a second call rebuilds the layers instead of adding
            // to the old ones.
            LayerManager.Groups.Clear();
          
            LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, Properties.StrResources.stFrontRowLayerGroup, 0);
            // The row layer becomes the manager's default layer. Row, lines, holes and front face
            // are created frozen and locked, while text, polylines and default stay editable.
            LayerManager.DefaultLayer = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_ROW, Properties.StrResources.stFrontRowLayerRow, Color.DeepSkyBlue, true, true, BaseLayer.LayerLineStyle.Dashed);
            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_LINES_DATA, Properties.StrResources.stFrontRowLayerLines, Color.Blue, true, true, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_HOLETRACK_DATA, Properties.StrResources.stFrontRowLayerHoles, Color.Maroon, true, true, BaseLayer.LayerLineStyle.Solid);

            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_FRONT_FACE, Properties.StrResources.stFrontRowFace, Color.Blue, true, true, BaseLayer.LayerLineStyle.Solid);

            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_TEXT_DATA, Properties.StrResources.stFrontRowLayerText, Color.Red, false, false, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_POLYLINE_DATA, Properties.StrResources.stFrontRowLayerPolylines, Color.Green, false, false, BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_DEFAULT, Properties.StrResources.stFrontRowLayerDefault, Color.Black, false, false, BaseLayer.LayerLineStyle.Solid);
        }

        /// <summary>
        /// The layer is created with dot points and a solid brush if it does not exist yet. The
        /// frozen, locked and label settings are then applied to whichever layer is returned.
        /// </summary>
        private ILayer CreateOneLayer(int groupID, int layerID, string layerName, Color color, bool frozen, bool locked, BaseLayer.LayerLineStyle style)
        {
            ILayer result = this.LayerManager.EnsureLayerExists(groupID, layerID, layerName, color, style, BaseLayer.LayerPointStyle.Dot, BaseLayer.LayerBrushStyle.Solid, false);
            result.Frozen = frozen;
            result.Locked = locked;
            result.ShowLabels = true;
            return result;
        }

        public override int GetCount()
        {
            return SurveyEntities.Count;
        }

        public override void AddEntity(BaseEntity entity, Boolean silent = false)
        {
            // An entity that already has a layer keeps it; otherwise TextClass goes to the text
            // layer, PolylineClass to the polyline layer, and anything else to the default layer.
            if (entity.Layer == null)
            {
                if (entity is TextClass)
                {
                    entity.Layer = LayerManager.LayerByID(LAYER_TEXT_DATA);
                }
                else if (entity is PolylineClass)
                {
                    entity.Layer = LayerManager.LayerByID(LAYER_POLYLINE_DATA);
                }
                else
                {
                    entity.Layer = LayerManager.LayerByID(LAYER_DEFAULT);
                }
            }
            base.AddEntity(entity, silent);
            // After the base registration, the entity is also tracked locally and deselected.
            SurveyEntities.Add(entity);
            entity.Selected = false;
        }

        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            // Removes the entity from SurveyEntities only, which GetCount and PrintRender read.
            SurveyEntities.Remove(entity);
        }

        public void ClearEntities()
        {
            // Each entity is unlinked before the list is emptied, and the selection is then reset.
            foreach (var entity in SurveyEntities)
            {
                entity.Unlink();
            }
            SurveyEntities.Clear();
            SelectNone(null);
        }

        public override IEnumerable<EVBaseViewObject> ViewObjects(IDataView view)
        {
            // View objects come from the layer manager's visible entities rather than from
            // SurveyEntities. Holes get a simple hole view object carrying the current visibility
            // set, and other entities supply their own.
            BaseLayerManager mgr = LayerManager as BaseLayerManager;
            IEnumerable<BaseEntity> enumList = mgr.EnumerateVisibleEntities();
            foreach (var entity in enumList)
            {
                if (entity is SPHole)
                {
                    yield return new SPSimpleHoleViewObj((SPHole)(entity as SPHole), view, _HoleVisibility);
                }
                else
                {
                    yield return entity.GetViewObject(view) as EVBaseViewObject;
                }
            }
            yield break;
        }

        /// <summary>
        /// Draws one hole in rect coordinates: a 5-pixel circle at the collar (X-2 to X+2), a
        /// 10-pixel cross at the grade point, then the track, then a label to the right of the
        /// collar.
        /// </summary>
        private void PrintRenderHole(SPHole hole, Graphics gr, Rectangle rect, IScalePrintViewport viewport)
        {
            using (Pen pen = new Pen(hole.Layer.LayerColor))
            {
                Point pt = viewport.WorldToRect(hole.Coords, rect);
                gr.DrawEllipse(pen, pt.X - 2, pt.Y - 2, 5, 5);
                pt = viewport.WorldToRect(hole.GradePt, rect);
                gr.DrawLine(pen, pt.X - 5, pt.Y, pt.X + 5, pt.Y);
                gr.DrawLine(pen, pt.X, pt.Y - 5, pt.X, pt.Y + 5);
                if (_DesignTrack)
                {
                    pen.DashStyle = DashStyle.Dash;
                    // Null design collar and toe fall back to the actual Coords and ToePt, so a
                    // hole with no design still gets a dashed line.
                    gr.DrawLine(pen, viewport.WorldToRect(hole.DesignCoords ?? hole.Coords, rect), viewport.WorldToRect(hole.DesignToe ?? hole.ToePt, rect));
                }
                else
                {
                    // DrawLines needs at least two points; with fewer, a straight collar-to-toe
                    // line is drawn instead.
                    if (hole.HasBoretrakData() && hole.Boretrack.TrakPolyline.Count > 1)
                    {
                        gr.DrawLines(pen, hole.Boretrack.TrakPolyline.Select(x => viewport.WorldToRect(x, rect)).ToArray());
                    }
                    else
                    {
                        gr.DrawLine(pen, viewport.WorldToRect(hole.Coords, rect), viewport.WorldToRect(hole.ToePt, rect));
                    }

                    if (hole.Charges.Length > 0)
                    {
                        // The pen is changed only after the track is drawn, so the track keeps the
                        // layer colour and each charge shows as a 2-pixel red segment from its
                        // start depth to its end depth.
                        pen.Color = Color.Red;
                        pen.DashStyle = DashStyle.Solid;
                        pen.Width = 2;
                        for (int cIdx = 0; cIdx < hole.Charges.Length; cIdx++)
                        {
                                T3DVector start = hole.GetPointDownHole(hole.Charges[cIdx].StartDepth, true);
                                T3DVector end = hole.GetPointDownHole(hole.Charges[cIdx].EndDepth, true);
                                gr.DrawLine(pen, viewport.WorldToRect(start, rect), viewport.WorldToRect(end, rect));
                        }
                    }
                }
            }
            Color blue = Color.Blue;
            TextBlock text = TextBlock.CreateRightBlock();
            text.Add(hole.HoleID, blue, Color.White);
            // The second label line is the hole length converted to the current length unit and
            // followed by the unit string, in blue on white.
            text.Add(String.Format(Properties.StrResources.stFrontRowDepthFormat, UnitsMgr.Convert(hole.Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)), blue, Color.White);
            Point prnt = viewport.WorldToRect(hole.Coords, rect);
            text.PrintRender(gr, viewport, prnt, 0, 0, 0, 0f);
        }


        /// <summary>
        /// Walks SurveyEntities instead of the visible-entity list that ViewObjects uses. Holes are
        /// drawn by PrintRenderHole, and other entities draw themselves with screenPrint passed
        /// through.
        /// </summary>
        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            foreach (var glVar in SurveyEntities)
            {
                var hole = glVar as SPHole;
                if (hole != null)
                {
                    PrintRenderHole(hole, gr, rect, viewport);
                }
                else
                {
                    glVar.PrintRender(gr, rect, viewport, screenPrint);
                }
            }
        }

        public object GetAfterPrintRenderData()
        {
            // Nothing is kept for use after printing.
            return null;
        }
    }
}
