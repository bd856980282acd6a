/*
 * Draws a tie between two nodes of a blast as a 2D pixel overlay in an OpenGL view, and supplies
 * its pick geometry, selection grip and extents. Draw, DrawForPicking and ShowSelection choose
 * endpoints the same way (hole grade points when only the grade-point view is on, otherwise node
 * coordinates), project them to screen pixels and work in pixels from there. DrawTie stores the
 * tie's screen direction and perpendicular in fields. For bent ties, DrawForPicking and
 * ShowSelection read dx, dy, perpx and perpy from those fields without recomputing them, so they
 * use values from the most recent DrawTie call. A tie is drawn as a line with arrowheads at the
 * second node, optional tail marks near the middle and an optional text label.
 */
using System;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Calnoza.Utils;

namespace Galmevo.SPCommon
{
	public class SPTieViewObj : EVBaseViewObject, IViewObject
	{
		/// <summary>
		/// Number of straight pieces used to approximate a bent tie; picking emits only the inner
		/// vertices 1 to 5, drawing emits vertices 1 to 6 after the start point.
		/// </summary>
		const int BEND_SEGMENTS = 6;
		const float MAX_HEAD_SIZE = 15.0f;
		/// <summary>
		/// Pixel length of each arrowhead; it also sets the spacing and size of the tail marks.
		/// </summary>
		const float FIXED_HEAD_SIZE = 10.0f;

		/// <summary>
		/// Screen-space state written by DrawTie: pixel delta, unit direction, unnormalised
		/// perpendicular (length equal to dist) and pixel length. Because perp has length dist, a
		/// bend displacement of 0.1 shifts a point by a tenth of the tie's on-screen length.
		/// </summary>
		float dx, dy, dirx, diry, perpx, perpy, dist;

		private SPTie _Tie
		{
			get { return (SPTie)Entity; }
		}

		// the type-safe visibility owner for this tie (because it is in a blast)
		private IHoleVisibilityOwner Blast => Entity.Owner as IHoleVisibilityOwner;

		/// <summary>
		/// Fallback line width, used only when the tie has no layer.
		/// </summary>
		private readonly float _LineWeight = 1.0f;

		public SPTieViewObj(SPTie entity, IDataView viewer)
		{
			_BackgroundDraw = true;

			Entity = entity;
			Viewer = viewer;
		}

		/// <summary>
		/// Same as the first constructor but overrides the fallback line width.
		/// </summary>
		public SPTieViewObj(SPTie entity, IDataView viewer, float lineWeight)
		{
			_BackgroundDraw = true;

			Entity = entity;
			Viewer = viewer;
			_LineWeight = lineWeight;
		}

		/// <summary>
		/// Emits a simplified line tagged with this object's select name so the tie can be picked;
		/// it draws nothing when either node is hidden or the layer is frozen.
		/// </summary>
		public override void DrawForPicking()
		{
			if (!_Tie.Node1.IsVisible() || !_Tie.Node2.IsVisible())
				return;

			if (!_Tie.Layer.Frozen)
			{
				int NUM_SEG = BEND_SEGMENTS;

				var pt1 = _Tie.Node1.Coords;
				var pt2 = _Tie.Node2.Coords;

				// True when any of the ten collar, charge or track views is on; in that case node
				// coordinates are used even if the grade-point view is also on.
				bool fullTrackViews = Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges)
					|| Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack)
					|| Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack);

