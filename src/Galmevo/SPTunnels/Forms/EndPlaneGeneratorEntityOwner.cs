/*
 * Builds one layer group holding four coloured drawing layers for end-plane generation, and keeps
 * entities in the SurveyEntities list. MakeDefaultLayers empties all groups, recreates the group
 * and adds each layer through CreateOneLayer, making the origin layer the default. Added entities
 * go to the base owner first, then into the list, deselected; ClearEntities unlinks each before
 * emptying the list and selection.
 */
using Galmevo.EVLibrary;
using static Galmevo.EVLibrary.BaseLayer;
using System.Drawing;
namespace Galmevo.SPTunnels.Forms
{
	internal class EndPlaneGeneratorEntityOwner : BaseEntityOwner
	{
		private static int MAIN_LAYER_GROUP = 1;
		public static int LAYER_LINES_ORIGIN = 1;
		public static int LAYER_LINES_GRID = 2;
		public static int LAYER_PROFILE = 3;
		public static int LAYER_END_PLANE = 4;

		public EndPlaneGeneratorEntityOwner()
		{

		}

		protected override void MakeDefaultLayers()
		{
			// Dropping existing groups first means each rebuild starts from exactly this one
			// group.
			LayerManager.Groups.Clear();
			LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, Properties.strResources.stEndPlaneLayerGroup, 0);
			LayerManager.DefaultLayer = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_LINES_ORIGIN, Properties.strResources.stEndPlaneLayerOrigin, Color.DarkGray, true, true, LayerLineStyle.Solid);
			CreateOneLayer(MAIN_LAYER_GROUP, LAYER_LINES_GRID, Properties.strResources.stEndPlaneLayerGrid, Color.LightGray, true, true, LayerLineStyle.Solid);
			CreateOneLayer(MAIN_LAYER_GROUP, LAYER_PROFILE, Properties.strResources.stEndPlaneLayerProfile, Color.Red, true, true, LayerLineStyle.Solid);
			CreateOneLayer(MAIN_LAYER_GROUP, LAYER_END_PLANE, Properties.strResources.stEndPlaneLayerEndPlane, Color.Blue, true, true, LayerLineStyle.Solid);
		}

		private ILayer CreateOneLayer(int groupID, int layerID, string layerName, Color color, bool frozen, bool locked, LayerLineStyle style)
		{
			ILayer layer = LayerManager.EnsureLayerExists(groupID, layerID, layerName, color, style, BaseLayer.LayerPointStyle.None, BaseLayer.LayerBrushStyle.None, false);
			// Each call in MakeDefaultLayers passes true for both frozen and locked.
			layer.Frozen = frozen;
			layer.Locked = locked;
			layer.ShowLabels = true;
			return layer;
		}

		public override int GetCount()
		{
			return SurveyEntities.Count;
		}

		public override void AddEntity(BaseEntity entity, bool silent = false)
		{
			base.AddEntity(entity);

			SurveyEntities.Add(entity);
			entity.Selected = false;
		}

		public override void RemoveEntity(BaseEntity entity, bool massive)
		{
			SurveyEntities.Remove(entity);
		}

		public void ClearEntities()
		{
			// Every entity is unlinked while the list still holds it, before Clear discards the
			// references.
			foreach (var entity in SurveyEntities)
			{
				entity.Unlink();
			}

			SurveyEntities.Clear();

			SelectNone();
		}
	}
}
