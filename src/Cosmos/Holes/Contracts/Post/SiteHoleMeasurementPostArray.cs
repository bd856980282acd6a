/*
 * Posted hole measurements. Each names a hole by string id and gives a property, a text value, the
 * time it occurred, and the user and device. The array type wraps a list of these.
 */
namespace Cosmos.Holes.Contracts.Post
{
    using System;
    using System.Collections.Generic;
    using Cosmos.Contracts.Api.Swagger;

    public class SiteHoleMeasurementPost
    {
        public string HoleId { get; set; }

        /// <summary>
        /// Value is text, so how it is read depends on which property this selects.
        /// </summary>
        public HoleMeasurementProperty Property { get; set; }

        public string Value { get; set; }

        public DateTime TimeOccurred { get; set; }

        public string UserName { get; set; }

        public string DeviceName { get; set; }

        public SiteHoleMeasurementPost()
        {
        }
    }

    public class SiteHoleMeasurementPostArray
    {
        /// <summary>
        /// Has no initializer, so it is null, not empty, when a request leaves it out.
        /// </summary>
        public List<SiteHoleMeasurementPost> Measurements { get; set; }
    }
}
