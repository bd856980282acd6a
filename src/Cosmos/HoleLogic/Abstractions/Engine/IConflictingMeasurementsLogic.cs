/*
 * Contract with one Apply that returns nothing, taking a processed hole and product set.
 */
namespace Cosmos.HoleLogic.Abstractions.Engine
{
    public interface IConflictingMeasurementsLogic
    {
        void Apply(ProcessedHole processedHole, LogicProductSet logicProductSet);
    }
}
