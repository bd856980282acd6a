/*
 * Groups decks into design, adjusted-design and actual lists. Each list is created empty on
 * construction, so new instances can be added to directly.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class DeckList
    {
        public List<DeckDesign> Design { get; set; } = new List<DeckDesign>();
        public List<DeckAdjustedDesign> AdjustedDesign { get; set; } = new List<DeckAdjustedDesign>();
        public List<DeckActual> Actual { get; set; } = new List<DeckActual>();
    }
}
