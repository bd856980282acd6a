/*
 * Contract whose Apply returns nothing, taking a processed hole, plan and product set.
 */
namespace Cosmos.HoleLogic.Abstractions.Engine
{
    public interface IDesignAdjustmentsLogic
    {
        void Apply(ProcessedHole processedHole, Plan plan, LogicProductSet logicProductSet);
    }
}
