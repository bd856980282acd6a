/*
 * Keeps the user's chosen country code and a disk cache of that country's product list, kept apart
 * for each server environment. The code lives in a static field that is loaded lazily from user
 * preferences and written back to them when it changes. CheckForDefaultCountry asks for a country
 * when none is stored, then requires a login and downloads products through SaveCountryResources
 * when no cache file exists or a user is logged in, provided the server is reachable. The cache is
 * a JSON "<code>.dat" file in a folder picked by GetProductCacheFolderName;
 * GetCachedCountryProdcuts reads one back and GetCachedCountryLists lists them.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.Products.Contracts.Get;
using Cosmos.XApi;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Galmevo.SPCosmos.Services;
using Galmevo.SPTunnels.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galmevo.SPTunnels
{

    public static class CountrySupport
    {
        /// <summary>
        /// Joined as "RESOURCES_DEFAULTS/PREF_COUNTRYCODE" to form the preference path that
        /// GetCountryCode reads and SetCountry writes.
        /// </summary>
        public const string PREF_NODENAME = "RESOURCES_DEFAULTS";
        public const string PREF_COUNTRYCODE = "PREF_COUNTRYCODE";

        /// <summary>
        /// Relative app-data subfolders, one per environment, so product lists fetched from
        /// different environments are never mixed.
        /// </summary>
        public const string ALPHA_PRODUCTS_CACHE = "CountryProducts\\Alpha";        
        public const string BETA_PRODUCTS_CACHE = "CountryProducts\\Beta";
        public const string PRODUCTION_PRODUCTS_CACHE = "CountryProducts\\Prod";

        /// <summary>
        /// Given without a dot because Path.ChangeExtension adds it; CachedDataExists and
        /// GetCachedCountryProdcuts build the name with a literal ".dat", so this constant cannot
        /// change on its own.
        /// </summary>
        public const string PRODUCT_FILE_EXT = "dat";

        /// <summary>
        /// Null or empty means not yet loaded, so each read of CountryCode retries the preference
        /// lookup until a non-empty code is found.
        /// </summary>
        private static string _CountryCode;
        public static string CountryCode
        {
            get
            {
                return GetCountryCode();
            }
            set
            {
                // Goes through SetCountry, so null, empty or unchanged values are ignored rather
                // than stored.
                SetCountry(value);
            }
        }

        public static string CountryName => GetCountry();

        //Convert CountryCode to CountryName/
        public static string CountryCodeToName(string countryCode)
        {
            // Matches on the three-letter code with case-sensitive equality; an unknown code
            // yields "" instead of null.
            string countryName = Country.List.Where(x => x.ThreeLetterCode == countryCode).FirstOrDefault()?.Name;
            if (countryName == null) { countryName = ""; }
            return countryName;
        }

        //Check for Default Country,If no country code is found, then prompt user to select a country and then try to get the global products
        public static async Task<string> CheckForDefaultCountry(IWin32Window parent)
        {
            AppUtils.LogInfo($"Performing CheckForDefaultCountry with code: {CountryCode}");
            // The getter has already loaded any stored preference, so the dialog appears only when
            // neither memory nor preferences hold a code.
            if (string.IsNullOrEmpty(CountryCode))
            {
                if (!frmAskForCountry.Execute(parent, out string result))
                {
                    //user cancelled selecting country code
                    return null;
                }

                SetCountry(result);
                AppUtils.LogInfo($"CheckForDefaultCountry sets code to : {CountryCode}");
            }

            // Refreshes when the cache file is missing or a login is active, and only if the
            // server answers. For example, with a cached file and nobody logged in, nothing is
            // downloaded and the stored code is returned.
            if ((!CachedDataExists() || CosmosAuthenticator.Instance.ActiveLogin != null) && await CosmosAuthenticator.Instance.CosmosReachable())
            {

                AppUtils.LogWarning($"CheckForDefaultCountry for {CountryCode} finds no cached data or is logged in so lets refresh it");

                var loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent, true);
                // Returning null here leaves the newly chosen country saved, but no products are
                // downloaded.
                if (loginResult.ActiveLogin == null)
                {
                    return null;   //user must be logged in
                }

                try
                {
                    await SaveCountryResources(CountryCode);
                }
                catch (Exception e)
                {
                    CosmosHandleException.HandleException(e, true, "CheckForDefaultCountry", parent);
                    // _CountryCode is safe to format here because the earlier CountryCode reads
                    // have filled it.
                    XtraMessageBox.Show(
                        parent,
                        String.Format(strResources.stUnableToGetProducts, _CountryCode),
                        strResources.stSelectCountry,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return null;
                }
            }

            // Returns the field that the getter or SetCountry filled; null means the user
            // cancelled, was not logged in or the download failed.
            return _CountryCode;
        }

        //Method to check product file exists or not by file name eg ARA.dat
        public static bool CachedDataExists()
        {
            if (string.IsNullOrEmpty(CountryCode)) { return false; }

            // Builds the same "<code>.dat" path that SaveCountryResources writes, inside the
            // current environment's folder.
            string filePath = Path.Combine(GetProductCacheFolderName(), CountryCode + ".dat");

            return File.Exists(filePath);
        }

        //Method to check cached country for product file
        public static ProductsCacheData GetCachedCountryProdcuts()
        {

            AppUtils.LogInfo($"Performing GetCachedCountryProducts with code: {CountryCode}");
            if (string.IsNullOrEmpty(CountryCode)) { return null; }

            var filePath = Path.Combine(GetProductCacheFolderName(), CountryCode + ".dat");
            AppUtils.LogInfo($"GetCachedCountryProducts loading file : {filePath}");
            if (File.Exists(filePath))
            {
                var data = File.ReadAllText(filePath);
                // Read settings are paired with the write settings used in SaveCountryResources so
                // the round trip gives back the same shape.
                ProductsCacheData cacheData = JsonConvert.DeserializeObject<ProductsCacheData>(data, CosmosProductMgr.getJsonSerializerSettingsRead());
                AppUtils.LogInfo($"GetCachedCountryProducts found {cacheData.Products.Products.Count} products");
                return cacheData;
            }

            return null;
        }

        //Method to fetch and save country specific products
        public static async Task<bool> TrySaveCountryResources(IWin32Window parent)
        {
            AppUtils.LogInfo($"Performing TrySaveCountryResources with code: {CountryCode}");

            // The login comes first; if it yields no active login, the method returns false before
            // any download and the cache is left untouched.
            var loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent, true);
            if (loginResult.ActiveLogin == null)
            {
                return false;   //user must be logged in
            }

            try
            {
                await SaveCountryResources(CountryCode);
                return true;
            }
            catch (Exception e)
            {
                CosmosHandleException.HandleException(e, true, "TrySaveCountryResources", parent);
                XtraMessageBox.Show(
                    parent,
                    strResources.stUnableToSaveProducts,
                    strResources.stSelectCountry,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                AppUtils.LogInfo($"TrySaveCountryResources throws exception {e.GetType()} {e.Message}");
                return false;
            }
        }

        //Method to fetch and save country specific products
        private static async Task SaveCountryResources(string countryCode)
        {
            AppUtils.LogInfo("SaveCountryResources downloading products for : " + countryCode);
            var products = await ProductService.GetGlobalProducts(countryCode);

            // A null download writes nothing and raises no error, so an existing cache file for
            // that country stays as it was.
            if (products == null)
            {
                AppUtils.LogInfo("SaveCountryResources downloading products failed");
                return;
            }
            AppUtils.LogInfo($"SaveCountryResources found {products.Products.Count} products");
            var cacheFolder = GetProductCacheFolderName();
            // Stores the product list wrapped as SiteProductsArray together with the current
            // environment name, serialized with the write settings.
            string jsonData = JsonConvert.SerializeObject(new ProductsCacheData(Guid.Empty, null, CosmosConfiguration.Environment.ToString(), ToSiteProductsArray(products), null),
                                CosmosProductMgr.getJsonSerializerSettingsWrite());

            // The cache folder is created only here, on the first successful download.
            if (!Directory.Exists(cacheFolder))
            {
                Directory.CreateDirectory(cacheFolder);
            }
            // For code "ARA" this gives "<cache folder>\ARA.dat"; WriteAllText replaces any
            // earlier file of that name.
            var file = Path.ChangeExtension(Path.Combine(cacheFolder, countryCode), PRODUCT_FILE_EXT);
            AppUtils.LogInfo($"SaveCountryResources products saved to " + file);
            File.WriteAllText(file, jsonData);
        }

        //Method to get CountryName by using CountryCode from COuntry List
        private static string GetCountry()
        {
            return CountryCodeToName(CountryCode);
        }

        //Method to Get CountryCode from UserData if CountryCode is empty
        private static string GetCountryCode()
        {
            // Lazy load: the preference is read once and then served from the field for as long as
            // it is non-empty.
            if (string.IsNullOrEmpty(_CountryCode))
            {
                _CountryCode = PreferenceMgr.UserData.asString($"{PREF_NODENAME}/{PREF_COUNTRYCODE}", "");
            }
            return _CountryCode;
        }

        //Method to set CountryCode and save it to use data
        private static void SetCountry(string code)
        {
            // Empty codes are ignored, so the stored preference cannot be cleared this way; an
            // equal code skips a needless preference write.
            if (string.IsNullOrEmpty(code)) { return; }
            if (code == _CountryCode) { return; }

            _CountryCode = code;
            PreferenceMgr.UserData.SetValue($"{PREF_NODENAME}/{PREF_COUNTRYCODE}", code);
            AppUtils.LogInfo("CountrySupport country code changed to: " + _CountryCode);
        }

        //Methode to get folder according to Environment
        public static string GetProductCacheFolderName()
        {
            // Beta and Production have their own folders; every other environment value falls back
            // to the Alpha folder.
            switch (CosmosConfiguration.Environment)
            {
                case CosmosEnvironment.Beta:
                    return CalnozaWinUtils.AppDataFolder(CountrySupport.BETA_PRODUCTS_CACHE, false);
                case CosmosEnvironment.Production:
                    return CalnozaWinUtils.AppDataFolder(CountrySupport.PRODUCTION_PRODUCTS_CACHE, false);
                default:
                    return CalnozaWinUtils.AppDataFolder(CountrySupport.ALPHA_PRODUCTS_CACHE, false);
            }
        }

        //Convert ProductsArray to SiteProductsArray class object for JSON Serialize
        public static SiteProductsArray ToSiteProductsArray(this ProductsArray productsArray)
        {
            var siteProductArray = new SiteProductsArray();
            siteProductArray.Products = productsArray.Products;
            return siteProductArray;
        }

        //Method to get Product files and last modified
        public static CachedCountryItem[] GetCachedCountryLists()
        {
            List<CachedCountryItem> countryList = new List<CachedCountryItem>();

            var productFolder = GetProductCacheFolderName();
            // Lists the current environment's folder only. It gives an empty list if that folder is
            // missing, and it only ever gets created by a first save.
            if (!Directory.Exists(productFolder)) { return countryList.ToArray(); }
            // Only "*.dat" files are listed, and the file name without its extension is taken as
            // the country code.
            foreach (var file in Directory.GetFiles(productFolder, "*.dat"))
            {
                var lastModified = File.GetLastWriteTime(file);
                countryList.Add(new CachedCountryItem
                {
                    CountryCode = Path.GetFileNameWithoutExtension(file),
                    CountryName = $"{CountryCodeToName(Path.GetFileNameWithoutExtension(file))}   {lastModified.ToString()}"
                });
            }
            return countryList.ToArray();
        }
    }
}
