// ReSharper disable InconsistentNaming

using System;
using System.Collections.Generic;
using Cosmos.Security.Contracts.Events.Model;

namespace Cosmos.Security.Contracts.Events
{
    /// <summary>
    /// Concrete base of the four site events; unlike DeviceSaved it is not abstract, so it can be
    /// sent on its own.
    /// </summary>
    public class SiteSaved

    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public SiteType Type { get; set; }

        public string Customer { get; set; }

        public string TimeZone { get; set; }

        public string CountryCode { get; set; }

        /// <summary>
        /// Nullable, so a site without coordinates carries null rather than 0.
        /// </summary>
        public decimal? Latitude { get; set; }

        public decimal? Longitude { get; set; }

        /// <summary>
        /// When unset, this is zero, which is metric; Type likewise defaults to OpenCut.
        /// </summary>
        public SystemOfMeasurement SystemOfMeasurement { get; set; }

        public string IntegrationContactName { get; set; }

        public string IntegrationContactEmail { get; set; }

        public Guid? PlantSiteGroupId { get; set; }

        public bool IsDeleted { get; set; }

        public DateTime DateModified { get; set; }

        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Starts empty, so readers can iterate without a null check unless a sender assigns null.
        /// </summary>
        public List<SiteSiteGroup> SiteGroups { get; set; } = new List<SiteSiteGroup>();
    }
}
