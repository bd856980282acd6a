using Cosmos.PlanLob.Contracts.Post;
using Galmevo.RMLibrary;
using System;

namespace Cosmos.XApi
{
    /// <summary>
    /// Numbered surface tie types of the tie-up, from a product pair (multi-select selector) or
    /// one product.
    /// </summary>
    public static class TieTypePostDto
    {
        public static TieTypePost FromShotPlus(int number, RMISSelector selector)
        {
            var first = (BaseResource)selector.GetFirstResource();
            var second = (BaseResource)selector.GetSecondResource();
            return new TieTypePost
            {
                Number = number,
                ProductId = first.CosmosID.Value,
                VariantId = first.CosmosVariantID ?? Guid.Empty,
                SecondProductId = second.CosmosID,
                SecondVariantId = second.CosmosVariantID
            };
        }

        public static TieTypePost FromShotPlus(int number, ISResource resource)
        {
            return new TieTypePost
            {
                Number = number,
                ProductId = ((BaseResource)resource).CosmosID.Value,
                VariantId = ((BaseResource)resource).CosmosVariantID ?? Guid.Empty
            };
        }

        /// <summary>
        /// True when the tie type stands for the given product (and, for a pair, the second one).
        /// </summary>
        internal static bool Matches(TieTypePost type, BaseResource first, BaseResource second)
        {
            return first != null && first.CosmosID == type.ProductId && (first.CosmosVariantID ?? Guid.Empty) == type.VariantId &&
                   (second == null
                       ? type.SecondProductId == null
                       : second.CosmosID == type.SecondProductId && second.CosmosVariantID == type.SecondVariantId);
        }
    }
}
