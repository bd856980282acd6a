/*
 * Combination detonator request whose variants carry in-hole and surface delays; VariantPosts
 * returns them as base VariantPost objects, or null without variants.
 */
using System.Linq;
using Cosmos.Products.Contracts.Post.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Post
{
    public class CombinationDetonatorPost : ProductPost, IVariantableProductPost
    {
        public override ProductType Type => ProductType.CombinationDetonator;

        public CombinationDetonatorVariantPost[] Variants { get; set; }

        [JsonIgnore]
        public VariantPost[] VariantPosts => Variants?.Select(x => (VariantPost) x).ToArray();
    }
}
