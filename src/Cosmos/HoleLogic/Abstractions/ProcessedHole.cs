/*
 * Carries the result for one hole: design, adjusted design, drill actuals, measurements, actual
 * decks, grade values, flags, tags and telemetry. Every list property starts as an empty list, so
 * iteration needs no null check unless a setter assigns null. It has no behaviour of its own.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.HoleLogic.Abstractions
{
    /// <summary>
    /// This represents the output of the procesed hole.
    /// </summary>
    public class ProcessedHole
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string HoleType { get; set; }

        public string MaterialType { get; set; }

        public HoleDesign Design { get; set; }

        public List<DeckDesign> DesignDecks { get; set; } = new List<DeckDesign>();

        public List<InitiatorDesign> DesignInitiators { get; set; } = new List<InitiatorDesign>();

        public HoleBestAvailable BestAvailable { get; set; }

        #region AdjustedDesign
        public decimal? AdjustedDesignLength { get; set; }

        public List<DeckDesign> AdjustedDesignDecks { get; set; } = new List<DeckDesign>();

        public List<InitiatorDesign> AdjustedDesignInitiators { get; set; } = new List<InitiatorDesign>();

        public List<ChargeDesign> AdjustedDesignCharges { get; set; } = new List<ChargeDesign>();
        #endregion

        public HoleDrillActual DrillActual { get; set; }

        public HoleMeasured Measured { get; set; }

        public List<DeckMeasured> MeasuredDecks { get; set; } = new List<DeckMeasured>();

        public HoleActual Actual { get; set; }

        public List<DeckActual> ActualDecks { get; set; } = new List<DeckActual>();

        public decimal? GradeZ { get; set; }

        public decimal? DepthToGrade { get; set; }

        public bool AllowTruncatedDesign { get; set; }

        public bool DisableChangeDesignRules { get; set; }

        public bool DisableChangeInitiatorDesignRules { get; set; }

        public decimal? ScaleDepthOfBurial { get; set; }

        public Guid? RedrillOfHoleId { get; set; }

        /// <summary>
        /// Getter-only, so callers add or remove entries but cannot replace the set, and adding the
        /// same tag twice keeps a single copy.
        /// </summary>
        public HashSet<string> Tags { get; } = new HashSet<string>();

        /// <summary>
        /// Created along with the hole and never reassigned, so telemetry values are written onto
        /// this one instance.
        /// </summary>
        public Telemetry Telemetry { get; } = new Telemetry();

        public bool RequiresBackfill { get; set; }
    }
}
