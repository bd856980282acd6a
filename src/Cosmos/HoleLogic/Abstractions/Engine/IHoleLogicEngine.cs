/*
 * Engine contract that builds a processed hole from an unprocessed hole, plan, products and
 * optional options (null by default), and builds a loading design from a design input hole.
 */
namespace Cosmos.HoleLogic.Abstractions.Engine
{
    public interface IHoleLogicEngine
    {
        ProcessedHole GenerateProcessedHole(
            UnprocessedHole unprocessedHole,
            Plan plan,
            LogicProductSet logicProductSet,
            LogicOptions options = null);

        HoleLoadingDesign GenerateLoadingDesign(
            DesignInputHole hole,
            Plan plan,
            LogicProductSet logicProductSet);
    }
}
