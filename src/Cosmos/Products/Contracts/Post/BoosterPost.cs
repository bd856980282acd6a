/*
 * Booster product request holding booster variants and an optional EBSType; VariantPosts exposes
 * the variants through IVariantableProductPost.
 */
using System.Linq;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Products.Contracts.Post.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Post
{
    public class BoosterPost : ProductPost, IVariantableProductPost
    {
        public override ProductType Type => ProductType.Booster;

        public BoosterVariantPost[] Variants { get; set; }

        /// <summary>
        /// Null when Variants is null; JsonIgnore keeps this computed view out of JSON.
        /// </summary>
        [JsonIgnore]
        public VariantPost[] VariantPosts => Variants?.Select(x => (VariantPost) x).ToArray();

        [ExcludeFromApiDocument("customer")]
        public EBSType? EBSType { get; set; }
    }
}
