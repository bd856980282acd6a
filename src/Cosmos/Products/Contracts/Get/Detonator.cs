/*
 * Detonator product whose EBS status comes from DetonatorType; its variants reach
 * IVariantableProduct as a fresh base-typed array.
 */
using System.Linq;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Products.Contracts.Get.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Get
{
    public class Detonator : Product, IVariantableProduct
    {
        public override ProductType Type => ProductType.Detonator;

        /// <summary>
        /// True only for EBS or WirelessPlug. A new instance defaults to NonElectric, so it reads
        /// false, and EBSType is not consulted.
        /// </summary>
        public bool IsEBS => DetonatorType == DetonatorType.EBS || DetonatorType == DetonatorType.WirelessPlug;

        [ExcludeFromApiDocument("customer")]
        public EBSType? EBSType { get; set; }

        [ExcludeFromApiDocument("customer")]
        public DetonatorType DetonatorType { get; set; } = DetonatorType.NonElectric;

        public DetonatorVariant[] Variants { get; set; }

        [JsonIgnore]
        Variant[] IVariantableProduct.Variants => Variants?.Select(x => (Variant) x).ToArray();
    }
}
