/*
 * Extension giving an actual drilled hole's Diameter times 1000; it reads Diameter.Value, so the
 * diameter must be set.
 */
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Get;

namespace Cosmos.XApi
{
    public static class HoleDrillActualDto
    {
        public static double DiameterMM(this HoleDrillActual hole) => (double)hole.Diameter.Value * 1000;
    }
}
