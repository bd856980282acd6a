/*
 * Extensions that pick a fetched hole's best collar position, trying Design first, then
 * AdjustedDesign, then Actual, and returning null when none of them qualifies.
 */
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Get;
using Galmevo.EVLibrary;

namespace Cosmos.XApi
{
    public static class HoleDto
    {
        public static double? BestElevation(this Hole cosHole)
        {
            // The design collar is used even when its Z is empty, while the two fallbacks are used
            // only when Z has a value.
            if (cosHole.Design != null && cosHole.Design.Collar != null) return (double?)cosHole.Design.Collar.Z;
            if (cosHole.AdjustedDesign?.Collar != null 
                && cosHole.AdjustedDesign.Collar.Z.HasValue)
                return (double)cosHole.AdjustedDesign.Collar.Z.Value;
            if (cosHole.Actual?.Collar != null 
                && cosHole.Actual.Collar.Z.HasValue)
                return (double)cosHole.Actual.Collar.Z.Value;
            return null;
        }

        public static T3DVector BestLocation(this Hole hole)
        {
            // Uses the same priority and the same Z check as BestElevation, applied only to the
            // fallbacks.
            if (hole.Design?.Collar != null) return hole.Design.Collar.ToT3DVector();
            if (hole.AdjustedDesign?.Collar != null && hole.AdjustedDesign.Collar.Z.HasValue)
                return hole.AdjustedDesign.Collar.ToT3DVector();
            if (hole.Actual?.Collar != null && hole.Actual.Collar.Z.HasValue)
                return hole.Actual.Collar.ToT3DVector();
            return null;
        }
    }
}
