/*
 * Full site state, used as the base of the created, updated, deleted and undeleted site events.
 * Unlike DeviceSaved it is not abstract, so a plain SiteSaved can be built as well.
 */
using System;
using System.Collections.Generic;
using Cosmos.Security.Contracts.Events.Model;

namespace Cosmos.Security.Contracts.Events
{
    public class SiteSaved
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// SiteType and SystemOfMeasurement have StringEnumConverter on their declarations, so both
        /// are written by name.
        /// </summary>
        public SiteType Type { get; set; }
        public string Customer { get; set; }
        public string TimeZone { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable, so a site can have no coordinates at all.
        /// </summary>
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public SystemOfMeasurement SystemOfMeasurement { get; set; }
        public string IntegrationContactName { get; set; }
        public string IntegrationContactEmail { get; set; }
        public Guid? PlantSiteGroupId { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// The list starts empty, so code that adds groups to a newly built instance needs no null
        /// check first.
        /// </summary>
        public List<SiteSiteGroup> SiteGroups { get; set; } = new List<SiteSiteGroup>();
    }
}
