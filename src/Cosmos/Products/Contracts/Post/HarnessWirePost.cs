/*
 * Harness wire request whose variants differ by length; VariantPosts returns them as VariantPost,
 * or null when none were given.
 */
using System.Linq;
using Cosmos.Products.Contracts.Post.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Post
{
    public class HarnessWirePost : ProductPost, IVariantableProductPost
    {
        public override ProductType Type => ProductType.HarnessWire;

        public HarnessWireVariantPost[] Variants { get; set; }

        [JsonIgnore]
        public VariantPost[] VariantPosts => Variants?.Select(x => (VariantPost) x).ToArray();
    }
}
