using System;
using System.Collections.Generic;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using System.Linq;
using Galmevo.SPCommon.Classes;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Initiation;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Galmevo.SPCommon.HoleTracking;

namespace Galmevo.SPCommon
{
	/// <summary>A surface blasthole data object.</summary>
	public partial class SPHole : BaseHole, ILoadingRulesHoleData, IInitiationRulesHoleData, IBlastHoleData, IHoleLoading, IHoleSnapshotData, IHoleParameters, IVoronoiHole
	{
		#region >>> OVERRIDES

		public override HoleLoading DesignLoading
		{
			get
			{
				if (DesignMode == DesignModeType.Design)
				{
					return Loading;
				}
				// Outside Design mode the design loading comes from the tracking history. If no
				// design snapshot was recorded, an empty loading sized from the design length and
				// diameter (or the current ones) stands in, so callers never get null.
				HoleLoading loadingCopy = _Tracking.GetDesignLoading();
				if (loadingCopy == null)
				{
					loadingCopy = new HoleLoading();
					loadingCopy.Length = DesignLength ?? Length;
					loadingCopy.Diameter = DesignDiameter ?? Diameter;
				}
				return loadingCopy;
			}
		}

		public Double GetUpdatedLength()
		{
			// Takes the last UserDesign snapshot, so the most recent user update wins. With none,
			// the design length is used.
			HoleParamsSnapshot recentSnapshot = _Tracking.Snapshots.Where(s => s.DesignMode == DesignModeType.Design).LastOrDefault();
			if (recentSnapshot != null)
			{
				return recentSnapshot.Length;
			}
			else
			{
				return DesignLength ?? Length;
			}
		}
		public HoleLoading GetUpdatedLoading()
		{
			HoleParamsSnapshot recentSnapshot = _Tracking.Snapshots.Where(s => s.DesignMode == DesignModeType.Design).LastOrDefault();
			// Falls back to DesignLoading, which itself never returns null.
			return recentSnapshot?.Loading ?? DesignLoading;
		}

		#endregion

		#region >>> METHODS - MISC

		public void ClearIntercepts(Boolean clearCosmos = true)
		{
			// Resets every slot up to MAX_INTERCEPTS to MIN_INTERCEPT, which is the value
			// HasValidIntercepts treats as unset.
			for (Int32 inx = 0; inx < CDDefinitions.MAX_INTERCEPTS; ++inx)
			{
				_Intercepts[inx] = MIN_INTERCEPT;
				_ActualIntercepts[inx] = false;
				if (clearCosmos) _CosmosIntercepts[inx] = false;
			}
		}

