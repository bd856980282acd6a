/*
 * Body holding a list of ActualDeckPost items; null unless supplied.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Post
{
    public class ActualDeckArrayPost
    {
        public List<ActualDeckPost> ActualDecks { get; set; }
    }
}
