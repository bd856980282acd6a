/*
 * Maps product records from the cloud product service into the local resource manager, with one
 * public AddorUpdate method per product kind: bulk, packaged, booster, the detonator and connector
 * types, accessories, air and stemming. Each public method builds a lookup key from the product
 * Id, or from the product Id and variant Id joined by a comma. It reuses the site-store entry for
 * that key or creates and adds a new one, fills it through a private Update method, and then runs
 * the same Update on the main-store entry when that store already holds the key. The static
 * IncludeDeletedProducts flag is read by every public method except AddorUpdateDetonator. The
 * numUpdated counter, passed by reference, rises once for each product or variant that reaches the
 * end of its loop body. Shared helpers turn color strings into Color values and cloud EBS types
 * into local families.
 */
using Galmevo.RMLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    /// <summary>
    /// Static-only mapper with no instance state. Its one piece of shared state is
    /// IncludeDeletedProducts, so changing that flag affects every later sync call.
    /// </summary>
    public class CosmosProductMapper
    {
        /// <summary>
        /// Defaults to false. While false, a product or variant flagged deleted is skipped before
        /// any lookup and is not counted in numUpdated. AddorUpdateDetonator does not read this
        /// flag and handles deleted variants itself.
        /// </summary>
        public static bool IncludeDeletedProducts { get; set; } // OP-12347: include deleted products in Reporting

        /// <summary>
        /// Update AddorUpdate
        /// </summary>
        /// <param name="mgr">Explosive RM</param>
        /// <param name="product">Cosmos prouct</param>
        /// <param name="numUpdated">Total number of products updated from cloud</param>
        /// <param name="siteName">The site being synced.  This identifies the source of the products that are synched</param>
        /// <param name="siteGuid">Site GUID provided by Cosmos</param>
        public static void AddorUpdateBulk(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.Bulk product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            // Bulk products have no variants, so the whole product is keyed by its Id string
            // alone. The deleted check runs first, so a skipped product touches neither store and
            // does not raise numUpdated.
            if (!IncludeDeletedProducts && product.IsDeleted)
            {
                return; // don't add deleted product if not included
            }

            ExplResource explRes;
            // The site store is consulted first. An existing entry is reused and overwritten;
            // otherwise a new ExplResource is created.
            if (mgr.ContainsSiteProductGRID(product.Id.ToString()))
            {
                // The as-cast yields null when the stored entry is not an ExplResource or the
                // lookup returns null. In both cases the method returns with no update and no
                // count.
                explRes = mgr.GetSiteResource(product.Id.ToString()) as ExplResource;
                if (explRes == null)
                    return;  // already have this product & version
            }
            else
            {
                explRes = new ExplResource();
                // Only the Id is set before AddSiteResource. Every other field is written by
                // UpdateExpl in the next step.
                explRes.CosmosID = product.Id;
                mgr.AddSiteResource(explRes);
            }

            UpdateExpl(explRes, product, siteName, siteGuid);

            // The main store is refreshed but never added to. If the key is absent there, only the
            // site entry gets the new values. When both exist, both receive the same UpdateExpl
            // call, so their mapped fields match.
            if (mgr.ContainsGRID(product.Id.ToString()))
            {
                explRes = mgr.GetResource(product.Id.ToString()) as ExplResource;
                UpdateExpl(explRes, product, siteName, siteGuid);
            }
            // Counted once per product, whether its site entry was new or reused.
            ++numUpdated;
        }
        /// <summary>
        /// Overwrites the mapped fields of an explosive resource from a bulk product. CpexDataRecs
        /// is replaced by a fresh list on every call, so repeated syncs do not pile up records from
        /// earlier runs.
        /// </summary>
        private static void UpdateExpl(ExplResource Expl, global::Cosmos.Products.Contracts.Get.Bulk product, string siteName, Guid? siteGuid)
        {
            // A null or empty abbreviation falls back to the product name. Abbrev is then empty
            // only when the name is empty too.
            Expl.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Expl.Abbrev))
                Expl.Abbrev = product.Name;
            Expl.Density = Convert.ToDouble(product.Density);
            Expl.Name = product.Name;
            Expl.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Expl.CpexDataRecs = new List<CpexDataRec>();
            Expl.SiteName = siteName;
            Expl.SiteGuid = siteGuid;
            Expl.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);

            #region CPEX
            // Each CPEX entry becomes one CpexDataRec. CalcVer and G0 to G2 come from the table
            // level and repeat on every record, while G3 and G4 are fixed at 0. VOD is multiplied
            // by 1000, so an entry VOD of 5.2 is stored as 5200. A null Cpex adds nothing, leaving
            // the new list empty.
            if (product.Cpex != null)
            {
                product.Cpex.Entries.ForEach(r =>
                {
                    Expl.CpexDataRecs.Add(new CpexDataRec
                    {
                        CalcVer = product.Cpex.CalcVersion,
                        Diam = Convert.ToDouble(r.Diameter),
                        Eg = Convert.ToDouble(r.EG),
                        Esh = Convert.ToDouble(r.ESH),
                        Est = Convert.ToDouble(r.EST),
                        Pcj = Convert.ToDouble(r.PCJ),
                        Peq = Convert.ToDouble(r.PEQ),
                        RDensity = Convert.ToDouble(r.RockDensity),
                        VOD = Convert.ToDouble(r.VOD) * 1000,
                        YM = Convert.ToDouble(r.YM),
                        G0 = Convert.ToDouble(product.Cpex.G0),
                        G1 = Convert.ToDouble(product.Cpex.G1),
                        G2 = Convert.ToDouble(product.Cpex.G2),
                        G3 = 0, G4 = 0,
                    });
                }
                );
            }
            #endregion /* CPEX */
            // Bulk is always mapped as coupled with no EBS family. This overwrites whatever a
            // reused resource held before.
            Expl.Decoupled = false;
            Expl.EbsFamily = EBSFamily.None;

            // EffEnergy takes the relative weight strength as supplied, converted to double with
            // no scaling.
            Expl.EffEnergy = Convert.ToDouble(product.RelativeWeightStrength);

            #region IDEX
            // IDEX entries are appended to the same list after the CPEX ones rather than replacing
            // them. Their Diam is set to -1 instead of being read from the entry, which sets these
            // rows apart in the shared list. For example, three CPEX entries and two IDEX entries
            // give five records, the last two with Diam -1.
            if (product.Idex != null)
            {
                product.Idex.Entries.ForEach(r =>
                {
                    Expl.CpexDataRecs.Add(new CpexDataRec
                    {
                        CalcVer = product.Idex.CalcVersion,
                        Diam = -1,
                        Eg = Convert.ToDouble(r.EG),
                        Esh = Convert.ToDouble(r.ESH),
                        Est = Convert.ToDouble(r.EST),
                        Pcj = Convert.ToDouble(r.PCJ),
                        Peq = Convert.ToDouble(r.PEQ),
                        RDensity = Convert.ToDouble(r.RockDensity),
                        VOD = Convert.ToDouble(r.VOD) * 1000,
                        YM = Convert.ToDouble(r.YM),
                        G0 = Convert.ToDouble(product.Idex.G0),
                        G1 = Convert.ToDouble(product.Idex.G1),
                        G2 = Convert.ToDouble(product.Idex.G2),
                        G3 = 0, G4 = 0,
                    });
                }
                );
            }
            #endregion /* IDEX */

            // process the compress data
            if (product.CalculatedDensityTable != null && product.DensityMode == global::Cosmos.Products.Contracts.DensityMode.CalculatedUsingTable)
            {
                // A new CompressData list is built only when a table exists and the density mode
                // is CalculatedUsingTable. Otherwise CompressData is not touched, and a reused
                // resource keeps whatever list it already had.
                Expl.CompressData = new List<CompressDataRec>();
                foreach (var row in product.CalculatedDensityTable)
                {
                    // Each table row maps Density, DeckHeight and MinimumDiameter one to one into
                    // a CompressDataRec, in table order and without scaling.
                    var res = new CompressDataRec
                    {
                        AvDensity = Convert.ToDouble(row.Density),
                        Depth = Convert.ToDouble(row.DeckHeight),
                        MinDia = Convert.ToDouble(row.MinimumDiameter),
                    };
                    Expl.CompressData.Add(res);
                }

            }

            // Every explosive-type mapper in this class sets IsCosmosProduct and ResType "EXPL"
            // the same way: bulk, packaged, booster, air and stemming.
            Expl.IsCosmosProduct = true;
            Expl.ResType = "EXPL";

            // Only SuitableForWaterState.Wet counts as wet. Every other state, including unknown,
            // gives false.
            Expl.WetProduct = product.SuitableForWaterState == global::Cosmos.Products.Contracts.SuitableForWaterState.Wet ? true : false; //PRODT-851
            // Bulk has no variant to name a pack, so PackName repeats the product name.
            Expl.PackName = product.Name;
            // This can only be true here when IncludeDeletedProducts let a deleted product through
            // the check at the top of AddorUpdateBulk.
            Expl.IsDeleted = product.IsDeleted; // OP-12347
        }
        /// <summary>
        /// Each packaged variant becomes its own resource, keyed by product Id, a comma and variant
        /// Id. A product with three variants can therefore add up to three site entries and raise
        /// numUpdated by up to three. The deleted check reads the variant's flag.
        /// </summary>
        public static void AddorUpdatePackaged(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.Packaged product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            foreach (var variant in product.Variants)
            {
                if (!IncludeDeletedProducts && variant.IsDeleted)
                    continue; // OP-12347 Don't add deleted product if its not included

                // The comma-joined key is the same string used for the site-store and main-store
                // lookups below, so both stores must hold per-variant entries under this exact
                // format.
                var key = product.Id.ToString() + "," + variant.Id.ToString();
                ExplResource explRes;
                if (mgr.ContainsSiteProductGRID(key))
                {
                    // An entry under this key that is not an ExplResource, or a null lookup, skips
                    // only this variant. The loop carries on with the next one without counting
                    // it.
                    explRes = mgr.GetSiteResource(key) as ExplResource;
                    if (explRes == null)
                        continue;  // already have this product & version
                }
                else
                {
                    explRes = new ExplResource();
                    explRes.CosmosID = product.Id;
                    // Both ids are stored on the new resource, matching the pair that formed the
                    // key.
                    explRes.CosmosVariantID = variant.Id;
                    mgr.AddSiteResource(explRes);
                }
                UpdatePackaged(explRes, product, variant, siteName, siteGuid);

                // As with bulk, the main store is only refreshed when it already holds this
                // variant's key.
                if (mgr.ContainsGRID(key))
                {
                    explRes = mgr.GetResource(key) as ExplResource;
                    UpdatePackaged(explRes, product, variant, siteName, siteGuid);
                }
                ++numUpdated;
            }
        }
        /// <summary>
        /// Fills an explosive resource from product-level data plus one variant's pack dimensions.
        /// IsDeleted comes from the product flag. No CompressData is written here.
        /// </summary>
        private static void UpdatePackaged(ExplResource Expl, global::Cosmos.Products.Contracts.Get.Packaged product, global::Cosmos.Products.Contracts.Get.Variants.PackagedVariant variant, string siteName, Guid? siteGuid)
        {
            Expl.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Expl.Abbrev))
                Expl.Abbrev = product.Name;
            Expl.Density = Convert.ToDouble(product.Density);
            Expl.Name = product.Name;
            Expl.IsDeleted = product.IsDeleted;
            Expl.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Expl.CpexDataRecs = new List<CpexDataRec>();

            #region CPEX
            // CPEX entries are used when present. Because of the else branch, IDEX is read only
            // when Cpex is null, so a packaged product with both tables contributes CPEX rows
            // only. The #endregion between the if block and the else is a preprocessor line and
            // does not break the if/else.
            if (product.Cpex != null)
            {
                product.Cpex.Entries.ForEach(r =>
                {
                    Expl.CpexDataRecs.Add(new CpexDataRec
                    {
                        CalcVer = product.Cpex.CalcVersion,
                        Diam = Convert.ToDouble(r.Diameter),
                        Eg = Convert.ToDouble(r.EG),
                        Esh = Convert.ToDouble(r.ESH),
                        Est = Convert.ToDouble(r.EST),
                        Pcj = Convert.ToDouble(r.PCJ),
                        Peq = Convert.ToDouble(r.PEQ),
                        RDensity = Convert.ToDouble(r.RockDensity),
                        VOD = Convert.ToDouble(r.VOD) * 1000,
                        YM = Convert.ToDouble(r.YM),
                        G0 = Convert.ToDouble(product.Cpex.G0),
                        G1 = Convert.ToDouble(product.Cpex.G1),
                        G2 = Convert.ToDouble(product.Cpex.G2),
                        G3 = 0, G4 = 0,
                    });
                }
                );
            }
            #endregion /* CPEX */
            else if (product.Idex != null)
            {
                #region IDEX
                product.Idex.Entries.ForEach(r =>
                {
                    Expl.CpexDataRecs.Add(new CpexDataRec
                    {
                        CalcVer = product.Idex.CalcVersion,
                        Diam = -1,
                        Eg = Convert.ToDouble(r.EG),
                        Esh = Convert.ToDouble(r.ESH),
                        Est = Convert.ToDouble(r.EST),
                        Pcj = Convert.ToDouble(r.PCJ),
                        Peq = Convert.ToDouble(r.PEQ),
                        RDensity = Convert.ToDouble(r.RockDensity),
                        VOD = Convert.ToDouble(r.VOD) * 1000,
                        YM = Convert.ToDouble(r.YM),
                        G0 = Convert.ToDouble(product.Idex.G0),
                        G1 = Convert.ToDouble(product.Idex.G1),
                        G2 = Convert.ToDouble(product.Idex.G2),
                        G3 = 0, G4 = 0,
                    });
                });
                #endregion /* IDEX */
            }

            // Packaged resources are always flagged as both decoupled and packaged.
            Expl.Decoupled = true;
            Expl.Packaged = true;

            // Diameter and length are multiplied by 1000, while weight is copied as given. For
            // example, a variant diameter of 0.065 and length of 0.4 are stored as 65 and 400.
            Expl.PackDiam = Convert.ToDouble(variant.Diameter) * 1000;
            Expl.PackLen = Convert.ToDouble(variant.Length) * 1000;
            Expl.PackWght = Convert.ToDouble(variant.Weight);
            // Variants of one product share Name and Abbrev, which come from the product, and
            // differ by PackName, which comes from the variant.
            Expl.PackName = variant.DisplayName;

            Expl.EbsFamily = EBSFamily.None;

            Expl.EffEnergy = Convert.ToDouble(product.RelativeWeightStrength);

            Expl.IsCosmosProduct = true;
            Expl.ResType = "EXPL";

            // Packaged products are always flagged wet. No water-suitability data is read for
            // them.
            Expl.WetProduct = true;
            Expl.SiteName = siteName;
            Expl.SiteGuid = siteGuid;

            Expl.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);

        }
        /// <summary>
        /// Booster variants use the same per-variant keying, deleted check and two-store refresh as
        /// packaged ones. They produce ExplResource entries flagged as primers.
        /// </summary>
        public static void AddorUpdateBooster(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.Booster product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            foreach (var variant in product.Variants)
            {
                // OP-12347 Don't add deleted product if its not included
                if (!IncludeDeletedProducts && variant.IsDeleted)
                    continue;

                var key = product.Id.ToString() + "," + variant.Id.ToString();
                ExplResource explRes;
                if (mgr.ContainsSiteProductGRID(key))
                {
                    explRes = mgr.GetSiteResource(key) as ExplResource;
                    if (explRes == null)
                        continue;  // already have this product & version
                }
                else
                {
                    explRes = new ExplResource();
                    explRes.CosmosID = product.Id;
                    explRes.CosmosVariantID = variant.Id;
                    mgr.AddSiteResource(explRes);
                }
                UpdateBooster(explRes, product, variant, siteName, siteGuid);

                if (mgr.ContainsGRID(key))
                {
                    explRes = mgr.GetResource(key) as ExplResource;
                    UpdateBooster(explRes, product, variant, siteName, siteGuid);
                }
                ++numUpdated;
            }
        }
        /// <summary>
        /// Booster resources take Name, Abbrev and PackName from the variant's display name. Color,
        /// EBS family and reference come from the product.
        /// </summary>
        private static void UpdateBooster(ExplResource Expl, global::Cosmos.Products.Contracts.Get.Booster product, global::Cosmos.Products.Contracts.Get.Variants.BoosterVariant variant, string siteName, Guid? siteGuid)
        {
            Expl.Abbrev = variant.DisplayName;

            if (string.IsNullOrEmpty(Expl.Abbrev))
                Expl.Abbrev = variant.DisplayName;

            // Deleted status here comes from the variant, the same flag checked in
            // AddorUpdateBooster.
            Expl.IsDeleted = variant.IsDeleted; // OP-12347

            // Every booster gets a fixed density of 1.25; no density is read from the product.
            Expl.Density = 1.25;
            Expl.Name = variant.DisplayName;
            Expl.CosmosColor = SafeColorTranslator(product.DisplayColor);
            // Boosters get an empty CpexDataRecs list, and no detonation data is mapped for them.
            Expl.CpexDataRecs = new List<CpexDataRec>();
            Expl.Decoupled = false;
            Expl.Packaged = false;
            Expl.Primer = true;

            // Dimensions and weight are copied as given, without the factor of 1000 that
            // UpdatePackaged applies to diameter and length.
            Expl.PackDiam = Convert.ToDouble(variant.Diameter);
            Expl.PackLen = Convert.ToDouble(variant.Length);
            Expl.PackWght = Convert.ToDouble(variant.Weight);
            Expl.PackName = variant.DisplayName;
            // The family comes from the product's EBSType through EBSFamilyMapper. A null,
            // Unknown, Other or unlisted type gives EBSFamily.None.
            Expl.EbsFamily = EBSFamilyMapper(product.EBSType);

            // Setting EffEnergy = 0 for now, since we don't have a consistent way of 
            // obtaining a relative value from the cloud yet.
            //
            // The RWS and EffEnergy values ARE both available from the cpx file, but not
            // the cloud. Using flat PCJ/Egas vs density curves we could calculate a
            // corresponding relative weight strength.
            //
            // But the accuracy of this relative weight strength calc will vary depending
            // on the measurement device and enclosure.
            Expl.EffEnergy = 0;

            Expl.IsCosmosProduct = true;
            Expl.ResType = "EXPL";

            // Boosters are always flagged wet.
            Expl.WetProduct = true;
            Expl.SiteName = siteName;
            Expl.SiteGuid = siteGuid;

            Expl.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
        }
        /// <summary>
        /// Combination detonator variants map to ISResource entries. They use the same per-variant
        /// key, deleted check and two-store refresh as the explosive variant methods.
        /// </summary>
        public static void AddorUpdateCombinationDetonator(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.CombinationDetonator product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            foreach (var variant in product.Variants)
            {
                // OP-12347 Don't add deleted product if its not included
                if (!IncludeDeletedProducts && variant.IsDeleted)
                    continue;

                var key = product.Id.ToString() + "," + variant.Id.ToString();
                ISResource initRes;
                if (mgr.ContainsSiteProductGRID(key))
                {
                    // An entry under this key that is not an ISResource skips the variant without
                    // counting it.
                    initRes = mgr.GetSiteResource(key) as ISResource;
                    if (initRes == null)
                        continue;  // already have this product & version
                }
                else
                {
                    initRes = new ISResource();
                    initRes.CosmosID = product.Id;
                    initRes.CosmosVariantID = variant.Id;
                    mgr.AddSiteResource(initRes);
                }
                UpdateComboDet(initRes, product, variant, siteName, siteGuid);

                if (mgr.ContainsGRID(key))
                {
                    initRes = mgr.GetResource(key) as ISResource;
                    UpdateComboDet(initRes, product, variant, siteName, siteGuid);
                }

                ++numUpdated;
            }
        }
        /// <summary>
        /// Maps a variant carrying two delays. The surface delay fills the first set (Nom1, Mean1,
        /// Std1) and the in-hole delay fills the second set (Nom2, Mean2, Std2).
        /// </summary>
        private static void UpdateComboDet(ISResource Init, global::Cosmos.Products.Contracts.Get.CombinationDetonator product, global::Cosmos.Products.Contracts.Get.Variants.CombinationDetonatorVariant variant, string siteName, Guid? siteGuid)
        {
            Init.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Init.Abbrev))
                Init.Abbrev = product.Name;
            Init.Name = product.Name;
            Init.IsDeleted = product.IsDeleted; // OP-12347
            Init.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Init.PackName = variant.DisplayName;
            Init.IsCosmosProduct = true;
            Init.ResType = "IS";
            // TieType, BlockSize, CompLength, ExpWt, PropCV and PropDel are constants in this
            // mapper, not read from the product.
            Init.TieType = 2;
            // A null, empty or unparsable variant color falls back to black for BlockColor.
            // CosmosColor, set just above, stays null in the same case.
            Init.BlockColor = SafeColorTranslator(variant.DisplayColor) ?? Color.Black;
            Init.BlockSize = 4;
            Init.CompLength = 1;
            // A null delay number is stored as an empty string.
            Init.DelayNum = variant.DelayNumber ?? "";
            Init.UnitLength = Convert.ToDouble(variant.Length);
            Init.ExpWt = 0.0015;
            Init.Nom1 = Convert.ToDouble(variant.SurfaceDelay);
            // A zero mean is treated as absent and replaced by the nominal value. SurfaceDelay 17
            // with SurfaceDelayMean 0 gives Mean1 = 17, while a mean of 17.4 is used as is.
            Init.Mean1 = variant.SurfaceDelayMean == 0 ? Init.Nom1 : Convert.ToDouble(variant.SurfaceDelayMean);
            Init.Std1 = Convert.ToDouble(variant.SurfaceDelayStdDev);
            Init.Nom2 = Convert.ToDouble(variant.InHoleDelay);
            // The in-hole delay uses the same fallback: InHoleDelay 500 with InHoleDelayMean 0
            // gives Mean2 = 500.
            Init.Mean2 = variant.InHoleDelayMean == 0 ? Init.Nom2 : Convert.ToDouble(variant.InHoleDelayMean);
            Init.Std2 = Convert.ToDouble(variant.InHoleDelayStdDev);
            Init.PropCV = 0.1;
            Init.PropDel = 0.45;
            // Combination detonators are always flagged surface-only.
            Init.SurfaceOnly = true;
            Init.UnitLength = Convert.ToDouble(variant.Length);
            Init.SiteName = siteName;
            Init.SiteGuid = siteGuid;
            Init.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
        }
        public static void AddorUpdateDetonatingCord(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.DetonatingCord product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            // Only variants whose ConsumptionMode is Roll are iterated. Variants with any other
            // mode are dropped before the deleted check and are never stored or counted.
            foreach (var variant in product.Variants.Where(v => v.ConsumptionMode == global::Cosmos.Products.Contracts.ConsumptionMode.Roll))
            {
                // OP-12347 Don't add deleted product if its not included
                if (!IncludeDeletedProducts && variant.IsDeleted)
                    continue;

                var key = product.Id.ToString() + "," + variant.Id.ToString();
                ISResource initRes;
                if (mgr.ContainsSiteProductGRID(key))
                {
                    initRes = mgr.GetSiteResource(key) as ISResource;
                    if (initRes == null)
                        continue;  // already have this product & version
                }
                else
                {
                    initRes = new ISResource();
                    initRes.CosmosID = product.Id;
                    initRes.CosmosVariantID = variant.Id;
                    mgr.AddSiteResource(initRes);
                }

                UpdateDetCord(initRes, product, variant, siteName, siteGuid);

                if (mgr.ContainsGRID(key))
                {
                    initRes = mgr.GetResource(key) as ISResource;
                    UpdateDetCord(initRes, product, variant, siteName, siteGuid);
                }
                ++numUpdated;
            }
        }
        /// <summary>
        /// Maps one detonating cord roll. CoreLoad goes to Cordwt and RollLength to UnitLength, so
        /// each resource stands for one roll of that variant.
        /// </summary>
        private static void UpdateDetCord(ISResource Init, global::Cosmos.Products.Contracts.Get.DetonatingCord product, global::Cosmos.Products.Contracts.Get.Variants.DetonatingCordVariant variant, string siteName, Guid? siteGuid)
        {
            Init.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Init.Abbrev))
                Init.Abbrev = product.Name;

            Init.Name = product.Name;
            // Deleted status comes from the variant, as in the filter in
            // AddorUpdateDetonatingCord.
            Init.IsDeleted = variant.IsDeleted; // OP-12347

            Init.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Init.PackName = variant.DisplayName;
            Init.IsCosmosProduct = true;
            Init.ResType = "IS";
            Init.BlockColor = SafeColorTranslator(variant.DisplayColor) ?? Color.Black;
            // Cord uses TieType 8, PropCV 1, PropDel 0.15 and SurfaceOnly false, in contrast with
            // the surface-only mappers in this class.
            Init.TieType = 8;
            Init.Cordwt = Convert.ToDouble(product.CoreLoad);
            Init.PropCV = 1;
            Init.PropDel = 0.15;
            Init.SurfaceOnly = false;
            Init.UnitLength = Convert.ToDouble(variant.RollLength);
            Init.SiteName = siteName;
            Init.SiteGuid = siteGuid;
            Init.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
        }
        /// <summary>
        /// Handles deletion itself instead of using IncludeDeletedProducts. A deleted variant is
        /// never added to the site store, and an existing site entry for it is not refreshed. A
        /// matching main-store entry keeps its old fields but is flagged IsDeleted. numUpdated
        /// rises for every variant, deleted or not, even when nothing was written.
        /// </summary>
        public static void AddorUpdateDetonator(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.Detonator product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            foreach (var variant in product.Variants)
            {
                var key = product.Id.ToString() + "," + variant.Id.ToString();
                ISResource initRes = null;
                // initRes starts null and stays null in two cases: the key is absent and the
                // variant is deleted, or the stored entry is not an ISResource. The null check
                // below then skips the site update.
                var hasKey = mgr.ContainsSiteProductGRID(key);
                if (hasKey)
                {
                    initRes = mgr.GetSiteResource(key) as ISResource;
                }
                else
                {
                    if (!variant.IsDeleted)
                    {
                        initRes = new ISResource();
                        initRes.CosmosID = product.Id;
                        initRes.CosmosVariantID = variant.Id;
                        mgr.AddSiteResource(initRes);
                    }
                }

                // A deleted variant never refreshes the site entry, even one created by an earlier
                // sync.
                if (initRes != null && !variant.IsDeleted)
                {
                    UpdateDetonator(initRes, product, variant, siteName, siteGuid);
                }

                if (mgr.ContainsGRID(key))
                {
                    initRes = mgr.GetResource(key) as ISResource;
                    // A main-store entry of another type casts to null and is left alone.
                    if (initRes != null)
                    {
                        if (variant.IsDeleted)
                        {
                            // Only the flag changes; all other fields keep the values from the
                            // last non-deleted sync.
                            initRes.IsDeleted = true;
                        }
                        else
                        {
                            UpdateDetonator(initRes, product, variant, siteName, siteGuid);
                            // IsDeleted is forced to false after the update. This clears a flag
                            // set by an earlier sync once the variant is no longer deleted.
                            initRes.IsDeleted = false;
                        }
                    }
                }
                ++numUpdated;
            }
        }
        /// <summary>
        /// Sets the fields common to all detonators first, then lets DetonatorType pick one of four
        /// branches for tie type, delays and EBS family, and sets the site fields last. Any type
        /// other than EBS, Electric or WirelessPlug goes to the final branch.
        /// </summary>
        private static void UpdateDetonator(ISResource Init, global::Cosmos.Products.Contracts.Get.Detonator product, global::Cosmos.Products.Contracts.Get.Variants.DetonatorVariant variant, string siteName, Guid? siteGuid)
        {
            Init.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Init.Abbrev))
                Init.Abbrev = product.Name;

            Init.Name = product.Name;
            Init.IsDeleted = variant.IsDeleted; // OP-12347

            Init.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Init.PackName = variant.DisplayName;
            Init.IsCosmosProduct = true;
            Init.ResType = "IS";
            Init.BlockColor = SafeColorTranslator(variant.DisplayColor) ?? Color.Black;
            Init.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
            // EBS detonators get zero values in both delay sets, delay number "0", TieType 13 and
            // a family from EBSFamilyMapper, where a null EBSType gives EBSFamily.None.
            if (product.DetonatorType == global::Cosmos.Products.Contracts.DetonatorType.EBS)
            {
                Init.PropCV = 0;
                Init.PropDel = 0;
                Init.BlockSize = 4;
                Init.CompLength = 1;
                Init.EbsFamily = EBSFamilyMapper(product.EBSType);
                Init.TieType = 13;
                Init.ExpWt = 0.0015;
                Init.DelayNum = "0";
                Init.Mean1 = 0;
                Init.Nom1 = 0;
                Init.Std1 = 0;
                Init.Mean2 = 0;
                Init.Nom2 = 0;
                Init.Std2 = 0;
                Init.UnitLength = Convert.ToDouble(variant.Length);
            }
            else if (product.DetonatorType == global::Cosmos.Products.Contracts.DetonatorType.Electric)
            {
                // Electric detonators get TieType 4 and no EBS family. The first delay set comes
                // from the variant, with the mean falling back to the nominal when zero. The
                // second delay set is not written.
                Init.PropCV = 0;
                Init.PropDel = 0;
                Init.TieType = 4;
                Init.BlockSize = 4;
                Init.CompLength = 1;
                Init.EbsFamily = EBSFamily.None;
                Init.ExpWt = 0.0015;
                Init.DelayNum = variant.DelayNumber ?? "";
                Init.Nom1 = Convert.ToDouble(variant.Delay);
                Init.Mean1 = variant.DelayMean == 0 ? Init.Nom1 : Convert.ToDouble(variant.DelayMean);
                Init.Std1 = Convert.ToDouble(variant.DelayStdDev);
                Init.UnitLength = Convert.ToDouble(variant.Length);
            }
            else if (product.DetonatorType == global::Cosmos.Products.Contracts.DetonatorType.WirelessPlug)
            {
                // WirelessPlug shares TieType 13 and the zero first delay set with EBS. The second
                // delay set is not written, so a reused resource keeps its earlier Nom2, Mean2 and
                // Std2.
                Init.PropCV = 0;
                Init.PropDel = 0;
                Init.TieType = 13;
                Init.BlockSize = 4;
                Init.CompLength = 1;
                Init.EbsFamily = EBSFamilyMapper(product.EBSType);
                Init.ExpWt = 0.0015;
                Init.DelayNum = "0";
                Init.Mean1 = 0;
                Init.Nom1 = 0;
                Init.Std1 = 0;
                Init.UnitLength = Convert.ToDouble(variant.Length);
            }
            else
            {
                // Remaining types get TieType 3 with PropCV 0.1 and PropDel 0.45. Delays are
                // handled as in the Electric branch: Delay 25 with DelayMean 0 gives Nom1 = Mean1
                // = 25.
                Init.PropCV = 0.1;
                Init.PropDel = 0.45;
                Init.TieType = 3;
                Init.BlockSize = 4;
                Init.CompLength = 1;
                Init.EbsFamily = EBSFamily.None;
                Init.ExpWt = 0.0015;
                Init.DelayNum = variant.DelayNumber ?? "";
                Init.Nom1 = Convert.ToDouble(variant.Delay);
                Init.Mean1 = variant.DelayMean == 0 ? Init.Nom1 : Convert.ToDouble(variant.DelayMean);
                Init.Std1 = Convert.ToDouble(variant.DelayStdDev);
                Init.UnitLength = Convert.ToDouble(variant.Length);
            }
            Init.SiteName = siteName;
            Init.SiteGuid = siteGuid;
        }
        /// <summary>
        /// Harness wire variants use the same per-variant key, deleted check and two-store refresh
        /// as the other variant methods.
        /// </summary>
        public static void AddorUpdateHarnessWire(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.HarnessWire product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            foreach (var variant in product.Variants)
            {
                // OP-12347 Don't add deleted product if its not included
                if (!IncludeDeletedProducts && variant.IsDeleted)
                    continue;

                var key = product.Id.ToString() + "," + variant.Id.ToString();
                ISResource initRes;
                if (mgr.ContainsSiteProductGRID(key))
                {
                    initRes = mgr.GetSiteResource(key) as ISResource;
                    if (initRes == null)
                        continue;  // already have this product & version
                }
                else
                {
                    initRes = new ISResource();
                    initRes.CosmosID = product.Id;
                    initRes.CosmosVariantID = variant.Id;
                    mgr.AddSiteResource(initRes);
                }
                UpdateHarness(initRes, product, variant, siteName, siteGuid);
                if (mgr.ContainsGRID(key))
                {
                    initRes = mgr.GetResource(key) as ISResource;
                    UpdateHarness(initRes, product, variant, siteName, siteGuid);
                }
                ++numUpdated;
            }
        }
        /// <summary>
        /// Takes names from the variant's display name and color from both product and variant.
        /// Explosive weight, cord weight, delay number and propagation values are fixed at zero or
        /// empty, so a reused resource loses any earlier values there.
        /// </summary>
        private static void UpdateHarness(ISResource Init, global::Cosmos.Products.Contracts.Get.HarnessWire product, global::Cosmos.Products.Contracts.Get.Variants.HarnessWireVariant variant, string siteName, Guid? siteGuid)
        {
            Init.Abbrev = variant.DisplayName;
            Init.Name = variant.DisplayName;
            Init.IsDeleted = variant.IsDeleted; // OP-12347
            Init.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Init.PackName = variant.DisplayName;
            Init.IsCosmosProduct = true;
            Init.ResType = "IS";
            // Harness wire is the only mapper here using TieType 5.
            Init.TieType = 5;
            Init.BlockColor = SafeColorTranslator(variant.DisplayColor) ?? Color.Black;
            Init.BlockSize = 4;
            Init.CompLength = 1;
            Init.UnitLength = Convert.ToDouble(variant.Length);
            Init.Cordwt = 0;
            Init.DelayNum = "";
            Init.ExpWt = 0;
            Init.PropCV = 0;
            Init.PropDel = 0;
            Init.SurfaceOnly = true;
            Init.SiteName = siteName;
            Init.SiteGuid = siteGuid;
            Init.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
        }
        /// <summary>
        /// Accessories have no variants and are keyed by product Id alone. They map to
        /// AccessoryResource, which receives no colors, dimensions or delays.
        /// </summary>
        public static void AddorUpdateAccessory(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.Accessory product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            if (!IncludeDeletedProducts && product.IsDeleted)
                return; // Don't add deleted product if its not included
            var key = product.Id.ToString();

            AccessoryResource Init;
            if (mgr.ContainsSiteProductGRID(key))
            {
                // An entry under this Id that is not an AccessoryResource skips the product
                // without counting it.
                Init = mgr.GetSiteResource(key) as AccessoryResource;
                if (Init == null)
                    return;  // already have this product & version
            }
            else
            {
                Init = new AccessoryResource();
                Init.CosmosID = product.Id;
                mgr.AddSiteResource(Init);
            }
            UpdateAccessory(Init, product, siteName, siteGuid);
            if (mgr.ContainsGRID(key))
            {
                Init = mgr.GetResource(key) as AccessoryResource;
                UpdateAccessory(Init, product, siteName, siteGuid);
            }
            ++numUpdated;
        }
        /// <summary>
        /// Copies only names, the deleted flag, the reference and site data, and sets ResType to
        /// "ACC" rather than "IS" or "EXPL".
        /// </summary>
        private static void UpdateAccessory(AccessoryResource Init, global::Cosmos.Products.Contracts.Get.Accessory product, string siteName, Guid? siteGuid)
        {
            Init.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Init.Abbrev))
                Init.Abbrev = product.Name;
            Init.Name = product.Name;
            Init.IsDeleted = product.IsDeleted; // OP-12347
            Init.IsCosmosProduct = true;
            Init.ResType = "ACC";
            Init.SiteName = siteName;
            Init.SiteGuid = siteGuid;
            Init.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
        }
        /// <summary>
        /// Msc variants use the same per-variant key, deleted check and two-store refresh as the
        /// other variant methods.
        /// </summary>
        public static void AddorUpdateMsc(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.Msc product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            foreach (var variant in product.Variants)
            {
                // OP-12347 Don't add deleted product if its not included
                if (!IncludeDeletedProducts && variant.IsDeleted)
                    continue;

                var key = product.Id.ToString() + "," + variant.Id.ToString();
                ISResource initRes;
                if (mgr.ContainsSiteProductGRID(key))
                {
                    initRes = mgr.GetSiteResource(key) as ISResource;
                    if (initRes == null)
                        continue;  // already have this product & version
                }
                else
                {
                    initRes = new ISResource();
                    initRes.CosmosID = product.Id;
                    initRes.CosmosVariantID = variant.Id;
                    mgr.AddSiteResource(initRes);
                }
                UpdateMsc(initRes, product, variant, siteName, siteGuid);

                if (mgr.ContainsGRID(key))
                {
                    initRes = mgr.GetResource(key) as ISResource;
                    UpdateMsc(initRes, product, variant, siteName, siteGuid);
                }
                ++numUpdated;
            }
        }
        /// <summary>
        /// Maps a variant with a single delay set. No delay number or length is read from the
        /// variant, and IsDeleted comes from the product flag.
        /// </summary>
        private static void UpdateMsc(ISResource Init, global::Cosmos.Products.Contracts.Get.Msc product, global::Cosmos.Products.Contracts.Get.Variants.MscVariant variant, string siteName, Guid? siteGuid)
        {
            Init.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Init.Abbrev))
                Init.Abbrev = product.Name;
            Init.Name = product.Name;
            Init.IsDeleted = product.IsDeleted; // OP-12347
            Init.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Init.PackName = variant.DisplayName;
            Init.IsCosmosProduct = true;
            Init.ResType = "IS";
            Init.TieType = 9;
            Init.BlockColor = SafeColorTranslator(variant.DisplayColor) ?? Color.Black;
            Init.BlockSize = 4;
            Init.CompLength = 1;
            Init.ExpWt = 0.0015;

            Init.Nom1 = Convert.ToDouble(variant.Delay);
            // A zero mean falls back to the nominal, so Delay 100 with DelayMean 0 gives Mean1 =
            // 100.
            Init.Mean1 = variant.DelayMean == 0 ? Init.Nom1 : Convert.ToDouble(variant.DelayMean);
            // The standard deviation is derived, not read: 5 percent of the nominal delay, so
            // Delay 100 gives Std1 = 5 and Delay 0 gives 0.
            Init.Std1 = Convert.ToDouble(variant.Delay) * 0.05;

            Init.PropCV = 0.1;
            Init.PropDel = 0.45;
            Init.SurfaceOnly = true;
            // The delay number is fixed at "0" for every Msc variant.
            Init.DelayNum = "0";

            Init.SiteName = siteName;
            Init.SiteGuid = siteGuid;
            Init.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
        }
        /// <summary>
        /// Surface connector variants use the same per-variant key, deleted check and two-store
        /// refresh as the other variant methods.
        /// </summary>
        public static void AddorUpdateSurfaceConnector(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.SurfaceConnector product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            foreach (var variant in product.Variants)
            {
                // OP-12347 Don't add deleted product if its not included
                if (!IncludeDeletedProducts && variant.IsDeleted)
                    continue;

                var key = product.Id.ToString() + "," + variant.Id.ToString();
                ISResource initRes;
                if (mgr.ContainsSiteProductGRID(key))
                {
                    initRes = mgr.GetSiteResource(key) as ISResource;
                    if (initRes == null)
                        continue;  // already have this product & version
                }
                else
                {
                    initRes = new ISResource();
                    initRes.CosmosID = product.Id;
                    initRes.CosmosVariantID = variant.Id;
                    mgr.AddSiteResource(initRes);
                }
                UpdateSurface(initRes, product, variant, siteName, siteGuid);

                if (mgr.ContainsGRID(key))
                {
                    initRes = mgr.GetResource(key) as ISResource;
                    UpdateSurface(initRes, product, variant, siteName, siteGuid);
                }
                ++numUpdated;
            }
        }
        /// <summary>
        /// Surface connectors get TieType 3 and the same PropCV and PropDel as the final detonator
        /// branch. Only the first delay set is filled, with the mean falling back to the nominal
        /// when zero.
        /// </summary>
        private static void UpdateSurface(ISResource Init, global::Cosmos.Products.Contracts.Get.SurfaceConnector product, global::Cosmos.Products.Contracts.Get.Variants.SurfaceConnectorVariant variant, string siteName, Guid? siteGuid)
        {
            Init.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Init.Abbrev))
                Init.Abbrev = product.Name;
            Init.Name = product.Name;
            Init.IsDeleted = variant.IsDeleted; // OP-12347
            Init.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Init.PackName = variant.DisplayName;
            Init.IsCosmosProduct = true;
            Init.ResType = "IS";
            Init.TieType = 3;
            Init.BlockColor = SafeColorTranslator(variant.DisplayColor) ?? Color.Black;
            Init.BlockSize = 4;
            Init.CompLength = 1;
            // A null delay number is stored as an empty string, as in the other mappers that read
            // DelayNumber.
            Init.DelayNum = variant.DelayNumber ?? "";
            Init.UnitLength = Convert.ToDouble(variant.Length);
            Init.ExpWt = 0.0015;
            Init.Nom1 = Convert.ToDouble(variant.Delay);
            Init.Mean1 = variant.DelayMean == 0 ? Init.Nom1 : Convert.ToDouble(variant.DelayMean);
            Init.Std1 = Convert.ToDouble(variant.DelayStdDev);
            Init.PropCV = 0.1;
            Init.PropDel = 0.45;
            Init.SurfaceOnly = true;
            Init.SiteName = siteName;
            Init.SiteGuid = siteGuid;
            Init.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
        }
        /// <summary>
        /// Wireless assemblies have no variants and are keyed by product Id alone. Building the key
        /// before the deleted check does not change the result.
        /// </summary>
        public static void AddorUpdateWirelessAssembly(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.WirelessAssembly product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            var key = product.Id.ToString();
            // OP-12347 Don't add deleted product if its not included
            if (!IncludeDeletedProducts && product.IsDeleted)
                return;

            ISResource initRes;
            if (mgr.ContainsSiteProductGRID(key))
            {
                initRes = mgr.GetSiteResource(key) as ISResource;
                if (initRes == null)
                    return; // already have this product & version
            }
            else
            {
                initRes = new ISResource();
                initRes.CosmosID = product.Id;
                mgr.AddSiteResource(initRes);
            }
            UpdateWireless(initRes, product, siteName, siteGuid);

            if (mgr.ContainsGRID(key))
            {
                initRes = mgr.GetResource(key) as ISResource;
                UpdateWireless(initRes, product, siteName, siteGuid);
            }
            ++numUpdated;
        }
        /// <summary>
        /// Uses the product's color for both CosmosColor and BlockColor, with black as the
        /// BlockColor fallback. TieType is 15 and the family comes from EBSFamilyMapper. No
        /// dimensions, delays or weights are written.
        /// </summary>
        private static void UpdateWireless(ISResource Init, global::Cosmos.Products.Contracts.Get.WirelessAssembly product, string siteName, Guid? siteGuid)
        {
            Init.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Init.Abbrev))
                Init.Abbrev = product.Name;
            Init.Name = product.Name;
            Init.IsDeleted = product.IsDeleted;
            Init.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Init.PackName = product.Name;
            Init.EbsFamily = EBSFamilyMapper(product.EBSType);
            Init.IsCosmosProduct = true;
            Init.ResType = "IS";
            Init.BlockColor = SafeColorTranslator(product.DisplayColor) ?? Color.Black;
            Init.TieType = 15;
            Init.SiteName = siteName;
            Init.SiteGuid = siteGuid;
            Init.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
        }
        /// <summary>
        /// Air products are keyed by product Id alone and map to ExplResource entries flagged as
        /// stemming.
        /// </summary>
        public static void AddorUpdateAir(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.Air product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            // OP-12347 Don't add deleted product if its not included
            if (!IncludeDeletedProducts && product.IsDeleted)
                return;

            ExplResource Expl;
            if (mgr.ContainsSiteProductGRID(product.Id.ToString()))
            {
                Expl = mgr.GetSiteResource(product.Id.ToString()) as ExplResource;
                if (Expl == null)
                    return;  // already have this product & version
            }
            else
            {
                Expl = new ExplResource();
                Expl.CosmosID = product.Id;
                mgr.AddSiteResource(Expl);
            }

            UpdateAir(Expl, product, siteName, siteGuid);

            if (mgr.ContainsGRID(product.Id.ToString()))
            {
                Expl = mgr.GetResource(product.Id.ToString()) as ExplResource;
                UpdateAir(Expl, product, siteName, siteGuid);
            }
            ++numUpdated;
        }
        /// <summary>
        /// Air gets zero density and zero EffEnergy, and an empty CpexDataRecs list.
        /// </summary>
        private static void UpdateAir(ExplResource Expl, global::Cosmos.Products.Contracts.Get.Air product, string siteName, Guid? siteGuid)
        {
            Expl.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Expl.Abbrev))
                Expl.Abbrev = product.Name;
            Expl.Density = 0;
            Expl.Name = product.Name;
            Expl.IsDeleted = product.IsDeleted; // OP-12347
            Expl.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Expl.CpexDataRecs = new List<CpexDataRec>();
            // Decoupled and Packaged are true only when IsDevice equals true. Any other value sets
            // both to false.
            Expl.Decoupled = product.IsDevice == true ? true : false;
            // Air is flagged as stemming, the same flag UpdateStemming sets.
            Expl.Stemming = true;
            Expl.Packaged = product.IsDevice == true ? true : false;
            Expl.EbsFamily = EBSFamily.None;

            Expl.EffEnergy = 0;

            Expl.IsCosmosProduct = true;
            Expl.ResType = "EXPL";

            Expl.WetProduct = true;
            Expl.PackName = product.Name;
            Expl.SiteName = siteName;
            Expl.SiteGuid = siteGuid;

            Expl.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
        }
        /// <summary>
        /// Stemming products are keyed by product Id alone, with the same deleted check and
        /// two-store refresh as air.
        /// </summary>
        public static void AddorUpdateStemming(RMResourceMgr mgr, global::Cosmos.Products.Contracts.Get.Stemming product, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            // OP-12347 Don't add deleted product if its not included
            if (!IncludeDeletedProducts && product.IsDeleted)
                return;


            ExplResource Expl;
            if (mgr.ContainsSiteProductGRID(product.Id.ToString()))
            {
                Expl = mgr.GetSiteResource(product.Id.ToString()) as ExplResource;
                if (Expl == null)
                    return;  // already have this product & version
            }
            else
            {
                Expl = new ExplResource();
                Expl.CosmosID = product.Id;
                mgr.AddSiteResource(Expl);
            }

            UpdateStemming(Expl, product, siteName, siteGuid);

            if (mgr.ContainsGRID(product.Id.ToString()))
            {
                Expl = mgr.GetResource(product.Id.ToString()) as ExplResource;
                UpdateStemming(Expl, product, siteName, siteGuid);
            }
            ++numUpdated;
        }
        /// <summary>
        /// Stemming gets a fixed density of 2.5, zero energy, an empty CpexDataRecs list, and is
        /// neither decoupled nor packaged.
        /// </summary>
        private static void UpdateStemming(ExplResource Expl, global::Cosmos.Products.Contracts.Get.Stemming product, string siteName, Guid? siteGuid)
        {
            Expl.Abbrev = product.Abbreviation;
            if (string.IsNullOrEmpty(Expl.Abbrev))
                Expl.Abbrev = product.Name;
            Expl.Density = 2.5;
            Expl.Name = product.Name;
            Expl.IsDeleted = product.IsDeleted; // OP-12347
            Expl.CosmosColor = SafeColorTranslator(product.DisplayColor);
            Expl.CpexDataRecs = new List<CpexDataRec>();
            Expl.Decoupled = false;
            Expl.Stemming = true;
            Expl.Packaged = false;
            Expl.EbsFamily = EBSFamily.None;
            Expl.EffEnergy = 0;
            Expl.IsCosmosProduct = true;
            Expl.SiteName = siteName;
            Expl.SiteGuid = siteGuid;
            Expl.ResType = "EXPL";
            Expl.WetProduct = true;
            Expl.PackName = product.Name;
            Expl.CosmosRID = RMResourceMgr.WildRIDSource(product.ShotPlusReference);
        }
        /// <summary>
        /// Returns null for null or empty input and for any exception thrown by
        /// ColorTranslator.FromHtml, so callers never see a parse error. Hex strings such as
        /// "#FF0000" and named colors are handled by FromHtml.
        /// </summary>
        private static Color? SafeColorTranslator(string color)
        {
            if (string.IsNullOrEmpty(color))
                return null;
            try
            {
                // The comparison is exact and case-sensitive, so only "Grey" is rewritten; "grey"
                // or "GREY" go to FromHtml unchanged.
                if (color == "Grey")
                    color = "Gray";
                return ColorTranslator.FromHtml(color);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Translates the cloud EBS type into the local family. A null, unknown or other type maps
        /// to none.
        /// </summary>
        private static EBSFamily EBSFamilyMapper(global::Cosmos.Products.Contracts.EBSType? ebsType)
        {
            // A null type returns None before the switch is reached.
            if (!ebsType.HasValue)
                return EBSFamily.None;
            // Each listed cloud type maps to the local family of the same name.
            switch (ebsType.Value)
            {
                case global::Cosmos.Products.Contracts.EBSType.Ikon:
                    return EBSFamily.Ikon;
                case global::Cosmos.Products.Contracts.EBSType.Unitronic:
                    return EBSFamily.Unitronic;
                case global::Cosmos.Products.Contracts.EBSType.eDev:
                    return EBSFamily.eDev;
                case global::Cosmos.Products.Contracts.EBSType.WebGen100:
                    return EBSFamily.WebGen100;
                case global::Cosmos.Products.Contracts.EBSType.WebGen200:
                    return EBSFamily.WebGen200;
                case global::Cosmos.Products.Contracts.EBSType.DragonDet:
                    return EBSFamily.DragonDet;
                // Unknown, Other and any value not listed in this switch all fall through to
                // EBSFamily.None.
                case global::Cosmos.Products.Contracts.EBSType.Unknown:
                case global::Cosmos.Products.Contracts.EBSType.Other:
                default:
                    return EBSFamily.None;
            }
        }
    }
}
