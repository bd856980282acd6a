using System;
using Newtonsoft.Json;

namespace Cosmos.SiteConfig.Contracts.Get
{
	/// <summary>
	/// Reading goes through GetSiteConfigJsonConverter so the concrete subclass can be chosen.
	/// </summary>
	[JsonConverter(typeof(GetSiteConfigJsonConverter))]
	public abstract class SiteConfig
	{
		/// <summary>
		/// Order -2 writes Type before derived fields, so a reader can pick the subclass early.
		/// </summary>
		[JsonProperty(Order = -2)] // make sure the property is serialized before any of the derived content
		public abstract SiteConfigType Type { get; }

		[JsonProperty(Order = -2)] // make sure the property is serialized before any of the derived content
		public Guid SiteId { get; set; }

		public DateTime DateCreated { get; set; }

		public DateTime DateModified { get; set; }
	}
}
