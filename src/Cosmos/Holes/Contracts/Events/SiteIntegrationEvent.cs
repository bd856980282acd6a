/*
 * Base for site events; each new instance gets its own fresh Id.
 */
using System;

namespace Cosmos.Holes.Contracts.Events
{
	public class SiteIntegrationEvent
	{
		public Guid Id { get; set; } = Guid.NewGuid();
		public Guid SiteId { get; set; }
	}
}
