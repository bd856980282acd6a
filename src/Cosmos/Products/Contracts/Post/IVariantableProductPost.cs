/*
 * Counterpart for posted products, exposing VariantPost items; JsonIgnore keeps VariantPosts out
 * of serialized JSON.
 */
using Cosmos.Products.Contracts.Post.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Post
{
    public interface IVariantableProductPost
    {
        [JsonIgnore]
        VariantPost[] VariantPosts { get; }
    }
}
