/*
 * The record CosmosProductMgr serializes to one JSON file per site, pairing the product list with
 * the site id, name, environment and country code it was saved under.
 */
using Cosmos.Products.Contracts.Get;
using System;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    [Serializable]
    public class ProductsCacheData
    {
        public Guid SiteID { get; set; }

        public string SiteName { get; set; }

        public string BlastIQEnvironment { get; set; }

        public string CountryCode { get; set; }

        public SiteProductsArray Products { get; set; }

        /// <summary>
        /// With no parameterless constructor, deserializing a cache file has to build instances
        /// through this one.
        /// </summary>
        public ProductsCacheData(
          Guid siteId,
          string siteName,
          string environment,
          SiteProductsArray products,
          string countryCode)
        {
            this.SiteID = siteId;
            this.SiteName = siteName;
            this.Products = products;
            this.BlastIQEnvironment = environment;
            this.CountryCode = countryCode;
        }
    }
}
