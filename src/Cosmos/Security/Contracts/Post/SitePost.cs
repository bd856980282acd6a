/*
 * Carries a site's name, type, customer, time zone, country code, decimal coordinates, measurement
 * system, C4CShipTo and an optional PlantSiteGroupId, which stays null when not set.
 */
using System;

namespace Cosmos.Security.Contracts.Post
{
	public class SitePost
	{
		public string Name { get; set; }
		public SiteType Type { get; set; }
		public string Customer { get; set; }
		public string TimeZone { get; set; }
		public string CountryCode { get; set; }
		public decimal Latitude { get; set; }
		public decimal Longitude { get; set; }
		public SystemOfMeasurement SystemOfMeasurement { get; set; }
		public Guid? PlantSiteGroupId { get; set; }
		public string C4CShipTo { get; set; }
	}
}
