/*
 * Pairs a named trigger test on a design-adjustments hole with its action, and supports deep
 * copies.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions.Rules
{
    public interface IHoleRule
    {
        string Name { get; }

        IHoleAction Action { get; }

        IHoleRule DeepCopy();

        bool IsTriggered(DesignAdjustmentsHole hole);
        bool GeneratedFromTolerance { get; set; }
    }
}
