/*
 * Decides whether each Cosmos product may be mapped. Every check first requires a non-empty name,
 * and only that failure appends a message to problems. Booster, Packaged, CombinationDetonator,
 * DetonatingCord, Detonator, HarnessWire, Msc and SurfaceConnector also need at least one variant
 * not marked deleted, and Packaged also needs a density of at least 0.001. These later failures
 * return false without a message. Accessory, Bulk, Air, Stemming and WirelessAssembly get the name
 * check only.
 */
using Cosmos.Products.Contracts.Get;
using Cosmos.Products.Contracts.Get.Variants;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    public class CosmosProductValidator
    {
        /// <summary>
        /// Shared first step of every check: a null or empty name fails, and the message goes into
        /// the caller's list, which RefreshProducts later logs as warnings.
        /// </summary>
        private static bool ValidateBaseData(Product product, List<string> problems)
        {
            bool isValid = true;
            if (string.IsNullOrEmpty(product.Name))
            {
                problems.Add(string.Format("Product {0} has no name", product.Id));
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// These four types are accepted on the name check alone.
        /// </summary>
        public static bool ValidateAccessory(Accessory product, List<string> problems) => CosmosProductValidator.ValidateBaseData((Product)product, problems);

        public static bool ValidateBulk(Bulk product, List<string> problems) => CosmosProductValidator.ValidateBaseData((Product)product, problems);

        public static bool ValidateAir(Air product, List<string> problems) => CosmosProductValidator.ValidateBaseData((Product)product, problems);

        public static bool ValidateStemming(Stemming product, List<string> problems) => CosmosProductValidator.ValidateBaseData((Product)product, problems);

        public static bool ValidateBooster(Booster product, List<string> problems)
        {
            if (!CosmosProductValidator.ValidateBaseData((Product)product, problems))
                return false;
            // A booster with no variants, or with only deleted ones, is rejected without a
            // message.
            return product.Variants.Any<BoosterVariant>((System.Func<BoosterVariant, bool>)(r => !r.IsDeleted));
        }

        public static bool ValidatePackaged(Packaged product, List<string> problems)
        {
            // The conditions short-circuit, so variants and density are not examined once the name
            // fails. Example: a density of 0.0005 is rejected, while 0.001 passes.
            if (!CosmosProductValidator.ValidateBaseData((Product)product, problems) || !product.Variants.Any<PackagedVariant>((System.Func<PackagedVariant, bool>)(r => !r.IsDeleted)) || product.Density < 0.001m)
                return false;
            return true;
        }

        public static bool ValidateCombinationDetonator(
          CombinationDetonator product,
          List<string> problems)
        {
            if (!CosmosProductValidator.ValidateBaseData((Product)product, problems))
                return false;
            return product.Variants.Any<CombinationDetonatorVariant>((System.Func<CombinationDetonatorVariant, bool>)(r => !r.IsDeleted));
        }

        public static bool ValidateDetonatingCord(DetonatingCord product, List<string> problems)
        {
            if (!CosmosProductValidator.ValidateBaseData((Product)product, problems))
                return false;
            return product.Variants.Any<DetonatingCordVariant>((System.Func<DetonatingCordVariant, bool>)(r => !r.IsDeleted));
        }

        public static bool ValidateDetonator(Detonator product, List<string> problems)
        {
            if (!CosmosProductValidator.ValidateBaseData((Product)product, problems))
                return false;
            return product.Variants.Any<DetonatorVariant>((System.Func<DetonatorVariant, bool>)(r => !r.IsDeleted));
        }

        public static bool ValidateHarnessWire(HarnessWire product, List<string> problems)
        {
            if (!CosmosProductValidator.ValidateBaseData((Product)product, problems))
                return false;
            return product.Variants.Any<HarnessWireVariant>((System.Func<HarnessWireVariant, bool>)(r => !r.IsDeleted));
        }

        public static bool ValidateMsc(Msc product, List<string> problems)
        {
            if (!CosmosProductValidator.ValidateBaseData((Product)product, problems))
                return false;
            return product.Variants.Any<MscVariant>((System.Func<MscVariant, bool>)(r => !r.IsDeleted));
        }

        public static bool ValidateSurfaceConnector(SurfaceConnector product, List<string> problems)
        {
            if (!CosmosProductValidator.ValidateBaseData((Product)product, problems))
                return false;
            return product.Variants.Any<SurfaceConnectorVariant>((System.Func<SurfaceConnectorVariant, bool>)(r => !r.IsDeleted));
        }

        /// <summary>
        /// Like Accessory, Bulk, Air and Stemming, a wireless assembly is not checked for variants.
        /// </summary>
        public static bool ValidateWirelessAssembly(WirelessAssembly product, List<string> problems) => CosmosProductValidator.ValidateBaseData((Product)product, problems);
    }
}
