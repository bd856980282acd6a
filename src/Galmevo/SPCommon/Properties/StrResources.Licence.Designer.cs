namespace Galmevo.SPCommon.Properties {
    
    
    internal partial class StrResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Renew.
        /// </summary>
        internal static string stRenew {
            get {
                return ResourceManager.GetString("stRenew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The licence server answered the renewal with status {0}..
        /// </summary>
        internal static string stRenewBadStatus {
            get {
                return ResourceManager.GetString("stRenewBadStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The licence server refused to renew the activation of this computer..
        /// </summary>
        internal static string stRenewDenied {
            get {
                return ResourceManager.GetString("stRenewDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The licence could not be renewed ({0})..
        /// </summary>
        internal static string stRenewException {
            get {
                return ResourceManager.GetString("stRenewException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signing in....
        /// </summary>
        internal static string stRequestSignin {
            get {
                return ResourceManager.GetString("stRequestSignin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requesting renewal of the licence....
        /// </summary>
        internal static string stRequestingRenewal {
            get {
                return ResourceManager.GetString("stRequestingRenewal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request Licence.
        /// </summary>
        internal static string stRequestLicence {
            get {
                return ResourceManager.GetString("stRequestLicence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Looking up the licences available to you....
        /// </summary>
        internal static string stRequestingLicences {
            get {
                return ResourceManager.GetString("stRequestingLicences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activate.
        /// </summary>
        internal static string stActivate {
            get {
                return ResourceManager.GetString("stActivate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No licence of this application is available to you..
        /// </summary>
        internal static string stNoLicencesAvailable {
            get {
                return ResourceManager.GetString("stNoLicencesAvailable", resourceCulture);
            }
        }
    }
}
