/*
 * Contract whose Apply returns nothing and takes only a processed hole and the plan.
 */
namespace Cosmos.HoleLogic.Abstractions.Engine
{
    public interface IToleranceLogic
    {
        void Apply(ProcessedHole processedHole, Plan plan);
    }
}
