/*
 * Extension giving a hole's actual diameter in millimetres (stored value × 1000), returning null
 * when unset.
 */
using Cosmos.Holes.Contracts.Get;

namespace Cosmos.XApi
{
    public static class HoleActualDto
    {
        public static double? DiameterMM(this HoleActual hole)
        {
            if (hole.Diameter == null)
                return null;

            return (double)hole.Diameter.Value * 1000;
        }        
    }
}
