/*
 * Manages the entities of a front-row view: it keeps them in SurveyEntities, builds a fixed group
 * of layers, yields view objects for the screen and renders entities for scaled printing. Holes
 * are handled specially in both paths. On screen they get an SPSimpleHoleViewObj built with the
 * visibility set from SetVisibilities. In print, PrintRenderHole draws them directly. The shared
 * _DesignTrack flag chooses between the design track and the actual track plus charges in both
 * paths. The constructor only sets that flag, so _HoleVisibility stays empty until SetVisibilities
 * runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

using Calnoza.Utils;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon
{
	public class FrontRowBurdenViewEntityOwner : BaseEntityOwner, IScalePrint
	{
		/// <summary>
		/// Hole parts passed to every on-screen hole view object; only SetVisibilities fills it.
		/// </summary>
		private readonly Set<SPHoleVisibilityType> _HoleVisibility = new Set<SPHoleVisibilityType>();

		public FrontRowBurdenViewEntityOwner(bool designTrack)
		{
			_DesignTrack = designTrack;
		}

		/// <summary>
		/// Collar, grade point and depth are always added; design track is added in design mode,
		/// and charges and deviation otherwise. Updating _DesignTrack here keeps print output in
		/// the same mode as the screen.
		/// </summary>
		public void SetVisibilities(bool designTrack)
		{
			_DesignTrack = designTrack;
			// Clearing first lets repeated calls switch modes instead of accumulating both modes'
			// entries.
			_HoleVisibility.Clear();
			_HoleVisibility.Add(SPHoleVisibilityType.HoleCollar);
			_HoleVisibility.Add(SPHoleVisibilityType.GradePoint);
			_HoleVisibility.Add(SPHoleVisibilityType.Depth);

			if (designTrack)
				_HoleVisibility.Add(SPHoleVisibilityType.HoleDesignTrack);
			else
			{
				_HoleVisibility.Add(SPHoleVisibilityType.Charges);
				_HoleVisibility.Add(SPHoleVisibilityType.HoleDeviation);
			}
		}

		#region Layers Stuff
		private static readonly int MAIN_LAYER_GROUP = 1;
		/// <summary>
		/// Layer IDs inside MAIN_LAYER_GROUP. MakeDefaultLayers and AddEntity read whatever values
		/// these hold when they run.
		/// </summary>
		public static int LAYER_LINES_DATA = 1;
		public static int LAYER_HOLETRACK_DATA = 2;
		public static int BOUNDS_LAYER = 3;
		public static int LAYER_DEFAULT = 5;
		public static int LAYER_REGIONS = 6;
		public static int LAYER_FRONT_FACE = 7;
		private bool _DesignTrack = true;

		protected override void MakeDefaultLayers()
		{
			// Removing all groups first means each run ends with exactly these six layers, with
			// the lines layer as the default.
			LayerManager.Groups.Clear();
			LayerManager.EnsureGroupExists(MAIN_LAYER_GROUP, Properties.StrResources.stFrontRowLayerGroup, 0);
			LayerManager.DefaultLayer = CreateOneLayer(MAIN_LAYER_GROUP, LAYER_LINES_DATA, Properties.StrResources.stFrontRowLayerLines, Color.Blue, true, true, BaseLayer.LayerLineStyle.Solid);
			CreateOneLayer(MAIN_LAYER_GROUP, LAYER_HOLETRACK_DATA, Properties.StrResources.stFrontRowLayerHoles, Color.Maroon, true, true, BaseLayer.LayerLineStyle.Solid);
			CreateOneLayer(MAIN_LAYER_GROUP, BOUNDS_LAYER, Properties.StrResources.stBoundsLayerName, Color.Fuchsia, true, true, BaseLayer.LayerLineStyle.Solid);
			CreateOneLayer(MAIN_LAYER_GROUP, LAYER_FRONT_FACE, Properties.StrResources.stFrontRowFace, Color.Blue, true, true, BaseLayer.LayerLineStyle.Solid);
			// Only the regions layer fills polygons.
			CreateOneLayer(MAIN_LAYER_GROUP, LAYER_REGIONS, Properties.StrResources.stFrontRowRegions, Color.GreenYellow, true, true, BaseLayer.LayerLineStyle.Solid).InFillPolygons = true;
			// The only layer that is neither frozen nor locked; AddEntity places entities that
			// have no layer here.
			CreateOneLayer(MAIN_LAYER_GROUP, LAYER_DEFAULT, Properties.StrResources.stFrontRowLayerDefault, Color.Black, false, false, BaseLayer.LayerLineStyle.Solid);
		}

		private ILayer CreateOneLayer(int groupID, int layerID, string layerName, Color color, bool frozen, bool locked, BaseLayer.LayerLineStyle style)
		{
			var res = LayerManager.EnsureLayerExists(
				groupID, layerID, layerName, color,
				style, BaseLayer.LayerPointStyle.Dot,
				BaseLayer.LayerBrushStyle.None, false);

			// Frozen, Locked and ShowLabels are set on whatever layer EnsureLayerExists returns;
			// dot points and no brush are used for every layer.
			res.Frozen = frozen;
			res.Locked = locked;
			res.ShowLabels = true;

			return res;
		}

		#endregion

		#region BaseEntityOwner implementation

		public override int GetCount()
		{
			return SurveyEntities.Count;
		}

		public override void AddEntity(BaseEntity entity, bool silent = false)
		{
			// A layer is assigned before the base class sees the entity.
			if (entity.Layer == null)
				entity.Layer = LayerManager.LayerByID(LAYER_DEFAULT);

			base.AddEntity(entity, silent);

			// Each added entity is also tracked in SurveyEntities, which drives counting, clearing
			// and printing, and it starts unselected.
			SurveyEntities.Add(entity);
			entity.Selected = false;
		}

		public override void RemoveEntity(BaseEntity entity, bool massive)
		{
			// Only drops the entity from SurveyEntities; massive is ignored and the entity is not
			// unlinked.
			SurveyEntities.Remove(entity);
		}

		public void ClearEntities()
		{
			// Each entity is unlinked before the list is emptied, and the selection is cleared
			// last.
			foreach (var entity in SurveyEntities)
				entity.Unlink();

			SurveyEntities.Clear();
			SelectNone();
		}

		public override System.Collections.Generic.IEnumerable<EVBaseViewObject> ViewObjects(IDataView view)
		{
			// Enumerates the layer manager's visible entities rather than SurveyEntities, so layer
			// visibility decides what appears on screen; the as-cast requires a BaseLayerManager.
			foreach (var entity in (LayerManager as BaseLayerManager).EnumerateVisibleEntities())
			{
				if (entity is SPHole sph)
					yield return new SPSimpleHoleViewObj(sph, view, _HoleVisibility);
				else
					yield return entity.GetViewObject(view) as EVBaseViewObject;
			}
		}
		#endregion

		#region IScalePrint Members

		private void PrintRenderHole(SPHole hole, Graphics gr, Rectangle rect, IScalePrintViewport viewport)
		{
			TextBlock tl;
			Color color;

			// draw circle at a collar (2mm)
			using (var pen = new Pen(hole.Layer.LayerColor))
			{
				var collar = viewport.WorldToRect(hole.Coords, rect);
				// The box starts 2 units left of and above the collar point and is 5 wide, so it
				// spans X-2 to X+3.
				gr.DrawEllipse(pen, collar.X - 2, collar.Y - 2, 5, 5);

				// draw gradepoint cross
				var gp = viewport.WorldToRect(hole.GradePt, rect);
				// Grade-point cross arms reach 5 units each way, 10 across.
				gr.DrawLine(pen, gp.X - 5, gp.Y, gp.X + 5, gp.Y);
				gr.DrawLine(pen, gp.X, gp.Y - 5, gp.X, gp.Y + 5);

				if (_DesignTrack)
				{
					// design track
					pen.DashStyle = DashStyle.Dash;
					// Missing design collar or toe falls back to the actual collar or toe point.
					gr.DrawLine(pen, viewport.WorldToRect(hole.DesignCoords ?? hole.Coords, rect),
						viewport.WorldToRect(hole.DesignToe ?? hole.ToePt, rect));
				}
				else
				{
					// DrawLines needs at least two points; shorter or absent boretrack data falls
					// back to a straight collar-to-toe line.
					if (hole.HasBoretrakData() && hole.Boretrack.TrakPolyline.Count > 1)
					{
						// actual track
						gr.DrawLines(pen, hole.Boretrack.TrakPolyline.Select(x => viewport.WorldToRect(x, rect)).ToArray());
					}
					else
					{
						// looks like this is based on "survey track", not the boretrack
						gr.DrawLine(pen, viewport.WorldToRect(hole.Coords, rect), viewport.WorldToRect(hole.ToePt, rect));
					}
				}

				// emulate SPSimpleEntityControl
				if (!_DesignTrack && hole.Charges.Length != 0)
				{
					// Each charge is drawn as a solid red segment 2 wide, between the points at
					// its start and end depths down the hole.
					pen.Color = Color.Red;
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
					pen.Width = 2;
					for (var i = 0; i < hole.Charges.Length; i++)
					{
						var start = hole.GetPointDownHole(hole.Charges[i].StartDepth, true);
						var end = hole.GetPointDownHole(hole.Charges[i].EndDepth, true);
						gr.DrawLine(pen, viewport.WorldToRect(start, rect), viewport.WorldToRect(end, rect));
					}
				}
			}

			// draw text
			color = Color.Blue;
			tl = TextBlock.CreateRightBlock();
			tl.Add(hole.HoleID, color, Color.White);
			// The length is converted to display length units and formatted with its unit string.
			tl.Add(string.Format(Properties.StrResources.stFrontRowDepthFormat, UnitsMgr.Convert(hole.Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)), color, Color.White);

			var holeTop = viewport.WorldToRect(hole.Coords, rect);
			// The label block is anchored at the collar position.
			tl.PrintRender(gr, viewport, holeTop, 0, 0, 0, 0);
		}

		public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
		{
			// Walks every tracked entity, not just the visible ones used on screen; holes go
			// through PrintRenderHole and other entities render themselves.
			foreach (var entity in SurveyEntities)
			{
				if (entity is SPHole hole)
					PrintRenderHole(hole, gr, rect, viewport);
				else
					entity.PrintRender(gr, rect, viewport, screenPrint);
			}
		}

		public object GetAfterPrintRenderData()
		{
			// Printing leaves no follow-up data, so this always returns null.
			return null;
		}
        #endregion
    }
}
