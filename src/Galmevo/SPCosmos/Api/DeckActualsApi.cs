/*
 * Posts a plan's actual decks through CosmosApiBase.SendAsync, with the site and plan ids filling
 * the path.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Cosmos.Holes.Contracts.Post;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// Client for a plan's actual (as loaded) decks under /v3/{siteId}/plans/{planId}/actualDecks.
    /// </summary>
    public class DeckActualsApi : CosmosApiBase
    {
        public DeckActualsApi(string basePath) : base(basePath)
        {
        }

        /// <summary>
        /// Typed as object, so the reply body is never read; the task faults if the exception
        /// factory rejects the response.
        /// </summary>
        public Task ImportActualDecksAsync(Guid siteId, Guid planId, ActualDeckArrayPost actualDeckArrayPost, CancellationToken cancellationToken = default)
        {
            return SendAsync<object>("ImportActualDecks", Method.POST, "/v3/{siteId}/plans/{planId}/actualDecks", PathParams(siteId, planId), actualDeckArrayPost, cancellationToken);
        }
    }
}
