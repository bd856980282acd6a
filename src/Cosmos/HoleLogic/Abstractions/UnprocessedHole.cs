/*
 * Carries the input for one hole: type names, rule-disabling flags, the design with its decks and
 * initiators, any prior adjusted design, drill actuals, measurements, grade and redrill link.
 * Every list property starts empty, so iteration needs no null check unless a setter assigns null.
 * DeepCopy builds a new hole by copying scalar values directly and calling DeepCopy on each nested
 * object and list element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.HoleLogic.Abstractions
{
    public class UnprocessedHole
    {
        /// <summary>
        /// This is the same ID that will be on its corresponding ProcessedHole output
        /// </summary>
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string HoleType { get; set; }

        /// <summary>
        /// This can be either the primary explosive type (optimization) or the primary package (package_based)
        /// </summary>
        public string MaterialType { get; set; }

        public bool AllowTruncatedDesign { get; set; }

        public bool DisableChangeDesignRules { get; set; }

        public bool DisableChangeInitiatorDesignRules { get; set; }

        public HoleDesign Design { get; set; }

        public List<DeckDesign> DesignDecks { get; set; } = new List<DeckDesign>();

        public List<InitiatorDesign> DesignInitiators { get; set; } = new List<InitiatorDesign>();

        /// <summary>
        /// Copied by DeepCopy along with the adjusted decks and initiators; ProcessedHole exposes a
        /// property of the same name.
        /// </summary>
        public decimal? AdjustedDesignLength { get; set; }

        public List<DeckDesign> AdjustedDesignDecks { get; set; } = new List<DeckDesign>();

        public List<InitiatorDesign> AdjustedDesignInitiators { get; set; } = new List<InitiatorDesign>();

        public HoleDrillActual DrillActual { get; set; }

        public HoleMeasured Measured { get; set; }

        public List<DeckMeasured> MeasuredDecks { get; set; } = new List<DeckMeasured>();

        public decimal? GradeZ { get; set; }

        public Guid? RedrillOfHoleId { get; set; }

        /// <summary>
        /// Creates a deep copy of this hole, copying the design, design decks, design initiators,
        /// drill actual, measured values and measured decks.
        /// </summary>
        public UnprocessedHole DeepCopy()
        {
            // Id is copied unchanged, so the copy keeps the original's identity. Nullable objects
            // go through ?. and stay null when absent. Each list is rebuilt with Select, so a list
            // set to null throws ArgumentNullException and a null element throws
            // NullReferenceException.
            return new UnprocessedHole
            {
                Id = Id,
                Name = Name,
                HoleType = HoleType,
                MaterialType = MaterialType,
                DisableChangeDesignRules = DisableChangeDesignRules,
                DisableChangeInitiatorDesignRules = DisableChangeInitiatorDesignRules,
                AllowTruncatedDesign = AllowTruncatedDesign,
                Design = Design?.DeepCopy(),
                DesignDecks = DesignDecks.Select(x => x.DeepCopy()).ToList(),
                DesignInitiators = DesignInitiators.Select(x => x.DeepCopy()).ToList(),
                AdjustedDesignLength = AdjustedDesignLength,
                AdjustedDesignDecks = AdjustedDesignDecks.Select(x => x.DeepCopy()).ToList(),
                AdjustedDesignInitiators = AdjustedDesignInitiators.Select(x => x.DeepCopy()).ToList(),
                DrillActual = DrillActual?.DeepCopy(),
                Measured = Measured?.DeepCopy(),
                MeasuredDecks = MeasuredDecks.Select(x => x.DeepCopy()).ToList(),
                GradeZ = GradeZ,
                RedrillOfHoleId = RedrillOfHoleId,
            };
        }
    }
}
