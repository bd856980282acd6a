/*
 * Scales a gassed length by calculated over loaded density; for example, 5 at 1.0 with a loaded
 * density of 1.25 gives 4.
 */
using System;

namespace Cosmos.HoleLogic.Calculators
{
    public class UngassedLengthCalculator
    {
        public virtual decimal Calculate(decimal gassedLength, decimal calculatedDensity, decimal loadedDensity)
        {
            if (loadedDensity <= 0)
                throw new ArgumentException("loadedDensity must be greater than zero (0).", nameof(loadedDensity));
            return gassedLength * calculatedDensity / loadedDensity;
        }
    }
}
