/*
 * Gathers what is known about one hole while its design is adjusted: the design, the best
 * available and drilled values, the actual values, the original and adjusted decks and initiators,
 * and flags for which rules are disabled or have fired. Two values are derived from BestAvailable:
 * BestLengthMinusBackfillLength, which also depends on the adjusted decks, and DepthToGrade, which
 * turns the vertical drop from collar to grade into a distance along the angled hole.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.HoleLogic.Abstractions
{
	public class DesignAdjustmentsHole
	{
		public Guid Id { get; set; }

		public string Name { get; set; }

		public string HoleType { get; set; }

		public string MaterialType { get; set; }

		public decimal? BestActualDiameter { get; set; }

		public decimal? BestActualLength { get; set; }

		public decimal? OverdrillLength { get; set; }

		public decimal? UnderdrillLength { get; set; }

		public decimal BestLengthMinusBackfillLength
		{
			get
			{
				// BestAvailable must be set before this is read. If there is a backfill deck among
				// AdjustedDesignDecks, the overdrill length is subtracted, with null counted as 0.
				// For example, a length of 15 and an overdrill of 1.2 give 13.8, while an
				// overdrill of 16 gives -1, which is clamped to 0.
				var length = this.BestAvailable.Length;

				if (this.HasBackfillDeck)
				{
					length = this.BestAvailable.Length - this.OverdrillLength.GetValueOrDefault();
				}

				if (length < 0M)
				{
					length = 0M;
				}

				return length;
			}
		}

		public bool? Wet { get; set; }

		public HoleDesign Design { get; set; }

		public DesignAdjustmentsBestAvailable BestAvailable { get; set; }

		public HoleDrillActual DrillActual { get; set; }

		public HoleActual Actual { get; set; }

		public decimal? GradeZ { get; set; }

		public decimal? DepthToGrade
		{
			get
			{
				decimal? result;

				// Returns null when the grade or collar height is missing, when the angle is
				// missing, or when the grade lies above the collar.
				if (!this.GradeZ.HasValue || this.BestAvailable?.Collar?.Z == null)
				{
					result = null;
				}
				else
				{
					if (!this.BestAvailable.Angle.HasValue)
					{
						result = null;
					}
					else
					{
						decimal bestCollarHeight = this.BestAvailable.Collar.Z.Value;
						// The angle is treated as degrees from vertical, since the vertical drop
						// is divided by its cosine; it is converted to radians for Math.Cos.
						const double toRads = Math.PI / 180D;
						double angle = toRads * (double)this.BestAvailable.Angle.Value;


						if (this.GradeZ.Value > bestCollarHeight)
						{
							result = null;
						}
						else
						{
							// Example: with collar Z 100 and grade 90, an angle of 0 gives 10 and
							// an angle of 60 gives 10 / 0.5 = 20, rounded to three decimals.
							result = decimal.Round((decimal)(((double)(bestCollarHeight - this.GradeZ.Value)) / Math.Cos(angle)), 3);
						}
					}
				}

				return result;
			}
		}

		public bool AllowTruncatedDesign { get; set; }

		public bool DisableChangeDesignRules { get; set; }

		public bool DisableChangeInitiatorDesignRules { get; set; }

		public bool HasChangeDesignRulesTriggered { get; set; }

		public bool HasChangeInitiatorDesignRulesTriggered { get; set; }

		public bool HasTruncatedDesign { get; set; }

		public bool DisableSingleDeckVariation { get; set; }

		/// <summary>
		/// True when any adjusted deck has number 0; AdjustedDesignDecks is scanned again on every
		/// read.
		/// </summary>
		public bool HasBackfillDeck => this.AdjustedDesignDecks.Any(x => x.IsBackfill);

		public decimal? WetTolerance { get; set; }

		#region Design

		public List<DeckDesign> DesignDecks { get; set; } = new List<DeckDesign>();

		public List<InitiatorDesign> DesignInitiators { get; set; } = new List<InitiatorDesign>();

		#endregion Design

		#region Adjust

		public List<DeckDesign> AdjustedDesignDecks { get; set; } = new List<DeckDesign>();

		public List<InitiatorDesign> AdjustedDesignInitiators { get; set; } = new List<InitiatorDesign>();

		public List<DesignAdjustmentsChargeDesign> AdjustedDesignCharges { get; set; } = new List<DesignAdjustmentsChargeDesign>();

		public List<DesignAdjustmentsInertDeck> AdjustedDesignInertDecks { get; set; } = new List<DesignAdjustmentsInertDeck>();

		public List<InitiatorDesign> AdjustedDesignInertDeckInitiators { get; set; } = new List<InitiatorDesign>();

		#endregion Adjust

		#region Actual

		public List<DeckActual> ActualDecks { get; set; } = new List<DeckActual>();

		#endregion Actual

		/// <summary>
		/// Get-only, so the set itself cannot be replaced; tags are added to the existing set.
		/// </summary>
		public HashSet<string> Tags { get; } = new HashSet<string>();
	}
}
