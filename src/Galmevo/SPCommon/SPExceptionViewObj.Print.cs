/*
 * Prints one blast hole's exception display onto a GDI+ Graphics surface for reports and export.
 * PrintRender uses the DrawElements flags to choose the toe marker, hole track, exception
 * indicator and a small collar ring, and passes the indicator work to PrintHoleIndicator. That
 * method turns a world-space indicator size into a pixel radius through the viewport. It then
 * draws a status bitmap, a single collar fill, a multi-colour pie or a bearing or trend marker,
 * depending on the hole's state and the chosen SPHoleException mode. Last, it prints the legend
 * text at the collar. The zoneOfInfluence flag selects a zoom view with a fixed indicator size of
 * one world unit.
 */
using Galmevo.SPCommon.Classes;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using System;
using System.Drawing;
using System.Linq;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// View Objects are responsible for providing data for rendering
	/// reports and handling all kinds of queries against an object.
	/// They are also responsible for providing appropriate handling for
	/// rendering events disaptch to this view object.
	/// </summary>
	/// <remarks>
	/// Responsible to actually render how an specific object to be represented.
	/// </remarks>
	public partial class SPExceptionViewObj : EVBaseViewObject, IViewObject
	{




		#region Print and Export support routines
		public static void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, SPHole hole, SPHoleException mode, int submode,
			bool showLabels = false, DrawElements drawElements = DrawElements.Indicator | DrawElements.Track | DrawElements.Toe, bool zoneOfInfluence = false, bool showAbandoned = true, bool showNotDrilled = true, string strataName = null, bool showPotentialMisfire = false)
		{
			// indicatorOnly is just a copy of zoneOfInfluence, so the collar ring further down
			// appears only in zoom view.
			bool indicatorOnly = zoneOfInfluence;

			// The toe marker needs both the Toe flag and zoom view. The later draws paint over the
			// earlier ones, so the indicator and collar ring end up above the track.
			if (drawElements.HasFlag(DrawElements.Toe) && zoneOfInfluence)
				PrintToeIndicator(gr, rect, viewport, hole, zoneOfInfluence);

			if (drawElements.HasFlag(DrawElements.Track))
				PrintHoleTrack(gr, rect, viewport, hole, mode, submode, showAbandoned, showNotDrilled, strataName, showPotentialMisfire);

			if (drawElements.HasFlag(DrawElements.Indicator))
				PrintHoleIndicator(gr, rect, viewport, hole, mode, submode, showLabels, drawElements, zoneOfInfluence, showAbandoned, showNotDrilled, showPotentialMisfire);

			if (drawElements.HasFlag(DrawElements.Collar) && indicatorOnly)
			{
				using (Pen pen = new Pen(viewport.CheckPrintColor(Color.Black)))
				{
					float size = 4f;
					Point p = viewport.WorldToRect(hole.Coords, rect);
					// The ring has a fixed pixel size and does not scale with zoom: the 9 by 9 box
					// spans from p minus 4 to p plus 5 on each axis.
					RectangleF rectangle = new RectangleF(p.X - size, p.Y - size, 2 * size + 1.0F, 2 * size + 1.0F);
					gr.DrawEllipse(pen, rectangle);
				}
			}
		}

		private static void PrintHoleIndicator(Graphics g, Rectangle rect, IScalePrintViewport viewport, SPHole hole, SPHoleException mode, int submode,
			bool showLabels, DrawElements drawElements, bool zoneOfInfluence, bool showAbandoned, bool showNotDrilled, bool showPotentialMisfire = false)
		{
			var collarPoint = viewport.WorldToRect(hole.Coords, rect);
			// Size is in world units: 1 in zoom view, otherwise the blast's ExceptionIndicatorSize
			// setting. The cast expects the hole's Owner to be an SPBlast.
			float size = zoneOfInfluence ? 1 : (float)(hole.Owner as SPBlast).UserSettings.ExceptionIndicatorSize;
			Point p2 = viewport.WorldToRect(hole.Coords + new T3DVector(size, 0, 0), rect);
			// The pixel radius is the on-screen distance to a point offset by size along world X.
			// For example, at 12 pixels per world unit and size 2, p2 is 24 pixels away, so the
			// radius is 24 and the bounding square is 48 by 48.
			float radius = (float)Math.Sqrt(Math.Pow(p2.X - collarPoint.X, 2) + Math.Pow(p2.Y - collarPoint.Y, 2));
			RectangleF rectangle = new RectangleF(collarPoint.X - radius, collarPoint.Y - radius, 2 * radius, 2 * radius);

			if (drawElements.HasFlag(DrawElements.Indicator))
			{
				// This is set when a status bitmap replaces the regular exception indicator, or
				// when zoom view skips the hole on purpose.
				bool drawIndicatorDone = false;
				if (!zoneOfInfluence) //not zoom view
				{
					//draw not drilled
					if (showNotDrilled && hole.NotDrilled)
					{
						PrintBitmap3D(g, rect, viewport, hole.Coords, size, hole.GetNotDrilledStateIndex());
						collarPoint = viewport.WorldToRect(hole.Coords, rect);
						if (showLabels)
							collarPoint.Offset(0, (int)radius - 5);

						drawIndicatorDone = true;
					}
					//draw abandoned hole
					else if (showAbandoned && hole.IsAbandoned)
					{
						PrintBitmap3D(g, rect, viewport, hole.Coords, size, hole.GetAbandonedStateIndex());
						collarPoint = viewport.WorldToRect(hole.Coords, rect);
						if (showLabels)
							collarPoint.Offset(0, (int)radius - 5);

						drawIndicatorDone = true;
					}
					//potential misfire
					else if (!showAbandoned && !showNotDrilled && (hole.NotDrilled || hole.IsAbandoned))
					{
						PrintBitmap3D(g, rect, viewport, hole.Coords, size, hole.GetCosmosStateIndex());
						collarPoint = viewport.WorldToRect(hole.Coords, rect);
						if (showLabels)
							collarPoint.Offset(0, (int)radius - 5);

						drawIndicatorDone = true;
					}
				}
				else //zoom view
				{
					// In zoom view, abandoned and not-drilled holes get no indicator at all.
					if (hole.IsAbandoned || hole.NotDrilled)
					{
						drawIndicatorDone = true;
					}
				}

				//draw regular indicator
				if (!drawIndicatorDone)
				{
					// The hole's layer colour is the outline for every regular indicator.
					var outterColor = hole.Layer.LayerColor;
					// A HoleException of zero or less draws only an empty collar outlined in the
					// layer colour.
					if (hole.HoleException > 0)
					{
						if (mode == SPHoleException.LoadingAccuracy || mode == SPHoleException.LoadingAccuracyMass)
						{
							// Each set bit becomes one pie slice. For example, 6 (binary 110)
							// gives a count of 2, so the slices use colour indices 0 and 1. A
							// single set bit draws a plain filled collar instead.
							var count = CountBits(hole.HoleException);
							if (count == 1)
							{
								PrintCollarIndicator(g, rect, viewport, hole, size, hole.GetLoadingExceptionColor(0), outterColor, zoneOfInfluence);
							}
							else
							{
								PrintFilledPie(g, rect, viewport, hole.Coords, size, Enumerable.Range(0, count)
									.Select(x => hole.GetLoadingExceptionColor(x)).ToArray(), outterColor);
							}
						}
						else if (mode == SPHoleException.HoleState)
						{
							int stateIndex = hole.GetCosmosStateIndex();

							// The state bitmap is stretched into the square built from the pixel
							// radius, so it scales with the indicator size.
							g.DrawImage(SPHoleBitmaps._StateBitmaps[stateIndex], rectangle);
						}
						else if (mode == SPHoleException.Blank || mode == SPHoleException.Toe || mode == SPHoleException.Stemming || mode == SPHoleException.Subdrill
							|| mode == SPHoleException.ColumnRetained)
						{
							// For these modes, the exception value itself is the index into the
							// state bitmap table.
							int stateIndex = hole.HoleException;
							if (stateIndex != -1)
							{
								g.DrawImage(SPHoleBitmaps._StateBitmaps[stateIndex], rectangle);
							}
						}
						else if (mode == SPHoleException.DrillingBearing)
						{
							PrintCollarIndicator(g, rect, viewport, hole, size, Color.Transparent, outterColor, zoneOfInfluence);
							// The bearing is passed as null when the hole's Angle is zero, so the
							// bearing marker gets no direction.
							PrintBearingIndicator(g, rect, viewport, hole.Coords, size, Color.Black, hole.Angle != 0 ? hole.Bearing : (double?)null);
						}
						else if (mode == SPHoleException.PowderFactor)
						{
							var userSettings = (hole.Owner as SPBlast).UserSettings;
							var pfDesign = hole.DesignPowderFactor();
							var pfActual = hole.ActualPowderFactor();

							{
								// Mode 0 colours by the design powder factor and mode 1 by the
								// actual one. Any other mode value splits the collar into a design
								// and actual pie. Each factor is placed on the colour scale
								// between the user's min and max.
								if (userSettings.ExceptionPowderFactorMode == 0)
								{
									var colour = GetColorFromRange(userSettings.ExceptionPowderFactorMin, userSettings.ExceptionPowderFactorMax, pfDesign, BaseHole.ExceptionColoursBlastIQ);
									PrintCollarIndicator(g, rect, viewport, hole, size, Translucent(colour), outterColor, zoneOfInfluence);
								}
								else if (userSettings.ExceptionPowderFactorMode == 1)
								{
									var colour = GetColorFromRange(userSettings.ExceptionPowderFactorMin, userSettings.ExceptionPowderFactorMax, pfActual, BaseHole.ExceptionColoursBlastIQ);
									PrintCollarIndicator(g, rect, viewport, hole, size, Translucent(colour), outterColor, zoneOfInfluence);
								}
								else
								{
									var designColour = GetColorFromRange(userSettings.ExceptionPowderFactorMin, userSettings.ExceptionPowderFactorMax, pfDesign, BaseHole.ExceptionColoursBlastIQ);
									var actualColour = GetColorFromRange(userSettings.ExceptionPowderFactorMin, userSettings.ExceptionPowderFactorMax, pfActual, BaseHole.ExceptionColoursBlastIQ);
									// Both slices use alpha 128 (about half opacity), with the
									// actual colour listed first and the design colour second.
									PrintFilledPie(g, rect, viewport, hole.Coords, size, new Color[] { Color.FromArgb(128, actualColour), Color.FromArgb(128, designColour) }, outterColor);
								}
							}
						}
						else if (mode == SPHoleException.EnergyFactor)
						{
							var userSettings = (hole.Owner as SPBlast).UserSettings;
							var efDesign = hole.DesignEnergyFactor();
							var efActual = hole.ActualEnergyFactor();

							{
								// This follows the same 0, 1 or split scheme as powder factor, but
								// uses the energy factor values and its own min and max settings.
								if (userSettings.ExceptionEnergyFactorMode == 0)
								{
									var colour = GetColorFromRange(userSettings.ExceptionEnergyFactorMin, userSettings.ExceptionEnergyFactorMax, efDesign, BaseHole.ExceptionColoursBlastIQ);
									PrintCollarIndicator(g, rect, viewport, hole, size, Translucent(colour), outterColor, zoneOfInfluence);
								}
								else if (userSettings.ExceptionEnergyFactorMode == 1)
								{
									var colour = GetColorFromRange(userSettings.ExceptionEnergyFactorMin, userSettings.ExceptionEnergyFactorMax, efActual, BaseHole.ExceptionColoursBlastIQ);
									PrintCollarIndicator(g, rect, viewport, hole, size, Translucent(colour), outterColor, zoneOfInfluence);
								}
								else
								{
									var designColour = GetColorFromRange(userSettings.ExceptionEnergyFactorMin, userSettings.ExceptionEnergyFactorMax, efDesign, BaseHole.ExceptionColoursBlastIQ);
									var actualColour = GetColorFromRange(userSettings.ExceptionEnergyFactorMin, userSettings.ExceptionEnergyFactorMax, efActual, BaseHole.ExceptionColoursBlastIQ);
									PrintFilledPie(g, rect, viewport, hole.Coords, size, new Color[] { Color.FromArgb(128, actualColour), Color.FromArgb(128, designColour) }, outterColor);
								}
							}
						}
						else if (mode == SPHoleException.PenetrationRate)
						{
							var userSettings = (hole.Owner as SPBlast).UserSettings;
							var prActual = hole.PenetrationRate;

							// A hole without a penetration rate draws an empty collar, because
							// HoleException being above zero does not guarantee one is set.
							if (prActual.HasValue)
							{
								var colour = GetColorFromRange(userSettings.ExceptionPenetrationRateMin, userSettings.ExceptionPenetrationRateMax, prActual.Value, BaseHole.ExceptionColoursBlastIQ);
								PrintCollarIndicator(g, rect, viewport, hole, size, Translucent(colour), outterColor, zoneOfInfluence);
							}
							else
								PrintCollarIndicator(g, rect, viewport, hole, size, Color.Transparent, outterColor, zoneOfInfluence);
						}
						else
						{
							// For all other modes, the mode's integer value selects which of the
							// hole's exception colours fills the collar.
							var colour = viewport.CheckPrintColor(hole.ExceptionColour((int)mode));
							PrintCollarIndicator(g, rect, viewport, hole, size, colour, outterColor, zoneOfInfluence);

							// The temperature modes also get a trend marker. It is sized by the
							// pixel radius, not by the world size that the other helpers take.
							if (mode == SPHoleException.TemperatureAll || mode == SPHoleException.TemperatureTrend)
								PrintTrendIndicator(g, rect, viewport, hole.Coords, radius, Color.Black, hole.ExceptionTrend((int)mode));
						}
					}
					else
					{
						PrintCollarIndicator(g, rect, viewport, hole, size, Color.Transparent, outterColor, zoneOfInfluence);
					}
				}
			}

			if (showLabels)
			{
				// The label position is recomputed from the collar here, so it does not depend on
				// which indicator branch ran above.
				collarPoint = viewport.WorldToRect(hole.Coords, rect);

				TextBlock tb = hole.GetExceptionLegendText(viewport.CheckPrintColor(Color.Black), Color.White, (int)mode, submode);
				if (!zoneOfInfluence)
				{
					// Outside zoom view, the label is shifted down by the indicator size minus 5.
					// For example, a size of 8 moves it 3 down, and sizes below 5 move it up. In
					// zoom view the label stays on the collar.
					size = (float)(hole.Owner as SPBlast).UserSettings.ExceptionIndicatorSize;
					collarPoint.Offset(0, (int)size - 5);
				}
				tb.PrintRender(g, viewport, collarPoint);
			}
		}
		#endregion
	}
}