				// only use the grade points when requested - not when collar or tracks are visible
				if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !fullTrackViews)
				{
					// Only nodes that are holes have a grade point; any other node keeps its
					// Coords.
					var h1 = _Tie.Node1 as BaseHole;
					if (h1 != null)
						pt1 = h1.GradePt;
					var h2 = _Tie.Node2 as BaseHole;
					if (h2 != null)
						pt2 = h2.GradePt;
				}

				Point u1 = Point.Empty, u2 = Point.Empty;
				// Nothing is emitted unless both endpoints project to the screen.
				if (glControl.WorldToGLScreen(pt1.X, pt1.Y, pt1.Z, out u1) && glControl.WorldToGLScreen(pt2.X, pt2.Y, pt2.Z, out u2))
				{
					glControl.AddSelectName(this, null);
					GL.Begin(PrimitiveType.LineStrip);
					// Bent ties follow the curve through the inner segment vertices, so the
					// endpoints near the nodes are left out of the pick line.
					if (_Tie.Bent != SPTie.BendType.None)
					{
						for (int i = 1; i < NUM_SEG; i++)
						{
							float ratio = i * 1.0f / NUM_SEG;
							float disp = _Tie.GetBendDisp(ratio);
							Vector3 d = Vector3.Zero;
							glControl.GLScreenToClipPlane(u1.X + Convert.ToInt32(ratio * dx + disp * perpx), u1.Y + Convert.ToInt32(ratio * dy + disp * perpy), out d);
							GL.Vertex3(d);
						}
					}
					else
					{
						// A straight tie's pick line covers only its middle 60 percent: for u1 =
						// (0,0) and u2 = (100,50) the offsets are (20,10), giving vertices at
						// (20,10) and (80,40).
						float dx2 = u2.X - u1.X;
						float dy2 = u2.Y - u1.Y;
						dx2 /= 5;
						dy2 /= 5;

						Vector3 d = Vector3.Zero;
						glControl.GLScreenToClipPlane(u1.X + (int)dx2, u1.Y + (int)dy2, out d);
						GL.Vertex3(d);
						glControl.GLScreenToClipPlane(u2.X - (int)dx2, u2.Y - (int)dy2, out d);
						GL.Vertex3(d);
					}
					GL.End();
				}
			}
		}

		/// <summary>
		/// Resolves the endpoints like DrawForPicking but does not check the layer's frozen state,
		/// then hands screen points to DrawTie.
		/// </summary>
		public override void Draw(Set<ViewObjectMode> mode)
		{
			if (!_Tie.Node1.IsVisible() || !_Tie.Node2.IsVisible())
				return;

			var pt1 = _Tie.Node1.Coords;
			var pt2 = _Tie.Node2.Coords;

			// use grade when requested - not when tracks are visible
			bool fullTrackViews = Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges)
				|| Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack)
				|| Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack);
			if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !fullTrackViews)
			{
				var blah1 = _Tie.Node1 as BaseHole;
				if (blah1 != null)
					pt1 = blah1.GradePt;
				var blah2 = _Tie.Node2 as BaseHole;
				if (blah2 != null)
					pt2 = blah2.GradePt;
			}

			Point p1 = Point.Empty, p2 = Point.Empty;
			if (glControl.WorldToGLScreen(pt1.X, pt1.Y, pt1.Z, out p1) && glControl.WorldToGLScreen(pt2.X, pt2.Y, pt2.Z, out p2))
				DrawTie(mode, p1, p2);
		}

		/// <summary>
		/// Draws the tie between two pixel positions and refreshes the shared direction fields. A
		/// zero-length tie draws nothing but still resets dir to zero.
		/// </summary>
		public void DrawTie(Set<ViewObjectMode> mode, Point node1, Point node2)
		{
			int NUM_SEG = BEND_SEGMENTS;

			glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

			// calculate this ties directional vector
			dx = node2.X - node1.X;
			dy = node2.Y - node1.Y;
			dist = (float)Math.Sqrt(Convert.ToDouble(dx * dx) + Convert.ToDouble(dy * dy));
			if (dist != 0)
			{
				dirx = dx / dist;
				diry = dy / dist;
			}
			else
			{
				dirx = 0;
				diry = 0;
			}

			perpx = -dy;
			perpy = dx;

			if (dist != 0)
			{
				// Level-riser ties are a plain straight line with no heads, tails or label.
				if (_Tie.TieType == BaseTie.InholeTieType.LevelRiserTie)
				{
					Color col = BlastContext.Context.SPDefaultValues.UseColorTies ? _Tie.Selector.DeviceColor : Color.Black;

					GL.Color3(glControl.GetColor(col));
					GL.Disable(EnableCap.DepthTest);
					glControl.Prepare2DGraphics();

					GL.Begin(PrimitiveType.LineStrip);
					GL.Vertex2(node1.X, node1.Y);
					GL.Vertex2(node2.X, node2.Y);
					GL.End();
					glControl.End2DGraphics();
					GL.Enable(EnableCap.DepthTest);
				}
				else
				{
					int NUM_HEADS;
					int NUM_TAILS;
					string tail;
					SPTie._LabelStyle label;
					bool line;
					SPTie._LineStyle lineStyle;
					bool flip;

					// Head count, tail count, label text and style, head fill, dash style and tail
					// shape all come from the selector and program delay.
					SPTie.GetTieDisplayProperties(_Tie.Selector, _Tie.ProgramDelay,
						out NUM_HEADS, out NUM_TAILS, out tail, out label,
						out line, out lineStyle, out flip);

					float headSize = FIXED_HEAD_SIZE;

					GL.Disable(EnableCap.DepthTest);
					glControl.Prepare2DGraphics();

					Color col = BlastContext.Context.SPDefaultValues.UseColorTies ? _Tie.Selector.DeviceColor : Color.Black;

					GL.Color3(glControl.GetColor(col));

					float lineWeight = 1.0f;
					// Heads are stacked backward from node2, each headSize pixels long. With dist
					// 100 and 2 heads, the heads span 100 to 90 and 90 to 80 percent, leaving
					// lineWeight at 0.8.
					for (int i = 0; i < NUM_HEADS; i++)
					{
						PointF u1 = new PointF(node2.X - headSize * i * dirx, node2.Y - headSize * i * diry);
						PointF u2 = new PointF(node2.X - headSize * (i + 1) * dirx, node2.Y - headSize * (i + 1) * diry);
						// lineWeight is the fraction of the tie where the last head's base sits;
						// the main line stops there so it does not run through the heads. With no
						// heads it stays 1.0.
						lineWeight = 1.0f - headSize * (i + 1) / dist;
						if (_Tie.Bent != SPTie.BendType.None)
						{
							float disp = _Tie.GetBendDisp(1.0f - headSize * i / dist);
							u1.X += Convert.ToInt32(disp * perpx);
							u1.Y += Convert.ToInt32(disp * perpy);

							disp = _Tie.GetBendDisp(lineWeight);
							u2.X += Convert.ToInt32(disp * perpx);
							u2.Y += Convert.ToInt32(disp * perpy);
						}
						PointF d = new PointF(u2.X - u1.X, u2.Y - u1.Y);
						// Half of d rotated by 90 degrees, so each triangular head has a base as
						// wide as it is long.
						PointF n = new PointF(d.Y / 2.0f, -d.X / 2.0f);

						// A true flag gives filled triangles; otherwise only outlines are drawn.
						if (line)
						{
							GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
							GL.Begin(PrimitiveType.Polygon);
							GL.Vertex2(u1.X, u1.Y);
							GL.Vertex2(u2.X + n.X, u2.Y + n.Y);
							GL.Vertex2(u2.X - n.X, u2.Y - n.Y);
							GL.End();
						}
						else
						{
							GL.Begin(PrimitiveType.LineStrip);
							GL.Vertex2(u1.X, u1.Y);
							GL.Vertex2(u2.X + n.X, u2.Y + n.Y);
							GL.Vertex2(u2.X - n.X, u2.Y - n.Y);
							GL.Vertex2(u1.X, u1.Y);
							GL.End();
						}
					}

					if (lineStyle == SPTie._LineStyle.Wire)
						glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
					else
						glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

					// The layer's weight takes priority over the constructor value.
					float linewidth = (_Tie.Layer == null) ? _LineWeight : _Tie.Layer.LineWeight;

					GL.LineWidth(linewidth);

					GL.Begin(PrimitiveType.LineStrip);
					GL.Vertex2(node1.X, node1.Y);
					// Both branches end the line at fraction lineWeight: the bent path scales each
					// step by lineWeight so its sixth vertex lands there.
					if (_Tie.Bent != SPTie.BendType.None)
					{
						for (int i = 1; i <= NUM_SEG; i++)
						{
							float ratio = i * lineWeight / NUM_SEG;
							float disp = _Tie.GetBendDisp(ratio);

							GL.Vertex2(node1.X + ratio * dx + disp * perpx, node1.Y + ratio * dy + disp * perpy);
						}
					}
					else
						GL.Vertex2(node1.X + lineWeight * dx, node1.Y + lineWeight * dy);

					GL.End();

					glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

					// The first tail is shifted back from the midpoint by NUM_TAILS times a
					// quarter head, and later tails step forward by half a head. With 2 tails and
					// headSize 10, the tails sit 5 pixels before the midpoint and at the midpoint.
					PointF tailPointArrow = new PointF((node1.X + node2.X) / 2.0f - NUM_TAILS * headSize * dirx / 4.0f,
												  (node1.Y + node2.Y) / 2.0f - NUM_TAILS * headSize * diry / 4.0f);

					for (int i = 0; i < NUM_TAILS; i++)
					{
						// Tails take the bend offset at ratio 0.5, the bend's value at the
						// midpoint.
						PointF u1 = new PointF(tailPointArrow.X + i * headSize * dirx / 2.0f, tailPointArrow.Y + i * headSize * diry / 2.0f);
						if (_Tie.Bent != SPTie.BendType.None)
						{
							float disp = _Tie.GetBendDisp(0.5f);
							u1.X += Convert.ToInt32(disp * perpx);
							u1.Y += Convert.ToInt32(disp * perpy);
						}
						float hx = headSize * dirx / 2.0f;
						float hy = headSize * diry / 2.0f;
						GL.Begin(PrimitiveType.LineStrip);
						// With dir (1,0), hx is 5 and hy is 0, so the normal tail is a chevron
						// through (X-5,Y-5), (X,Y), (X-5,Y+5) pointing along the tie. The flipped
						// tail is a single diagonal stroke from (X+5,Y+5) to (X-5,Y-5).
						if (!flip)
						{
							GL.Vertex2(u1.X - hx + hy, u1.Y - hx - hy);
							GL.Vertex2(u1.X, u1.Y);
							GL.Vertex2(u1.X - hx - hy, u1.Y + hx - hy);
						}
						else
						{
							GL.Vertex2(u1.X + hx - hy, u1.Y + hx + hy);
							GL.Vertex2(u1.X - hx + hy, u1.Y - hx - hy);
						}
						GL.End();
					}
					glControl.End2DGraphics();
					GL.Enable(EnableCap.DepthTest);

					// set the line weight back to default to make the circles look better
					GL.LineWidth(1.0f);

					// Labels are drawn after depth testing is restored and the width is reset, and
					// they are skipped when the text is empty.
					if (tail != "")
					{
						GL.Disable(EnableCap.DepthTest);
						// The label sits halfway along for warning-sign selectors and 80 percent
						// toward node2 for all others.
						float tt = _Tie.Selector.ItemType == SelectorType.WarningSign ? 0.5f : 0.8f;
						float t1 = 1.0f - tt;
						PointF u1 = new PointF(t1 * node1.X + tt * node2.X, t1 * node1.Y + tt * node2.Y);
						if (_Tie.Bent != SPTie.BendType.None)
						{
							float disp = _Tie.GetBendDisp(0.8f);
							u1.X += Convert.ToInt32(disp * perpx);
							u1.Y += Convert.ToInt32(disp * perpy);
						}
						// Solid swaps to white text on black; only Boxed passes true for the first
						// flag.
						if (label == SPTie._LabelStyle.Boxed)
							glControl.DrawStringCached(tail, u1, Color.Black, Color.White, 7.0f, true, true);
						else if (label == SPTie._LabelStyle.Solid)
							glControl.DrawStringCached(tail, u1, Color.White, Color.Black, 7.0f, false, true);
						else
							glControl.DrawStringCached(tail, u1, Color.Black, Color.White, 7.0f, false, true);
						GL.Enable(EnableCap.DepthTest);
					}
				}
			}
		}

		/// <summary>
		/// Draws one grip at the tie's midpoint. Unlike the draw methods, it does not check whether
		/// the nodes are visible.
		/// </summary>
		public override void ShowSelection()
		{
			var pt1 = _Tie.Node1.Coords;
			var pt2 = _Tie.Node2.Coords;

			bool fullTrackViews = Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges)
				|| Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack)
				|| Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack);
			if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !fullTrackViews)
			{
				var blah1 = _Tie.Node1 as BaseHole;
				if (blah1 != null)
					pt1 = blah1.GradePt;
				var blah2 = _Tie.Node2 as BaseHole;
				if (blah2 != null)
					pt2 = blah2.GradePt;
			}

			// Actually get the midpoint as the grip location (rather than the endpoint)
			var mPt = T3DVector.FindIntermediate(pt1, pt2, 0.5);

			Point u2 = Point.Empty;
			if (glControl.WorldToGLScreen(mPt.X, mPt.Y, mPt.Z, out u2))
			{
				// The bend offset uses the perp stored by the last DrawTie call, not one computed
				// from these points.
				if (_Tie.Bent != SPTie.BendType.None)
				{
					float disp = _Tie.GetBendDisp(0.5f);
					u2.X += Convert.ToInt32(disp * perpx);
					u2.Y += Convert.ToInt32(disp * perpy);
				}
				glControl.DrawGrip(u2, true);
			}
		}

		public override void DrawStretchOutline(int gripIndex, T3DVector offset)
		{
		}

		public override void DrawDragOutline(T3DVector offset)
		{
		}

		/// <summary>
		/// Extents always use node Coords, even when the tie is drawn between grade points.
		/// </summary>
		public override void GetExtents(T3DRectPrism rect)
		{
			rect.Include(_Tie.Node1.Coords);
			rect.Include(_Tie.Node2.Coords);
		}
	}
}
