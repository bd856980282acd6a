/*
 * Converts rule lists to one hole type's tolerances, returning the rules left over through
 * remainingRules, and converts tolerances back to rules.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.HoleLogic.Abstractions.Rules
{
    public interface IToleranceRuleConverter
    {
        HoleTypeTolerances Convert(List<IHoleRule> rules, string holeType, out List<IHoleRule> remainingRules);

        List<IHoleRule> Convert(HoleTypeTolerances holeTypeTolerances);
    }
}
