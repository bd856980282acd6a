/*
 * Detonating cord request with a decimal core load and roll-length variants, each with a
 * consumption mode; VariantPosts exposes the variants as VariantPost.
 */
using System.Linq;
using Cosmos.Products.Contracts.Post.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Post
{
    public class DetonatingCordPost : ProductPost, IVariantableProductPost
    {
        public override ProductType Type => ProductType.DetonatingCord;

        public decimal CoreLoad { get; set; }

        public DetonatingCordVariantPost[] Variants { get; set; }

        [JsonIgnore]
        public VariantPost[] VariantPosts => Variants?.Select(x => (VariantPost) x).ToArray();
    }
}
