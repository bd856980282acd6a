/*
 * Abstract base for the product-saved event classes, holding identity, timestamps, deletion flag,
 * naming, restrictions and document links; subclasses add variants and kind-specific values. The
 * type-level JsonConverter routes deserialization through ProductSavedV1JsonCreationConverter,
 * since Json.NET cannot instantiate an abstract class by itself.
 */
using Cosmos.Products.Contracts.Serialization;
using Newtonsoft.Json;
using System;

namespace Cosmos.Products.Contracts.Events
{
    [JsonConverter(typeof(ProductSavedV1JsonCreationConverter))]
    public abstract class ProductSavedV1
    {
        public Guid Id { get; set; }

        public ProductType Type { get; set; }

        public string Name { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        public bool IsDeleted { get; set; }

        public string Abbreviation { get; set; }

        public string SupplierName { get; set; }

        public string ShotPlusReference { get; set; }

        public ProductRestriction[] RestrictedTo { get; set; }

        public Get.DocumentLink[] DocumentLinks { get; set; }

        public string DisplayColor { get; set; }
    }
}
