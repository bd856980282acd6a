/*
 * Packaged product request with relative weight strength, a required density, Cpex and Idex data,
 * and packaged variants. Density, Cpex and Idex are excluded from the customer API document, and
 * VariantPosts gives the variants as VariantPost.
 */
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Cosmos.Contracts.Api.Swagger;
using Newtonsoft.Json;
using Cosmos.Products.Contracts.Post.Variants;

namespace Cosmos.Products.Contracts.Post
{
    public class PackagedPost : ProductPost, IVariantableProductPost
    {
        public override ProductType Type => ProductType.Packaged;

        public int RelativeWeightStrength { get; set; }

        [Required]
        [ExcludeFromApiDocument("customer")]
        public decimal Density { get; set; }

        [ExcludeFromApiDocument("customer")]
        public CpexPost Cpex { get; set; }

        [ExcludeFromApiDocument("customer")]
        public IdexPost Idex { get; set; }

        public PackagedVariantPost[] Variants { get; set; }

        [JsonIgnore]
        public VariantPost[] VariantPosts => Variants?.Select(x => (VariantPost) x).ToArray();
    }
}
