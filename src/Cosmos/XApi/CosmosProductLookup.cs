/*
 * Links products from a Cosmos product catalogue to local blast resources by stamping each
 * resource with the product and variant ids and building a lookup keyed by those ids. SetCosmosId
 * clears the old ids and the lookup, then runs SetCosmosIdInternal, which walks the non-deleted
 * products and matches each by type against pick lists pulled from the data interface. Simple
 * products are matched by the exact reference in ShotPlusReference. Variant products are matched
 * by a parsed source and name plus tolerances on size, delay or length. Variants that find no
 * resource can be gathered into a caller-supplied set of MissingProduct entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cosmos.Products.Contracts;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.RMLibrary;
using Exception = System.Exception;

namespace Cosmos.XApi
{
    /// <summary>
    /// Holds only static members and the nested MissingProduct type, so all shared state lives in
    /// the resource manager passed in or reached through Context.Resources.
    /// </summary>
    public class CosmosProductLookup
    {

        /// <summary>
        /// Entry point for a full rebuild: the ids stamped by an earlier pass and the lookup are
        /// cleared first, so only products in this call stay linked afterwards. When sb is given,
        /// it collects variants that matched no resource. sb is never cleared here, so entries from
        /// earlier calls remain.
        /// </summary>
        public static void SetCosmosId(Products.Contracts.Get.SiteProductsArray products,
           HashSet<MissingProduct> sb = null)
        {
            ((RMResourceMgr)Context.Resources).ClearCosmosID();
            Context.Resources.CosmosLookup.Clear();
            // An exception part way through leaves the lookup holding the products matched before
            // it; the rest stay unlinked and the caller is not told.
            try
            {
                SetCosmosIdInternal(products, sb);
            }
            catch (Exception ex)
            {
                // ToString keeps the exception type, message, inner exceptions and stack trace for
                // the log.
                var x = ex.ToString();
                Calnoza.WinForms.AppUtils.LogError(x);
            }

        }

        /// <summary>
        /// Identifies a catalogue variant that could not be matched to a local resource; equality
        /// and hashing use only the two ids, so two entries with different names but the same ids
        /// count as one in a HashSet.
        /// </summary>
        public class MissingProduct
        {
            public Guid? ProductId;
            public Guid? VariantId;
            public string Name;

            public MissingProduct(Guid? productId, Guid? variantId, string name)
            {
                this.ProductId = productId;
                this.VariantId = variantId;
                this.Name = name;
            }

            /// <summary>
            /// A null Guid? hashes to 0, so an entry with both ids null hashes to 0; the
            /// multiply-add runs in the default unchecked context and wraps on overflow rather than
            /// throwing.
            /// </summary>
            public override int GetHashCode()
            {
                return ProductId.GetHashCode()*17 + VariantId.GetHashCode();
            }

            /// <summary>
            /// Must stay consistent with GetHashCode: both use ProductId and VariantId and ignore
            /// Name.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as MissingProduct;
                if (other == null)
                    return false;
                // Nullable Equals treats two nulls as equal, so entries with null ids compare
                // equal to each other.
                return ProductId.Equals(other.ProductId) && VariantId.Equals(other.VariantId);
            }
        }


        /// <summary>
        /// Convenience overload that matches against the global Context.Resources.
        /// </summary>
        public static void SetCosmosIdInternal(Products.Contracts.Get.SiteProductsArray products, HashSet<MissingProduct> sb = null)
        {
            SetCosmosIdInternal(Context.Resources, products, sb);
        }
        /// <summary>
        /// Builds the lookup for the given resource manager; resources is cast to RMResourceMgr
        /// throughout, so it must be one. ValidRID still checks references against
        /// Context.Resources, so with another manager a simple product must exist in both managers.
        /// </summary>
        public static void SetCosmosIdInternal(RMSelectorMgr resources, Products.Contracts.Get.SiteProductsArray products, HashSet<MissingProduct> sb = null)
        {
            // The pick lists are filtered once before the loop, and ToList snapshots them, so
            // every product is matched against the same lists. Explosive entries are split by the
            // Primer and Packaged flags into booster and packaged candidates; Stemming entries are
            // left out of both.
            var boosterResourceList = RMLibraryMgr.GetDataInterface().GetExplPickListData((resources as RMResourceMgr).Source).Where(x => x.Primer && !x.Stemming && !x.Packaged).ToList();
            var explResourceList = RMLibraryMgr.GetDataInterface().GetExplPickListData((resources as RMResourceMgr).Source).Where(x => !x.Primer && !x.Stemming && x.Packaged).ToList();
            // The IS pick list is divided by TieType value: each product type below searches only
            // its own list. Value 3 appears in both the detonator and connector lists, and value 5
            // in both the connector and harness wire lists, so one entry can match more than one
            // product type.
            var ndResourceList = RMLibraryMgr.GetDataInterface().GetISPickListData((resources as RMResourceMgr).Source).Where(x => x.TieType == 8).ToList();
            var combinationResourceList = RMLibraryMgr.GetDataInterface().GetISPickListData((resources as RMResourceMgr).Source).Where(x => x.TieType == 2).ToList();
            var detonatorResourceList = RMLibraryMgr.GetDataInterface().GetISPickListData((resources as RMResourceMgr).Source).Where(x => x.TieType == 13 || x.TieType == 3).ToList();
            // Connector candidates also require SurfaceOnly, which is why a TieType 3 entry
            // without it can only be found as a detonator.
            var connectorResourceList = RMLibraryMgr.GetDataInterface().GetISPickListData((resources as RMResourceMgr).Source).Where(x => (x.TieType == 3 || x.TieType == 5) && x.SurfaceOnly).ToList();
            var mscResourceList = RMLibraryMgr.GetDataInterface().GetISPickListData((resources as RMResourceMgr).Source).Where(x => x.TieType == 9).ToList();
            var harnessWireResourceList = RMLibraryMgr.GetDataInterface().GetISPickListData((resources as RMResourceMgr).Source).Where(x => x.TieType == 5).ToList();

            // Turns a catalogue colour string into a Color or null. An empty string, or any string
            // ColorTranslator.FromHtml rejects, gives null, so a bad colour clears CosmosColor on
            // the resource instead of stopping the whole pass.
            Color? SafeColorTranslator(string color)
            {
                if (string.IsNullOrEmpty(color)) return null;
                try
                {
                    return ColorTranslator.FromHtml(color);
                }
                catch
                {
                    return null;
                }
            }

            // Deleted products are skipped before the type switch, so their variants are neither
            // linked nor reported as missing.
            foreach (var product in products.Products)
            {
                if (product.IsDeleted)
                    continue;
                // Each case below casts the product to its concrete contract type; a failed cast
                // gives null, and the product is then ignored.
                switch (product.Type)
                {
                    // These types have no variants: the whole product maps to one resource named
                    // exactly by ShotPlusReference and is keyed in the lookup by product.Id.
                    case ProductType.Unknown:
                    case ProductType.Accessory:
                    case ProductType.IgnitionSystem:
                    case ProductType.Simulant:
                    case ProductType.CordAccessory:
                        // The reference must be non-empty and known to both Context.Resources (via
                        // ValidRID) and resources (via CheckResource); an empty product id is
                        // rejected so Guid.Empty never becomes a lookup key.
                        if (product.Id != Guid.Empty && ValidRID(product.ShotPlusReference) && (resources as RMResourceMgr).CheckResource(product.ShotPlusReference))
                        {
                            var resource = (resources as RMResourceMgr).GetResource(product.ShotPlusReference);
                            // Only CosmosID is set here; CosmosVariantID is left as it is, since
                            // these products have no variant.
                            resources.CosmosLookup.Add(product.Id, resource);
                            resource.CosmosID = product.Id;
                            // The two type tests are separate ifs, so an object matching both
                            // types gets the product colour through each.
                            if (resource is ExplResource)
                            {
                                (resource as ExplResource).CosmosColor = SafeColorTranslator(product.DisplayColor);

                            }
                            if (resource is ISResource)
                            {
                                (resource as ISResource).CosmosColor = SafeColorTranslator(product.DisplayColor);
                            }
                        }

                        break;
                    // Packaged and booster products are matched per variant, keyed by variant.Id,
                    // with colour taken from the variant rather than the product.
                    case ProductType.Packaged:
                        if (product.Id != Guid.Empty)
                        {
                            var pacProd = product as Products.Contracts.Get.Packaged;
                            // ShotPlusReference must begin with EXPL and have at least five
                            // comma-separated fields; its second and third fields give the source
                            // (or * for any source) and the resource name.
                            if (pacProd != null && ValidVariantWildRID(product.ShotPlusReference, "EXPL", out var packSource, out var packName))
                            {
                                foreach (var variant in pacProd.Variants)
                                {

                                    if (!variant.IsDeleted)
                                    {
                                        // Catalogue diameter and length are multiplied by 1000
                                        // before comparison with PackDiam and PackLen, while
                                        // weight is compared unscaled. A variant diameter of 0.032
                                        // becomes 32, which matches a PackDiam of 32.1 because the
                                        // difference 0.1 is below 0.15. The first entry in
                                        // pick-list order wins.
                                        var explRes = explResourceList
                                                        .Where(x => (x.Source == packSource || packSource == "*") && x.Name == packName)
                                                        .Where(x => Math.Abs((double)variant.Diameter * 1000 - x.PackDiam) < 0.15 &&
                                                                    Math.Abs((double)variant.Length * 1000 - x.PackLen) < 0.1 && //Mix the shaved stick and non-shaved stick
                                                                    Math.Abs((double)variant.Weight - x.PackWght) < 0.001)
                                                        .FirstOrDefault();
                                        if (explRes != null)
                                        {
                                            // The lookup and the id fields use the object returned
                                            // by GetResource for the pick-list entry, not the
                                            // pick-list entry itself.
                                            var copy = ((RMResourceMgr)resources).GetResource(explRes);
                                            resources.CosmosLookup.Add(variant.Id, copy);
                                            copy.CosmosID = product.Id;
                                            copy.CosmosVariantID = variant.Id;

                                            if (copy is ExplResource)
                                            {
                                                (copy as ExplResource).CosmosColor = SafeColorTranslator(variant.DisplayColor);

                                            }
                                        }
                                        else if (sb != null)
                                        {
                                            // Created only when a set was supplied; an entry
                                            // already present with the same ids is left as it is.
                                            var m1 = new MissingProduct(product.Id, variant.Id, variant.CalculatedName);
                                            if (!sb.Contains(m1))
                                                sb.Add(m1);
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    // Same matching as Packaged, but against the booster list, which holds Primer
                    // entries rather than Packaged ones.
                    case ProductType.Booster:
                        {
                            if (product.Id != Guid.Empty)
                            {
                                var expProd = product as Products.Contracts.Get.Booster;
                                if (expProd != null && ValidVariantWildRID(product.ShotPlusReference, "EXPL", out var boostSource, out var boostName))
                                {
                                    foreach (var variant in expProd.Variants)
                                    {
                                        if (!variant.IsDeleted)
                                        {
                                            var explRes = boosterResourceList
                                                            .Where(x => (x.Source == boostSource || boostSource == "*") && x.Name == boostName)
                                                            .Where(x => Math.Abs((double)variant.Diameter * 1000 - x.PackDiam) < 0.15 &&
                                                                        Math.Abs((double)variant.Length * 1000 - x.PackLen) < 0.1 && //Mix the shaved stick and non-shaved stick
                                                                        Math.Abs((double)variant.Weight - x.PackWght) < 0.001)
                                                            .FirstOrDefault();
                                            if (explRes != null)
                                            {
                                                var copy = ((RMResourceMgr)resources).GetResource(explRes);
                                                resources.CosmosLookup.Add(variant.Id, copy);
                                                copy.CosmosID = product.Id;
                                                copy.CosmosVariantID = variant.Id;

                                                if (copy is ExplResource)
                                                {
                                                    (copy as ExplResource).CosmosColor = SafeColorTranslator(variant.DisplayColor);

                                                }
                                            }
                                            else if (sb != null)
                                            {

                                                var m1 = new MissingProduct(product.Id, variant.Id, variant.CalculatedName);
                                                if (!sb.Contains(m1))
                                                    sb.Add(m1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Detonating cord contracts serve the NonDetonatingCord type; variants are
                    // matched by name and source first, then by the nearest roll length rather
                    // than within a tolerance.
                    case ProductType.NonDetonatingCord:
                        if (product.Id != Guid.Empty)
                        {
                            var cordProd = product as Products.Contracts.Get.DetonatingCord;
                            if (cordProd != null && ValidVariantWildRID(product.ShotPlusReference, "IS", out var cordSource, out var cordName))
                            {
                                foreach (var variant in cordProd.Variants)
                                {
                                    if (!variant.IsDeleted)
                                    {
                                        // No size filter is applied here, so every entry with the
                                        // right source and name is a candidate for the
                                        // nearest-length pick below.
                                        var ndRes = ndResourceList
                                                        .Where(x => (x.Source == cordSource || cordSource == "*") && x.Name == cordName)
                                                        .ToList();
                                        // Keeps the candidate whose UnitLength is closest to
                                        // variant.RollLength; a tie keeps the earlier one. With
                                        // RollLength 500 and lengths 300, 450, 600, the pick moves
                                        // from 300 (off by 200) to 450 (off by 50) and stays
                                        // there, since 600 is off by 100.
                                        if (ndRes.Count > 0)
                                        {
                                            ISResource first = null;
                                            foreach (var rs in ndRes)
                                            {
                                                if (first == null)
                                                {
                                                    first = rs;
                                                }
                                                else if (Math.Abs((double)variant.RollLength - rs.UnitLength) < Math.Abs((double)variant.RollLength - first.UnitLength))
                                                {
                                                    first = rs;
                                                }
                                            }
                                            // Unlike other types, the variant is always added to
                                            // the lookup, even when the ids below are not
                                            // overwritten, so several variants can share one
                                            // resource.
                                            var copy = ((RMResourceMgr)resources).GetResource(first);
                                            resources.CosmosLookup.Add(variant.Id, copy);

                                            // && binds tighter than ||: the ids are written when
                                            // the resource has no ids yet, or when the variant's
                                            // ConsumptionMode is the default value. A resource
                                            // already claimed by a variant with a non-default mode
                                            // keeps its first ids.
                                            if (!copy.CosmosID.HasValue && !copy.CosmosVariantID.HasValue || variant.ConsumptionMode == default(Products.Contracts.ConsumptionMode))
                                            {
                                                //the same non-consumption mode product will have the same dstr, need to differentiate
                                                copy.CosmosID = product.Id;
                                                copy.CosmosVariantID = variant.Id;
                                            }
                                            // The colour comes from the product, not the variant,
                                            // and is written on every match, so the last matching
                                            // variant decides it.
                                            if (copy is ISResource)
                                            {
                                                (copy as ISResource).CosmosColor = SafeColorTranslator(product.DisplayColor);

                                            }
                                        }
                                        else if (sb != null)
                                        {
                                            var m1 = new MissingProduct(product.Id, variant.Id, variant.CalculatedName);
                                            if (!sb.Contains(m1))
                                                sb.Add(m1);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Detonators are matched by name, by delay within 0.1 of Nom1 and by length
                    // within 0.1 of UnitLength; length is compared unscaled here, unlike the
                    // explosive types.
                    case ProductType.Detonator:
                        {
                            if (product.Id != Guid.Empty)
                            {
                                var detProd = product as Products.Contracts.Get.Detonator;
                                if (detProd != null && ValidVariantWildRID(product.ShotPlusReference, "IS", out var detSource, out var detName))
                                {
                                    foreach (var variant in detProd.Variants)
                                    {
                                        if (!variant.IsDeleted)
                                        {
                                            var found = false;
                                            // With a * source, every matching entry across all
                                            // sources is linked to this variant rather than only
                                            // the first.
                                            if (detSource == "*")
                                            {
                                                // This query is not materialised, so Any and the
                                                // foreach below each run the filter over
                                                // detonatorResourceList again.
                                                var detRes = detonatorResourceList
                                                                .Where(x => x.Name == detName)
                                                                .Where(x => Math.Abs(variant.Delay - x.Nom1) < 0.1 &&
                                                                            Math.Abs((double)variant.Length - x.UnitLength) < 0.1);
                                                if (detRes.Any())
                                                {
                                                    foreach (var det in detRes)
                                                    {
                                                        var copy = ((RMResourceMgr)resources).GetResource(det) as ISResource;
                                                        // Only the first matching resource is entered under
                                                        // variant.Id, but every match has its ids and colour
                                                        // stamped. With two sources each holding a matching
                                                        // entry, both carry the variant's ids while the
                                                        // lookup points at the first.
                                                        if (!resources.CosmosLookup.ContainsKey(variant.Id))
                                                            resources.CosmosLookup.Add(variant.Id, copy); //data from cosmos and local source inconsistency
                                                        copy.CosmosID = product.Id;
                                                        copy.CosmosVariantID = variant.Id;

                                                        copy.CosmosColor = SafeColorTranslator(product.DisplayColor);
                                                    }
                                                    // Set only when at least one entry matched, so an
                                                    // empty wildcard result falls through to the missing
                                                    // report below.
                                                    found = true;

                                                }
                                            }
                                            else
                                            {
                                                // With a named source, only the first entry from
                                                // that exact source is taken.
                                                var detRes = detonatorResourceList
                                                                .Where(x => (x.Source == detSource) && x.Name == detName)
                                                                .Where(x => Math.Abs(variant.Delay - x.Nom1) < 0.1 &&
                                                                            Math.Abs((double)variant.Length - x.UnitLength) < 0.1)
                                                                .FirstOrDefault();

                                                if (detRes != null)
                                                {
                                                    var copy = ((RMResourceMgr)resources).GetResource(detRes) as ISResource;
                                                    resources.CosmosLookup.Add(variant.Id, copy);
                                                    copy.CosmosID = product.Id;
                                                    copy.CosmosVariantID = variant.Id;
                                                    if (copy != null)
                                                        copy.CosmosColor = SafeColorTranslator(product.DisplayColor);

                                                    found = true;
                                                }
                                            }


                                            // The missing entry is built whether or not a set was
                                            // supplied, but it is only stored when sb is not null.
                                            if (!found)
                                            {
                                                var m1 = new MissingProduct(product.Id, variant.Id, variant.CalculatedName);
                                                if (sb != null)
                                                {
                                                    if (!sb.Contains(m1))
                                                        sb.Add(m1);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Connectors require SurfaceOnly and a delay within 0.1 of Nom1; for TieType 5
                    // entries the length test is skipped, so a TieType 5 entry matches on delay
                    // alone.
                    case ProductType.SurfaceConnector:
                        {
                            if (product.Id != Guid.Empty)
                            {
                                var connProd = product as Products.Contracts.Get.SurfaceConnector;
                                if (connProd != null && ValidVariantWildRID(product.ShotPlusReference, "IS", out var surfSource, out var surfName))
                                {
                                    foreach (var variant in connProd.Variants)
                                    {
                                        if (!variant.IsDeleted)
                                        {
                                            // The source test accepts either an exact source or
                                            // the * wildcard, then the first passing entry in list
                                            // order is used.
                                            var connRes = connectorResourceList
                                                            .Where(x => x.SurfaceOnly)
                                                            .Where(x => (x.Source == surfSource || surfSource == "*") && x.Name == surfName)
                                                            .Where(x => Math.Abs(variant.Delay - x.Nom1) < 0.1 &&
                                                                        (x.TieType == 5 || Math.Abs((double)variant.Length - x.UnitLength) < 0.1))
                                                            .FirstOrDefault();
                                            if (connRes != null)
                                            {

                                                var copy = ((RMResourceMgr)resources).GetResource(connRes);
                                                resources.CosmosLookup.Add(variant.Id, copy);
                                                copy.CosmosID = product.Id;
                                                copy.CosmosVariantID = variant.Id;
                                                if (copy is ISResource)
                                                {
                                                    (copy as ISResource).CosmosColor = SafeColorTranslator(product.DisplayColor);

                                                }
                                            }
                                            else if (sb != null)
                                            {
                                                var m1 = new MissingProduct(product.Id, variant.Id, variant.CalculatedName);
                                                if (!sb.Contains(m1))
                                                    sb.Add(m1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Combination detonators carry two delays: the in-hole delay is compared with
                    // Nom2 and the surface delay with Nom1, each within 0.1, plus length within
                    // 0.1 of UnitLength.
                    case ProductType.CombinationDetonator:
                        {
                            if (product.Id != Guid.Empty)
                            {
                                var combProd = product as Products.Contracts.Get.CombinationDetonator;
                                if (combProd != null && ValidVariantWildRID(product.ShotPlusReference, "IS", out var comboSource, out var comboName))
                                {
                                    foreach (var variant in combProd.Variants)
                                    {
                                        if (!variant.IsDeleted)
                                        {
                                            // Swapping Nom1 and Nom2 here would match surface and
                                            // in-hole delays the wrong way round; all three
                                            // conditions must hold together.
                                            var combRes = combinationResourceList
                                                            .Where(x => (x.Source == comboSource || comboSource == "*") && x.Name == comboName)
                                                            .Where(x => Math.Abs(variant.InHoleDelay - x.Nom2) < 0.1 &&
                                                                        Math.Abs(variant.SurfaceDelay - x.Nom1) < 0.1 &&
                                                                        Math.Abs((double)variant.Length - x.UnitLength) < 0.1)
                                                            .FirstOrDefault();
                                            if (combRes != null)
                                            {
                                                var copy = ((RMResourceMgr)resources).GetResource(combRes);
                                                resources.CosmosLookup.Add(variant.Id, copy);
                                                copy.CosmosID = product.Id;
                                                copy.CosmosVariantID = variant.Id;
                                                if (copy is ISResource)
                                                {
                                                    (copy as ISResource).CosmosColor = SafeColorTranslator(product.DisplayColor);

                                                }
                                            }
                                            else if (sb != null)
                                            {
                                                var m1 = new MissingProduct(product.Id, variant.Id, variant.CalculatedName);
                                                if (!sb.Contains(m1))
                                                    sb.Add(m1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Magnetic signal cord variants are matched on delay alone, within 0.1 of
                    // Nom1, after the source and name filter.
                    case ProductType.MagneticSignalCord:
                        {
                            if (product.Id != Guid.Empty)
                            {
                                var mscProd = product as Products.Contracts.Get.Msc;
                                if (mscProd != null && ValidVariantWildRID(product.ShotPlusReference, "IS", out var mscSource, out var mscName))
                                {
                                    foreach (var variant in mscProd.Variants)
                                    {
                                        if (!variant.IsDeleted)
                                        {
                                            // Length plays no part here, so two entries differing
                                            // only in length cannot be told apart, and the first
                                            // in list order is taken.
                                            var mscRes = mscResourceList
                                                            .Where(x => (x.Source == mscSource || mscSource == "*") && x.Name == mscName)
                                                            .Where(x => Math.Abs(variant.Delay - x.Nom1) < 0.1)
                                                            .FirstOrDefault();
                                            if (mscRes != null)
                                            {
                                                var copy = ((RMResourceMgr)resources).GetResource(mscRes);
                                                resources.CosmosLookup.Add(variant.Id, copy);
                                                copy.CosmosID = product.Id;
                                                copy.CosmosVariantID = variant.Id;
                                                if (copy is ISResource)
                                                {
                                                    (copy as ISResource).CosmosColor = SafeColorTranslator(product.DisplayColor);

                                                }
                                            }
                                            else if (sb != null)
                                            {
                                                var m1 = new MissingProduct(product.Id, variant.Id, variant.CalculatedName);
                                                if (!sb.Contains(m1))
                                                    sb.Add(m1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Harness wire variants are matched on length alone, within 0.1 of UnitLength,
                    // with no delay check.
                    case ProductType.HarnessWire:
                        {
                            if (product.Id != Guid.Empty)
                            {
                                var harWireProd = product as Products.Contracts.Get.HarnessWire;
                                if (harWireProd != null && ValidVariantWildRID(product.ShotPlusReference, "IS", out var wireSource, out var wireName))
                                {
                                    foreach (var variant in harWireProd.Variants)
                                    {
                                        if (!variant.IsDeleted)
                                        {
                                            // The harness wire list holds TieType 5 entries, which
                                            // the connector list also holds when they are
                                            // SurfaceOnly, so a resource can be reached from both
                                            // product types.
                                            var wireRes = harnessWireResourceList
                                                            .Where(x => (x.Source == wireSource || wireSource == "*") && x.Name == wireName)
                                                            .Where(x => Math.Abs((double)variant.Length - x.UnitLength) < 0.1)
                                                            .FirstOrDefault();
                                            if (wireRes != null)
                                            {
                                                var copy = ((RMResourceMgr)resources).GetResource(wireRes) as ISResource;
                                                resources.CosmosLookup.Add(variant.Id, copy);
                                                copy.CosmosID = product.Id;
                                                copy.CosmosVariantID = variant.Id;
                                                if (copy != null)
                                                    copy.CosmosColor = SafeColorTranslator(product.DisplayColor);

                                            }
                                            else if (sb != null)
                                            {
                                                var m1 = new MissingProduct(product.Id, variant.Id, variant.CalculatedName);
                                                if (!sb.Contains(m1))
                                                    sb.Add(m1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Any other product type is skipped silently and is not reported as missing.
                    default:
                        break;
                }
            }

            return;
        }

        /// <summary>
        /// Returns true only for a non-empty reference that Context.Resources reports as known; any
        /// exception from the check counts as not valid.
        /// </summary>
        static bool ValidRID(string rid)
        {
            if (string.IsNullOrEmpty(rid)) return false;
            try
            {
                // Always consults the global Context.Resources, whichever manager
                // SetCosmosIdInternal was given.
                return ((RMResourceMgr)Context.Resources).CheckResource(rid);
            }

            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parses a comma-separated variant reference. Field 0 must equal resType exactly, field 1
        /// is returned as source and field 2 as name. At least five fields are needed for true.
        /// "EXPL,S1,N1,a,b" with resType EXPL gives source S1, name N1 and true.
        /// </summary>
        static bool ValidVariantWildRID(string rid, string resType, out string source, out string name)
        {
            if (string.IsNullOrEmpty(rid))
            {
                source = "";
                name = "";
                return false;
            }
            try
            {
                // Split keeps empty fields, so "IS,,N1,a,b" yields an empty source, which then
                // matches only entries whose Source is empty.
                var splitted = rid.Split(',');
                source = splitted.Length > 1 ? splitted[1] : "";
                name = splitted.Length > 2 ? splitted[2] : "";

                // Source and name are already filled in before this test, so a short reference
                // such as "IS,S1,N1" returns false with both set; callers only read them when true
                // is returned.
                if (splitted.Length < 5) return false; //dont use variant

                // The comparison is ordinal and case-sensitive, so a lower-case type prefix is
                // rejected.
                if (!(splitted[0] == resType)) return false;

                return true;
            }

            catch (Exception)
            {
                source = "";
                name = "";
                return false;
            }
        }
    }
}
