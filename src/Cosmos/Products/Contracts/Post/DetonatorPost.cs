/*
 * Detonator request: a detonator type and optional EBSType, both excluded from the customer API
 * document, plus delay variants exposed as VariantPost through VariantPosts.
 */
using System.Linq;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Products.Contracts.Post.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Post
{
    public class DetonatorPost : ProductPost, IVariantableProductPost
    {
        public override ProductType Type => ProductType.Detonator;

        /// <summary>
        /// Defaults to NonElectric when the JSON omits it.
        /// </summary>
        [ExcludeFromApiDocument("customer")]
        public DetonatorType DetonatorType { get; set; } = DetonatorType.NonElectric;

        /// <summary>
        /// Derived only from DetonatorType: true for EBS and WirelessPlug; having no setter, it is
        /// not read from JSON.
        /// </summary>
        public bool IsEBS => DetonatorType == DetonatorType.EBS || DetonatorType == DetonatorType.WirelessPlug;

        [ExcludeFromApiDocument("customer")]
        public EBSType? EBSType { get; set; }

        public DetonatorVariantPost[] Variants { get; set; }

        [JsonIgnore]
        public VariantPost[] VariantPosts => Variants?.Select(x => (VariantPost) x).ToArray();
    }
}
