using Cosmos.Holes.Contracts.Get;
using System.Linq;

namespace Cosmos.XApi
{
    public static class HoleAdjustedDesignDto
    {
        /// <summary>
        /// Calculate the horizonation for a given deck
        /// </summary>
        /// <param name="hole">The underlying <see cref="HoleAdjustedDesign"/> data to calculate with.</param>
        /// <param name="deckNo">The deck number to calculate for.</param>
        /// <returns>The horizon of the toe of the given deck</returns>
        public static double Horizon(this HoleAdjustedDesign hole, int deckNo)
        {
            // Starts from the full hole length and subtracts each deck up to and including deckNo,
            // giving the remaining depth at that deck's toe.
            var horizon = (double)hole.Length;

            // A deckNo past the last deck clamps to all decks; a negative deckNo leaves the full
            // length.
            for (int i = 0; i <= deckNo && i < hole.Decks.Count; i++)
            {
                horizon -= (double)hole.Decks[i].Length;
            }

            return horizon;
        }

        /// <summary>
        /// Get the diameter, converted from meters to millimetres
        /// </summary>
        public static double DiameterMM(this HoleAdjustedDesign hole)
        {
            // Metres to millimetres, e.g. 0.115 gives 115.
            return (double)hole.Diameter * 1000;
        }
    }
}
