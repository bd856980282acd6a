/*
 * Abstract base of the product types, holding shared identity, timestamps, supplier, restriction
 * and display data; each subclass fixes Type itself. Newtonsoft routes any Product value through
 * ProductJsonCreationConverter.
 */
using System;
using Cosmos.Products.Contracts.Serialization;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Get
{
    [JsonConverter(typeof(ProductJsonCreationConverter))]
    public abstract class Product
    {
        /// <summary>
        /// Order -2 sorts Type, Id and Name ahead of members that have the default order of -1, so
        /// they lead the JSON object. Type has no setter, so only the concrete class decides it.
        /// </summary>
        [JsonProperty(Order = -2)]
        public abstract ProductType Type { get; }

        [JsonProperty(Order = -2)]
        public Guid Id { get; set; }

        [JsonProperty(Order = -2)]
        public string Name { get; set; }

        public DateTime DateCreated { get; set; }
        
        public DateTime DateModified { get; set; }

        public bool IsDeleted { get; set; }

        public string Abbreviation { get; set; }

        public string SupplierName { get; set; }

        public string ShotPlusReference { get; set; }

        public ProductRestriction[] RestrictedTo { get; set; } 

        public DocumentLink[] DocumentLinks { get; set; }

        public string DisplayColor { get; set; }
    }
}
