/*
 * Keeps the user's chosen three-letter country code in user preferences and keeps a product list
 * for each country on disk. CheckForDefaultCountry first makes sure a code exists, asking through
 * frmAskForCountry if needed. It then logs in and downloads products when no cache file exists or
 * a login is already active, provided the service can be reached. SaveCountryResources writes the
 * products as JSON to a file named after the code with the dat extension, in a folder chosen by
 * the current environment, and CachedDataExists, GetCachedCountryProdcuts and
 * GetCachedCountryLists read that same folder and naming back. The code is held in a static field
 * that is loaded from preferences on first read.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.XApi;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galmevo.SPCommon.CountryResources
{
    public static class CountrySupport
    {
        /// <summary>
        /// Our preference node where we save our default country code
        /// </summary>
        public const string PREF_NODENAME = "RESOURCES_DEFAULTS";

        /// <summary>
        /// The country code key string
        /// </summary>
        public const string PREF_COUNTRYCODE = "PREF_COUNTRYCODE";

        /// <summary>
        /// Where we keep our products for each country
        /// </summary>
        public const String ALPHA_PRODUCTS_CACHE = "CountryProducts\\Alpha";
        /// <summary>
        /// Each environment has its own cache folder, so product data saved in one environment is
        /// never read in another; GetProductCacheFolderName picks among these folders.
        /// </summary>
        public const String BETA_PRODUCTS_CACHE = "CountryProducts\\Beta";
        public const String PRODUCTION_PRODUCTS_CACHE = "CountryProducts\\Prod"; 
        public const String PRODUCT_FILE_EXT = "dat";

        /// <summary>
        /// The country code set for the application
        /// </summary>
        static private string _CountryCode;
        /// <summary>
        /// Reads go through GetCountryCode, which reloads from preferences while the cached value
        /// is empty. Writes ignore null or empty codes and save only a code that has changed.
        /// </summary>
        static public string CountryCode {
            get { return GetCountryCode(); }
            set { SetCountry(value); }
        }

        /// <summary>
        /// Returns the country name as set by the country code
        /// </summary>
        static public string CountryName
        {
           get { return GetCountry(); }
        }

        static public string CountryCodeToName(string countryCode)
        {
            // Matches the three-letter code exactly; an unknown or null code gives an empty string
            // rather than null.
            string countryName = Country.List.Where(x => x.ThreeLetterCode == countryCode).FirstOrDefault()?.Name;
            if (countryName == null) countryName = "";
            return countryName;
        }
     
        /// <summary>
        /// The default country must be set by the application using this code 
        /// </summary>
        static public async Task<string> CheckForDefaultCountry(IWin32Window parent)
        {
            // Returns null when the user cancels the country dialog, when login gives no active
            // login, or when the download throws; otherwise it returns the current code.
            AppUtils.LogInfo("Performing CheckForDefaultCountry with code: " + CountryCode);

            //  if we don't have a default country, then pick one, but don't update if 
            //  we're just setting a temp default
            if (string.IsNullOrEmpty(CountryCode))
                if (frmAskForCountry.Execute(parent, out string countryCode))
                {
                    //  returns the code for the country
                    SetCountry(countryCode);
                    AppUtils.LogInfo("CheckForDefaultCountry sets code to : " + CountryCode);
                }
                else
                    return null;

            // A refresh happens only when the service is reachable and either there is no cache
            // file or a login is active. Because of short-circuiting, reachability is checked only
            // when the first condition holds. With a cache present, no login and no connection,
            // the saved code is returned without any download.
            if ((!CachedDataExists() || CosmosAuthenticator.Instance.ActiveLogin != null) && await CosmosAuthenticator.Instance.CosmosReachable())
            {
                AppUtils.LogWarning("CheckForDefaultCountry for " + CountryCode + " finds no cached data or is logged in so lets refresh it");

                // Even with an active login this goes through AuthenticateWithUserLogin; if no
                // ActiveLogin comes back, the method returns null and nothing is downloaded.
                var loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent, startLocalServer:true);
                if (loginResult.ActiveLogin == null)
                    return null;

                try
                {
                    await SaveCountryResources(CountryCode);
                }
                catch (Exception ex)
                {
                    // Download or write errors are handled and shown to the user, and null is
                    // returned so callers do not go on as if products were cached.
                    CosmosHandleException.HandleException(ex, true, "CheckForDefaultCountry", parent);
                    XtraMessageBox.Show(parent, 
                        String.Format(StrResources.stUnableToGetProducts, _CountryCode), 
                        StrResources.stSelectCountry, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);

                    return null;
                }
            }

            // Returns the field rather than the property; the earlier reads of CountryCode have
            // already loaded it by this point.
            return _CountryCode;
        }

        /// <summary>
        /// Check for the presence of cached data for the currently selected country code
        /// </summary>
        static public bool CachedDataExists()
        {
            //  must have a countrycode selected
            if (string.IsNullOrEmpty(CountryCode))
                return false;


            // This path must match the one SaveCountryResources builds: for the code NZL it is the
            // file NZL.dat in the environment's cache folder.
            var file = Path.Combine(GetProductCacheFolderName(), CountryCode + '.' + PRODUCT_FILE_EXT);
            return File.Exists(file);
        }

        /// <summary>
        /// Retrieves cached data for the CountryCode from disk
        /// </summary>
        static public ProductsCacheData GetCachedCountryProdcuts()
        {
            AppUtils.LogInfo("Performing GetCachedCountryProducts with code: " + CountryCode);
            //  must have a countrycode selected
            if (string.IsNullOrEmpty(CountryCode)) 
                return null;

            var file = Path.Combine(GetProductCacheFolderName(), CountryCode + '.' + PRODUCT_FILE_EXT);
            AppUtils.LogInfo("GetCachedCountryProducts loading file : " + file);
            if (File.Exists(file))
            {
                var json = File.ReadAllText(file);
                // Reads with the product manager's read settings, which pair with the write
                // settings used when saving; malformed JSON throws to the caller.
                var products = JsonConvert.DeserializeObject<ProductsCacheData>(json, CosmosProductMgr.getJsonSerializerSettingsRead());

                AppUtils.LogInfo($"GetCachedCountryProducts found {products.Products.Products.Count} products");

                return products;
            }
            // Returns null both when no code is set and when the file is missing, so callers
            // cannot tell the two cases apart from the result.
            return null;

        }

        static public async Task<bool> TrySaveCountryResources(IWin32Window parent)
        {
            AppUtils.LogInfo("Performing TrySaveCountryResources with code: " + CountryCode);
            // Logs in before downloading. It returns false without an active login, and false with
            // an error message when the download or the write throws.
            var loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent, startLocalServer:true);
            if (loginResult.ActiveLogin == null)
                return false;

            try
            {
                await SaveCountryResources(CountryCode); 
                return true;
            }
            catch (Exception ex)
            {
                CosmosHandleException.HandleException(ex, true, "TrySaveCountryResources", parent);
                XtraMessageBox.Show(parent,
                    StrResources.stUnableToSaveProducts, 
                    StrResources.stSelectCountry, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);

                AppUtils.LogInfo($"TrySaveCountryResources throws exception {ex.GetType()} {ex.Message}");
                return false;
            }

    

        }

        static private async Task SaveCountryResources(string countryCode)
        {
            AppUtils.LogInfo("SaveCountryResources downloading products for : " + countryCode);
            var globalProducts = await ProductService.GetGlobalProducts(countryCode);
            AppUtils.LogInfo($"SaveCountryResources found {globalProducts.Products.Count} products");

            if (globalProducts == null)
            {
                AppUtils.LogInfo($"SaveCountryResources downloading products failed");
                return;
            }

            var cacheFolder = GetProductCacheFolderName();

            // The cache entry stores an empty Guid, the current environment name and the products
            // converted to SiteProductsArray; the other two arguments are null.
            var json = JsonConvert.SerializeObject(new ProductsCacheData(Guid.Empty, null, CosmosConfiguration.Environment.ToString(), globalProducts.ToSiteProductsArray(), null), CosmosProductMgr.getJsonSerializerSettingsWrite());
            // Creates the folder on the first save; WriteAllText then replaces any earlier file
            // for the same code.
            if (!Directory.Exists(cacheFolder))
            {
                Directory.CreateDirectory(cacheFolder);
            }
            // ChangeExtension on the folder plus the code gives folder\NZL.dat for NZL, the same
            // name that CachedDataExists and GetCachedCountryLists look for.
            var filepath = System.IO.Path.ChangeExtension(System.IO.Path.Combine(cacheFolder, countryCode), PRODUCT_FILE_EXT);

            AppUtils.LogInfo($"SaveCountryResources products saved to {filepath}");

            System.IO.File.WriteAllText(filepath, json);
        }

        static private string GetCountry()
        {
            return CountryCodeToName(CountryCode);
        }


        /// <summary>
        /// An empty string means no code has been saved, and while the field is empty each read
        /// goes back to preferences.
        /// </summary>
        static private string GetCountryCode()
        {
            //  not yet loaded values
            if (string.IsNullOrEmpty(_CountryCode)) 
                _CountryCode = PreferenceMgr.UserData.asString(PREF_NODENAME + '/' + PREF_COUNTRYCODE, "");

            return _CountryCode;
        }

        static private void SetCountry(string code)
        {
            // Null or empty codes are ignored, so a cancelled choice never clears the saved code;
            // an unchanged code is not written again.
            if (string.IsNullOrEmpty(code)) return;

            if (code != _CountryCode)
            {
                _CountryCode = code;
                // The key is the node name and the key name joined with a slash, the same path
                // that GetCountryCode reads.
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + '/' + PREF_COUNTRYCODE, code);
                AppUtils.LogInfo("CountrySupport country code changed to: " + _CountryCode);
            }
        }

        
        public static string GetProductCacheFolderName()
        {
            switch (CosmosConfiguration.Environment)
            {
                // Any environment value not listed falls through to the Development folder.
                default:
                case CosmosEnvironment.Development:
                    return CalnozaWinUtils.AppDataFolder(ALPHA_PRODUCTS_CACHE, false);
                case CosmosEnvironment.Test:
                    return CalnozaWinUtils.AppDataFolder(BETA_PRODUCTS_CACHE, false); ;
                case CosmosEnvironment.Production:
                    return CalnozaWinUtils.AppDataFolder(PRODUCTION_PRODUCTS_CACHE, false); ;
            }
        }


    
        /// <summary>
        /// Used when saving: puts the Products of a ProductsArray into a new SiteProductsArray, the
        /// shape that ProductsCacheData takes.
        /// </summary>
        public static global::Cosmos.Products.Contracts.Get.SiteProductsArray ToSiteProductsArray(this global::Cosmos.Products.Contracts.Get.ProductsArray productsArray)
        {
            var products = new global::Cosmos.Products.Contracts.Get.SiteProductsArray();
            products.Products = productsArray.Products;
            return products;
        }

        /// <summary>
        /// Retrieves all country codes with cached products
        /// </summary>
        public static CachedCountryItem[] GetCachedCountryLists()
        {
            var list = new List<CachedCountryItem>();
            var folderName = GetProductCacheFolderName();
            // A missing folder gives an empty array rather than an error.
            if (!Directory.Exists(folderName))
                return list.ToArray();
            //  find all files
            foreach(var newFile in Directory.GetFiles(folderName, "*."+PRODUCT_FILE_EXT))
            {
                var dateTime = File.GetLastWriteTime(newFile);
                // The code comes from the file name. The display name is the country name, three
                // spaces, then the file's local last-write time, so a file whose name is not a
                // known code shows only the spaces and the time.
                list.Add(new CachedCountryItem() {CountryCode = Path.GetFileNameWithoutExtension(newFile), CountryName = CountryCodeToName(Path.GetFileNameWithoutExtension(newFile)) + "   " + dateTime.ToString()});
            }
            return list.ToArray();
        }

    }

  

    /// <summary>
    /// Item for binding lists: Text and Value mirror CountryName and CountryCode, and ToString adds
    /// a localized label in front of the name.
    /// </summary>
    public class CachedCountryItem 
    { 
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string Text => CountryName;
        public string Value => CountryCode;


        public override string ToString()
        {
            return StrResources.stCountryProducts + CountryName ;
        }
    }
}
