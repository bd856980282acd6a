/*
 * Turns a hole's stored exception code and measurements into what a blast plan view shows for one
 * exception mode: a colour from ExceptionColour and a text block from GetExceptionLegendText. Both
 * methods cast the mode integer to SPHoleException and switch on it. They read the code in
 * _HoleException, which is set elsewhere, together with the owning SPBlast's user settings and
 * design data, so modes that touch settings need Owner to be an SPBlast. Verify chains the base
 * checks, hole-group membership and tracking checks. DepthToHorizon maps a depth onto the hole's
 * intercept table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Classes;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Initiation;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon.HoleTracking;
using QuateLio;
using Galmevo.WinForms;


namespace Galmevo.SPCommon;

public partial class SPHole : BaseHole, Galmevo.CommonDesign.Interfaces.ILoadingRulesHoleData, Galmevo.CommonDesign.Initiation.IInitiationRulesHoleData, Galmevo.CommonDesign.Interfaces.IBlastHoleData, Galmevo.CommonDesign.Interfaces.IHoleLoading, Galmevo.CommonDesign.Interfaces.IHoleSnapshotData, Galmevo.CommonDesign.Interfaces.IHoleParameters, Galmevo.EVLibrary.Classes.IVoronoiHole
{
	//################################################################################

	public override Color ExceptionColour(int exceptionMode)
	{
		// Modes with no case here, and cases that break without returning, fall through to the
		// black at the end.
		switch ((SPHoleException)exceptionMode)
		{
			case SPHoleException.TemperatureAll:
				// Codes 0 to 4 run from no colour (white) through the cold, warm, hot and extreme
				// colours chosen in the user settings; any other code is also white.
				switch (_HoleException)
				{
					case 0:
						return Color.White;
					case 1:
						return (Owner as SPBlast).UserSettings.DipTemperatureColdColor;
					case 2:
						return (Owner as SPBlast).UserSettings.DipTemperatureWarmColor;
					case 3:
						return (Owner as SPBlast).UserSettings.DipTemperatureHotColor;
					case 4:
						return (Owner as SPBlast).UserSettings.DipTemperatureExtremeColor;
					default:
						return Color.White;
				}
			case SPHoleException.TemperatureTrend:
				switch (_HoleException)
				{
					case 0:
						return Color.Gray;
					case 1:
						return (Owner as SPBlast).UserSettings.ExceptionTemperatureTrendAmbientColor;
					case 2:
						return (Owner as SPBlast).UserSettings.ExceptionTemperatureTrendStableColor;
					case 3:
						return (Owner as SPBlast).UserSettings.ExceptionTemperatureTrendUnstableColor;
					default:
						return Color.Gray;
				}

			case SPHoleException.DrillingAccuracy:
				{
					// The setting is a bit mask of which results to colour: bit 4 is overdrilled
					// (code 3), bit 1 is underdrilled (code 2) and bit 2 is within tolerance (code
					// 1). A value of 0 is read as 7, so all three show. For example, a limit of 5
					// colours codes 3 and 2, but code 1 is drawn white.
					var limit = (Owner as SPBlast).UserSettings.ExceptionDrillingAccuracyShow;
					if (limit == 0) limit = 7;
					if ((limit & 4) == 4 && _HoleException == 3) return ExceptionColoursOverdrilledBackfill;
					if ((limit & 1) == 1 && _HoleException == 2) return ExceptionColoursUnderdrilledRedrill;
					if ((limit & 2) == 2 && _HoleException == 1) return ExceptionColoursWithinTolerance;
					return Color.White;
				}
			case SPHoleException.LoadingAccuracy:
			case SPHoleException.LoadingAccuracyMass:
				return Color.Black; // only used for hole details panel

			case SPHoleException.WaterDepth:
				// AssumeWet gives solid blue. WetSides passes the water amount (null read as 0) to
				// GetColorInRange with the range 0 to Length and light blue and blue as the end
				// colours. Every other wet state draws black.
				if (WetState == WetStateType.AssumeWet) return Color.Blue;
				if (WetState == WetStateType.WetSides) return Utilities.GetColorInRange(AmtWaterEx ?? 0.0, 0, Length, Color.LightBlue, Color.Blue);
				return Color.Black;

			case SPHoleException.HoleType:
				// The enum's integer value indexes the palette directly, so every HoleType value
				// must be below the palette's length.
				return ExceptionColoursFull[(int)HoleType];

			case SPHoleException.MaterialType:
				return ExceptionColoursFull[(int)MaterialType];

			case SPHoleException.PowderFactor:
			case SPHoleException.EnergyFactor:
				// Both factor modes give the same first colour for every hole; the values
				// themselves appear only in the legend text.
				return ExceptionColoursBlastIQ[0];

			case SPHoleException.StemmingAccuracy:
				// Decks[1] is the second deck, and its start is compared with actual horizon 1. A
				// null or zero actual means nothing was measured, so the case breaks to black. For
				// example, with DeckStart 4.0, Tolerance 0.3 and an actual of 3.5, 4.0 − 3.5 = 0.5
				// > 0.3 picks translucent colour 3; with an actual of 4.5 the second test picks
				// translucent colour 0.
				var deck0 = FinalLoading.Decks[1];
				var actual = ActualLoading.GetActualHorizon(1) ?? 0;
				if (actual != 0)
				{
					if (deck0.DeckStart - actual > deck0.Tolerance) return Translucent(ExceptionColours[3]);
					if (actual - deck0.DeckStart > deck0.Tolerance) return Translucent(ExceptionColours[0]);
				}
				break;

			case SPHoleException.CollarProximity:
				if (_HoleException == 1) return ExceptionColours[0];
				break;

			case SPHoleException.DrillingHoleDepth:
				// Code 1 is under, 2 is outside and 3 is over the drilled depth. Codes 0, 4, 5 and
				// any other value are drawn white.
				switch (_HoleException)
				{
					case 0:
						return Color.White;
					case 1:
						return ExceptionColoursDrillDepthUnder;
					case 2:
						return ExceptionColoursDrillDepthOutside;
					case 3:
						return ExceptionColoursDrillDepthOver;
					case 4:
					case 5:
					default:
						return Color.White;
				}

			case SPHoleException.DrillingDiameter:
				// Exception codes start at 1, so code 1 takes the first colour and higher codes
				// wrap round the palette. With 8 colours, for example, code 10 gives index 1.
				// Code 0 has no colour and draws black.
			case SPHoleException.DrillingDrillToMethod:
				// DrillingDrillToMethod shares this wrap-round rule, and the legend uses the same
				// code minus one to look up a name.
				if (_HoleException > 0) return ExceptionColoursFull[(_HoleException - 1) % ExceptionColoursFull.Length];
				break;

			case SPHoleException.DrillingVarianceXY:
			case SPHoleException.DrillingVarianceZ:
				// Only code 1 flags a variance; any other code falls through to black.
				if (_HoleException == 1) return ExceptionColours[0];
				break;

		}

		return Color.Black;
	}

	//################################################################################

	public int GetTemperatureExceptionHoleCount() { return _HoleException + 1; }
	/// <summary>
	/// Returns the stored code plus one, the same value as the method above, so code 0 gives 1.
	/// </summary>
	public int GetTemperatureTrendStable() { return _HoleException + 1; }

	//################################################################################

	public static Color Translucent(Color inColor)
	{
		// Alpha 128 out of 255 is roughly half opacity, and the RGB of the input colour is kept.
		return Color.FromArgb(128, inColor);
	}

	//################################################################################

	public override TextBlock GetExceptionLegendText(Color foreColor, Color backColor, int mode, int submode)
	{
		// The as-cast gives null when Owner is not an SPBlast, and the later member access would
		// then throw; only the modes that use settings reach that access.
		var settings = (Owner as SPBlast).UserSettings;
		var tb = TextBlock.CreateTopBlock();
		// Every legend starts with the hole ID. Modes that add nothing, or whose value is within
		// tolerance, show only the ID.
		tb.Add(HoleID, foreColor, backColor);

		switch ((SPHoleException)mode)
		{
			case SPHoleException.TemperatureAll:
			case SPHoleException.TemperatureTrend:
				// A hole with no temperature reading shows "?" instead of a value.
				if (Temperature == null)
				{
					tb.Add("?", foreColor, backColor);
				}
				else
				{
					tb.Add(UnitsMgr.DisplayStrWithUnits(Temperature, UnitType.Temperature, "f0"), foreColor, backColor);
				}
				break;

			case SPHoleException.DrillingAccuracy:
				{
					// The design depth is the adjusted design length when the design data asks for
					// it, otherwise the design length, and the measured Length when those are
					// null. For example, with AdjustedDesignLength null and DesignLength 10, the
					// result is 10.
					var designDepth = (BlastContext.Context.SPDesignData.CalcTolerancesUsingAdjDesignLength) ? (AdjustedDesignLength ?? DesignLength ?? Length) : (DesignLength ?? Length);
					var objUseLegacyExceptions = (BlastContext.Context as SPBlast).ExceptionDrillingAccuracyShowVariance;
					// When the variance setting is off, this mode shows only the ID. When it is
					// on, submode 0 uses the drilled length, 1 the first length and 2 the measured
					// length, each shown as a signed difference from the design depth. For
					// example, 10.4 drilled against 10.0 design shows 0.4. A null length adds
					// nothing.
					if (objUseLegacyExceptions)
					{
						switch (submode)
						{
							case 0:
								if (DrilledLength != null) tb.Add(UnitsMgr.DisplayStrWithUnits(DrilledLength - designDepth, UnitType.Length, "F1"), foreColor, backColor);
								break;
							case 1:
								if (FirstLength != null) tb.Add(UnitsMgr.DisplayStrWithUnits(FirstLength - designDepth, UnitType.Length, "F1"), foreColor, backColor);
								break;
							case 2:
								if (MeasuredLength != null) tb.Add(UnitsMgr.DisplayStrWithUnits(MeasuredLength - designDepth, UnitType.Length, "F1"), foreColor, backColor);
								break;
						}
					}
				}
				break;

			case SPHoleException.LoadingAccuracy:
				var settingsBlast = (Owner as SPBlast);

				// The reference loading is either the design-state loading or the updated loading,
				// with FinalLoading used when the updated one is null.
				var design = (settingsBlast.UserSettings.ExceptionHorizonIsDesign) ? GetDesignStateLoading(DesignStateType.Design) : (GetUpdatedLoading() ?? FinalLoading);
				var actual = ActualLoading;
				// Both tolerances come from the hole-type defaults, and a null tolerance switches
				// off the check on that side.
				var understemmedTolerance = settingsBlast.SPDesignData.HoleDefaults[HoleType].UnderstemmedTolerance;
				var overstemmedTolerance = settingsBlast.SPDesignData.HoleDefaults[HoleType].OverstemmedTolerance;

				if (submode == 0)
				{
					string s;
					bool outOfTolerance;
					// Both loadings need at least two decks, and the actual horizon must have been
					// entered on deck 1; otherwise nothing is shown.
					if (actual.NumDecks >= 2 && design.NumDecks >= 2 && actual.Decks[1].ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon))
					{
						// The difference of the first decks' end depths is rounded to three
						// decimals and shown negated. For example, a design end of 3.0 and an
						// actual end of 3.5 give a diff of 0.5; with an overstemmed tolerance of
						// 0.3 that is out of tolerance and displays as -0.5.
						var diff = Math.Round(actual.Decks[0].DeckEnd - design.Decks[0].DeckEnd, 3);
						outOfTolerance = (
							    (overstemmedTolerance != null && diff > overstemmedTolerance)
							    ||
							    (understemmedTolerance != null && diff < -understemmedTolerance)
						    );
						if (outOfTolerance)
						{
							s = QuateLio.UnitsMgr.DisplayStrWithUnits(-diff, UnitType.Length, "f1");
							// This bracket shows the tolerance of design deck 1, not the hole-type
							// pair used in the test above.
							if (settingsBlast.UserSettings.ExceptionLoadingShowHorzTols)
								s += " [" + QuateLio.UnitsMgr.DisplayStrWithUnits(design.Decks[1].Tolerance, UnitType.Length, "f1") + "]";
							tb.Add(s, foreColor, backColor);
						}
					}
				}
				else
				{
					// The deck index counts back from the last deck, so 0 is the last deck. For
					// example, with five actual decks an index of 1 selects Decks[3], and the
					// design deck is chosen the same way from its own count.
					int lastDeckInx = (BlastContext.Context as SPBlast).ExceptionLoadingDeckIndex;
					// we don't know the deck order of design (it may be wrong way round)

					if (lastDeckInx >= 0 && lastDeckInx <= (actual.NumDecks - 1) && lastDeckInx <= (design.NumDecks - 1)
						&& actual.Decks[(actual.NumDecks) - lastDeckInx - 1].ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon))
					{
						// Deck starts are compared here rather than deck ends. The sign rules and
						// the negated display match submode 0.
						var diff = actual.Decks[(actual.NumDecks) - lastDeckInx - 1].DeckStart - design.Decks[(design.NumDecks) - lastDeckInx - 1].DeckStart;

						bool outOfTolerance = (
							(overstemmedTolerance != null && diff > overstemmedTolerance) ||
							(understemmedTolerance != null && diff < -understemmedTolerance)
						);

						if (outOfTolerance)
						{
							var s = QuateLio.UnitsMgr.DisplayStrWithUnits(-diff, UnitType.Length, "f1");
							if (settingsBlast.UserSettings.ExceptionLoadingShowHorzTols)
							{
								// Null tolerances are shown as 0 here, and the length unit is
								// written once after the lower/upper pair.
								var lower = QuateLio.UnitsMgr.DisplayStr(understemmedTolerance ?? 0, UnitType.Length, "f1");
								var upper = QuateLio.UnitsMgr.DisplayStr(overstemmedTolerance ?? 0, UnitType.Length, "f1");
								s += " [" + lower + "/" + upper + " " + QuateLio.UnitsMgr.UnitStr(UnitType.Length) + "]";
							}
							tb.Add(s, foreColor, backColor);
						}
					}
				}
				break;

			case SPHoleException.LoadingAccuracyMass:
				{
					var blast = (Owner as SPBlast);
					// This mode uses its own design-or-loaded setting, and when that is off it
					// falls back to Loading rather than the updated loading.
					var design2 = (blast.UserSettings.ExceptionLoadingIsDesign) ? GetDesignStateLoading(DesignStateType.Design) : Loading;
					// Both loadings are split into charges at the hole's intercepts, so the design
					// and actual charge lists can be compared by position.
					var dcs = design2.GetCharges(Intercepts);
					var acs = ActualLoading.GetCharges(Intercepts);
					// Submodes 1 and 3 treat the tolerances as fractions of the design weight, and
					// submodes 0 and 2 treat them as absolute weights. Submodes 0/1 total the
					// whole hole, and 2/3 check one charge.
					var isPercentage = (submode == 1 || submode == 3);
					// tol is the underweight limit and oTol the overweight one. User tolerances
					// apply the same value to both sides, while the hole-type defaults keep
					// separate under and over values.
					var tol = (blast.UserSettings.ExceptionLoadingUserTolerances)
						? (isPercentage ? blast.UserSettings.ExceptionLoadingTolerancePc : blast.UserSettings.ExceptionLoadingToleranceKg)
						: (isPercentage ? blast.SPDesignData.HoleDefaults[HoleType].UnderweightPCTolerance : blast.SPDesignData.HoleDefaults[HoleType].UnderweightKgTolerance);
					var oTol = (blast.UserSettings.ExceptionLoadingUserTolerances)
						? (isPercentage ? blast.UserSettings.ExceptionLoadingTolerancePc : blast.UserSettings.ExceptionLoadingToleranceKg)
						: (isPercentage ? blast.SPDesignData.HoleDefaults[HoleType].OverweightPCTolerance : blast.SPDesignData.HoleDefaults[HoleType].OverweightKgTolerance);
					var displayString = (string)null;

					switch (submode)
					{
						case 0:
						case 1:
							{
								var designWeight = dcs.Sum(x => x.ExplWeight);
								var actualWeight = acs.Sum(x => x.ExplWeight);
								var diff = actualWeight - designWeight;

								// Every explosive deck needs an entered actual weight;
								// non-explosive decks are exempt. A partly entered hole shows no
								// weight difference.
								var allDecksActualEntered = true;
								for (int i = 0; i < ActualLoading.NumDecks; i++)
									if (!ActualLoading.Decks[i].ActualsEnteredForProperties.HasFlag(DeckProperties.Weight) && !ActualLoading.Decks[i].IsNonExplosive)
									{
										allDecksActualEntered = false;
										break;
									}

								bool outOfTolerance;
								// An actual explosive weight below 0.001 is treated as unloaded
								// and skipped.
								if (allDecksActualEntered && ActualLoading.ExplosiveWeight >= 0.001)
								{
									// In percentage mode the fraction is scaled by the design
									// weight. For example, with tol 0.1, a design of 200 and a
									// diff of -25, -25 < -20, so the hole is underweight.
									if (!isPercentage)
										outOfTolerance = (oTol != null && diff > oTol) || (tol != null && diff < -tol);
									else
										outOfTolerance = (oTol != null && diff > (oTol * designWeight)) || (tol != null && diff < (-tol * designWeight));

									if (outOfTolerance)
									{
										displayString = QuateLio.UnitsMgr.DisplayStrWithUnits(diff, UnitType.ProductWeight, "f1");
										if (blast.UserSettings.ExceptionLoadingShowTols)
										{
											if (isPercentage)
											{
												// A null tolerance side is shown as "-" in the
												// bracket.
												var lower = (tol != null) ? QuateLio.UnitsMgr.DisplayStr((double)(tol * designWeight), UnitType.ProductWeight, "f1") : "-";
												var upper = (oTol != null) ? QuateLio.UnitsMgr.DisplayStr((double)(oTol * designWeight), UnitType.ProductWeight, "f1") : "-";
												displayString += " [" + lower + "/" + upper + " " + QuateLio.UnitsMgr.UnitStr(UnitType.ProductWeight) + "]";
											}
											else
											{
												var lower = (tol != null) ? QuateLio.UnitsMgr.DisplayStr((double)tol, UnitType.ProductWeight, "f1") : "-";
												var upper = (oTol != null) ? QuateLio.UnitsMgr.DisplayStr((double)oTol, UnitType.ProductWeight, "f1") : "-";
												displayString += " [" + lower + "/" + upper + " " + QuateLio.UnitsMgr.UnitStr(UnitType.ProductWeight) + "]";
											}
										}
									}
								}
								break;
							}
						case 2:
						case 3:
							{
								// The charge index counts back from the last charge. For example,
								// with three design charges an index of 0 gives cidx 2. Both
								// indices are only used after the range check below.
								var value = (BlastContext.Context as SPBlast).ExceptionLoadingDeckIndex;

								int cidx = dcs.Length - value - 1;
								int aidx = acs.Length - value - 1;

								if (value >= 0 && value <= acs.Length - 1 && value <= dcs.Length - 1)
								{
									var allDecksActualEntered = true;
									// Only the decks spanned by the chosen actual charge are
									// checked. Unlike the whole-hole case, non-explosive decks are
									// not exempt here.
									for (int i = acs[aidx].FirstDeck; i <= acs[aidx].LastDeck; i++)
										if (!ActualLoading.Decks[i].ActualsEnteredForProperties.HasFlag(DeckProperties.Weight))
										{
											allDecksActualEntered = false;
											break;
										}

									if (allDecksActualEntered && ActualLoading.ExplosiveWeight >= 0.001)
									{
										var diff = acs[aidx].ExplWeight - dcs[cidx].ExplWeight;
										var designWeight = dcs[cidx].ExplWeight;

										// The same under/over test as the whole-hole case, applied
										// to the single charge's weights.
										bool outOfTolerance = (isPercentage) ? ((oTol != null && diff > (oTol * designWeight)) || ((tol != null) && diff < (-tol * designWeight)))
										: ((oTol != null && diff > oTol) || ((tol != null) && diff < -tol));

										if (outOfTolerance)
										{
											displayString = QuateLio.UnitsMgr.DisplayStrWithUnits(diff, UnitType.ProductWeight, "f1");
											if (blast.UserSettings.ExceptionLoadingShowTols)
											{
												if (isPercentage)
												{
													// This assigns the same design charge weight again
													// before the bracket is built.
													designWeight = dcs[cidx].ExplWeight;
													var lower = (tol != null) ? QuateLio.UnitsMgr.DisplayStr((double)(tol * designWeight), UnitType.ProductWeight, "f1") : "-";
													var upper = (oTol != null) ? QuateLio.UnitsMgr.DisplayStr((double)(oTol * designWeight), UnitType.ProductWeight, "f1") : "-";
													displayString += " [" + lower + "/" + upper + " " + QuateLio.UnitsMgr.UnitStr(UnitType.ProductWeight) + "]";
												}
												else
												{
													var lower = (tol != null) ? QuateLio.UnitsMgr.DisplayStr((double)tol, UnitType.ProductWeight, "f1") : "-";
													var upper = (oTol != null) ? QuateLio.UnitsMgr.DisplayStr((double)oTol, UnitType.ProductWeight, "f1") : "-";
													displayString += " [" + lower + "/" + upper + " " + QuateLio.UnitsMgr.UnitStr(UnitType.ProductWeight) + "]";
												}
											}
										}
									}
								}
								break;
							}
					}

					// When nothing was out of tolerance or no check applied, displayString stays
					// null and only the ID is shown.
					if (displayString != null)
						tb.Add(displayString, foreColor, backColor);

					break;
				}

			case SPHoleException.WaterDepth:
				// AssumeWet and NotMeasured have no measured water, so they show "?".
				if (WetState == WetStateType.AssumeWet || WetState == WetStateType.NotMeasured)
				{
					tb.Add("?", foreColor, backColor);
				}
				else
				{
					tb.Add(QuateLio.UnitsMgr.DisplayStrWithUnits(AmtWaterEx ?? 0.0, UnitType.Length, "f1"), foreColor, backColor);
				}
				break;

			case SPHoleException.PowderFactor:
				// Mode 0 shows the design factor, mode 1 the actual factor and any other mode
				// "design/actual". A value above 900 is shown as "?? ".
				if (settings.ExceptionPowderFactorMode == 0)
				{
					double pf = DesignPowderFactor();
					string str = (pf > 900) ? "?? " : QuateLio.UnitsMgr.DisplayStr(pf, UnitType.PF, "f2");
					tb.Add(str, foreColor, backColor);
				}
				else if (settings.ExceptionPowderFactorMode == 1)
				{
					double pf = ActualPowderFactor();
					string str = (pf > 900) ? "?? " : QuateLio.UnitsMgr.DisplayStr(pf, UnitType.PF, "f2");
					tb.Add(str, foreColor, backColor);
				}
				else
				{
					double designFactor = DesignPowderFactor();
					string designText = (designFactor > 900) ? "?? " : QuateLio.UnitsMgr.DisplayStr(designFactor, UnitType.PF, "f2");
					double actualFactor = ActualPowderFactor();
					string actualText = (actualFactor > 900) ? "?? " : QuateLio.UnitsMgr.DisplayStr(actualFactor, UnitType.PF, "f2");
					string str = designText + "/" + actualText;
					tb.Add(str, foreColor, backColor);
				}
				break;

			case SPHoleException.EnergyFactor:
				// Follows the same three modes and the same 900 cutoff as the powder factor, using
				// energy factors.
				if (settings.ExceptionEnergyFactorMode == 0)
				{
					double ef = DesignEnergyFactor();
					string str = (ef > 900) ? "?? " : QuateLio.UnitsMgr.DisplayStr(ef, UnitType.EnergyFactor, "f2");
					tb.Add(str, foreColor, backColor);
				}
				else if (settings.ExceptionEnergyFactorMode == 1)
				{
					double ef = ActualEnergyFactor();
					string str = (ef > 900) ? "?? " : QuateLio.UnitsMgr.DisplayStr(ef, UnitType.EnergyFactor, "f2");
					tb.Add(str, foreColor, backColor);
				}
				else
				{
					double de = DesignEnergyFactor();
					string designText = (de > 900) ? "?? " : QuateLio.UnitsMgr.DisplayStr(de, UnitType.EnergyFactor, "f2");
					double ae = ActualEnergyFactor();
					string actualText = (ae > 900) ? "?? " : QuateLio.UnitsMgr.DisplayStr(ae, UnitType.EnergyFactor, "f2");
					string str = designText + "/" + actualText;
					tb.Add(str, foreColor, backColor);
				}
				break;

			case SPHoleException.StemmingAccuracy:
				// Actual horizon 1 is shown only when it is present and non-zero.
				var horz = ActualLoading.GetActualHorizon(1);
				var h = horz ?? default;
				if (h != 0)
				{
					string s = QuateLio.UnitsMgr.DisplayStrWithUnits(h, UnitType.Length, "f1");
					tb.Add(s, foreColor, backColor);
				}
				break;

			case SPHoleException.CollarProximity:
				double nearest = GetDistanceToNearest();
				// The distance to the nearest hole is shown only when it is under
				// EXCEPTION_COLLAR_PROXIMITY times the burden.
				if (nearest < EXCEPTION_COLLAR_PROXIMITY * Burden)
					tb.Add(QuateLio.UnitsMgr.DisplayStrWithUnits(nearest, UnitType.Length, "f1"), foreColor, backColor);
				break;

			case SPHoleException.DrillingBearing:
				tb.Add(QuateLio.UnitsMgr.DisplayStrWithUnits(Bearing, UnitType.Angle, "F0"), foreColor, backColor);
				break;

			case SPHoleException.DrillingDiameter:
				// The number format comes from the format registered for "DIAMETER" edit controls,
				// so the legend matches the edit fields.
				tb.Add(QuateLio.UnitsMgr.DisplayStrWithUnits(Diameter, UnitType.Diameter, UIEditControlsMgr.DecimalFormatStr("DIAMETER")), foreColor, backColor);
				break;

			case SPHoleException.DrillingDrillToMethod:
				if (_HoleException > 0)
				{
					// Code n names entry n−1, in line with the colour wrap. Code 0 adds nothing.
					var name = (Owner as SPBlast).Exception_DrillTo_Names[_HoleException - 1].ShortName;
					tb.Add(name, foreColor, backColor);
				}
				break;

			case SPHoleException.DrillingVarianceXY:
				if (_HoleException == 1 && DesignCoords != null && DesignToe != null)
				{
					// The collar setting or the use-tolerances setting measures the plan distance
					// between collars; otherwise the plan distance between toes is used.
					double dist = ((Owner as SPBlast).UserSettings.ExceptionDrillingVarianceCollar
						|| (Owner as SPBlast).UserSettings.ExceptionDrillingVarianceUseTolerances) ?
						T3DVector.Distance2D(_DesignCoords, DrilledCoords) :
						T3DVector.Distance2D(_DesignToe, DrilledToe);

					tb.Add(QuateLio.UnitsMgr.DisplayStrWithUnits(dist, UnitType.Length, "f1"), foreColor, backColor);
				}
				break;

			case SPHoleException.DrillingVarianceZ:
				if (_HoleException == 1 && DesignCoords != null && DesignToe != null)
				{
					// Only the collar setting picks the collar; the use-tolerances setting plays
					// no part in the vertical check.
					double diff = ((Owner as SPBlast).UserSettings.ExceptionDrillingVarianceCollar) ?
						Math.Abs(DesignCoords.Z - DrilledCoords.Z) : Math.Abs(DesignToe.Z - DrilledToe.Z);
					tb.Add(QuateLio.UnitsMgr.DisplayStrWithUnits((double)diff, UnitType.Length, "f1"), foreColor, backColor);
				}
				break;

			case SPHoleException.MwdValue:
				// The profile is read at the collar elevation minus the blast's MWD elevation, and
				// only positive values are shown, as whole numbers.
				double prof = GetProfile(Coords.Z - (Owner as SPBlast).ExceptionMwdElevation);
				if (prof > 0)
					tb.Add(prof.ToString("f0"), foreColor, backColor);
				break;
		}
		return tb;
	}

	//################################################################################

	public override bool Verify(List<string> messages)
	{
		bool isValid = base.Verify(messages);
		// A hole that names a group must also be among that group's nodes.
		if (_HoleGroup != null && !_HoleGroup.Nodes.Contains(this))
		{
			messages.Add(string.Format("{0} HoleGroup missing hole", HoleID));
			isValid = false;
		}
		// Because of && short-circuiting, tracking is not verified once earlier checks fail, so
		// its messages are then not collected.
		isValid = isValid && _Tracking.Verify(messages, HoleID);
		return isValid;
	}

	//################################################################################

	public int DepthToHorizon(double depth)
	{
		// Returns the 1-based horizon whose lower intercept the depth has not yet reached. For
		// example, with intercepts starting 2, 5, 9, a depth of 3 gives horizon 2, and a depth
		// equal to an intercept moves to the next horizon. A depth past every intercept gives
		// MAX_INTERCEPTS + 1.
		for (int i = 0; i < CDDefinitions.MAX_INTERCEPTS; i++)
		{
			if (depth < _Intercepts[i]) return i + 1;
		}
		return CDDefinitions.MAX_INTERCEPTS + 1;
	}

	//################################################################################
}
