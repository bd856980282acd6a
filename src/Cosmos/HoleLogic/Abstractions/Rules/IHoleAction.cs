/*
 * Contract for a named action with a precedence that is applied to a design-adjustments hole with
 * plan settings, products and options. It validates itself against a product set and returns deep
 * copies of itself.
 */
using Cosmos.HoleLogic.Abstractions.Engine;

namespace Cosmos.HoleLogic.Abstractions.Rules
{
    public interface IHoleAction
    {
        string Name { get; }

        HoleActionPrecedence Precedence { get; }

        void Apply(
            DesignAdjustmentsHole designAdjustmentsHole,
            PlanSettings planSettings,
            LogicProductSet logicProductSet,
            LogicOptions logicOptions);

        IHoleAction DeepCopy();

        bool Validate(LogicProductSet logicProductSet, out string errorMessage);
    }
}
