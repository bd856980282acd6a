/*
 * Applies a plan's tolerances for one hole type to a single processed hole, flagging backfill,
 * redrill, wetness and overdrill. Apply picks the tolerance entry whose hole type matches
 * case-insensitively, then runs four independent checks, each of which returns early when its
 * threshold is missing. Overdrill and underdrill amounts come from a shared length calculator fed
 * with design, actual, adjusted design and drill-actual lengths. The checks only set flags or add
 * tags and never clear them.
 */
using Cosmos.HoleLogic.Abstractions.Engine;
using Cosmos.HoleLogic.Abstractions.Rules;
using Cosmos.HoleLogic.Calculators;
using System;
using System.Linq;

namespace Cosmos.HoleLogic.DesignAdjustments;

public class ToleranceLogic : IToleranceLogic
{
    private readonly HoleLengthCalculator holeLengthCalculator;
    public ToleranceLogic()
    {
        holeLengthCalculator = new HoleLengthCalculator();
    }

    public void Apply(Abstractions.ProcessedHole processedHole, Abstractions.Plan plan)
    {
        if (plan.Tolerances is null)
            return;

        // SingleOrDefault throws if more than one entry matches the hole type; when none match,
        // null reaches each check, which then does nothing.
        var currentTolerances = plan.Tolerances.SingleOrDefault(x => string.Equals(x.HoleType, processedHole.HoleType, StringComparison.InvariantCultureIgnoreCase));

        EvaluateRequiresBackfill(processedHole, currentTolerances);
        EvaluateRequiresRedrill(processedHole, currentTolerances);
        EvaluateIsWet(processedHole, currentTolerances);
        EvaluateOverdrillStatus(processedHole, currentTolerances);
    }

    private void EvaluateRequiresBackfill(Abstractions.ProcessedHole processedHole, HoleTypeTolerances holeTypeTolerances)
    {
        // Backfill needs both a threshold and a product id; without the product id the hole is
        // never flagged.
        if (holeTypeTolerances is null || holeTypeTolerances.Backfill is null || holeTypeTolerances.BackfillProductId is null)
            return;

        decimal? holeRemovedAmount = holeLengthCalculator.OverdrillLength(
            processedHole.Design?.Length,
            processedHole.Actual.Length,
            processedHole.AdjustedDesignLength,
            processedHole.DrillActual?.Length);

        // Only an amount strictly above the threshold flags the hole: with threshold 0.5, 0.6
        // flags it and 0.5 does not. A null amount means the calculator could not derive one, so
        // the check is skipped.
        if (holeRemovedAmount is null ||
            holeRemovedAmount <= holeTypeTolerances.Backfill)
            return;

        processedHole.RequiresBackfill = true;
    }

    private void EvaluateRequiresRedrill(Abstractions.ProcessedHole processedHole, HoleTypeTolerances holeTypeTolerances)
    {
        if (holeTypeTolerances is null || holeTypeTolerances.Redrill is null)
            return;

        var holeDepthRemaining = holeLengthCalculator.UnderdrillLength(
            processedHole.Design?.Length,
            processedHole.Actual.Length,
            processedHole.AdjustedDesignLength,
            processedHole.DrillActual?.Length);

        if (holeDepthRemaining is null ||
            holeDepthRemaining <= holeTypeTolerances.Redrill)
            return;

        processedHole.Tags.Add("redrill");
    }

    private void EvaluateIsWet(Abstractions.ProcessedHole processedHole, HoleTypeTolerances holeTypeTolerances)
    {
        if (holeTypeTolerances is null || holeTypeTolerances.Wet is null)
            return;

        // An amount equal to the threshold counts as dry; only a strictly larger amount marks the
        // hole wet.
        if (processedHole.Actual.AmountOfWater <= holeTypeTolerances.Wet)
            return;

        processedHole.Actual.Wet = true;
        processedHole.Tags.Add("wet");
        processedHole.Tags.Add("wet_tolerance");
    }

    private void EvaluateOverdrillStatus(Abstractions.ProcessedHole processedHole, HoleTypeTolerances holeTypeTolerances)
    {
        if (holeTypeTolerances is null || holeTypeTolerances.Overdrill is null)
            return;

        // This is the same overdrill amount the backfill check uses, compared against a separate
        // threshold, so one hole can receive both flags.
        decimal? holeRemovedAmount = holeLengthCalculator.OverdrillLength(
            processedHole.Design?.Length,
            processedHole.Actual.Length,
            processedHole.AdjustedDesignLength, 
            processedHole.DrillActual?.Length);

        if (holeRemovedAmount is null ||
            holeRemovedAmount <= holeTypeTolerances.Overdrill)
            return;

        processedHole.Tags.Add("overdrill_status");
    }
}
