/*
 * Builds the layer table for a tunnel scan view and keeps the view's entities in SurveyEntities.
 * MakeDefaultLayers empties every layer group, recreates group 1 and fills it with twenty layers,
 * each made by CreateOneLayer with a solid line, visible labels and the given weight. Some layers
 * then have their point style and labels changed afterwards. AddEntity registers an entity with
 * the base owner and appends it to SurveyEntities, which GetCount reports. RemoveEntity and
 * ClearEntities work only on that list.
 */
using System.Drawing;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.ViewObjects;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Owns the entities of the tunnel scan window: the design profile, the scans of each kind
    /// (faces, points, section profiles and shells), the holes, the tunnel line and the floor cut-off.
    /// </summary>
    public class TunnelScanEntityOwner : BaseEntityOwner
    {
        /// <summary>
        /// Every layer below is created in this one group, so group 1 holds the whole tunnel scan
        /// layer set.
        /// </summary>
        private static readonly int MAIN_LAYER_GROUP = 1;
        /// <summary>
        /// Layer IDs 1 to 20 each name one layer in MAIN_LAYER_GROUP. They are public and writable,
        /// so a changed value changes where later callers look for that layer.
        /// </summary>
        public static int LAYER_PROFILE = 1;
        public static int LAYER_TUNNEL_LINE = 2;
        public static int LAYER_FLOOR_CUTOFF = 3;
        public static int LAYER_DESIGN_HOLES = 4;
        public static int LAYER_AS_DRILLED_HOLES = 5;
        public static int LAYER_DESIGN_PROFILE = 6;
        public static int LAYER_DESIGN_SHELL = 7;
        public static int LAYER_AS_DRILLED_PROFILE = 8;
        public static int LAYER_AS_DRILLED_SHELL = 9;
        public static int LAYER_EXTRUDED_PROFILE = 10;
        public static int LAYER_EXTRUDED_SHELL = 11;
        public static int LAYER_BLASTED_FACE = 12;
        public static int LAYER_BLASTED_POINTS = 13;
        public static int LAYER_BLASTED_PROFILE = 14;
        public static int LAYER_BLASTED_SHELL = 15;
        public static int LAYER_SHOTCRETE_FACE = 16;
        public static int LAYER_SHOTCRETE_POINTS = 17;
        public static int LAYER_SHOTCRETE_PROFILE = 18;
        public static int LAYER_SHOTCRETE_SHELL = 19;
        public static int LAYER_DIMENSIONS = 20;

        protected override void MakeDefaultLayers()
        {
            // Clearing the groups first means a second call rebuilds the set from nothing instead
            // of adding to layers from an earlier build.
            LayerManager.Groups.Clear();
            LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, strResources.stTunnelScanEntity, 0);

            // The profile layer is also made the default layer, so an entity given no layer lands
            // on it.
            LayerManager.DefaultLayer = CreateOneLayer(LAYER_PROFILE, strResources.stTunnelProfile, SPTTunnelScanViewObj.PROFILE_COLOR, 2);
            CreateOneLayer(LAYER_TUNNEL_LINE, strResources.stTunnelLine, Color.Black, 1);
            CreateOneLayer(LAYER_FLOOR_CUTOFF, strResources.stTunnelCrossSection, Color.Gray, 1);

            // CreateOneLayer always turns labels on, so the point style and the label switch for
            // hole layers must be set after it returns.
            ILayer l = CreateOneLayer(LAYER_DESIGN_HOLES, strResources.stTunnelScanLayerDesignHoles, Color.Black, 1);
            l.PointStyle = BaseLayer.LayerPointStyle.Circle;
            l.ShowLabels = false;
            l = CreateOneLayer(LAYER_AS_DRILLED_HOLES, strResources.stTunnelScanLayerDrilled, Color.DarkGreen, 2);
            l.PointStyle = BaseLayer.LayerPointStyle.Cross;
            l.ShowLabels = false;

            // Profile layers are drawn with weight 2 and shell layers with weight 1. Each pair
            // shares one colour, so only the weight tells them apart.
            CreateOneLayer(LAYER_DESIGN_PROFILE, strResources.stTunnelScanLayerDesignProfile, SPTTunnelScanViewObj.DESIGNED_COLOR, 2);
            CreateOneLayer(LAYER_DESIGN_SHELL, strResources.stScanTypeDesigned, SPTTunnelScanViewObj.DESIGNED_COLOR, 1);
            CreateOneLayer(LAYER_AS_DRILLED_PROFILE, strResources.stTunnelScanLayerDrilledProfile, SPTTunnelScanViewObj.ASDRILLED_COLOR, 2);
            CreateOneLayer(LAYER_AS_DRILLED_SHELL, strResources.stScanTypeAsDrilled, SPTTunnelScanViewObj.ASDRILLED_COLOR, 1);
            CreateOneLayer(LAYER_EXTRUDED_PROFILE, strResources.stTunnelScanLayerProfileProfile, SPTTunnelScanViewObj.PROFILE_COLOR, 2);
            CreateOneLayer(LAYER_EXTRUDED_SHELL, strResources.stScanTypeProfile, SPTTunnelScanViewObj.PROFILE_COLOR, 1);

            // The face layer and the points layer share one name string. Only their IDs, 12 and
            // 13, tell them apart.
            CreateOneLayer(LAYER_BLASTED_FACE, strResources.stScanTypeBlasted, SPTTunnelScanViewObj.BLASTED_COLOR, 1);
            l = CreateOneLayer(LAYER_BLASTED_POINTS, strResources.stScanTypeBlasted, SPTTunnelScanViewObj.BLASTED_COLOR, 1);
            l.PointStyle = BaseLayer.LayerPointStyle.Dot;
            l.ShowLabels = false;
            CreateOneLayer(LAYER_BLASTED_PROFILE, strResources.stTunnelScanLayerBlasted, SPTTunnelScanViewObj.BLASTED_COLOR, 2);
            CreateOneLayer(LAYER_BLASTED_SHELL, strResources.stTunnelScanLayerBlasted, SPTTunnelScanViewObj.BLASTED_COLOR, 1);

            CreateOneLayer(LAYER_SHOTCRETE_FACE, strResources.stScanTypeShotcrete, SPTTunnelScanViewObj.SHOTCRETE_COLOR, 1);
            l = CreateOneLayer(LAYER_SHOTCRETE_POINTS, strResources.stScanTypeShotcrete, SPTTunnelScanViewObj.SHOTCRETE_COLOR, 1);
            l.PointStyle = BaseLayer.LayerPointStyle.Dot;
            l.ShowLabels = false;
            CreateOneLayer(LAYER_SHOTCRETE_PROFILE, strResources.stTunnelScanLayerShotcrete, SPTTunnelScanViewObj.SHOTCRETE_COLOR, 2);
            CreateOneLayer(LAYER_SHOTCRETE_SHELL, strResources.stTunnelScanLayerShotcrete, SPTTunnelScanViewObj.SHOTCRETE_COLOR, 1);

            CreateOneLayer(LAYER_DIMENSIONS, strResources.stTunnelSectionLayerDimensions, Color.Blue, 1);
        }

        private ILayer CreateOneLayer(int layerID, string layerName, Color color, int lineWeight)
        {
            // Each layer starts with no point style and no brush. Callers that need markers, such
            // as the hole and point layers, set PointStyle afterwards.
            ILayer l = LayerManager.EnsureLayerExists(MAIN_LAYER_GROUP, layerID, layerName, color, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.None, BaseLayer.LayerBrushStyle.None, false);
            l.LineWeight = lineWeight;
            l.ShowLabels = true;
            return l;
        }

        /// <summary>
        /// The count is the size of SurveyEntities, so only entities added through AddEntity are
        /// counted.
        /// </summary>
        public override int GetCount() { return SurveyEntities.Count; }

        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            // The base owner is called first, then the entity joins SurveyEntities. It is always
            // left unselected, whatever state it arrived in.
            base.AddEntity(entity, silent);
            SurveyEntities.Add(entity);
            entity.Selected = false;
        }

        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            // Removal only takes the entity out of SurveyEntities, so GetCount drops by one.
            SurveyEntities.Remove(entity);
        }

        /// <summary>
        /// Unlinks and drops every entity, then clears the selection; the window calls it before
        /// it builds its entities again.
        /// </summary>
        public void ClearEntities()
        {
            // Each entity is unlinked while the list still holds it. Clearing first would leave
            // nothing to unlink.
            foreach (BaseEntity e in SurveyEntities)
            {
                e.Unlink();
            }
            SurveyEntities.Clear();
            // The selection is cleared last, after the list is already empty.
            SelectNone();
        }
    }
}
