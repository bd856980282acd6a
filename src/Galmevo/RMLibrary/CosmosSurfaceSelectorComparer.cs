/*
 * Decides when two selectors name the same products: the type, the resource count and each slot's
 * Cosmos ID and variant ID must all match. Cord-with-delay selectors compare only their first two
 * slots. GetHashCode combines those same two slots' IDs for that type.
 */
namespace Galmevo.RMLibrary
{
    using System;
    using System.Collections.Generic;

    public class CosmosSurfaceSelectorComparer : RMISSelector, IEqualityComparer<RMISSelector>
    {
        #region IEqualityComparer<RMISSelector> Members

        public bool Equals(RMISSelector x, RMISSelector y)
        {
            // A null on either side, including both, counts as unequal.
            if (x == null)
                return false;

            if (y == null)
                return false;

            if (x.ItemType != y.ItemType)
                return false;

            if (x.Count != y.Count)
                return false;

            if (x.ItemType == SelectorType.ISPAL_CORDDEL)
            {
                var xFirstResource = x.GetFirstResource();
                var yFirstResource = y.GetFirstResource();
                if (xFirstResource.CosmosID != yFirstResource.CosmosID || xFirstResource.CosmosVariantID != yFirstResource.CosmosVariantID)
                    return false;

                var xSecondResource = x.GetSecondResource();
                var ySecondResource = y.GetSecondResource();
                // With counts already equal, a null second slot means neither list has one, so the
                // first-slot match alone decides.
                if (xSecondResource == null || ySecondResource == null)
                    return true;
                else
                {
                    return xSecondResource.CosmosID == ySecondResource.CosmosID && xSecondResource.CosmosVariantID == ySecondResource.CosmosVariantID;
                }
            }
            else
            {
                // Counts match, so indexing y by x's positions stays in range. Slot order matters,
                // so the same resources in another order are unequal.
                for (int i = 0; i < x.Count; i++)
                {
                    if (x.Resources[i].CosmosID != y.Resources[i].CosmosID || x.Resources[i].CosmosVariantID != y.Resources[i].CosmosVariantID)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public int GetHashCode(RMISSelector obj)
        {
            if (obj.ItemType == SelectorType.ISPAL_CORDDEL)
            {
                var cordResource = obj.GetFirstResource();
                // Each ID is folded in by multiplying by 23 and adding its hash. After the cord ID
                // the value is 17*23 + h, which is 391 + h.
                var hash = 17;
                hash = hash * 23 + cordResource.CosmosID.GetHashCode();
                hash = hash * 23 + cordResource.CosmosVariantID.GetHashCode();
                var delayResource = obj.GetSecondResource();
                // The delay slot joins the hash only when present, as Equals treats a missing
                // second slot.
                if (delayResource != null)
                {
                    hash = hash * 23 + delayResource.CosmosID.GetHashCode();
                    hash = hash * 23 + delayResource.CosmosVariantID.GetHashCode();
                }

                return hash;
            }
            else
            {
                var hash = 17;
                foreach (var each in Resources)
                {
                    if (each.CosmosID != null)
                        hash = hash * 23 + each.CosmosID.GetHashCode();
                    if (each.CosmosVariantID != null)
                        hash = hash * 23 + each.CosmosVariantID.GetHashCode();
                }

                return hash;
            }
        }

        #endregion
    }
}
