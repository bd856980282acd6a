/*
 * Keeps a workbox's survey entities in the SurveyEntities list alongside the base owner, and
 * carries a hole visibility manager that starts cleared. MakeDefaultLayers builds one group
 * holding a hole layer and a line layer, and makes the line layer the default. GetCount,
 * AddEntity, RemoveEntity and ClearEntities all go through SurveyEntities, so the count matches
 * what was added there.
 */
using Calnoza.Utils;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Properties;
using System.Collections.Generic;

namespace Galmevo.SPTunnels.Forms
{
    public class HoleMeasurementWorkboxEntityOwner : BaseEntityOwner, IHoleVisibilityOwner
    {
        public const int MAIN_LAYER_GROUP = 1;
        /// <summary>
        /// Both layer IDs live in group MAIN_LAYER_GROUP, so group 1 holds layers 1 and 2.
        /// </summary>
        public const int HOLE_LAYER_ID = 1;
        public const int LINE_LAYER_ID = 2;

        public SPHoleVisibility HoleVisibilityMgr
        {
            get { return _HoleVisibilityMgr; }
        }
        private readonly SPHoleVisibility _HoleVisibilityMgr = new SPHoleVisibility();

        public HoleMeasurementWorkboxEntityOwner()
        {
            _HoleVisibilityMgr.ClearAllHoleData();
        }
        protected override void MakeDefaultLayers()
        {
            LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, strResources.stHoleMeasurementLayerGroup, 0);
            LayerManager.EnsureLayerExists(MAIN_LAYER_GROUP, HOLE_LAYER_ID, strResources.stHoleMeasurementLayer,
                System.Drawing.Color.Black, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Circle, BaseLayer.LayerBrushStyle.Solid, false);

            // The line layer uses the same name resource as the hole layer and differs from it by
            // colour and ID.
            LayerManager.EnsureLayerExists(MAIN_LAYER_GROUP, LINE_LAYER_ID, strResources.stHoleMeasurementLayer,
                System.Drawing.Color.Blue, BaseLayer.LayerLineStyle.Solid, BaseLayer.LayerPointStyle.Circle, BaseLayer.LayerBrushStyle.Solid, false);

            // This must follow the EnsureLayerExists calls, since it looks the layer up by ID.
            LayerManager.DefaultLayer = LayerManager.LayerByID(LINE_LAYER_ID);

            // Labels defaults
            LayerManager.LayerByID(HOLE_LAYER_ID).ShowLabels = true;
            LayerManager.LayerByID(LINE_LAYER_ID).ShowLabels = true;
        }

        public override int GetCount()
        {
            return SurveyEntities.Count;
        }

        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            base.AddEntity(entity, silent);
            // The base owner gets the entity first, then it is added to the local list that
            // GetCount reads.
            this.SurveyEntities.Add(entity);
        }

        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            // Only the local list changes here: base.RemoveEntity is not called and massive is not
            // used.
            this.SurveyEntities.Remove(entity);
        }

        public void ClearEntities()
        {
            // Each entity is unlinked before the list is emptied, and the selection is cleared
            // afterwards.
            foreach (var o in SurveyEntities)
            {
                o.Unlink();
            }
            this.SurveyEntities.Clear();

            SelectNone();
        }

        public void SetVisibilityOptions(Set<SPHoleVisibilityType> visibilityOptions)
        {
            // The manager is cleared before the loop, so this call sets visible only the options
            // in visibilityOptions.
            _HoleVisibilityMgr.ClearAllHoleData();
            foreach (var option in visibilityOptions)
            {
                _HoleVisibilityMgr.SetVisible(option, true);
            }
        }
    }
}
