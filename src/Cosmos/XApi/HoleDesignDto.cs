/*
 * Extension helpers on a fetched HoleDesign: Horizon gives the length left after subtracting decks
 * 0 through deckNo, and DiameterMM scales Diameter by 1000.
 */
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Get;

namespace Cosmos.XApi
{
    public static class HoleDesignDto
    {
        public static double Horizon(this HoleDesign hole, int deckNo)
        {
            var length = (double)hole.Length;
            // Example: a length of 10 with decks of 2 and 3 gives 8 for deckNo 0; a deckNo past
            // the last deck just subtracts every deck.
            for (int deckInx = 0; deckInx <= deckNo && deckInx < hole.Decks.Count; deckInx++)
            {
                length -= (double)hole.Decks[deckInx].Length;
            }
            return length;
        }
        public static double DiameterMM(this HoleDesign h) => (double)h.Diameter * 1000;
    }
}
