/*
 * Sets up an owner for as-drilled hole display. On construction it switches on a fixed set of hole
 * visibility categories. It builds one layer group holding profile, design hole, as-drilled hole
 * and point layers, and keeps added entities in SurveyEntities, which also drives GetCount. The
 * visibility settings are exposed through HoleVisibilityMgr to meet IHoleVisibilityOwner.
 */
using System.Drawing;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Forms
{
    public class AsDrilledEntityOwner : BaseEntityOwner, IHoleVisibilityOwner
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the manager exists when
        /// SetDefaultVisibility is called.
        /// </summary>
        private readonly SPHoleVisibility _HoleVisibilityMgr = new SPHoleVisibility();
        public AsDrilledEntityOwner()
        {
            SetDefaultVisibility();
        }

        /// <summary>
        /// Switches on twelve types covering drilled tracks and the remain, blasted and mucked
        /// states with their LT and GE variants; other types keep the manager's own setting.
        /// </summary>
        private void SetDefaultVisibility()
        {
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.HoleDrilledTrack, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.Remain, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.RemainDeviated, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.RemainDeviatedGE, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.RemainDeviatedLT, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.RemainOnProfile, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.Blasted, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.BlastedLT, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.BlastedGE, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.Mucked, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.MuckedLT, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.MuckedGE, true);
        }

        /// <summary>
        /// Layer IDs used by MakeDefaultLayers; IDs 1 and 2 for origin and grid lines are not
        /// created there.
        /// </summary>
        private static readonly int MAIN_LAYER_GROUP = 1;
        public static int LAYER_LINES_ORIGIN = 1;
        public static int LAYER_LINES_GRID = 2;
        public static int LAYER_PROFILE = 3;
        public static int LAYER_DESIGN_HOLES = 4;
        public static int LAYER_AS_DRILLED = 5;
        public static int LAYER_POINTS = 6;

        protected override void MakeDefaultLayers()
        {
            // Clearing first leaves group 1 as the only group once the method ends.
            LayerManager.Groups.Clear();
            LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, strResources.stAsDrilledLayerGroup, 0);

            // The profile layer becomes the default layer and is the only unfrozen one; all four
            // layers are locked.
            LayerManager.DefaultLayer = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_PROFILE, strResources.stAsDrilledLayerProfile, Color.Red, true, true, Galmevo.EVLibrary.BaseLayer.LayerLineStyle.Solid);
            CreateOneLayer(MAIN_LAYER_GROUP, LAYER_DESIGN_HOLES, strResources.stAsDrilledLayerDesignHoles, Color.Black, false, true, Galmevo.EVLibrary.BaseLayer.LayerLineStyle.Solid);
            // As-drilled holes get line weight 2 to stand out from the design holes.
            ILayer l = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_AS_DRILLED, strResources.stAsDrilledLayerAsDrilledHoles, Color.Blue, false, true, Galmevo.EVLibrary.BaseLayer.LayerLineStyle.Solid);
            l.LineWeight = 2;
            l = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_POINTS, strResources.stAsDrilledLayerPoints, Color.Black, false, true, Galmevo.EVLibrary.BaseLayer.LayerLineStyle.Solid);
            l.PointStyle = Galmevo.EVLibrary.BaseLayer.LayerPointStyle.Dot;
            // This overrides the labels-on setting that CreateOneLayer applies.
            l.ShowLabels = false;

        }
        /// <summary>
        /// Creates or reuses a layer with no point or brush style, then sets frozen, locked and
        /// labels on; callers adjust it afterwards.
        /// </summary>
        private ILayer CreateOneLayer(int groupID, int layerID, string layerName, Color color, bool frozen, bool locked, Galmevo.EVLibrary.BaseLayer.LayerLineStyle style)
        {
            ILayer l = LayerManager.EnsureLayerExists(groupID, layerID, layerName, color, style, BaseLayer.LayerPointStyle.None, BaseLayer.LayerBrushStyle.None, false);
            l.Frozen = frozen;
            l.Locked = locked;
            l.ShowLabels = true;
            return l;
        }

        public override int GetCount() { return SurveyEntities.Count; }

        /// <summary>
        /// The base owner takes the entity first, and it starts unselected.
        /// </summary>
        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            base.AddEntity(entity, silent);
            SurveyEntities.Add(entity);
            entity.Selected = false;
        }

        /// <summary>
        /// Removes only from SurveyEntities; massive is unused and base.RemoveEntity is not called.
        /// </summary>
        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            SurveyEntities.Remove(entity);
        }

        /// <summary>
        /// Each entity is unlinked before the list is emptied, and selection is then cleared.
        /// </summary>
        public void ClearEntities()
        {
            foreach (BaseEntity e in SurveyEntities)
            {
                e.Unlink();
            }
            SurveyEntities.Clear();
            SelectNone();
        }

        public SPHoleVisibility HoleVisibilityMgr { get => _HoleVisibilityMgr; }
    }
}
