/*
 * Keeps a local cache of each site's product list as JSON files on disk, one folder per Cosmos
 * environment, and loads those products into the resource managers of a project's blasts and cuts.
 * SaveProducts writes a site's list to a file named by its GUID, and GetCosmosProducts reads it
 * back. The UpdateSiteProductsFromCache and RefreshProducts overloads clear each target's site
 * resources, pass every non-deleted product through UpdateProduct, then ensure site stemming
 * exists. The static ProductCacheFolderName is shared state, which most methods recompute from the
 * current environment unless DebugMode is set. The country variants work the same way from the
 * country product cache, using the country name and an empty site GUID.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Newtonsoft.Json;

using Cosmos.Products.Contracts.Get;
using Cosmos.Products.Contracts.Serialization;
using Cosmos.Products.Contracts;
using Cosmos.Authentication;

using Calnoza.WinForms;

using Galmevo.RMLibrary;
using Galmevo.SPCosmos.Classes;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon;

using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPCommon.CountryResources;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// All members are static, so the empty constructor adds nothing and every caller shares the
    /// same folder state.
    /// </summary>
    public class CosmosProductMgr
    {
        // Where products are stored in the local file system.
        public static string ALPHA_PRODUCTS_CACHE = @"Products\Alpha";
        public static string BETA_PRODUCTS_CACHE = @"Products\Beta";
        public static string PRODUCTION_PRODUCTS_CACHE = @"Products\Prod";

        /// <summary>
        /// Stored without a dot: callers either add "." themselves or use Path.ChangeExtension, and
        /// both give the same "&lt;guid&gt;.dat" name.
        /// </summary>
        public static string PRODUCT_FILE_EXT = "dat";

        /// <summary>
        /// When true, methods stop overwriting ProductCacheFolderName, so a folder assigned to it
        /// directly stays in use instead of the environment's folder.
        /// </summary>
        public static bool DebugMode = false;

        /// <summary>
        /// Computed once when the type is first used, from the environment at that moment; the
        /// refresh at the start of most methods keeps it in step if the environment changes later.
        /// </summary>
        public static string ProductCacheFolderName = GetProductCacheFolderName();

        public CosmosProductMgr()
        {
        }

        /// <summary>
        /// Counts cache files only, without opening them; any exception, such as a missing folder,
        /// is reported as zero sites.
        /// </summary>
        public static int GetSiteCount()
        {
            if (!DebugMode)
                ProductCacheFolderName = GetProductCacheFolderName();

            try
            {
                string[] files = Directory.GetFiles(ProductCacheFolderName, "*." + PRODUCT_FILE_EXT);
                return files.Length;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Opens and deserializes every cache file to get its site ID and name, and appends the
        /// file's last write time as the sync time, e.g. "North Pit" written at 10:15 becomes
        /// "North Pit   " followed by that local time in the current culture's format.
        /// </summary>
        public static CachedSite[] GetSiteList()
        {
            if (!DebugMode)
                ProductCacheFolderName = GetProductCacheFolderName();

            List<CachedSite> retVal = new List<CachedSite>();
            try
            {
                string[] files = Directory.GetFiles(ProductCacheFolderName, "*." + PRODUCT_FILE_EXT);
                foreach (string file in files)
                {
                    DateTime lastSyncTime = File.GetLastWriteTime(file);
                    string jsonData = File.ReadAllText(file);
                    ProductsCacheData cachedData = JsonConvert.DeserializeObject<ProductsCacheData>(jsonData, getJsonSerializerSettingsRead());
                    // Only SiteId and SiteName are filled here; the CachedSite's
                    // BlastIQEnvironment and CountryCode stay null.
                    retVal.Add(new CachedSite() { SiteId = cachedData.SiteID, SiteName = cachedData.SiteName + "   " + lastSyncTime.ToString() });
                }
            }
            catch
            {
                // All-or-nothing: one unreadable or malformed file empties the whole list rather
                // than skipping that file.
                retVal.Clear();
            }
            return retVal.ToArray();
        }

        /// <summary>
        /// Overwrites the site's file, so its write time becomes the sync time that GetSiteList
        /// shows. Null products, an empty GUID or an empty name return silently without writing,
        /// and write errors are not caught here.
        /// </summary>
        public static void SaveProducts(Guid siteGuid, string siteName, SiteProductsArray products, string countryCode)
        {
            if (!DebugMode)
                ProductCacheFolderName = GetProductCacheFolderName();

            if ((products == null) || (siteGuid.Equals(Guid.Empty)) || String.IsNullOrEmpty(siteName))
                return;

            // Stored as the enum's name string; it is read back later as BlastIQEnvironment.
            string environment = CosmosConfiguration.Environment.ToString();
            ProductsCacheData productsCacheData = new ProductsCacheData(siteGuid, siteName, environment, products, countryCode);

            string jsonData = JsonConvert.SerializeObject(productsCacheData, getJsonSerializerSettingsWrite());
            // A GUID string contains no dot, so ChangeExtension simply appends ".dat", which
            // matches the path GetCosmosProducts builds by concatenation.
            File.WriteAllText(Path.ChangeExtension(Path.Combine(ProductCacheFolderName, siteGuid.ToString()), PRODUCT_FILE_EXT), jsonData);
        }

        /// <summary>
        /// Returns null for an empty GUID or when the site was never saved; read and
        /// deserialization errors propagate to the caller.
        /// </summary>
        public static ProductsCacheData GetCosmosProducts(Guid siteGuid)
        {
            if (!DebugMode)
                ProductCacheFolderName = GetProductCacheFolderName();

            if (siteGuid.Equals(Guid.Empty))
                return null;
            string jsonFile = Path.Combine(ProductCacheFolderName, siteGuid.ToString() + "." + PRODUCT_FILE_EXT);
            if (File.Exists(jsonFile))
            {
                string jsonData = File.ReadAllText(jsonFile);
                ProductsCacheData cachedData = JsonConvert.DeserializeObject<ProductsCacheData>(jsonData, getJsonSerializerSettingsRead());
                return cachedData;
            }
            return null;
        }

        /// <summary>
        /// Applies an in-memory product array to every blast and cut without touching the disk
        /// cache. Null or empty input returns false before any resources are cleared, and
        /// project.CosmosSettings must be non-null.
        /// </summary>
        public static bool LoadProducts(SiteProductsArray products, SPTProject project, List<string> problems, ref int numUpdated)
        {
            if ((products == null) || (products.Products.Count == 0))
                return false;

            // This default is overwritten two lines later, so the project's site name is always
            // the one used.
            string siteName = BaseResource.UNKNOWN_SITE;
            Guid? siteId = null;
            siteName = project.CosmosSettings.SiteName;
            siteId = project.CosmosSettings.SiteID;

            // Clear site resources.
            foreach (SPTBlast blast in project.AllBlasts)
                blast.Resources.ClearSiteResources();
            foreach (SPTCutOwner cut in project.AllCuts)
                cut.Resources.ClearSiteResources();

            foreach (Product product in products.Products)
            {
                if (product.IsDeleted)
                    continue;

                // Each product is counted and reported once, not once per blast: the count and
                // problems from the first blast are copied out and later blasts and cuts only
                // change the local copies. For example, with numUpdated at 5 and two blasts each
                // adding one, the first gives 6, which is kept, and the second takes the local
                // copy to 7, which is discarded. With no blasts, numUpdated and problems stay
                // unchanged even though cuts are updated.
                bool first = true;
                int localNumUpdated = numUpdated;

                List<string> localProblems = new List<string>();
                foreach (SPTBlast blast in project.AllBlasts)
                {
                    UpdateProduct(blast.Resources, product, localProblems, ref localNumUpdated, siteName, siteId);
                    if (first)
                    {
                        numUpdated = localNumUpdated;
                        problems.AddRange(localProblems);
                    }
                    first = false;
                }
                // Cuts reuse the local counter and problem list, so nothing they report reaches
                // the caller.
                foreach (SPTCutOwner cut in project.AllCuts)
                {
                    UpdateProduct(cut.Resources, product, localProblems, ref localNumUpdated, siteName, siteId);
                }
            }

            //Ensure Site Stemming exists
            foreach (SPTBlast blast in project.AllBlasts)
                blast.Resources.EnsureSiteStemmingExists();

            return true;
        }

        /// <summary>Updates the products for a specific blast/cut from the cache.</summary>
        /// <remarks>
        /// If the site has not been previously synchronised then false is returned
        /// </remarks>
        /// <returns>True if cached data found, False otherwise</returns>
        /// <param name="cut">Cut.</param>
        /// <param name="siteId">Site identifier.</param>
        /// <param name="problems">Problems.</param>
        /// <param name="numUpdated">Number updated.</param>
        /// <param name="siteName">Site name</param>
        /// <param name="environment">Environment</param>
        /// <param name="countryCode">CountryCode</param>
        public static bool UpdateSiteProductsFromCache(SPTCutOwner cut, Guid siteId, List<string> problems, ref int numUpdated, out string siteName, out string environment, out string countryCode)
        {
            siteName = null;
            environment = null;
            countryCode = null;

            // The project leaves country mode before the cache lookup, so the flag is already
            // false even when this returns false.
            cut.ProjectContext.UseCountryResources = false;
            ProductsCacheData cachedProducts = GetCosmosProducts(siteId);
            if (cachedProducts == null)
                return false;
            siteName = cachedProducts.SiteName;
            environment = cachedProducts.BlastIQEnvironment;
            countryCode = cachedProducts.CountryCode;
            // Clearing happens only after a cache file is found, so a site that was never synced
            // leaves the existing resources in place.
            cut.Resources.ClearSiteResources();
            foreach (Product product in cachedProducts.Products.Products)
            {
                if (product.IsDeleted)
                    continue;

                // Unlike the project overload, problems and numUpdated accumulate directly for
                // every product here.
                UpdateProduct(cut.Resources, product, problems, ref numUpdated, siteName, siteId);
            }

            //Ensure Site Stemming exists
            cut.Resources.EnsureSiteStemmingExists();

            return true;
        }

        /// <summary>Updates products for a blast from the cache.</summary>
        /// <param name="blast">Blast.</param>
        /// <param name="siteId">Site identifier.</param>
        /// <param name="problems">Problems.</param>
        /// <param name="numUpdated">Number updated.</param>
        public static bool UpdateSiteProductsFromCache(SPTBlast blast, Guid siteId, List<string> problems, ref int numUpdated, out string siteName, out string environment, out string countryCode)
        {
            siteName = null;
            environment = null;
            countryCode = null;

            // Same flow as the cut overload; exclusions are not applied here, and RefreshProducts
            // applies them afterwards.
            blast.Project.UseCountryResources = false;
            ProductsCacheData cachedProducts = GetCosmosProducts(siteId);
            if (cachedProducts == null)
                return false;
            siteName = cachedProducts.SiteName;
            environment = cachedProducts.BlastIQEnvironment;
            countryCode = cachedProducts.CountryCode;
            blast.Resources.ClearSiteResources();
            foreach (Product product in cachedProducts.Products.Products)
            {
                if (product.IsDeleted)
                    continue;

                UpdateProduct(blast.Resources, product, problems, ref numUpdated, siteName, siteId);
            }

            //Ensure Site Stemming exists
            blast.Resources.EnsureSiteStemmingExists();

            return true;
        }

        /// <summary>
        /// Cache-backed version of LoadProducts, with the same rule of counting each product once
        /// through the first blast. Returns false, with out values left null, when the site has no
        /// cache file.
        /// </summary>
        public static bool UpdateSiteProductsFromCache(SPTProject project, Guid siteId, List<string> problems, ref int numUpdated, out string siteName, out string environment, out string countryCode)
        {
            siteName = null;
            environment = null;
            countryCode = null;
            project.UseCountryResources = false;
            ProductsCacheData cachedProducts = GetCosmosProducts(siteId);
            if (cachedProducts == null)
                return false;
            siteName = cachedProducts.SiteName;
            environment = cachedProducts.BlastIQEnvironment;
            countryCode = cachedProducts.CountryCode;
            // Clear site resources.
            foreach (SPTBlast blast in project.AllBlasts)
                blast.Resources.ClearSiteResources();
            foreach (SPTCutOwner cut in project.AllCuts)
                cut.Resources.ClearSiteResources();

            foreach (Product product in cachedProducts.Products.Products)
            {
                if (product.IsDeleted)
                    continue;

                bool first = true;
                // Counts from blast calls after the first, and from all cut calls, go only into
                // this local copy.
                int localNumUpdated = numUpdated;
                List<string> localProblems = new List<string>();
                foreach (SPTBlast blast in project.AllBlasts)
                {
                    UpdateProduct(blast.Resources, product, localProblems, ref localNumUpdated, siteName, siteId);
                    if (first)
                    {
                        numUpdated = localNumUpdated;
                        problems.AddRange(localProblems);
                    }
                    first = false;
                }
                foreach (SPTCutOwner cut in project.AllCuts)
                {
                    UpdateProduct(cut.Resources, product, localProblems, ref localNumUpdated, siteName, siteId);
                }
            }

            // Ensure Site Stemming exists.
            foreach (SPTBlast blast in project.AllBlasts)
                blast.Resources.EnsureSiteStemmingExists();

            return true;
        }

        #region Country support

        /// <summary>
        /// Only runs when the project is in country mode and a global country code is set. The
        /// cache is the one CountrySupport holds; the countryCode argument is used only to build
        /// the display name given to each product.
        /// </summary>
        public static bool LoadCountryProductsFromCache(string countryCode, SPTProject project, List<string> problems, ref int numUpdated, out string environment)
        {
            environment = null;
            if (!project.UseCountryResources || String.IsNullOrEmpty(CountrySupport.CountryCode))
                return false;

            var cachedProducts = CountrySupport.GetCachedCountryProdcuts();
            if (cachedProducts == null)
                return false;
            environment = cachedProducts.BlastIQEnvironment;
            // Clear site resources.
            foreach (SPTBlast blast in project.AllBlasts)
                blast.Resources.ClearSiteResources();
            foreach (SPTCutOwner cut in project.AllCuts)
                cut.Resources.ClearSiteResources();

            foreach (Product product in cachedProducts.Products.Products)
            {
                if (product.IsDeleted)
                    continue;

                bool first = true;
                int localNumUpdated = numUpdated;
                List<string> localProblems = new List<string>();
                foreach (SPTBlast blast in project.AllBlasts)
                {
                    // Country products get the country's name in place of a site name and an empty
                    // site GUID, which keeps them apart from site-specific products.
                    UpdateProduct(blast.Resources, product, localProblems, ref localNumUpdated, CountrySupport.CountryCodeToName(countryCode), Guid.Empty);
                    if (first)
                    {
                        numUpdated = localNumUpdated;
                        problems.AddRange(localProblems);
                    }
                    first = false;
                }
                foreach (SPTCutOwner cut in project.AllCuts)
                {
                    UpdateProduct(cut.Resources, product, localProblems, ref localNumUpdated, CountrySupport.CountryCodeToName(countryCode), Guid.Empty);
                }
            }

            //Ensure Site Stemming exists
            //apply all exclusions
            foreach (SPTBlast blast in project.AllBlasts)
            {
                // Unlike the site loaders, the project-wide country load also applies exclusions
                // to each blast after stemming is ensured.
                blast.Resources.EnsureSiteStemmingExists();
                blast.Resources.ApplyExclusions();
            }

            return true;
        }

        /// <summary>
        /// Cut-level country update: no stemming check and no exclusions follow, unlike the
        /// project-level load.
        /// </summary>
        public static bool UpdateCountryProductsFromCache(string countryCode, SPTCutOwner cut, List<string> problems, ref int numUpdated, out string environment)
        {
            environment = null;
            if (!cut.ProjectContext.UseCountryResources || String.IsNullOrEmpty(CountrySupport.CountryCode))
                return false;

            var cachedProducts = CountrySupport.GetCachedCountryProdcuts();
            if (cachedProducts == null)
                return false;

            environment = cachedProducts.BlastIQEnvironment;
            cut.Resources.ClearSiteResources();
            foreach (Product product in cachedProducts.Products.Products)
            {
                if (product.IsDeleted)
                    continue;

                UpdateProduct(cut.Resources, product, problems, ref numUpdated, CountrySupport.CountryCodeToName(countryCode), Guid.Empty);
            }

            return true;
        }

        /// <summary>Updates products for a blast from the cache.</summary>
        /// <param name="countryCode">Country code</param>
        /// <param name="blast">Blast</param>
        /// <param name="problems">Problems</param>
        /// <param name="numUpdated">Number updated</param>
        /// <param name="environment">Environment</param>
        public static bool UpdateCountryProductsFromCache(string countryCode, SPTBlast blast, List<string> problems, ref int numUpdated, out string environment)
        {
            environment = null;

            // Returns false without clearing anything when the project is not in country mode or
            // no global country code is set.
            if (!blast.Project.UseCountryResources || String.IsNullOrEmpty(CountrySupport.CountryCode))
                return false;

            var cachedProducts = CountrySupport.GetCachedCountryProdcuts();
            if (cachedProducts == null)
                return false;

            environment = cachedProducts.BlastIQEnvironment;
            // Site resources are cleared only once the country cache is known to exist.
            blast.Resources.ClearSiteResources();
            foreach (Product product in cachedProducts.Products.Products)
            {
                if (product.IsDeleted)
                    continue;

                UpdateProduct(blast.Resources, product, problems, ref numUpdated, CountrySupport.CountryCodeToName(countryCode), Guid.Empty);
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Refreshes blasts only, never cuts. Each blast triggers a full save and reload of the
        /// same cache file, and the loop stops at the first blast that returns false. A project
        /// with no blasts returns true.
        /// </summary>
        public static bool RefreshProducts(SPTProject project, SiteProductsArray products)
        {
            if (project.CosmosSettings == null)
                return false;

            bool retVal = true;
            foreach (SPTBlast blast in project.AllBlasts)
            {
                // False here means the cache could not be read back, for example because
                // SaveProducts skipped writing and no earlier file existed.
                retVal = RefreshProducts(blast, project.CosmosSettings.SiteID, project.CosmosSettings.SiteName, project.CountryCode, products);
                if (!retVal)
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Returns false when the blast's project has no Cosmos settings, before anything is saved.
        /// </summary>
        public static bool RefreshProducts(SPTBlast blast, SiteProductsArray products)
        {
            if (blast.Project.CosmosSettings == null)
                return false;

            return RefreshProducts(blast, blast.Project.CosmosSettings.SiteID, blast.Project.CosmosSettings.SiteName, blast.Project.CountryCode, products);
        }

        /// <summary>
        /// Problems are still logged as warnings by the next overload, but the list and the count
        /// are discarded here.
        /// </summary>
        public static bool RefreshProducts(SPTBlast blast, Guid siteID, string siteName, string countryCode, SiteProductsArray products)
        {
            List<string> problems = new List<string>();
            int numUpdated = 0;
            return RefreshProducts(blast, siteID, siteName, countryCode, products, problems, ref numUpdated);
        }

        /// <summary>
        /// Saves first and then reloads from the file, so the blast receives the products as they
        /// round-tripped through JSON. If saving was skipped but an older file exists, that older
        /// data is applied. The siteName and countryCode arguments are used only for saving and are
        /// then overwritten by the cached values.
        /// </summary>
        public static bool RefreshProducts(SPTBlast blast, Guid siteID, string siteName, string countryCode, SiteProductsArray products, List<string> problems, ref int numUpdated)
        {
            bool retVal = true;
            SaveProducts(siteID, siteName, products, countryCode);
            string environment;
            retVal = UpdateSiteProductsFromCache(blast, siteID, problems, ref numUpdated, out siteName, out environment, out countryCode);
            // Every entry in the list is logged, including any the caller added before this call.
            if (problems.Count > 0)
            {
                foreach (string problem in problems)
                {
                    AppUtils.LogWarning("Cosmos product synchronise warning: " + problem, null);
                }
            }
            //apply all exclusions
            blast.Resources.ApplyExclusions();

            return retVal;
        }

        /// <summary>
        /// Chooses the validator and mapper from product.Type and casts to the matching class, so
        /// Type must agree with the object's runtime class or the cast throws. The validator can
        /// add reasons to problems, and only products that pass reach the mapper, which receives
        /// mgr and numUpdated. Unknown types and any value not listed are ignored without a problem
        /// entry.
        /// </summary>
        public static void UpdateProduct(RMResourceMgr mgr, Product product, List<string> problems, ref int numUpdated, string siteName, Guid? siteGuid)
        {
            switch (product.Type)
            {
                case ProductType.Bulk:
                    if (CosmosProductValidator.ValidateBulk((Bulk)product, problems))
                        CosmosProductMapper.AddorUpdateBulk(mgr, (Bulk)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Air:
                    if (CosmosProductValidator.ValidateAir((Air)product, problems))
                        CosmosProductMapper.AddorUpdateAir(mgr, (Air)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Stemming:
                    if (CosmosProductValidator.ValidateStemming((Stemming)product, problems))
                        CosmosProductMapper.AddorUpdateStemming(mgr, (Stemming)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Booster:
                    if (CosmosProductValidator.ValidateBooster((Booster)product, problems))
                        CosmosProductMapper.AddorUpdateBooster(mgr, (Booster)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Packaged:
                    if (CosmosProductValidator.ValidatePackaged((Packaged)product, problems))
                        CosmosProductMapper.AddorUpdatePackaged(mgr, (Packaged)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.CombinationDetonator:
                    if (CosmosProductValidator.ValidateCombinationDetonator((CombinationDetonator)product, problems))
                        CosmosProductMapper.AddorUpdateCombinationDetonator(mgr, (CombinationDetonator)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.DetonatingCord:
                    if (CosmosProductValidator.ValidateDetonatingCord((DetonatingCord)product, problems))
                        CosmosProductMapper.AddorUpdateDetonatingCord(mgr, (DetonatingCord)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Detonator:
                    if (CosmosProductValidator.ValidateDetonator((Detonator)product, problems))
                        CosmosProductMapper.AddorUpdateDetonator(mgr, (Detonator)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.HarnessWire:
                    if (CosmosProductValidator.ValidateHarnessWire((HarnessWire)product, problems))
                        CosmosProductMapper.AddorUpdateHarnessWire(mgr, (HarnessWire)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Msc:
                    if (CosmosProductValidator.ValidateMsc((Msc)product, problems))
                        CosmosProductMapper.AddorUpdateMsc(mgr, (Msc)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.SurfaceConnector:
                    if (CosmosProductValidator.ValidateSurfaceConnector((SurfaceConnector)product, problems))
                        CosmosProductMapper.AddorUpdateSurfaceConnector(mgr, (SurfaceConnector)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.WirelessAssembly:
                    if (CosmosProductValidator.ValidateWirelessAssembly((WirelessAssembly)product, problems))
                        CosmosProductMapper.AddorUpdateWirelessAssembly(mgr, (WirelessAssembly)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Unknown:
                    break;
                case ProductType.UnknownProductDoNotUse:
                    break;
            }
        }

        #region Utility functions

        /// <summary>
        /// Test maps to the Beta folder and Production to the Prod folder; every other environment
        /// value falls through to the Alpha folder.
        /// </summary>
        public static string GetProductCacheFolderName()
        {
            switch (CosmosConfiguration.Environment)
            {
                case CosmosEnvironment.Test:
                    return CalnozaWinUtils.AppDataFolder(BETA_PRODUCTS_CACHE, false);
                case CosmosEnvironment.Production:
                    return CalnozaWinUtils.AppDataFolder(PRODUCTION_PRODUCTS_CACHE, false);
                default:
                    // Alpha
                    return CalnozaWinUtils.AppDataFolder(ALPHA_PRODUCTS_CACHE, false);
            }
        }

        /// <summary>
        /// Newtonsoft uses the first listed converter that accepts a type, so
        /// UnknownStringEnumConverter takes precedence over the standard StringEnumConverter for
        /// the enums it handles. Property names match case-insensitively by default, which lets the
        /// camel-cased names from the write settings bind to these Pascal-cased properties.
        /// </summary>
        public static JsonSerializerSettings getJsonSerializerSettingsRead()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Include,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ContractResolver = new Microsoft.Rest.Serialization.ReadOnlyJsonContractResolver(),
                Converters = new JsonConverter[] { 
                    new Microsoft.Rest.Serialization.Iso8601TimeSpanConverter(),
                    new UnknownStringEnumConverter(),
                    new ProductJsonCreationConverter(),
                    new Newtonsoft.Json.Converters.StringEnumConverter()
                }
            };
            return settings;
        }

        /// <summary>
        /// Writes camel-cased property names and enums as strings; read-back relies on the read
        /// settings matching names case-insensitively.
        /// </summary>
        public static JsonSerializerSettings getJsonSerializerSettingsWrite()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Include,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                Converters = new JsonConverter[] { 
                    new Microsoft.Rest.Serialization.Iso8601TimeSpanConverter(),  
                    new Newtonsoft.Json.Converters.StringEnumConverter (),
                    new ProductJsonCreationConverter()
                }
            };
            return settings;
        }

        #endregion
    }

    /// <summary>
    /// There is no parameterless constructor, so Newtonsoft builds it through this constructor,
    /// matching parameters to JSON names. The "environment" parameter matches no property, so it
    /// arrives null and BlastIQEnvironment is then filled through its public setter.
    /// </summary>
    [Serializable]
    public class ProductsCacheData
    {
        public Guid SiteID { get; set; }
        public string SiteName { get; set; }
        public string BlastIQEnvironment { get; set; }
        public string CountryCode { get; set; }
        public SiteProductsArray Products { get; set; }

        public ProductsCacheData(Guid siteId, string siteName, string environment, SiteProductsArray products, string countryCode)
        {
            SiteID = siteId;
            SiteName = siteName;
            Products = products;
            BlastIQEnvironment = environment;
            CountryCode = countryCode;
        }
    }


    public class CachedSite
    {
        public string SiteName { get; set; }
        public Guid SiteId { get; set; }
        /// <summary>
        /// Read-only pair of the display name and the GUID as a string, derived from the two
        /// settable properties.
        /// </summary>
        public string Text { get { return SiteName; } }
        public string Value { get { return SiteId.ToString(); } }

        public String BlastIQEnvironment { get; set; }

        public String CountryCode { get; set; }

        /// <summary>
        /// Prefixes the name with a localized resource string; when built by GetSiteList, SiteName
        /// already includes the sync time.
        /// </summary>
        public override string ToString()
        {
            return strResources.stSiteProducts + SiteName;
        }
    }
}
