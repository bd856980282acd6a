/*
 * Holds an identifier, a site identifier and a last-modified timestamp, all settable.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System;

    public class PlanDateModified
    {
        public Guid Id { get; set; }

        public Guid SiteId { get; set; }

        public DateTime DateModified { get; set; }
    }
}
