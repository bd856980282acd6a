/*
 * Base for every product request; each subclass fixes Type and adds its own fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Cosmos.Products.Contracts.Serialization;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Post
{
    /// <summary>
    /// JSON reads of any ProductPost go through ProductPostJsonCreationConverter, which picks the
    /// subclass from the "type" property.
    /// </summary>
    [JsonConverter(typeof(ProductPostJsonCreationConverter))]
    public abstract class ProductPost
    {
        /// <summary>
        /// Get-only, so the JSON type value chooses the class but is never assigned to it.
        /// </summary>
        public abstract ProductType Type { get; }

        public Guid? Id { get; set; }

        [Required]
        public string Name { get; set; }

        public string Abbreviation { get; set; }

        public string SupplierName { get; set; }

        public string ShotPlusReference { get; set; }

        public ProductRestriction[] RestrictedTo { get; set; }

        public DocumentLinkPost[] DocumentLinks { get; set; }

        public string DisplayColor { get; set; }
    }
}
