/*
 * Draws one blast hole's tracks and charge or strata cones with OpenGL, and provides static
 * helpers that draw the exception legend, the per-exception hole counts and the design/actual
 * indicator. DrawHoleTrack checks the blast's visibility settings in a fixed order (grade point,
 * design track, Boretrak track, dipped track, drilled track), then draws either strata sections or
 * loaded and actual decks as cones. Screen-space marks are drawn between Prepare2DGraphics and
 * End2DGraphics, and each line width or line style change is set back to 1 or Solid afterwards.
 * The legend helpers share a `ref legendTop` cursor that each one lowers, so successive calls
 * stack their blocks without overlap.
 */
using Galmevo.SPCommon.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Calnoza.Utils;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces; 
using Galmevo.SPCommon.HoleTracking;
using QuateLio;
using Galmevo.CommonDesign;
using OpenTK.Graphics.OpenGL;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
	public partial class SPExceptionViewObj : EVBaseViewObject, IViewObject
	{
		private void DrawHoleTrack()
		{
			// Nothing is drawn without a blast context or when the hole is hidden; abandoned and
			// undrilled holes are further suppressed by their own toggles.
			if (Blast == null || !_Hole.IsVisible()) {
				return;
			}

			if (_Hole.IsAbandoned && !_ShowAbandoned || (_Hole.NotDrilled && !_ShowNotDrilled)) {
				return;
			}

			Color s = this.glControl.GetColor(_Hole.Layer.LayerColor);
			Color t = s;


			var designCoords = _Hole.DesignCoords ?? _Hole.Coords;
			var actualCoords = _Hole.Coords;
			GL.LineWidth(1.0f);
			GL.Disable(EnableCap.LineStipple);
			// The grade point is a 5-pixel screen-space cross, drawn only when the point projects
			// onto the screen.
			if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint)	&& SPFeatures.AdvDrilling)
			{
				GL.Color3(Color.Black);
				this.glControl.Prepare2DGraphics();
				Point q = default(Point);
				if ((this.glControl.WorldToGLScreen(_Hole.GradePt, out q))) {
					GL.Begin(PrimitiveType.Lines);
					GL.Vertex2(q.X - 2.5, q.Y);
					GL.Vertex2(q.X + 2.5, q.Y);
					GL.Vertex2(q.X, q.Y - 2.5);
					GL.Vertex2(q.X, q.Y + 2.5);
					GL.End();
				}
				this.glControl.End2DGraphics();
			}

			//Display the track for the original design
			if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack)
				&& _Hole.DesignCoords != null
				&& _Hole.DesignToe != null)
			{
				// The design track is drawn when best-track display is on, or when the hole has
				// neither a measured nor a drilled length, so there is no other track to show.
				if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestTrack)
				    || (!_Hole.MeasuredLength.HasValue && !_Hole.DrilledLength.HasValue))
				{
					// Gray when the hole also has actual collar coordinates, dark gray when only
					// the design exists.
					if (actualCoords != null)
					{
						GL.Color3(this.glControl.GetColor(Color.Gray));
					}
					else
					{
						GL.Color3(this.glControl.GetColor(Color.DarkGray));
					}

					GL.LineWidth(2.0f);
					this.glControl.SetLineStyle(BaseLayer.LayerLineStyle.Type10);
					GL.Begin(PrimitiveType.LineStrip);
					GL.Vertex3(this.glControl.WorldToVector3(_Hole.DesignCoords));
					GL.Vertex3(this.glControl.WorldToVector3(_Hole.DesignToe));
					GL.End();
					GL.LineWidth(1.0f);
					this.glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
				}
			}

			//Display the Boretrak track
			if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation) && _Hole.HasBoretrakData()) {
				GL.Color3(this.glControl.GetColor(Color.Blue));
				GL.LineWidth(2.0f);
				GL.Begin(PrimitiveType.LineStrip);
				// The strip starts at the collar so the Boretrak polyline joins the hole top.
				GL.Vertex3(this.glControl.WorldToVector3(_Hole.Coords));
				foreach (var v in _Hole.Boretrack.TrakPolyline)
				{
					GL.Vertex3(this.glControl.WorldToVector3(v));
				}
				GL.End();
				GL.LineWidth(1.0f);
			}

			//Display the actual track
			if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack)) {
				if (_Hole.MeasuredLength.HasValue) {
					GL.Color3(this.glControl.GetColor(Color.Blue));
					this.glControl.SetLineStyle(BaseLayer.LayerLineStyle.Type4);
					GL.Begin(PrimitiveType.LineStrip);
					GL.Vertex3(this.glControl.WorldToVector3(_Hole.Coords));
					GL.Vertex3(this.glControl.WorldToVector3(_Hole.ToePt));
					GL.End();
					this.glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

					// The toe dot marks the end of the dipped line.
					DrawToe(_Hole.ToePt);
				}
			}

			//Display the drilled data
			var asDrilledState = _Hole.LoadingTracking.GetAsDrilledState();
			if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && asDrilledState != null) {
				if (asDrilledState.DrilledLength.HasValue) {
					GL.Color3(this.glControl.GetColor(Color.Red));
					this.glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
					GL.Begin(PrimitiveType.LineStrip);
					GL.Vertex3(this.glControl.WorldToVector3(asDrilledState.Coords));
					// Angle is taken from vertical and bearing clockwise from +Y, both in radians.
					// For example, length 10 at angle π/6 gives horz 5 and a drop of about 8.66;
					// at bearing 0 the toe is Y+5, Z−8.66 from the drilled collar.
					var horz=asDrilledState.DrilledLength.Value * Math.Sin(asDrilledState.Angle);
					T3DVector drilledPt=new T3DVector(asDrilledState.Coords.X + horz * Math.Sin(asDrilledState.Bearing), asDrilledState.Coords.Y + horz * Math.Cos(asDrilledState.Bearing), asDrilledState.Coords.Z - asDrilledState.DrilledLength.Value * Math.Cos(asDrilledState.Angle));
					GL.Vertex3(this.glControl.WorldToVector3(drilledPt));
					GL.End();
					this.glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
				}
			}

			int horizonMask = 0x1FFFFFF; //25 bits
			if (Blast != null && Blast.SPDesignData.EBSStrataTiming && SPFeatures.StrataBlasting)
			{
				// With strata timing on, only horizons selected in the blast's mask are drawn;
				// otherwise the 25-bit default admits every horizon whose mask falls in those
				// bits.
				horizonMask = Blast.HorizonCalculationMask;
			}
			
			if (_Mode == SPHoleException.StrataDefinition) {
				// In strata mode only the MWD sections for the chosen stratum are drawn, in place
				// of the charge decks.
				var sections = ((this.Blast as SPBlast).RockStrataDefinition.GetMWDSections(_Hole, _StrataName));
				bool accountDeviation=Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);
				// Converts 80% of the on-screen hole radius from pixels to metres, so cones look
				// the same width at any zoom; for example a radius of 5 px at 20 px/m gives 0.2 m.
				double coneSize = ((double)HOLE_RADIUS * 0.8 / this.glControl.PixelsPerMetre());
				foreach (var r in sections) {
					// Sections without a colour, or starting at or beyond the hole length, are
					// skipped; the section end is clamped to the hole length so the cone never
					// runs past the toe.
					if (!r._Color.IsEmpty && r._Start<_Hole.Length) {
						GL.Color3(this.glControl.GetColor(r._Color));
						// Points are shifted by the control's origin to put them in GL
						// coordinates; the cone uses the same start and end radius and 6 sides.
						OpenGLHelperClass.CreateCone(_Hole.GetPointDownHole(r._Start, accountDeviation) - this.glControl.Origin, _Hole.GetPointDownHole(Math.Min(_Hole.Length, r._End), accountDeviation) - this.glControl.Origin, coneSize, coneSize, 6);
					}
				}
			} else {
				// Design decks are drawn only if the hole has loading and charges are visible;
				// each deck is coloured by its product through the loading colour lookup.
				if (!_Hole.Loading.IsEmpty && (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))) {
					bool accountDeviation=Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);
					GL.Disable(EnableCap.LineStipple);
					GL.LineWidth(2);
					double coneSize = ((double)HOLE_RADIUS * 0.8 / this.glControl.PixelsPerMetre());

					foreach (var d in _Hole.Loading.Decks) {
						//Has the user asked us to display a horizon?
						if ((horizonMask & SPBlast.GetHorizonMask(_Hole.DepthToHorizon(d.DeckStart))) != 0) {
							GL.Color3(glControl.GetColor(LoadingColourLookup.GetDeckColor(d)));
							OpenGLHelperClass.CreateCone(_Hole.GetPointDownHole(d.DeckStart, accountDeviation) - this.glControl.Origin, _Hole.GetPointDownHole(d.DeckEnd, accountDeviation) - this.glControl.Origin, coneSize, coneSize, 6);
						}
					}
					GL.LineWidth(1);
				}

				if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack)) {
					bool accountDeviation=Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);
					GL.Color3(this.glControl.GetColor(Color.Red));
					double coneSize = ((double)HOLE_RADIUS * 0.8 / this.glControl.PixelsPerMetre());

					// Actual loading draws only explosive decks, all in red, on the same cone
					// scale as the design decks.
					foreach (var d in _Hole.ActualLoading.Decks.Where(x => !x.IsNonExplosive)) {
						OpenGLHelperClass.CreateCone(_Hole.GetPointDownHole(d.DeckStart, accountDeviation) - this.glControl.Origin, _Hole.GetPointDownHole(d.DeckEnd, accountDeviation) - this.glControl.Origin, coneSize, coneSize, 6);
					}
				}
			}

		}

		/// <summary>
		/// Draws a filled black dot at the projected toe, a little smaller than the hole circle;
		/// the 0.5 offset centres it on a pixel.
		/// </summary>
		private void DrawToe(T3DVector p) {
			this.glControl.Prepare2DGraphics();
			Point screenPt = default(Point);
			if (!this.glControl.WorldToGLScreen(p.X, p.Y, p.Z, out screenPt)) {
				// Ends 2D mode before the early return so Prepare2DGraphics and End2DGraphics stay
				// paired.
				this.glControl.End2DGraphics(); 
				return;
			}
			GL.Color3(Color.Black);
			GL.PointSize(2 * HOLE_RADIUS - 4);
			GL.Begin(PrimitiveType.Points);
			GL.Vertex2(screenPt.X + 0.5, screenPt.Y + 0.5);
			GL.End();
			GL.PointSize(1);
			this.glControl.End2DGraphics();
		}

		/// <summary>
		/// Marks the design collar with a small filled screen circle, doing nothing when the hole
		/// has no design coordinates.
		/// </summary>
		private void DrawDesignPoint(T3DVector p) {
			if (_Hole.DesignCoords == null) {
				return;
			}
			// Depth testing is turned off so the marker is not hidden by 3D geometry, then turned
			// back on.
			GL.Disable(EnableCap.DepthTest);
			this.glControl.Prepare2DGraphics();
			float lx, ly;
			if (this.glControl.WorldToGLScreen(_Hole.DesignCoords, out lx, out ly)) {
				this.glControl.DrawCircle2D(lx, ly, 2, true);
			}
			this.glControl.End2DGraphics();
			GL.Enable(EnableCap.DepthTest);
		}

		/// <summary>
		/// Counts the set bits in the low 16 bits of n only; for example 0x10003 gives 2, because
		/// bit 16 is never examined.
		/// </summary>
		protected static int CountBits(int n) {
			int c = 0;
			for (int i = 0; i < 16; ++i) {
				if ((n & 1) == 1) {
					c++;
				}
				n >>= 1;
			}
			return c;
		}

		/// <summary>
		/// Fills rect with a two-colour polygon, colorTop on the top edge and colorBottom on the
		/// bottom edge, made translucent and alpha-blended; blending is disabled again afterwards
		/// but the fill polygon mode stays set.
		/// </summary>
		public static void GradVertical(Rectangle rect, Color colorBottom, Color colorTop) {
			GL.Enable(EnableCap.Blend);
			GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
			GL.Begin(PrimitiveType.Polygon);
				GL.Color4(Translucent(colorTop));
				GL.Vertex2(rect.Left, rect.Top);
				GL.Vertex2(rect.Right, rect.Top);

				GL.Color4(Translucent(colorBottom)); 
				GL.Vertex2(rect.Right, rect.Bottom);
				GL.Vertex2(rect.Left, rect.Bottom);
			GL.End();
			GL.Disable(EnableCap.Blend);
		}
		
		/// <summary>
		/// Builds a text block whose first line is the hole ID label, plus one label for the
		/// selected exception type; types not listed, and drilling accuracy with variance display
		/// off, show only the hole ID line.
		/// </summary>
		public static void RenderHoleLegend(EVOpenGLControl glControl, ref int legendTop, SPHoleException exceptionType)
		{
			Color textColor = glControl.GetColor(Color.Black);
			var tb = TextBlock.CreateTopBlock();
			tb.Add(StrResources.stHoleLegendHoleID, textColor, glControl.BackColor);
			switch (exceptionType) {
				case SPHoleException.TemperatureAll:
					tb.Add(StrResources.stHoleLegendTemperature, textColor, glControl.BackColor);
					break;
				case SPHoleException.TemperatureTrend:
					tb.Add(StrResources.stHoleLegendTemperatureTrend, textColor, glControl.BackColor);
					break;
				case SPHoleException.DrillingAccuracy:
					if ((BlastContext.Context as SPBlast).ExceptionDrillingAccuracyShowVariance)
					{
						tb.Add(StrResources.stHoleLegendDrillingVariance, textColor, glControl.BackColor);
					}
					break;
				case SPHoleException.WaterDepth:
					tb.Add(StrResources.stHoleLegendWater, textColor, glControl.BackColor);
					break;
				case SPHoleException.WaterRecharge:
					tb.Add(StrResources.stHoleLegendWaterRecharge, textColor, glControl.BackColor);
					break;
				case SPHoleException.PowderFactor:
					tb.Add(StrResources.stExceptPowderFactor, textColor, glControl.BackColor);
					break;
				case SPHoleException.EnergyFactor:
					tb.Add(StrResources.stExceptEnergyFactor, textColor, glControl.BackColor);
					break;
				case SPHoleException.StemmingAccuracy:
					tb.Add(StrResources.stExceptStemmingAccuracy, textColor, glControl.BackColor);
					break;
				case SPHoleException.CollarProximity:
					tb.Add(StrResources.stExceptDistToNearest, textColor, glControl.BackColor);
					break;
				case SPHoleException.DrillingBearing:
					tb.Add(StrResources.stHoleLegendBearing, textColor, glControl.BackColor);
					break;
				case SPHoleException.DrillingDiameter:
					tb.Add(StrResources.stHoleLegendDiam, textColor, glControl.BackColor);
					break;
				case SPHoleException.DrillingDrillToMethod:
					tb.Add(StrResources.stHoleLegendDrillTo, textColor, glControl.BackColor);
					break;
				case SPHoleException.DrillingVarianceXY:
				case SPHoleException.DrillingVarianceZ:
					tb.Add(StrResources.stHoleLegendDrillingVariance, textColor, glControl.BackColor);
					break;
				case SPHoleException.MwdValue:
					tb.Add(StrResources.stExceptMwdValue, textColor, glControl.BackColor);
					break;
				case SPHoleException.LoadingAccuracy:
					var loadingLabel=StrResources.stExceptTolLoadValue;
					// Loading and mass accuracy labels get the tolerance suffix appended only when
					// the matching user setting is on.
					if ((BlastContext.Context as SPBlast).UserSettings.ExceptionLoadingShowHorzTols)
					{
						loadingLabel += StrResources.stExceptTolValue;
					}

					tb.Add(loadingLabel, textColor, glControl.BackColor);
					break;
				case SPHoleException.LoadingAccuracyMass:
					var massLabel=StrResources.stExceptTolMassValue;
					if ((BlastContext.Context as SPBlast).UserSettings.ExceptionLoadingShowTols)
					{
						massLabel += StrResources.stExceptTolValue;
					}
					tb.Add(massLabel, textColor, glControl.BackColor);
					break;
			}
			glControl.SaveTextPrintFont();
			glControl.SetTextPrintFont(8.25f, FontStyle.Regular);
			Point topLeft;
			// The block sits above legendTop by its own height; for example 2 items at a line
			// height of 15 with legendTop 300 place it at y 270.
			topLeft = new Point(3 * LEGEND_LINE_HEIGHT, legendTop - tb.Items.Count * LEGEND_LINE_HEIGHT);
			tb.Draw(glControl, topLeft, 0, 0, 0);
			// The cursor moves one extra line to leave a gap, so in that example legendTop becomes
			// 255.
			legendTop -= (tb.Items.Count + 1) * LEGEND_LINE_HEIGHT;
			glControl.RestoreTextPrintFont();
			// Powder and energy factor draw their own indicator through RenderHoleIndicator, so
			// only the other types get the plain hole circle beside the legend.
			switch (exceptionType) {
			case SPHoleException.PowderFactor:
				break;
			case SPHoleException.EnergyFactor:
				break;
			default:
				glControl.Prepare2DGraphics();
				GL.Color3(glControl.GetColor(Color.Black));
				glControl.DrawCircle2D((float)topLeft.X, (float)topLeft.Y, (float)HOLE_RADIUS, false);
				glControl.End2DGraphics();
				break;
			}
		}

		/// <summary>
		/// Draws caption/count pairs as two right-aligned columns at the right edge of the control,
		/// one line per entry, lowering legendTop by one line each.
		/// </summary>
		public static void RenderHoleCounts(EVOpenGLControl glControl, ref int legendTop, List<HoleExceptionCount> exceptionCounts) {
			Color textColor = glControl.GetColor(Color.Black);
			glControl.SaveTextPrintFont();
			glControl.SetTextPrintFont(8.25f, FontStyle.Regular);
			// Both widths start from the size of "A", so the columns have a minimum width even
			// with an empty list.
			RectangleF captionSize = glControl.MeasureString("A");
			RectangleF countSize = glControl.MeasureString("A");
			foreach (var e in exceptionCounts) {
				captionSize = RectangleF.Union(captionSize, glControl.MeasureString(e.Caption));
				countSize = RectangleF.Union(countSize, glControl.MeasureString(e.Count.ToString()));
			}

			foreach (var e in exceptionCounts) {
				// Caption x is the control width less both column widths and two line heights, so
				// captions line up on their left edge before the count column.
				glControl.DrawString(e.Caption, new Point(glControl.Width - 2 * LEGEND_LINE_HEIGHT - (int)(captionSize.Width + countSize.Width), legendTop), textColor);
				glControl.DrawString(e.Count.ToString(), new Point(glControl.Width - LEGEND_LINE_HEIGHT - (int)countSize.Width, legendTop), textColor);
				legendTop -= LEGEND_LINE_HEIGHT;
			}
			glControl.RestoreTextPrintFont();
		}

		/// <summary>
		/// For powder and energy factor, draws a circle split by a horizontal line with "Design"
		/// and "Actual" labels beside it, then lowers legendTop; other types draw nothing but still
		/// save and restore the font.
		/// </summary>
		public static void RenderHoleIndicator(EVOpenGLControl glControl, ref int legendTop, SPHoleException exceptionType) {
			Color textColor = glControl.GetColor(Color.Black);
			glControl.SaveTextPrintFont();
			glControl.SetTextPrintFont(7.0f, FontStyle.Regular);
			// The indicator circle is four times the hole radius, so it is large enough to read as
			// a split symbol.
			int indicatorRadius = 4 * HOLE_RADIUS;
			PointF topLeft = new PointF(3 * (float)LEGEND_LINE_HEIGHT, (float)legendTop);
			switch (exceptionType) {
				case SPHoleException.PowderFactor:
					glControl.Prepare2DGraphics();
					GL.Color3(glControl.GetColor(Color.Black));
					glControl.DrawCircle2D(topLeft.X, topLeft.Y - HOLE_RADIUS, indicatorRadius, false);
					GL.Begin(PrimitiveType.Lines);
					GL.Vertex2(topLeft.X - indicatorRadius, topLeft.Y - 2f);
					GL.Vertex2(topLeft.X + indicatorRadius, topLeft.Y - 2f);
					GL.End();
					glControl.End2DGraphics();
					TextBlock tb = TextBlock.CreateRightBlock();
					tb.Add(StrResources.stDesign, textColor, glControl.BackColor);
					tb.Add(StrResources.stActual, textColor, glControl.BackColor);
					// The labels start half the indicator radius above the cursor, so the two text
					// lines sit level with the circle's upper and lower halves.
					topLeft=new PointF(3 * LEGEND_LINE_HEIGHT, topLeft.Y - 0.5f*indicatorRadius);
					tb.Draw(glControl, Point.Truncate(topLeft), 8, 0, 0);
					legendTop -= (tb.Items.Count+1) * LEGEND_LINE_HEIGHT;
					break;
				case SPHoleException.EnergyFactor:
					glControl.Prepare2DGraphics();
					GL.Color3(glControl.GetColor(Color.Black));
					glControl.DrawCircle2D(topLeft.X, topLeft.Y - HOLE_RADIUS, indicatorRadius, false);
					GL.Begin(PrimitiveType.Lines);
					GL.Vertex2(topLeft.X - indicatorRadius, topLeft.Y - 2f);
					GL.Vertex2(topLeft.X + indicatorRadius, topLeft.Y - 2f);
					GL.End();
					glControl.End2DGraphics();
					TextBlock tb2 = TextBlock.CreateRightBlock();
					tb2.Add(StrResources.stDesign, textColor, glControl.BackColor);
					tb2.Add(StrResources.stActual, textColor, glControl.BackColor);
					topLeft=new PointF(3 * LEGEND_LINE_HEIGHT, topLeft.Y - 0.5f*indicatorRadius);
					tb2.Draw(glControl, Point.Truncate(topLeft), 8, 0, 0);
					legendTop -= (tb2.Items.Count+1) * LEGEND_LINE_HEIGHT;
					break;
			}
			glControl.RestoreTextPrintFont();
		}
	}
}
