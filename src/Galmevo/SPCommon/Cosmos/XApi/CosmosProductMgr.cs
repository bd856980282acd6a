/*
 * Keeps one JSON cache file per site in an application-data folder chosen by the configured Cosmos
 * environment, and loads cached or supplied products into an RMResourceMgr. SaveProducts writes a
 * file, GetCosmosProducts reads one back, and GetSiteCount and GetSiteList scan the folder. Each
 * load that gets past its early checks clears the manager's site resources, passes each accepted
 * product through UpdateProduct (which validates it, then maps it by type) and ensures site
 * stemming exists. RefreshProducts joins these steps: it saves the given products, reloads them
 * from the file just written, logs the collected problems and applies exclusions.
 */
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.Products.Contracts;
using Cosmos.Products.Contracts.Get;
using Cosmos.Products.Contracts.Serialization;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.CountryResources;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Classes;
using System;
using System.Collections.Generic;
using System.IO;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    public class CosmosProductMgr
    {
        /// <summary>
        /// Relative folder names passed to AppDataFolder: the Test environment uses Beta,
        /// Production uses Prod, and any other environment falls back to Alpha.
        /// </summary>
        public static string ALPHA_PRODUCTS_CACHE = @"Products\Alpha";
        public static string BETA_PRODUCTS_CACHE = @"Products\Beta";
        public static string PRODUCTION_PRODUCTS_CACHE = @"Products\Prod";
        public static string PRODUCT_FILE_EXT = "dat";
        /// <summary>
        /// When true, the cache methods keep ProductCacheFolderName as assigned instead of
        /// recomputing it from the environment on each call.
        /// </summary>
        public static bool DebugMode = false;
        /// <summary>
        /// Evaluated once when the type is initialized; the cache methods overwrite it on every
        /// call unless DebugMode is set, so a later change of environment still takes effect.
        /// </summary>
        public static string ProductCacheFolderName = GetProductCacheFolderName();

        public CosmosProductMgr()
        {
        }

        /// <summary>
        /// Counts cache files by extension only, without reading them; any exception from the
        /// directory scan, such as a missing folder, yields 0.
        /// </summary>
        public static int GetSiteCount()
        {
            if (!CosmosProductMgr.DebugMode)
                CosmosProductMgr.ProductCacheFolderName = CosmosProductMgr.GetProductCacheFolderName();
            try
            {
                string[] files = Directory.GetFiles(CosmosProductMgr.ProductCacheFolderName, "*." + CosmosProductMgr.PRODUCT_FILE_EXT);
                return files.Length;
            }
            catch
            {
                return 0;
            }
        }

        public static CachedSite[] GetSiteList()
        {
            if (!CosmosProductMgr.DebugMode)
                CosmosProductMgr.ProductCacheFolderName = CosmosProductMgr.GetProductCacheFolderName();
            List<CachedSite> cachedSiteList = new List<CachedSite>();
            try
            {
                string[] files = Directory.GetFiles(CosmosProductMgr.ProductCacheFolderName, "*." + CosmosProductMgr.PRODUCT_FILE_EXT);
                foreach (string fileName in files)
                {
                    // The file's last write time goes into the display name after three spaces, so
                    // a site saved as "North Pit" shows as "North Pit   " followed by the local
                    // time string.
                    DateTime lastWriteTime = File.GetLastWriteTime(fileName);
                    string json = File.ReadAllText(fileName);
                    JsonSerializerSettings settings = CosmosProductMgr.getJsonSerializerSettingsRead();
                    // Only SiteId and SiteName are filled in; BlastIQEnvironment and CountryCode
                    // stay null on the entries returned here.
                    CachedSite cachedSite = new CachedSite();
                    ProductsCacheData productsCacheData = JsonConvert.DeserializeObject<ProductsCacheData>(json, settings);
                    cachedSite.SiteId = productsCacheData.SiteID;
                    cachedSite.SiteName = productsCacheData.SiteName + "   " + lastWriteTime.ToString();
                    cachedSiteList.Add(cachedSite);
                }
            }
            catch
            {
                // One unreadable or malformed file discards every entry already collected, so the
                // caller gets an empty array rather than a partial list.
                cachedSiteList.Clear();
            }
            return cachedSiteList.ToArray();
        }

        /// <summary>
        /// Does nothing when products is null, the GUID is empty or the name is null or empty.
        /// Otherwise it overwrites the site's file, recording the environment current at save time
        /// next to the products and country code.
        /// </summary>
        public static void SaveProducts(Guid siteGuid, string siteName, SiteProductsArray products, string countryCode)
        {
            if (!CosmosProductMgr.DebugMode)
                CosmosProductMgr.ProductCacheFolderName = CosmosProductMgr.GetProductCacheFolderName();
            if (products == null || siteGuid.Equals((object)Guid.Empty) || string.IsNullOrEmpty(siteName))
                return;
            ProductsCacheData productsCacheData = new ProductsCacheData(siteGuid, siteName, CosmosConfiguration.Environment.ToString(), products, countryCode);
            string contents = JsonConvert.SerializeObject((object)productsCacheData, CosmosProductMgr.getJsonSerializerSettingsWrite());
            // ChangeExtension appends the extension because a GUID string contains no dot, giving
            // the same folder\{guid}.dat path that GetCosmosProducts builds by concatenation.
            File.WriteAllText(Path.ChangeExtension(Path.Combine(CosmosProductMgr.ProductCacheFolderName, siteGuid.ToString()), CosmosProductMgr.PRODUCT_FILE_EXT), contents);
        }

        /// <summary>
        /// Returns null for the empty GUID or when the site has no file; read and deserialization
        /// errors are not caught here and reach the caller.
        /// </summary>
        public static ProductsCacheData GetCosmosProducts(Guid siteGuid)
        {
            if (!CosmosProductMgr.DebugMode)
                CosmosProductMgr.ProductCacheFolderName = CosmosProductMgr.GetProductCacheFolderName();
            if (siteGuid.Equals((object)Guid.Empty))
                return (ProductsCacheData)null;
            string path = Path.Combine(CosmosProductMgr.ProductCacheFolderName, siteGuid.ToString() + "." + CosmosProductMgr.PRODUCT_FILE_EXT);
            if (File.Exists(path))
            {
                string str = File.ReadAllText(path);
                JsonSerializerSettings settings = CosmosProductMgr.getJsonSerializerSettingsRead();
                string input = str;
                return JsonConvert.DeserializeObject<ProductsCacheData>(input, settings);
            }
            return (ProductsCacheData)null;
        }

        /// <summary>
        /// Loads products passed in directly rather than from the cache. Returns false on a null or
        /// empty list before touching the manager. Otherwise tags the products with the site from
        /// the current blast header, or with UNKOWN_SITE and no GUID when there is none. It returns
        /// true even if every product fails validation.
        /// </summary>
        public static bool LoadProducts(SiteProductsArray products, RMResourceMgr mgr, List<string> problems, ref int numUpdated)
        {
            if (products == null || products.Products.Count == 0)
                return false;
            string siteName = BaseResource.UNKOWN_SITE;
            Guid? siteguid;
            siteguid = new Guid?();
            if (BlastContext.Context != null && BlastContext.Context.BlastHeader.CosmosSettings != null)
            {
                siteName = BlastContext.Context.BlastHeader.CosmosSettings.SiteName;
                siteguid = new Guid?(BlastContext.Context.BlastHeader.CosmosSettings.SiteID);
            }
            // Site resources are cleared before mapping, so the manager ends up holding only the
            // products from this list.
            mgr.ClearSiteResources();
            foreach (Product product in (IEnumerable<Product>)products.Products)
            {
                // Deleted products are always skipped here, unlike LoadSiteProductsFromCache,
                // which honours CosmosProductMapper.IncludeDeletedProducts.
                if (!product.IsDeleted)
                    CosmosProductMgr.UpdateProduct(mgr, product, problems, ref numUpdated, siteName, siteguid);
            }
            mgr.EnsureSiteStemmingExists();
            return true;
        }

        /// <summary>
        /// Reads the site's cache file, maps its products into mgr and returns the stored site
        /// name, environment and country code. The outs are set to null first so they are defined
        /// on the false path, when no cache file exists.
        /// </summary>
        public static bool LoadSiteProductsFromCache(
            RMResourceMgr mgr,
            Guid siteId,
            List<string> problems,
            ref int numUpdated,
            out string siteName,
            out string environment,
            out string countryCode)
        {
            siteName = (string)null;
            environment = (string)null;
            countryCode = (string)null;
            // This is switched off before the cache lookup, so even a call that finds no file
            // leaves the manager out of country mode; LoadCountryProductsFromCache then returns
            // false until the flag is set again.
            mgr.UseCountryResources = false;
            ProductsCacheData cachedProduct = CosmosProductMgr.GetCosmosProducts(siteId);
            if (cachedProduct == null)
                return false;
            siteName = cachedProduct.SiteName;
            environment = cachedProduct.BlastIQEnvironment;
            countryCode = cachedProduct.CountryCode;
            mgr.ClearSiteResources();
            foreach (Product product in (IEnumerable<Product>)cachedProduct.Products.Products)
            {
                // Deleted products are mapped too when the mapper's IncludeDeletedProducts flag is
                // set.
                if (CosmosProductMapper.IncludeDeletedProducts || !product.IsDeleted)
                    CosmosProductMgr.UpdateProduct(mgr, product, problems, ref numUpdated, siteName, new Guid?(siteId));
            }
            mgr.EnsureSiteStemmingExists();
            return true;
        }

        /// <summary>
        /// Loads the country product list that CountrySupport holds in its cache. It needs
        /// mgr.UseCountryResources to be true and CountrySupport.CountryCode to be non-empty; the
        /// countryCode argument only supplies the display name given to each product.
        /// </summary>
        public static bool LoadCountryProductsFromCache(
          string countryCode,
          RMResourceMgr mgr,
          List<string> problems,
          ref int numUpdated,
          out string environment)
        {
            environment = (string)null;
            if (!mgr.UseCountryResources || string.IsNullOrEmpty(CountrySupport.CountryCode))
                return false;
            ProductsCacheData cachedCountryProdcuts = CountrySupport.GetCachedCountryProdcuts();
            if (cachedCountryProdcuts == null)
                return false;
            environment = cachedCountryProdcuts.BlastIQEnvironment;
            mgr.ClearSiteResources();
            foreach (Product product in (IEnumerable<Product>)cachedCountryProdcuts.Products.Products)
            {
                if (!product.IsDeleted)
                    CosmosProductMgr.UpdateProduct(mgr, product, problems, ref numUpdated, CountrySupport.CountryCodeToName(countryCode), new Guid?(Guid.Empty));
            }
            mgr.EnsureSiteStemmingExists();
            // Exclusions are applied here directly, while the site cache path leaves that step to
            // RefreshProducts.
            mgr.ApplyExclusions();
            return true;
        }

        /// <summary>
        /// Takes the site id, name and country code from the current blast's Cosmos settings;
        /// returns false when the context is not an SPBlast or has no such settings.
        /// </summary>
        public static bool RefreshProducts(SiteProductsArray products)
        {
            SPBlast context = BlastContext.Context as SPBlast;
            if (context == null || context.BlastHeader.CosmosSettings == null)
                return false;
            return CosmosProductMgr.RefreshProducts(context.BlastHeader.CosmosSettings.SiteID, context.BlastHeader.CosmosSettings.SiteName, context.BlastHeader.CosmosSettings.CountryCode, products);
        }

        /// <summary>
        /// Supplies a fresh problem list and counter, so warnings are still logged but the caller
        /// sees neither the problems nor the count.
        /// </summary>
        public static bool RefreshProducts(
          Guid siteID,
          string siteName,
          string countryCode,
          SiteProductsArray products)
        {
            int numUpdated = 0;
            return CosmosProductMgr.RefreshProducts(siteID, siteName, countryCode, products, new List<string>(), ref numUpdated);
        }

        /// <summary>
        /// Saving first means the load that follows reads exactly the products just passed in. If
        /// SaveProducts skips the write because of a null list, an empty GUID or an empty name, the
        /// load reads whatever file already exists for the site, or returns false.
        /// </summary>
        public static bool RefreshProducts(
          Guid siteID,
          string siteName,
          string countryCode,
          SiteProductsArray products,
          List<string> problems,
          ref int numUpdated)
        {
            SPBlast context = BlastContext.Context as SPBlast;
            if (context == null)
                return false;
            CosmosProductMgr.SaveProducts(siteID, siteName, products, countryCode);
            RMResourceMgr resources = context.Resources;
            string siteName1;
            string environment;
            string countryCode1;
            bool loadStatus = CosmosProductMgr.LoadSiteProductsFromCache(resources, siteID, problems, ref numUpdated, out siteName1, out environment, out countryCode1);
            // Every entry in problems is logged, including any the caller added before this call.
            if (problems.Count > 0)
            {
                foreach (string problem in problems)
                    AppUtils.LogWarning("Cosmos product synchronise warning: " + problem, (Exception)null);
            }
            // Runs whether or not the load succeeded.
            resources.ApplyExclusions();
            return loadStatus;
        }

        /// <summary>
        /// Dispatches on product.Type and casts to the matching contract type. A product that fails
        /// validation is skipped, and the validator may add a message to problems. A type with no
        /// case here is ignored without a message. Valid products go to the mapper, with numUpdated
        /// passed through by reference.
        /// </summary>
        public static void UpdateProduct(
          RMResourceMgr mgr,
          Product product,
          List<string> problems,
          ref int numUpdated,
          string siteName,
          Guid? siteGuid)
        {
            switch (product.Type)
            {
                case ProductType.Bulk:
                    if (!CosmosProductValidator.ValidateBulk((Bulk)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateBulk(mgr, (Bulk)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Booster:
                    if (!CosmosProductValidator.ValidateBooster((Booster)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateBooster(mgr, (Booster)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Detonator:
                    if (!CosmosProductValidator.ValidateDetonator((Detonator)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateDetonator(mgr, (Detonator)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.SurfaceConnector:
                    if (!CosmosProductValidator.ValidateSurfaceConnector((SurfaceConnector)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateSurfaceConnector(mgr, (SurfaceConnector)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Accessory:
                    if (!CosmosProductValidator.ValidateAccessory((Accessory)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateAccessory(mgr, (Accessory)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Packaged:
                    if (!CosmosProductValidator.ValidatePackaged((Packaged)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdatePackaged(mgr, (Packaged)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.WirelessAssembly:
                    if (!CosmosProductValidator.ValidateWirelessAssembly((WirelessAssembly)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateWirelessAssembly(mgr, (WirelessAssembly)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.DetonatingCord:
                    if (!CosmosProductValidator.ValidateDetonatingCord((DetonatingCord)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateDetonatingCord(mgr, (DetonatingCord)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Air:
                    if (!CosmosProductValidator.ValidateAir((Air)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateAir(mgr, (Air)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Stemming:
                    if (!CosmosProductValidator.ValidateStemming((Stemming)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateStemming(mgr, (Stemming)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.CombinationDetonator:
                    if (!CosmosProductValidator.ValidateCombinationDetonator((CombinationDetonator)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateCombinationDetonator(mgr, (CombinationDetonator)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.Msc:
                    if (!CosmosProductValidator.ValidateMsc((Msc)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateMsc(mgr, (Msc)product, ref numUpdated, siteName, siteGuid);
                    break;
                case ProductType.HarnessWire:
                    if (!CosmosProductValidator.ValidateHarnessWire((HarnessWire)product, problems))
                        break;
                    CosmosProductMapper.AddorUpdateHarnessWire(mgr, (HarnessWire)product, ref numUpdated, siteName, siteGuid);
                    break;
            }
        }

        /// <summary>
        /// Maps CosmosConfiguration.Environment to a folder under application data; the cache name
        /// fields above show which name each environment uses.
        /// </summary>
        public static string GetProductCacheFolderName()
        {
            switch (CosmosConfiguration.Environment)
            {
                case CosmosEnvironment.Test:
                    return CalnozaWinUtils.AppDataFolder(CosmosProductMgr.BETA_PRODUCTS_CACHE, false);
                case CosmosEnvironment.Production:
                    return CalnozaWinUtils.AppDataFolder(CosmosProductMgr.PRODUCTION_PRODUCTS_CACHE, false);
                default:
                    return CalnozaWinUtils.AppDataFolder(CosmosProductMgr.ALPHA_PRODUCTS_CACHE, false);
            }
        }

        /// <summary>
        /// Settings for reading cache files. Json.NET matches property names case-insensitively, so
        /// the camel-case names written with the write settings read back into the same properties.
        /// </summary>
        public static JsonSerializerSettings getJsonSerializerSettingsRead()
        {
            JsonSerializerSettings locationJsonData = new JsonSerializerSettings();
            locationJsonData.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
            locationJsonData.DateFormatHandling = DateFormatHandling.IsoDateFormat;
            // Date values are converted to UTC when written and again when read.
            locationJsonData.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
            locationJsonData.NullValueHandling = NullValueHandling.Include;
            locationJsonData.ReferenceLoopHandling = ReferenceLoopHandling.Serialize;
            locationJsonData.ContractResolver = (IContractResolver)new ReadOnlyJsonContractResolver();
            // Json.NET uses the first converter in this list that can handle a type, so
            // UnknownStringEnumConverter takes precedence over StringEnumConverter for the enums
            // it accepts.
            locationJsonData.Converters = (IList<JsonConverter>)new JsonConverter[4]
            {
                (JsonConverter) new Iso8601TimeSpanConverter(),
                (JsonConverter) new UnknownStringEnumConverter(),
                (JsonConverter) new global::Cosmos.Products.Contracts.Serialization.ProductJsonCreationConverter(),
                (JsonConverter) new StringEnumConverter()
            };
            return locationJsonData;
        }

        /// <summary>
        /// Settings for writing cache files: property names are camel-cased, and enums are written
        /// as their names through StringEnumConverter.
        /// </summary>
        public static JsonSerializerSettings getJsonSerializerSettingsWrite()
        {
            JsonSerializerSettings locationJsonData = new JsonSerializerSettings();
            locationJsonData.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
            locationJsonData.DateFormatHandling = DateFormatHandling.IsoDateFormat;
            locationJsonData.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
            locationJsonData.NullValueHandling = NullValueHandling.Include;
            locationJsonData.ContractResolver = (IContractResolver)new CamelCasePropertyNamesContractResolver();
            locationJsonData.Converters = (IList<JsonConverter>)new JsonConverter[3]
            {
                (JsonConverter) new Iso8601TimeSpanConverter(),
                (JsonConverter) new StringEnumConverter(),
                (JsonConverter) new global::Cosmos.Products.Contracts.Serialization.ProductJsonCreationConverter()
            };
            return locationJsonData;
        }
    }
}
