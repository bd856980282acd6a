/*
 * Owns the entities shown in the tunnel section view and the layers they are drawn on.
 * MakeDefaultLayers rebuilds one layer group holding the section layers. AddEntity and
 * RemoveEntity keep SurveyEntities in step with what GetCount and PrintRender use, and
 * ClearEntities unlinks and drops every entity before clearing the selection.
 */
using System.Collections.Generic;
using System.Drawing;

using Galmevo.EVLibrary;
using Galmevo.SPTunnels.ViewObjects;
using QuateLio;

namespace Galmevo.SPTunnels.Classes
{
   class SPTSectionViewOwner : BaseEntityOwner, IScalePrint
   {
      public SPTSectionViewOwner() : base()
      {
      }

      protected override void MakeDefaultLayers()
      {
         // Every group is cleared first, so only the group created below remains.
         LayerManager.Groups.Clear();

         LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, Properties.strResources.stEndPlaneLayerGroup, 0);
         // Profile layers take their colours from the tunnel scan view and use a line weight of 2.
         CreateOneLayer(MAIN_LAYER_GROUP, LAYER_EXTRUDED_PROFILE, Properties.strResources.stTunnelScanLayerProfileProfile, SPTTunnelScanViewObj.PROFILE_COLOR).LineWeight = 2;
         CreateOneLayer(MAIN_LAYER_GROUP, LAYER_BLASTED_PROFILE, Properties.strResources.stTunnelScanLayerBlasted, SPTTunnelScanViewObj.BLASTED_COLOR).LineWeight = 2;
         CreateOneLayer(MAIN_LAYER_GROUP, LAYER_DESIGN_PROFILE, Properties.strResources.stTunnelScanLayerDesignProfile, SPTTunnelScanViewObj.DESIGNED_COLOR).LineWeight = 2;
         CreateOneLayer(MAIN_LAYER_GROUP, LAYER_AS_DRILLED_PROFILE, Properties.strResources.stTunnelScanLayerDrilledProfile, SPTTunnelScanViewObj.ASDRILLED_COLOR).LineWeight = 2;
         CreateOneLayer(MAIN_LAYER_GROUP, LAYER_SHOTCRETE_PROFILE, Properties.strResources.stTunnelScanLayerShotcrete, SPTTunnelScanViewObj.SHOTCRETE_COLOR).LineWeight = 2;
         // Design holes are drawn dashed with circle points and no labels; as-drilled holes use
         // crosses with no labels.
         ILayer layerDesignHoles = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_DESIGN_HOLES, Properties.strResources.stTunnelScanLayerDesignHoles, Color.Black, true, true, BaseLayer.LayerLineStyle.Dashed);
         layerDesignHoles.PointStyle = BaseLayer.LayerPointStyle.Circle;
         layerDesignHoles.ShowLabels = false;
         ILayer layerDrillHoles = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_AS_DRILLED_HOLES, Properties.strResources.stTunnelScanLayerDrilled, Color.DarkGreen);
         layerDrillHoles.PointStyle = BaseLayer.LayerPointStyle.Cross;
         layerDrillHoles.ShowLabels = false;
         layerDrillHoles.LineWeight = 2;
         CreateOneLayer(MAIN_LAYER_GROUP, LAYER_DIMENSIONS, Properties.strResources.stTunnelSectionLayerDimensions, Color.Blue);
      }

      /// <summary>
      /// Group and layer ids handed to LayerManager; each layer id is distinct within
      /// MAIN_LAYER_GROUP.
      /// </summary>
      private static int MAIN_LAYER_GROUP = 1;
      public static int LAYER_DESIGN_HOLES = 1, LAYER_AS_DRILLED_HOLES = 2, LAYER_EXTRUDED_PROFILE = 3;
      public static int LAYER_DESIGN_PROFILE = 4, LAYER_AS_DRILLED_PROFILE = 5, LAYER_BLASTED_PROFILE = 6, LAYER_SHOTCRETE_PROFILE = 7;
      public static int LAYER_DIMENSIONS = 8;
      /// <summary>
      /// The short overload creates the layer frozen and locked, with a solid line.
      /// </summary>
      private ILayer CreateOneLayer(int groupID, int layerID, string layerName, Color color)
      {
         return CreateOneLayer(groupID, layerID, layerName, color, true, true);
      }
      /// <summary>
      /// Each layer made here shows labels and starts with no point style and a solid brush until
      /// the caller changes them.
      /// </summary>
      private ILayer CreateOneLayer(int groupID, int layerID, string layerName, Color color, bool frozen, bool locked, BaseLayer.LayerLineStyle style = BaseLayer.LayerLineStyle.Solid)
      {
         var layer = LayerManager.EnsureLayerExists(groupID, layerID, layerName, color, style, BaseLayer.LayerPointStyle.None, BaseLayer.LayerBrushStyle.Solid, false);
         layer.Frozen = frozen;
         layer.Locked = locked;
         layer.ShowLabels = true;
         return layer;
      }


      public override int GetCount()
      {
         return SurveyEntities.Count;
      }

      /// <summary>
      /// Base registration runs first; then the entity joins SurveyEntities unselected.
      /// </summary>
      public override void AddEntity(BaseEntity entity, bool silent=false)
      {
         base.AddEntity(entity, silent);
         this.SurveyEntities.Add(entity);
         entity.Selected = false;
      }

      /// <summary>
      /// Removes the entity only from SurveyEntities, the list that GetCount and PrintRender read.
      /// </summary>
      public override void RemoveEntity(BaseEntity entity, bool massive)
      {
         this.SurveyEntities.Remove(entity);
      }

      /// <summary>
      /// Clear the list of drillholes from our memory
      /// </summary>
      public void ClearEntities()
      {
         // Each entity is unlinked before the list is cleared.
         foreach (BaseEntity entity in this.SurveyEntities)
         {
            entity.Unlink();
         }
         SurveyEntities.Clear();

         this.SelectNone();
      }



      /// <summary>
      /// Prints entities in the order they were added, each drawing itself into rect through the
      /// viewport.
      /// </summary>
      public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
      {
         foreach (BaseEntity entity in this.SurveyEntities)
         {
            entity.PrintRender(gr, rect, viewport, screenPrint);
         }
      }
   }
}
