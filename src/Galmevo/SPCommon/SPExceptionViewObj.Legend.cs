/*
 * Draws the on-screen legend that explains the colours and icons used for the currently selected
 * hole exception, as a column of 2D markers with text beside them in the top-left corner of the
 * OpenGL control. The single method switches on the exception type, draws the rows for that type,
 * and writes the lowest y position it used into the caller's legendBottom. It then appends
 * optional abandoned and not-drilled rows below that position and moves legendBottom down again.
 * Drawing happens between Prepare2DGraphics/End2DGraphics and
 * SaveTextPrintFont/RestoreTextPrintFont, so the caller's font and 3D state are put back when it
 * returns.
 */
using Galmevo.SPCommon.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OpenTK.Graphics.OpenGL;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Galmevo.WinForms;
namespace Galmevo.SPCommon
{
	public partial class SPExceptionViewObj : EVBaseViewObject, IViewObject
	{
		/// <summary>
		/// Each switch branch assigns legendBottom, so whatever the caller passes in is overwritten
		/// rather than added to. Rows are stacked from the control's height toward smaller y, one
		/// LEGEND_LINE_HEIGHT apart. For text row r (starting at 0) the text sits at height - (r +
		/// 1) lines and the marker centre at height - (r + 1.5) lines, which is half a line further
		/// down. Several branches read blastUserSettings, but the drilling-variance branch reads
		/// blast.UserSettings instead.
		/// </summary>
		public static void RenderLegend(EVOpenGLControl glControl, ref int legendBottom, SPHoleException exceptionType, int submode, SPUserSettings blastUserSettings, bool voronoiMode, bool showNotDrilled, bool showAbandoned, bool showPotentialMisfire = false)
		{
			glControl.Prepare2DGraphics();
			// Fill mode is needed because DrawCircle2D is called with its fill flag for most
			// markers. If a previous draw left line mode on, those markers would come out as
			// outlines.
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
			Color textColor = glControl.GetColor(Color.Black);
			// The font is saved here and restored at the very end, so the 8.25 regular legend font
			// does not leak into the caller's later text drawing.
			glControl.SaveTextPrintFont();
			glControl.SetTextPrintFont(8.25f, FontStyle.Regular);

			// blast is null when the context is not an SPBlast. The footer below checks for this,
			// but the hole-type, material-type, diameter, drill-to and variance branches
			// dereference blast directly.
			SPBlast blast = BlastContext.Context as SPBlast;
			int height = glControl.Height;
			// Layout in line units. For example, with a line height of 20, text starts at x = 60,
			// circles are centred at x = 30, and the radius is 10, so each circle fills exactly
			// one row's height.
			int textLeft = LEGEND_LINE_HEIGHT * 3;
			float circleX = LEGEND_LINE_HEIGHT * 1.5f;
			float radius = 0.5f * LEGEND_LINE_HEIGHT;
			SizeF iconSize = new SizeF(16f, 16f);

			switch (exceptionType)
			{
				case SPHoleException.None:
				case SPHoleException.TemperatureAll:
					// The graduated variant draws two stacked colour ramps (red to yellow on top,
					// yellow to green below) with three labels, instead of four discrete swatches.
					if (SPHole.GRADUATED_TEMPERATURE)
					{
						GradVertical(new Rectangle(LEGEND_LINE_HEIGHT, height - 3 * LEGEND_LINE_HEIGHT, LEGEND_LINE_HEIGHT, 2 * LEGEND_LINE_HEIGHT), Color.Red, Color.Yellow);
						GradVertical(new Rectangle(LEGEND_LINE_HEIGHT, height - 5 * LEGEND_LINE_HEIGHT, LEGEND_LINE_HEIGHT, 2 * LEGEND_LINE_HEIGHT), Color.Yellow, Color.Green);
						// Hot is labelled at the top row, Warm at 2.5 lines down, and the
						// zero-based "all" label at 4 lines down. This puts the labels at the top,
						// middle and lower part of the two ramps spanning height - 5 to height - 1
						// lines.
						glControl.DrawString(string.Format(StrResources.stExceptionTempHot, UnitsMgr.DisplayStrWithUnits(blastUserSettings.DipTemperatureHot, UnitType.Temperature, "f0")), new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
						glControl.DrawString(string.Format(StrResources.stExceptionTempWarm, UnitsMgr.DisplayStrWithUnits(blastUserSettings.DipTemperatureWarm, UnitType.Temperature, "f0")), new Point(textLeft, height - Convert.ToInt32(LEGEND_LINE_HEIGHT * 2.5)), textColor);
						glControl.DrawString(string.Format(StrResources.stExceptionTempAll, UnitsMgr.DisplayStrWithUnits(0d, UnitType.Temperature, "f0")), new Point(textLeft, height - 4 * LEGEND_LINE_HEIGHT), textColor);
						legendBottom = height - 5 * LEGEND_LINE_HEIGHT;
					}
					else
					{
						// In the discrete variant the four circles are cold, warm, hot and extreme
						// from top to bottom. Each text row below labels the circle whose centre
						// is half a line beneath it.
						glControl.SetBlendOn();
						GL.Color4(Translucent(blastUserSettings.DipTemperatureColdColor));
						glControl.DrawCircle2D(circleX, height - 1.5f * LEGEND_LINE_HEIGHT, radius, true);
						GL.Color4(Translucent(blastUserSettings.DipTemperatureWarmColor));
						glControl.DrawCircle2D(circleX, height - 2.5f * LEGEND_LINE_HEIGHT, radius, true);
						GL.Color4(Translucent(blastUserSettings.DipTemperatureHotColor));
						glControl.DrawCircle2D(circleX, height - 3.5f * LEGEND_LINE_HEIGHT, radius, true);
						GL.Color4(Translucent(blastUserSettings.DipTemperatureExtremeColor));
						glControl.DrawCircle2D(circleX, height - 4.5f * LEGEND_LINE_HEIGHT, radius, true);
						glControl.SetBlendOff();
						// The top row pairs the cold colour with the "all" text formatted with a
						// zero temperature. The other rows show the user's warm, hot and extreme
						// thresholds, formatted with no decimals in the current temperature unit.
						glControl.DrawString(string.Format(StrResources.stExceptionTempAll, UnitsMgr.DisplayStrWithUnits(0d, UnitType.Temperature, "f0")), new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
						glControl.DrawString(string.Format(StrResources.stExceptionTempWarm, UnitsMgr.DisplayStrWithUnits(blastUserSettings.DipTemperatureWarm, UnitType.Temperature, "f0")), new Point(textLeft, height - 2 * LEGEND_LINE_HEIGHT), textColor);
						glControl.DrawString(string.Format(StrResources.stExceptionTempHot, UnitsMgr.DisplayStrWithUnits(blastUserSettings.DipTemperatureHot, UnitType.Temperature, "f0")), new Point(textLeft, height - 3 * LEGEND_LINE_HEIGHT), textColor);
						glControl.DrawString(string.Format(StrResources.stExceptionTempExtreme, UnitsMgr.DisplayStrWithUnits(blastUserSettings.DipTemperatureExtreme, UnitType.Temperature, "f0")), new Point(textLeft, height - 4 * LEGEND_LINE_HEIGHT), textColor);
						legendBottom = height - 5 * LEGEND_LINE_HEIGHT;
					}
					break;

				case SPHoleException.TemperatureTrend:
					// Three translucent swatches for the ambient, stable and unstable trend
					// colours, followed by three plain labels. legendBottom is one line below the
					// last row.
					glControl.SetBlendOn();
					GL.Color4(Translucent(blastUserSettings.ExceptionTemperatureTrendAmbientColor));
					glControl.DrawCircle2D(circleX, height - 1.5f * LEGEND_LINE_HEIGHT, radius, true);
					GL.Color4(Translucent(blastUserSettings.ExceptionTemperatureTrendStableColor));
					glControl.DrawCircle2D(circleX, height - 2.5f * LEGEND_LINE_HEIGHT, radius, true);
					GL.Color4(Translucent(blastUserSettings.ExceptionTemperatureTrendUnstableColor));
					glControl.DrawCircle2D(circleX, height - 3.5f * LEGEND_LINE_HEIGHT, radius, true);
					glControl.SetBlendOff();
					glControl.DrawString(StrResources.stExceptionTemperatureTrendAmbient, new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(StrResources.stExceptionTemperatureTrendStable, new Point(textLeft, height - 2 * LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(StrResources.stExceptionTemperatureTrendUnstable, new Point(textLeft, height - 3 * LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - 4 * LEGEND_LINE_HEIGHT;
					break;

				case SPHoleException.DrillingAccuracy:
				{
					glControl.SetBlendOn();
					// rowOffset tracks the centre of the next circle in lines below the top. It
					// starts at 1.5 and only grows for rows that are actually shown, so hidden
					// rows leave no gaps.
					float rowOffset = 1.5f * LEGEND_LINE_HEIGHT;
					int showFlags = blastUserSettings.ExceptionDrillingAccuracyShow;
					// ExceptionDrillingAccuracyShow is a bit mask: 1 shows the under/redrill row,
					// 2 the within-tolerance row and 4 the over/backfill row. A value of 5, for
					// example, shows rows for bits 1 and 4 only, at 1.5 and 2.5 lines.
					if ((showFlags & 1) == 1)
					{
						GL.Color4(Translucent(BaseHole.ExceptionColoursUnderdrilledRedrill));
						glControl.DrawCircle2D(circleX, height - rowOffset, radius, true);
						// Text y is height - rowOffset + radius, which is half a line above the
						// circle centre, matching the fixed-row layout of the other branches.
						// ExceptionDrillingAccuracyType 0 selects the under/over-drilled wording,
						// and any other value selects the redrill/backfill wording.
						glControl.DrawString(blastUserSettings.ExceptionDrillingAccuracyType == 0 ? StrResources.stExceptionDrillingUnderdrilled : StrResources.stExceptionDrillingRedrill, new Point(textLeft, (int)(height - rowOffset + radius)), textColor);
						rowOffset += LEGEND_LINE_HEIGHT;
					}
					if ((showFlags & 2) == 2)
					{
						GL.Color4(Translucent(BaseHole.ExceptionColoursWithinTolerance));
						glControl.DrawCircle2D(circleX, height - rowOffset, radius, true);
						glControl.DrawString(StrResources.stExceptionDrillingWithinTol, new Point(textLeft, (int)(height - rowOffset + radius)), textColor);
						rowOffset += LEGEND_LINE_HEIGHT;
					}
					if ((showFlags & 4) == 4)
					{
						GL.Color4(Translucent(BaseHole.ExceptionColoursOverdrilledBackfill));
						glControl.DrawCircle2D(circleX, height - rowOffset, radius, true);
						glControl.DrawString(blastUserSettings.ExceptionDrillingAccuracyType == 0 ? StrResources.stExceptionDrillingOverdrilled : StrResources.stExceptionDrillingBackfill, new Point(textLeft, (int)(height - rowOffset + radius)), textColor);
						rowOffset += LEGEND_LINE_HEIGHT;
					}
					glControl.SetBlendOff();
					// With all three bits set, rowOffset ends at 4.5 lines, so legendBottom is
					// height - 5.5 lines truncated to int. With no bits set it is height - 2.5
					// lines.
					legendBottom = (int)(height - rowOffset - LEGEND_LINE_HEIGHT);
					break;
				}

				case SPHoleException.LoadingAccuracy:
				{
					glControl.SetBlendOn();
					// Colour order is index 0, 2, 1 from the top. The labels below pair index 0
					// with the under text, 2 with within-tolerance and 1 with the over text.
					GL.Color4(Translucent(BaseHole.ExceptionColours[0]));
					glControl.DrawCircle2D(circleX, height - 1.5f * LEGEND_LINE_HEIGHT, radius, true);
					GL.Color4(Translucent(BaseHole.ExceptionColours[2]));
					glControl.DrawCircle2D(circleX, height - 2.5f * LEGEND_LINE_HEIGHT, radius, true);
					GL.Color4(Translucent(BaseHole.ExceptionColours[1]));
					glControl.DrawCircle2D(circleX, height - 3.5f * LEGEND_LINE_HEIGHT, radius, true);
					glControl.SetBlendOff();
					// The same tolerance string, the design's new-deck tolerance as a length with
					// at most one decimal, is inserted into both the over and the under messages.
					string tolerance = UnitsMgr.DisplayStrWithUnits(BlastContext.Context.BaseDesignData.NewDeckTolerance, UnitType.Length, "0.#");
					string overText = string.Format(StrResources.stExceptionLoadingOver, tolerance);
					string underText = string.Format(StrResources.stExceptionLoadingUnder, tolerance);
					glControl.DrawString(underText, new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(StrResources.stExceptionLoadingWithinTol, new Point(textLeft, height - 2 * LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(overText, new Point(textLeft, height - 3 * LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - 4 * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.LoadingAccuracyMass:
				{
					glControl.SetBlendOn();
					// Unlike the volume variant, the colours run 0, 1, 2 and pair with the over,
					// under and within-tolerance rows in that order.
					GL.Color4(Translucent(BaseHole.ExceptionColours[0]));
					glControl.DrawCircle2D(circleX, height - 1.5f * LEGEND_LINE_HEIGHT, radius, true);
					GL.Color4(Translucent(BaseHole.ExceptionColours[1]));
					glControl.DrawCircle2D(circleX, height - 2.5f * LEGEND_LINE_HEIGHT, radius, true);
					GL.Color4(Translucent(BaseHole.ExceptionColours[2]));
					glControl.DrawCircle2D(circleX, height - 3.5f * LEGEND_LINE_HEIGHT, radius, true);
					glControl.SetBlendOff();
					string overText;
					string underText;
					// Submodes 0 to 3 get two-sided over/under wording. Any other submode,
					// including negatives, gets the alternative over text and no under text. The
					// second circle is still drawn in that case, just without a label.
					if (submode >= 0 && submode <= 3)
					{
						overText = StrResources.stExceptionLoadingOver2;
						underText = StrResources.stExceptionLoadingUnder2;
					}
					else
					{
						overText = StrResources.stExceptionLoadingOver3;
						underText = "";
					}
					glControl.DrawString(overText, new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					if (underText != "")
					{
						glControl.DrawString(underText, new Point(textLeft, height - 2 * LEGEND_LINE_HEIGHT), textColor);
					}
					glControl.DrawString(StrResources.stExceptionLoadingWithinTol, new Point(textLeft, height - 3 * LEGEND_LINE_HEIGHT), textColor);
					// legendBottom is placed two lines below the last text row here, one line
					// lower than in the volume variant.
					legendBottom = height - 5 * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.WaterDepth:
					// One ramp three lines tall, from pure blue to cyan. Only its two ends are
					// labelled, full water at the top row and no water at the third row.
					GradVertical(new Rectangle(LEGEND_LINE_HEIGHT, height - 4 * LEGEND_LINE_HEIGHT, LEGEND_LINE_HEIGHT, 3 * LEGEND_LINE_HEIGHT), Color.FromArgb(0, 0, 255), Color.FromArgb(0, 255, 255));
					glControl.DrawString(StrResources.stExceptionFullWater, new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(StrResources.stExceptionNoWater, new Point(textLeft, height - 3 * LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - 4 * LEGEND_LINE_HEIGHT;
					break;

				case SPHoleException.WaterRecharge:
				{
					GradVertical(new Rectangle(LEGEND_LINE_HEIGHT, height - 4 * LEGEND_LINE_HEIGHT, LEGEND_LINE_HEIGHT, 3 * LEGEND_LINE_HEIGHT), Color.FromArgb(0, 0, 255), Color.FromArgb(0, 255, 255));
					// The recharge unit word is chosen by ExceptionRechargeInDays, and the max and
					// min values are converted to the display length unit before formatting. Max
					// is labelled at the top and min at the third row, using the same blue-to-cyan
					// ramp as water depth.
					string period = blastUserSettings.ExceptionRechargeInDays ? StrResources.stDay : StrResources.stHour;
					glControl.DrawString(string.Format(StrResources.stExceptionWaterRecharge, UnitsMgr.Convert(blastUserSettings.ExceptionRechargeMax, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length), period), new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(string.Format(StrResources.stExceptionWaterRecharge, UnitsMgr.Convert(blastUserSettings.ExceptionRechargeMin, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length), period), new Point(textLeft, height - 3 * LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - 4 * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.HoleType:
				{
					glControl.SetBlendOn();
					// shown counts only hole types that at least one hole in the blast uses.
					// Absent types take no row, and the legend stays compact.
					int shown = 0;
					for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
					{
						// The copy gives the lambda its own variable instead of capturing the
						// shared loop counter i.
						int holeType = i;
						if (blast.Holes().Any(x => x.HoleType == holeType))
						{
							// The colour and the name are both taken at index i of the full type
							// range, not at the compacted row, so a type keeps the same colour
							// whether or not lower-numbered types are present.
							GL.Color4(Translucent(BaseHole.ExceptionColoursFull[i]));
							glControl.DrawCircle2D(circleX, height - (shown + 1.5f) * LEGEND_LINE_HEIGHT, radius, true);
							glControl.DrawString(BlastContext.Context.SPDesignData.HoleDefaults[i].Name, new Point(textLeft, height - (shown + 1) * LEGEND_LINE_HEIGHT), textColor);
							shown++;
						}
					}
					glControl.SetBlendOff();
					// With, say, three types present, legendBottom is height - 4 lines, one line
					// below the last text row.
					legendBottom = height - (shown + 1) * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.MaterialType:
				{
					glControl.SetBlendOn();
					// Works the same way as the hole-type branch, but iterates material types and
					// labels them from the default material type names.
					int shown = 0;
					for (int i = 0; i < CDDefinitions.MAX_MATERIAL_TYPES; i++)
					{
						int materialType = i;
						if (blast.Holes().Any(x => x.MaterialType == materialType))
						{
							GL.Color4(Translucent(BaseHole.ExceptionColoursFull[i]));
							glControl.DrawCircle2D(circleX, height - (shown + 1.5f) * LEGEND_LINE_HEIGHT, radius, true);
							glControl.DrawString(BlastContext.Context.SPDefaultValues.MaterialTypes[i], new Point(textLeft, height - (shown + 1) * LEGEND_LINE_HEIGHT), textColor);
							shown++;
						}
					}
					glControl.SetBlendOff();
					legendBottom = height - (shown + 1) * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.HoleState:
				{
					// Icons for states -1 through 10 (twelve icons) are drawn at height - (state +
					// 3) lines. This places each icon one line under the label at index state + 1
					// in the array below, so the label order must follow the state numbers
					// starting at -1.
					for (int state = -1; state < 11; state++)
					{
						DrawBitmap(glControl, new RectangleF(new PointF(circleX, height - (state + 3f) * LEGEND_LINE_HEIGHT), iconSize), state);
					}
					string[] labels =
					{
						StrResources.stHoleStateWet,
						StrResources.stHoleStateDesigned,
						StrResources.stHoleStateDrilled,
						StrResources.stHoleStateNotDrilled,
						StrResources.stHoleStateDipped,
						StrResources.stHoleStateRedrillRequired,
						StrResources.stHoleStateRedrilled,
						StrResources.stHoleStateBackfillRequired,
						StrResources.stHoleStateBackfilled,
						StrResources.stHoleStatePartiallyLoaded,
						StrResources.stHoleStateFullyLoaded,
						StrResources.stHoleStateStemmed
					};
					for (int row = 0; row < labels.Length; row++)
					{
						glControl.DrawString(labels[row], new Point(textLeft, height - (row + 1) * LEGEND_LINE_HEIGHT), textColor);
					}
					// Twelve text rows end at height - 12 lines, and legendBottom is one line
					// below that.
					legendBottom = height - 13 * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.HoleStateDrillHole:
				{
					// states and labels are parallel arrays: states[row] is the icon index drawn
					// under labels[row]. Reordering one without the other would put a label next
					// to the wrong icon.
					int[] states = { 0, 1, 2, 3, -1 };
					string[] labels =
					{
						StrResources.stHoleStateDesigned,
						StrResources.stHoleStateDrilled,
						StrResources.stHoleStateNotDrilled,
						StrResources.stHoleStateDipped,
						StrResources.stHoleStateWet
					};
					for (int row = 0; row < states.Length; row++)
					{
						// Icons use height - (row + 2) lines, one line below their label at height
						// - (row + 1). This is the same offset the full hole-state branch gets
						// from state + 3.
						DrawBitmap(glControl, new RectangleF(new PointF(circleX, height - (row + 2f) * LEGEND_LINE_HEIGHT), iconSize), states[row]);
					}
					for (int row = 0; row < labels.Length; row++)
					{
						glControl.DrawString(labels[row], new Point(textLeft, height - (row + 1) * LEGEND_LINE_HEIGHT), textColor);
					}
					// Five rows end at height - 5 lines, and legendBottom is two lines below that.
					legendBottom = height - 7 * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.HoleStateRedrill:
				{
					// Only the redrill-related icons plus the wet icon (state -1), using the same
					// icon/label pairing as the full hole-state list.
					int[] states = { 4, 5, -1 };
					string[] labels =
					{
						StrResources.stHoleStateRedrillRequired,
						StrResources.stHoleStateRedrilled,
						StrResources.stHoleStateWet
					};
					for (int row = 0; row < states.Length; row++)
					{
						DrawBitmap(glControl, new RectangleF(new PointF(circleX, height - (row + 2f) * LEGEND_LINE_HEIGHT), iconSize), states[row]);
					}
					for (int row = 0; row < labels.Length; row++)
					{
						glControl.DrawString(labels[row], new Point(textLeft, height - (row + 1) * LEGEND_LINE_HEIGHT), textColor);
					}
					// Three rows end at height - 3 lines, with legendBottom two lines lower.
					legendBottom = height - 5 * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.HoleStateBackfill:
				{
					// The backfill subset uses icon indexes 6 and 7 plus the wet icon, paired with
					// labels in the same order.
					int[] states = { 6, 7, -1 };
					string[] labels =
					{
						StrResources.stHoleStateBackfillRequired,
						StrResources.stHoleStateBackfilled,
						StrResources.stHoleStateWet
					};
					for (int row = 0; row < states.Length; row++)
					{
						DrawBitmap(glControl, new RectangleF(new PointF(circleX, height - (row + 2f) * LEGEND_LINE_HEIGHT), iconSize), states[row]);
					}
					for (int row = 0; row < labels.Length; row++)
					{
						glControl.DrawString(labels[row], new Point(textLeft, height - (row + 1) * LEGEND_LINE_HEIGHT), textColor);
					}
					legendBottom = height - 5 * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.HoleStateDesignLoading:
				{
					// Icon indexes 11 to 13 belong to the design-loading states and do not appear
					// in the full hole-state list drawn above.
					int[] states = { 11, 12, 13, -1 };
					string[] labels =
					{
						StrResources.stHoleStateEmpty,
						StrResources.stHoleStateDesignLoaded,
						StrResources.stHoleStateManuallyEdited,
						StrResources.stHoleStateWet
					};
					for (int row = 0; row < states.Length; row++)
					{
						DrawBitmap(glControl, new RectangleF(new PointF(circleX, height - (row + 2f) * LEGEND_LINE_HEIGHT), iconSize), states[row]);
					}
					for (int row = 0; row < labels.Length; row++)
					{
						glControl.DrawString(labels[row], new Point(textLeft, height - (row + 1) * LEGEND_LINE_HEIGHT), textColor);
					}
					// Four rows end at height - 4 lines, with legendBottom two lines lower.
					legendBottom = height - 6 * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.HoleStateActualLoading:
				{
					// Icon indexes 8 to 10 are the actual-loading states, matching the partially
					// loaded, fully loaded and stemmed labels of the full list.
					int[] states = { 8, 9, 10, -1 };
					string[] labels =
					{
						StrResources.stHoleStatePartiallyLoaded,
						StrResources.stHoleStateFullyLoaded,
						StrResources.stHoleStateStemmed,
						StrResources.stHoleStateWet
					};
					for (int row = 0; row < states.Length; row++)
					{
						DrawBitmap(glControl, new RectangleF(new PointF(circleX, height - (row + 2f) * LEGEND_LINE_HEIGHT), iconSize), states[row]);
					}
					for (int row = 0; row < labels.Length; row++)
					{
						glControl.DrawString(labels[row], new Point(textLeft, height - (row + 1) * LEGEND_LINE_HEIGHT), textColor);
					}
					legendBottom = height - 6 * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.PenetrationRate:
				{
					glControl.SetBlendOn();
					// One circle per colour in ExceptionColoursBlastIQ, one row each. The first
					// row is the "<= min" bucket, the last is the "> max" bucket, and the rows in
					// between are equal-width bands.
					int row = 0;
					foreach (Color colour in BaseHole.ExceptionColoursBlastIQ)
					{
						GL.Color4(Translucent(colour));
						glControl.DrawCircle2D(circleX, height - (row + 1.5f) * LEGEND_LINE_HEIGHT, radius, true);
						row++;
					}
					glControl.SetBlendOff();
					glControl.DrawString("<= " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionPenetrationRateMin, UnitType.PenetrationRate, "f2"), new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					// The two end colours are the open-ended buckets, so bands = colours - 2. For
					// example, with 7 colours, min 0.2 and max 0.7, the step is 0.1 and the five
					// bands cover 0.2 to 0.3 up to 0.6 to 0.7. With two or fewer colours the band
					// loop does not run.
					int bands = BaseHole.ExceptionColoursBlastIQ.Length - 2;
					double step = (blastUserSettings.ExceptionPenetrationRateMax - blastUserSettings.ExceptionPenetrationRateMin) / bands;
					// A 0.01 display-unit offset, converted through UnitsMgr.ConvertExternal, is
					// added to each band's lower bound. In the example above, the second band then
					// reads from 0.31 rather than repeating the first band's upper 0.30 at
					// two-decimal precision.
					double offset = UnitsMgr.ConvertExternal(0.01, UnitType.PenetrationRate);
					for (int band = 0; band < bands; band++)
					{
						double from = blastUserSettings.ExceptionPenetrationRateMin + band * step + offset;
						double to = blastUserSettings.ExceptionPenetrationRateMin + (band + 1) * step;
						// Only the upper bound carries the unit suffix, which keeps each "from -
						// to" row short. Band b goes on text row b + 2, directly after the "<=
						// min" row.
						glControl.DrawString(string.Format("{0} - {1}", UnitsMgr.DisplayStr(from, UnitType.PenetrationRate, "f2"), UnitsMgr.DisplayStrWithUnits(to, UnitType.PenetrationRate, "f2")), new Point(textLeft, height - (band + 2) * LEGEND_LINE_HEIGHT), textColor);
					}
					// The "> max" row lands on row index colours - 1, the same row as the last
					// circle. legendBottom is one line below that.
					glControl.DrawString("> " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionPenetrationRateMax, UnitType.PenetrationRate, "f2"), new Point(textLeft, height - BaseHole.ExceptionColoursBlastIQ.Length * LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - (BaseHole.ExceptionColoursBlastIQ.Length + 1) * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.PowderFactor:
				{
					// Same layout and band arithmetic as the penetration-rate branch, applied to
					// the powder-factor min and max in PF units.
					glControl.SetBlendOn();
					int row = 0;
					foreach (Color colour in BaseHole.ExceptionColoursBlastIQ)
					{
						GL.Color4(Translucent(colour));
						glControl.DrawCircle2D(circleX, height - (row + 1.5f) * LEGEND_LINE_HEIGHT, radius, true);
						row++;
					}
					glControl.SetBlendOff();
					glControl.DrawString("<= " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionPowderFactorMin, UnitType.PF, "f2"), new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					int bands = BaseHole.ExceptionColoursBlastIQ.Length - 2;
					double step = (blastUserSettings.ExceptionPowderFactorMax - blastUserSettings.ExceptionPowderFactorMin) / bands;
					double offset = UnitsMgr.ConvertExternal(0.01, UnitType.PF);
					for (int band = 0; band < bands; band++)
					{
						double from = blastUserSettings.ExceptionPowderFactorMin + band * step + offset;
						double to = blastUserSettings.ExceptionPowderFactorMin + (band + 1) * step;
						glControl.DrawString(string.Format("{0} - {1}", UnitsMgr.DisplayStr(from, UnitType.PF, "f2"), UnitsMgr.DisplayStrWithUnits(to, UnitType.PF, "f2")), new Point(textLeft, height - (band + 2) * LEGEND_LINE_HEIGHT), textColor);
					}
					glControl.DrawString("> " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionPowderFactorMax, UnitType.PF, "f2"), new Point(textLeft, height - BaseHole.ExceptionColoursBlastIQ.Length * LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - (BaseHole.ExceptionColoursBlastIQ.Length + 1) * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.EnergyFactor:
				{
					// Same layout and band arithmetic again, applied to the energy-factor min and
					// max.
					glControl.SetBlendOn();
					int row = 0;
					foreach (Color colour in BaseHole.ExceptionColoursBlastIQ)
					{
						GL.Color4(Translucent(colour));
						glControl.DrawCircle2D(circleX, height - (row + 1.5f) * LEGEND_LINE_HEIGHT, radius, true);
						row++;
					}
					glControl.SetBlendOff();
					glControl.DrawString("<= " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionEnergyFactorMin, UnitType.EnergyFactor, "f2"), new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					int bands = BaseHole.ExceptionColoursBlastIQ.Length - 2;
					double step = (blastUserSettings.ExceptionEnergyFactorMax - blastUserSettings.ExceptionEnergyFactorMin) / bands;
					double offset = UnitsMgr.ConvertExternal(0.01, UnitType.EnergyFactor);
					for (int band = 0; band < bands; band++)
					{
						double from = blastUserSettings.ExceptionEnergyFactorMin + band * step + offset;
						double to = blastUserSettings.ExceptionEnergyFactorMin + (band + 1) * step;
						glControl.DrawString(string.Format("{0} - {1}", UnitsMgr.DisplayStr(from, UnitType.EnergyFactor, "f2"), UnitsMgr.DisplayStrWithUnits(to, UnitType.EnergyFactor, "f2")), new Point(textLeft, height - (band + 2) * LEGEND_LINE_HEIGHT), textColor);
					}
					glControl.DrawString("> " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionEnergyFactorMax, UnitType.EnergyFactor, "f2"), new Point(textLeft, height - BaseHole.ExceptionColoursBlastIQ.Length * LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - (BaseHole.ExceptionColoursBlastIQ.Length + 1) * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.StemmingAccuracy:
					glControl.SetBlendOn();
					// Two swatches: colour index 0 for over-stemmed and index 3 for under-stemmed.
					GL.Color4(Translucent(BaseHole.ExceptionColours[0]));
					glControl.DrawCircle2D(circleX, height - 1.5f * LEGEND_LINE_HEIGHT, radius, true);
					GL.Color4(Translucent(BaseHole.ExceptionColours[3]));
					glControl.DrawCircle2D(circleX, height - 2.5f * LEGEND_LINE_HEIGHT, radius, true);
					glControl.SetBlendOff();
					glControl.DrawString(StrResources.stExceptStemmingOver, new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(StrResources.stExceptStemmingUnder, new Point(textLeft, height - 2 * LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - 3 * LEGEND_LINE_HEIGHT;
					break;

				case SPHoleException.CollarProximity:
					glControl.SetBlendOn();
					// A single swatch and label for collar proximity, so legendBottom is two lines
					// below the top.
					GL.Color4(Translucent(BaseHole.ExceptionColours[0]));
					glControl.DrawCircle2D(circleX, height - 1.5f * LEGEND_LINE_HEIGHT, radius, true);
					glControl.SetBlendOff();
					glControl.DrawString(StrResources.stExceptCollarCloser, new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - 2 * LEGEND_LINE_HEIGHT;
					break;

				case SPHoleException.DrillingHoleDepth:
					glControl.SetBlendOn();
					GL.Color4(Translucent(BaseHole.ExceptionColoursDrillDepthUnder));
					glControl.DrawCircle2D(circleX, height - 1.5f * LEGEND_LINE_HEIGHT, radius, true);
					// The compliant row is drawn without translucency. It is a filled white circle
					// on a black background, and a black outline otherwise, so it stays visible
					// against either background.
					if (glControl.BlackBackground)
					{
						GL.Color4(Color.White);
						glControl.DrawCircle2D(circleX, height - 2.5f * LEGEND_LINE_HEIGHT, radius, true);
					}
					else
					{
						GL.Color4(Color.Black);
						glControl.DrawCircle2D(circleX, height - 2.5f * LEGEND_LINE_HEIGHT, radius, false);
					}
					GL.Color4(Translucent(BaseHole.ExceptionColoursDrillDepthOver));
					glControl.DrawCircle2D(circleX, height - 3.5f * LEGEND_LINE_HEIGHT, radius, true);
					GL.Color4(Translucent(BaseHole.ExceptionColoursDrillDepthOutside));
					glControl.DrawCircle2D(circleX, height - 4.5f * LEGEND_LINE_HEIGHT, radius, true);
					glControl.SetBlendOff();
					glControl.DrawString(StrResources.stUnderdrilled, new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(StrResources.stExceptionDrillingHoleDepthCompliant, new Point(textLeft, height - 2 * LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(StrResources.stOverdrilled, new Point(textLeft, height - 3 * LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(StrResources.stExceptionDrillingHoleDepthOutside, new Point(textLeft, height - 4 * LEGEND_LINE_HEIGHT), textColor);
					// Four rows end at height - 4 lines, and legendBottom is set two lines below
					// that.
					legendBottom = height - 6 * LEGEND_LINE_HEIGHT;
					break;

				case SPHoleException.DrillingDiameter:
				{
					// One row per distinct hole diameter, in the order returned by
					// GetSortedHoleDiameters. An empty list gives no rows and legendBottom =
					// height - 1 line.
					List<double> diameters = blast.Consumption.GetSortedHoleDiameters();
					glControl.SetBlendOn();
					for (int i = 0; i < diameters.Count; i++)
					{
						// Colours wrap with the modulo, so if there are more diameters than
						// colours, the next diameter reuses the first colour.
						GL.Color4(Translucent(BaseHole.ExceptionColoursFull[i % BaseHole.ExceptionColoursFull.Length]));
						glControl.DrawCircle2D(circleX, height - (i + 1.5f) * LEGEND_LINE_HEIGHT, radius, true);
					}
					glControl.SetBlendOff();
					for (int i = 0; i < diameters.Count; i++)
					{
						// Diameter text is formatted with the number format registered for
						// "DIAMETER", so it matches how diameters appear in edit controls.
						glControl.DrawString(UnitsMgr.DisplayStrWithUnits(diameters[i], UnitType.Diameter, UIEditControlsMgr.UINumberFormat("DIAMETER")), new Point(textLeft, height - (i + 1) * LEGEND_LINE_HEIGHT), textColor);
					}
					legendBottom = height - (diameters.Count + 1) * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.DrillingDrillToMethod:
					glControl.SetBlendOn();
					// One row per drill-to method name held on the blast, with colours wrapping as
					// in the diameter branch. Here the text is drawn while blending is still on.
					for (int i = 0; i < blast.Exception_DrillTo_Names.Count; i++)
					{
						GL.Color4(Translucent(BaseHole.ExceptionColoursFull[i % BaseHole.ExceptionColoursFull.Length]));
						glControl.DrawCircle2D(circleX, height - (i + 1.5f) * LEGEND_LINE_HEIGHT, radius, true);
						glControl.DrawString(blast.Exception_DrillTo_Names[i].Name, new Point(textLeft, height - (i + 1) * LEGEND_LINE_HEIGHT), textColor);
					}
					glControl.SetBlendOff();
					legendBottom = height - (blast.Exception_DrillTo_Names.Count + 1) * LEGEND_LINE_HEIGHT;
					break;

				case SPHoleException.DrillingVarianceXY:
				case SPHoleException.DrillingVarianceZ:
				{
					glControl.SetBlendOn();
					GL.Color4(Translucent(BaseHole.ExceptionColours[0]));
					glControl.DrawCircle2D(circleX, height - 1.5f * LEGEND_LINE_HEIGHT, radius, true);
					glControl.SetBlendOff();
					// The collar setting chooses between the collar and toe wording. When
					// tolerances are in use, the tolerance wording replaces either choice.
					string label = blast.UserSettings.ExceptionDrillingVarianceCollar ? StrResources.stExceptDrillingOutsideCollar : StrResources.stExceptDrillingOutsideToe;
					if (blast.UserSettings.ExceptionDrillingVarianceUseTolerances)
					{
						label = StrResources.stExceptDrillingOutsideCollarTolerance;
					}
					glControl.DrawString(label, new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - 2 * LEGEND_LINE_HEIGHT;
					break;
				}

				case SPHoleException.MwdValue:
					// Two stacked ramps (red to green on top, green to blue below) labelled max at
					// the top row, mid at 2.5 lines and min at 4 lines down.
					GradVertical(new Rectangle(LEGEND_LINE_HEIGHT, height - 3 * LEGEND_LINE_HEIGHT, LEGEND_LINE_HEIGHT, 2 * LEGEND_LINE_HEIGHT), Color.Red, Color.Green);
					GradVertical(new Rectangle(LEGEND_LINE_HEIGHT, height - 5 * LEGEND_LINE_HEIGHT, LEGEND_LINE_HEIGHT, 2 * LEGEND_LINE_HEIGHT), Color.Green, Color.Blue);
					glControl.DrawString(StrResources.stExceptionMaxMwd, new Point(textLeft, height - LEGEND_LINE_HEIGHT), textColor);
					glControl.DrawString(StrResources.stExceptionMidMwd, new Point(textLeft, height - Convert.ToInt32(LEGEND_LINE_HEIGHT * 2.5)), textColor);
					glControl.DrawString(StrResources.stExceptionMinMwd, new Point(textLeft, height - 4 * LEGEND_LINE_HEIGHT), textColor);
					legendBottom = height - 5 * LEGEND_LINE_HEIGHT;
					break;

				default:
					// Any exception type not listed draws nothing but still reserves the same
					// height as the five-row cases, so the footer rows start at a predictable
					// position.
					legendBottom = height - 5 * LEGEND_LINE_HEIGHT;
					break;
			}

			// Footer rows are appended below whatever the switch produced, and only outside
			// Voronoi mode. Each row's icon is placed one line below legendBottom, with its text
			// at legendBottom itself.
			if (blast != null && !voronoiMode)
			{
				// A row is added only when its flag is set and at least one visible SPHole is
				// abandoned. Hidden holes do not cause the row to appear.
				if (showAbandoned && blast.Holes().OfType<SPHole>().Where(x => x.IsVisible()).Any(x => x.IsAbandoned))
				{
					DrawBitmap(glControl, new RectangleF(new PointF(LEGEND_LINE_HEIGHT, legendBottom - LEGEND_LINE_HEIGHT), iconSize), SPHole.AbandonedStateIndex);
					glControl.DrawString(StrResources.stHoleStateAbandoned, new Point(textLeft, legendBottom), textColor);
					legendBottom -= LEGEND_LINE_HEIGHT;
				}
				// Same rule for not-drilled holes. Because legendBottom moved down after the
				// abandoned row, this row stacks beneath it when both appear.
				if (showNotDrilled && blast.Holes().OfType<SPHole>().Where(x => x.IsVisible()).Any(x => x.NotDrilled))
				{
					DrawBitmap(glControl, new RectangleF(new PointF(LEGEND_LINE_HEIGHT, legendBottom - LEGEND_LINE_HEIGHT), iconSize), SPHole.NotDrilledStateIndex);
					glControl.DrawString(StrResources.stHoleStateNotDrilled, new Point(textLeft, legendBottom), textColor);
					legendBottom -= LEGEND_LINE_HEIGHT;
				}
				// A final extra line of spacing is subtracted, so whatever the caller draws next
				// starts one line below the last footer row.
				legendBottom -= LEGEND_LINE_HEIGHT;
			}

			// These close the 2D mode and font save opened at the start of the method. Every
			// branch reaches them, because each case ends with break rather than return.
			glControl.End2DGraphics();
			glControl.RestoreTextPrintFont();
		}
	}
}
