/*
 * Sets up the scan contour plot's layers and keeps its entities in SurveyEntities.
 * MakeDefaultLayers clears any existing groups and creates one group holding three layers: the
 * shell layer (the default), the profiles layer and the dimensions layer. Entities are added
 * through the base class, then listed and deselected.
 */
using System.Drawing;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.ViewObjects;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Owns the entities of the scan contour plot: the heat-mapped shell, the reference profile and
    /// the dimensions drawn on it.
    /// </summary>
    public class ScanContourOpenGLOwner : BaseEntityOwner
    {
        private static readonly int MAIN_LAYER_GROUP = 1;
        public static int LAYER_SHELL = 1;
        public static int LAYER_PROFILES = 2;
        public static int LAYER_DIMENSIONS = 3;

        protected override void MakeDefaultLayers()
        {
            // Clearing first leaves this owner with only the one group built below.
            LayerManager.Groups.Clear();
            LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, strResources.stTunnelContour, 0);

            LayerManager.DefaultLayer = LayerManager.EnsureLayerExists(MAIN_LAYER_GROUP, LAYER_SHELL, strResources.stTunnelContour,
                Color.White, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.None, BaseLayer.LayerBrushStyle.None, false);
            ILayer l = LayerManager.EnsureLayerExists(MAIN_LAYER_GROUP, LAYER_PROFILES, strResources.stTunnelScanLayerProfileProfile,
                SPTTunnelScanViewObj.PROFILE_COLOR, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.None, BaseLayer.LayerBrushStyle.None, false);
            // Profile lines are drawn at weight 2, heavier than the other two layers.
            l.LineWeight = 2;
            LayerManager.EnsureLayerExists(MAIN_LAYER_GROUP, LAYER_DIMENSIONS, strResources.stTunnelSectionLayerDimensions,
                Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.None, BaseLayer.LayerBrushStyle.None, false);
        }

        /// <summary>
        /// The count is the size of SurveyEntities alone.
        /// </summary>
        public override int GetCount() { return SurveyEntities.Count; }

        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            base.AddEntity(entity, silent);
            SurveyEntities.Add(entity);
            // Every entity added starts unselected, whatever state it came with.
            entity.Selected = false;
        }

        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            // Removal only drops the entity from SurveyEntities; it is neither unlinked nor passed
            // to the base class.
            SurveyEntities.Remove(entity);
        }

        /// <summary>
        /// Unlinks and drops every entity, then clears the selection; the plot calls it before it
        /// draws the chosen scan again.
        /// </summary>
        public void ClearEntities()
        {
            foreach (BaseEntity e in SurveyEntities)
            {
                // Each entity is unlinked before the list is emptied.
                e.Unlink();
            }
            SurveyEntities.Clear();
            SelectNone();
        }
    }
}
