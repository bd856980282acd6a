/*
 * A surface-only strata interval definition holding a name, an integer start intercept and that
 * intercept's name.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts
{
    [MiningMethodSpecific("surface")]
    public class StrataIntervalDefinition
    {
        public string Name { get; set; }

        public int StartIntercept { get; set; }

        public string StartInterceptName { get; set; }
    }
}
