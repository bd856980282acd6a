/*
 * Incoming point of interest with a grid position and elevation; a null Id allows a new point
 * without an identifier.
 */
using System;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class PointOfInterestDefinitionPost
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public decimal Easting { get; set; }
        public decimal Northing { get; set; }
        public decimal Elevation { get; set; }
        public bool IsDeleted { get; set; }
    }
}