		/// <summary>Warn user that this blast has a hole that has been logged. Continue if they so choose.</summary>
		public static bool ContinueAfterEBSLoggingCheck(params BaseNode[] nodes)
			=> ContinueAfterEBSLoggingCheck((IEnumerable<BaseNode>)nodes);
		/// <summary>Warn user that this blast has a hole that has been logged. Continue if they so choose.</summary>
		public static bool ContinueAfterEBSLoggingCheck(IEnumerable<BaseNode> nodes)
		{
			if (nodes != null)
			{
				/* Check if any of the holes that are being validated have EBS logged actuals */
				if (nodes.OfType<BaseHole>().Any(n => n.HasEBSLogged()))
				{
					// Any declining answer, including closing the dialog, counts as "do not
					// continue". A null or empty node list continues without asking.
					if (XtraMessageBox.Show(StrResources.stLoggedEBSWarning,
											StrResources.stConfirmation,
											System.Windows.Forms.MessageBoxButtons.YesNo,
											System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
					{
						return false;
					}
				}
			}
			return true;
		}

		#endregion

		#region >>> METHODS - EXTERNAL ATTRIBUTES

		#region  >>> FLAGS

		/// <summary>
		/// Only the four colour flags are handled; other visibility types are ignored silently.
		/// </summary>
		public new void SetFlag(SPHoleVisibilityType flagType, Boolean value)
		{
			switch (flagType)
			{
			case SPHoleVisibilityType.FlagBlue:		_Flags[0] = value; break;
			case SPHoleVisibilityType.FlagGreen:	_Flags[1] = value; break;
			case SPHoleVisibilityType.FlagOrange:	_Flags[2] = value; break;
			case SPHoleVisibilityType.FlagRed:		_Flags[3] = value; break;
			}
		}

		#endregion

		#endregion

		#region >>> METHODS - KILOS, HORIZONS and ITEMS

		public void SetActualKilos(Int32 iSPDeck, Double? kilos)
		{
			// iSPDeck indexes ActualLoading.Decks directly, so it must be in range. A null value
			// clears both the value and its "entered" flag, so the deck no longer counts as an
			// actual.
			HoleLoadingDeck deck = ActualLoading.Decks[iSPDeck];
			if (kilos.HasValue)
			{
				deck.Weight = kilos.Value;
				deck.ActualsEnteredForProperties |= DeckProperties.Weight;
			}
			else
			{
				deck.Weight = 0;
				deck.ActualsEnteredForProperties &= ~DeckProperties.Weight;
			}
		}
		public void SetActualHorizon(Int32 iSPDeck, Double? horizon)
		{
			HoleLoadingDeck deck = ActualLoading.Decks[iSPDeck];
			if (horizon.HasValue)
			{
				deck.SetHorizon(horizon.Value);
				deck.ActualsEnteredForProperties |= DeckProperties.Horizon;
			}
			else
			{
				// Clearing the horizon drops only the flag; the stored horizon value is left as it
				// was.
				deck.ActualsEnteredForProperties &= ~DeckProperties.Horizon;
			}
		}
		public void SetActualNitems(Int32 iSPDeck, Double? items)
		{
			HoleLoadingDeck deck = ActualLoading.Decks[iSPDeck];
			if (items.HasValue)
			{
				deck.NItems = items.Value;
				deck.ActualsEnteredForProperties |= DeckProperties.NItems;
			}
			else
			{
				deck.NItems = 0;
				deck.ActualsEnteredForProperties &= ~DeckProperties.NItems;
			}
		}
		public void SetActualStemming(Double? amt)
		{
			HoleLoading hl = ActualLoading;
			// Stemming is modelled as the horizon of the second deck. This applies only when the
			// top deck is non-explosive and a second deck exists; otherwise the call does nothing.
			if (hl.Decks[0].IsNonExplosive && hl.NumDecks > 1)
			{
				if (amt.HasValue == false)
				{
					// Clearing removes the flag from the second deck only; the top deck keeps its
					// horizon flag.
					hl.Decks[1].ActualsEnteredForProperties	&= ~DeckProperties.Horizon;
				}
				else
				{
					hl.Decks[0].ActualsEnteredForProperties	|= DeckProperties.Horizon;
					hl.Decks[1].ActualsEnteredForProperties	|= DeckProperties.Horizon;
					hl.Decks[0].SetHorizon(0);
					hl.Decks[1].SetHorizon(amt.Value);
				}
			}
		}

		#endregion

		#region >>> METHODS - INTERCEPT

		public Int32 NumIntercepts => CDDefinitions.MAX_INTERCEPTS;
		public Boolean HasValidIntercepts()
			=> _Intercepts.Any(x => x > MIN_INTERCEPT);

		public Boolean HasAssignedIntercepts()
		{
			foreach (Boolean acIntercep in _ActualIntercepts)
			{
				if (acIntercep) return true;
			}
			return false;
		}

		#region GET SET

		/// <summary>Base 1 index.</summary>
		public Double GetIntercept(Int32 index)
		{
			// Index is base 1. Slots at or above the ignore limit read as MIN_INTERCEPT, and
			// indexes past the array read as MAX_INTERCEPT.
			if (index <= _IgnoreInterceptsAbove)
				return MIN_INTERCEPT;
			if (index > _Intercepts.Length)
				return MAX_INTERCEPT;
			return _Intercepts[index - 1];
		}
		/// <summary>Returns the base 1 index.</summary>
		public Int32 GetFirstInterceptBelowCollar()
		{
			for (Int32 inx = 0; inx < CDDefinitions.MAX_INTERCEPTS; ++inx)
			{
				// A depth of 0 or more means the intercept lies at or below the collar. Returns -1
				// if none does.
				if (GetIntercept(inx + 1) >= 0) return inx + 1;
			}
			return -1;
		}

		#endregion

		#endregion

		#region >>> METHODS - ENCODERS

		public override bool IsPreviousConnection(BaseNode node)
		{
			if (base.IsPreviousConnection((BaseNode) node)) return true;
			foreach (SPEncoderLink previousNode in _PrevEncoderLinks)
			{
				if (previousNode.Node1 == node) return true;
			}
			return false;
		}

		/// <summary>Inserts the node after this node in the encoder winder (newTie90Method).</summary>
		public override void InsertInHarnessAfter(BaseHole node)
		{
			// Tries, in order: splice into this node's forward encoder tie; attach to its backward
			// encoder tie; re-route an encoder link; and as a last resort tie using blast
			// selectors. Each step runs only if the earlier ones did nothing.
			Boolean encoderWinderProcessed = false;
			foreach (SPTie tie in node.ForwardTies.OfType<SPTie>())
			{
				if (tie.TieType == BaseTie.InholeTieType.Normal)
				{
					if (tie.Selector.ItemType == SelectorType.Encoder ||
						tie.Selector.ItemType == SelectorType.EncoderQC)
					{
						SPTie.AddTie(node, this, tie.Selector, SPTie.BendType.AntiClockwise);
						// The new forward tie keeps the original bend so the chain's drawn shape
						// is kept.
						SPTie.AddTie(this, tie.Node2, tie.Selector, tie.Bent);

						tie.Delete(true, false);
						encoderWinderProcessed = true;
						break;
					}
				}
			}
			if (encoderWinderProcessed == false)
			{
				foreach (SPTie tie in node.BackwardTies.OfType<SPTie>())
				{
					if (tie.TieType == BaseTie.InholeTieType.Normal)
					{
						if (tie.Selector.ItemType == SelectorType.Encoder ||
							tie.Selector.ItemType == SelectorType.EncoderQC)
						{
							SPTie.AddTie(node, this, tie.Selector, SPTie.BendType.AntiClockwise);
							encoderWinderProcessed = true;
							break;
						}
					}
				}
			}
			if (encoderWinderProcessed == false)
			{
				if (node is SPHole prevSPHole &&
					prevSPHole.NextEncoderLinks.FirstOrDefault() is SPEncoderLink prevEncoderLink)
				{
					// The link is unlinked before Node2 changes and relinked after, so the link
					// registrations follow the new endpoints.
					prevEncoderLink.Unlink();
					SPEncoderLink.AddLink(this, prevEncoderLink.Node2, prevEncoderLink.Encoder, prevEncoderLink.Horizon, prevEncoderLink.ChargeNum, SPTie.BendType.None);
					prevEncoderLink.Node2 = this;
					prevEncoderLink.Link();
					encoderWinderProcessed = true;
				}
			}
			if (encoderWinderProcessed == false &&
				node.Owner != null &&
				node.Owner is SPBaseBlast blast)
			{
				// With no break here, one tie is added for every encoder selector in the blast
				// resources.
				foreach (RMISSelector sel in blast.Resources.Selectors)
				{
					if (sel.ItemType == SelectorType.Encoder ||
						sel.ItemType == SelectorType.EncoderQC)
					{
						SPTie.AddTie(node, this, sel, SPTie.BendType.AntiClockwise);
						encoderWinderProcessed = true;
					}
				}
			}
		}

		public override void RemoveFromHarness()
		{
			BaseNode nextNode = null;
			foreach (SPTie tie in ForwardTies.OfType<SPTie>())
			{
				if (tie.TieType == BaseTie.InholeTieType.Normal)
				{
					if (tie.Selector.ItemType == SelectorType.Encoder ||
						tie.Selector.ItemType == SelectorType.EncoderQC)
					{
						nextNode = tie.Node2;
						tie.Delete(true, false);
						break;
					}
				}
			}
			// If a next node exists, the backward encoder tie is rebuilt to skip this hole and
			// keep the chain joined. Otherwise the hole was last in the chain and its backward tie
			// is only deleted.
			if (nextNode != null)
			{
				foreach (SPTie tie in BackwardTies.OfType<SPTie>())
				{
					if (tie.TieType == BaseTie.InholeTieType.Normal)
					{
						if (tie.Selector.ItemType == SelectorType.Encoder ||
							tie.Selector.ItemType == SelectorType.EncoderQC)
						{
							tie.Delete(true, false);
							SPTie.AddTie(tie.Node1, nextNode, tie.Selector, SPTie.BendType.None);
							return;
						}
					}
				}
			}
			else
			{
				// Iterates backwards because Delete may remove the tie from BackwardTies.
				for (Int32 inx = BackwardTies.Count - 1; inx >= 0; --inx)
				{
					if (BackwardTies[inx] is SPTie tie)
					{
						if (tie.TieType == BaseTie.InholeTieType.Normal)
						{
							if (tie.Selector.ItemType == SelectorType.Encoder ||
								tie.Selector.ItemType == SelectorType.EncoderQC)
							{
								tie.Delete(true, false);
								return;
							}
						}
					}
				}
			}
		}

		#endregion

		#region >>> METHODS - PROFILE

		public void GetProfileStats(out Double max, out Double min, out Double average)
		{
			Double trackDepth = 0;
			max = -1;
			// Initial minimum is a large sentinel so the first sample replaces it.
			min = 10000000000;
			average = 0;
			Int32 nPts = 0;
			// Samples the profile every 0.1 m from the collar to just short of Length. Example:
			// Length 1.0 gives about 10 samples. Unavailable sources return -1, which counts as a
			// sample value.
			while (trackDepth < Length)
			{
				Double burden = GetProfile(trackDepth);
				if (burden > max) max = burden;
				if (burden < min) min = burden;
				average += burden;
				++nPts;
				trackDepth += 0.1;
			}
			if (nPts > 0)
			{
				average /= Convert.ToDouble(nPts);
			}
			else
			{
				// A zero or negative Length yields no samples; average and min are -1, and max is
				// left at -1.
				average = -1;
				min = -1;
			}
		}
		public Double MaxProfileDepth()
		{
			if (BlastContext.Context == null || BlastContext.Context.SPDefaultValues == null) return Length;	/* No context or default values*/

			Int32 profileOption = BlastContext.Context.SPDefaultValues.HoleLogDataSource;
			if (profileOption == 0) return Length;																/* No log data */
			if (GammaLog == null) return Length;																/* No log */
			// HoleLogDataSource is base 1 into LogDataNames; 0 means use the Cosmos or base
			// profile instead of log data.
			Int32 idx = _GammaLog.GetDataInx(BlastContext.Context.SPDefaultValues.LogDataNames[profileOption - 1]);
			if (idx < 0) return Length;																			/* No gammma data */

			return _GammaLog.LogData[idx].MaxDepth();															/* Return last data depth */
		}
		public Boolean ProfileAvailable 
		{ 
			get
			{
				//  1. No context or default values
				if (BlastContext.Context == null || BlastContext.Context.SPDefaultValues == null) return false;

				//  2. Check which source is to be used for the burden profile data
				Int32 profileOption = BlastContext.Context.SPDefaultValues.HoleLogDataSource;
				if (profileOption == 0)
				{
					//      Default - Cosmos then Base profile
					if (DevProfile != null) return true;
					if (BaseProfile != null) return true;
					return false;
				}
				else
				{
					//      This is in the gamma data
					if (GammaLog == null) return false;

					Int32 idx = _GammaLog.GetDataInx(BlastContext.Context.SPDefaultValues.LogDataNames[profileOption - 1]);
					if (idx < 0) return false;
					return true;
				}
			}
		}
		public Double GetProfile(Double depth)
		{
			//  1. No context or default values
			if (BlastContext.Context == null || BlastContext.Context.SPDefaultValues == null) return -1;

			//  2. Check which source is to be used for the burden profile data
			Int32 profileOption = BlastContext.Context.SPDefaultValues.HoleLogDataSource;
			// The Cosmos (DevProfile) profile takes priority over BaseProfile. -1 signals that no
			// profile is available.
			if (profileOption == 0)
			{
//      Default - Cosmos then Base profile
				SPProfile prof = null;
				if (DevProfile != null)
				{
					prof = DevProfile;
				}
				else if (BaseProfile != null) 
				{
					prof = BaseProfile;
				}
				if (prof == null) return -1;
				return prof.GetProfileBurden(depth);
			}
			else
			{
//      This is in the gamma data
				if (GammaLog == null) return -1;

				Int32 idx = _GammaLog.GetDataInx(BlastContext.Context.SPDefaultValues.LogDataNames[profileOption - 1]);
				if (idx < 0) return -1;
				return _GammaLog.LogData[idx].GetValue(depth);
			}
		}

		#endregion

		#region >>> METHODS - BORETRACK

		/// <summary>
		/// Assumes the track has at least one point.
		/// </summary>
		public T3DVector BottomOfBoretrak()
			=> _Boretrack.TrakPolyline[_Boretrack.TrakPolyline.Count - 1];

		//  NOTE: We use GetDesignPointDownHole when checking vs a rm rule and GetDesignPointDownHole with useBoretrak set to false when drawing the design
		#region  > Exploded Design Loading

		public override T3DVector GetDesignPointDownHole(double depth, bool useBoretrack = false)
		{
			// Without surveyed boretrack data, or when the caller asks for the design line, this
			// falls back to the base straight-line calculation.
			if (!HasBoretrakData() || !useBoretrack) return base.GetDesignPointDownHole(depth, false);

			//  Basic checks: i7 and d0
			if (depth <= 0.0 || Length <= 0) return new T3DVector(Coords);

			T3DVector a;
			T3DVector b;
			Double segLength, totalDist;
			Int32 i;
			// Walks collar, then each boretrack point, summing 3D segment lengths until the
			// running total reaches the requested depth. The first pass in the loop uses index 0
			// again, so it adds a zero-length segment before advancing.
			if (useBoretrack && (_Boretrack != null) && (_Boretrack.TrakPolyline.Count > 0))
			{
				//  Boretrak array does not start at collar, so add this section
				//  NOTE: We store differential boretrak as an increase as we go deeper, so this bit appends the collar the add 
				a = Coords;
				b = _Boretrack.TrakPolyline[0];
				segLength = T3DVector.Distance3D(a, b);
				totalDist = segLength;
				if (totalDist < depth)
				{
					//  Boretrak explodes hole
					i = 0;
					while (true)
					{
						a = b;
						b = _Boretrack.TrakPolyline[i];
						segLength = T3DVector.Distance3D(a, b);

						totalDist += segLength;
						++i;

						if (i >= _Boretrack.TrakPolyline.Count || totalDist >= depth) break;
					}
				}
				// A depth at or beyond the end of the surveyed track clamps to the last track
				// point rather than extrapolating toward the toe.
				if (depth >= totalDist) return new T3DVector(b);
				// Guards against dividing by a near-zero segment length when two track points
				// coincide.
				if (segLength < 0.000001) return new T3DVector(a);
				// Interpolates within the segment that holds the depth. Example: a segment from 10
				// m to 13 m with depth 11.5 gives a fraction of (11.5 - 10) / 3 = 0.5.
				return T3DVector.FindIntermediate(a, b, (depth - (totalDist - segLength)) / segLength);
			}
			//  Since we are still here we don't have any boretrak, so its plain old GetPointDownHole
			Double len = T3DVector.Distance3D(Coords, ToePt);
			if (len < 0.000001) return new T3DVector(Coords);
			return T3DVector.FindIntermediate(Coords, ToePt, depth / len);
		}
		#endregion
		//  NOTE: We use GetDesignPointDownHole when checking vs a rm rule and GetDesignPointDownHole with useBoretrak set to false when drawing the design
		#region  > Current Design Loading

		public override T3DVector GetPositionDownHole(double depth)
		{
			// Depths outside 0..Length, or holes without track data, use the base position
			// calculation.
			if (!HasBoretrakData() || depth > Length || depth < 0)
			{
				return base.GetPositionDownHole(depth);
			}

			T3DVector a;
			T3DVector b;
			Double segLength, totalDist;
			Int32 i;
			//  Boretrak array does not start at collar, so add this section
			//  NOTE: We store differencial boretrak as an increase as we go deeper, so this bit appends the collar the add 
			a = Coords;
			b = _Boretrack.TrakPolyline[0];
			segLength = T3DVector.Distance3D(a, b);
			totalDist = segLength;
			if (totalDist < depth)
			{
				//  Boretrak explodes hole
				i = 0;
				while (true)
				{
					a = b;
					b = _Boretrack.TrakPolyline[i];
					segLength = T3DVector.Distance3D(a, b);

					totalDist += segLength;
					++i;

					if (i >= _Boretrack.TrakPolyline.Count || totalDist >= depth) break;
				}
			}
			// Unlike the design and point versions, running past the end of the track hands back
			// to the base calculation instead of clamping to the last track point.
			if (depth >= totalDist) return base.GetPositionDownHole(depth);
			if (segLength < 0.000001) return new T3DVector(a);
			return T3DVector.FindIntermediate(a, b, (depth - (totalDist - segLength)) / segLength);
		}
		public override T3DVector GetPointDownHole(double depth, bool useBoretrack = false)
		{
			// Same track walk as GetDesignPointDownHole; both must stay in step if one changes.
			if (!HasBoretrakData() || !useBoretrack) return base.GetPointDownHole(depth, false);

			//  Basic checks: i7 and d0
			if (depth <= 0.0 || Length <= 0) return new T3DVector(Coords);

			T3DVector a;
			T3DVector b;
			Double segLength, totalDist;
			Int32 i;
			if (useBoretrack && (_Boretrack != null) && (_Boretrack.TrakPolyline.Count > 0))
			{
				//  Boretrak array does not start at collar, so add this section
				//  NOTE: We store differential boretrak as an increase as we go deeper, so this bit appends the collar the add 
				a = Coords;
				b = _Boretrack.TrakPolyline[0];
				segLength = T3DVector.Distance3D(a, b);
				totalDist = segLength;
				if (totalDist < depth)
				{
					//  Boretrak explodes hole
					i = 0;
					while (true)
					{
						a = b;
						b = _Boretrack.TrakPolyline[i];
						segLength = T3DVector.Distance3D(a, b);

						totalDist += segLength;
						++i;

						if (i >= _Boretrack.TrakPolyline.Count || totalDist >= depth) break;
					}
				}
				if (depth >= totalDist) return new T3DVector(b);
				if (segLength < 0.000001) return new T3DVector(a);
				return T3DVector.FindIntermediate(a, b, (depth - (totalDist - segLength)) / segLength);
			}
			//  Since we are still here we don't have any boretrak, so its plain old GetPointDownHole
			Double len = T3DVector.Distance3D(Coords, ToePt);
			if (len < 0.000001) return new T3DVector(Coords);
			return T3DVector.FindIntermediate(Coords, ToePt, depth / len);
		}
		#endregion
		public T3DVector GetInterceptPointDownHole(Double depth)
			=> T3DVector.FindIntermediateAtStepFull(Coords, ToePt, depth);

		#endregion
	}// END Class
}// END Namespace
