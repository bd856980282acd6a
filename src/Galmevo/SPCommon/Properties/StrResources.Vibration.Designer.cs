namespace Galmevo.SPCommon.Properties {
    
    
    internal partial class StrResources {
        
        /// <summary>
        ///   Looks up a localized string similar to The seed file does not exist..
        /// </summary>
        internal static string stSeedFileDoesNoteExist {
            get {
                return ResourceManager.GetString("stSeedFileDoesNoteExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The seed file has more than {0} records..
        /// </summary>
        internal static string stSeedFileMoreThan {
            get {
                return ResourceManager.GetString("stSeedFileMoreThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The seed file repeats a time value..
        /// </summary>
        internal static string stSeedDuplicateTime {
            get {
                return ResourceManager.GetString("stSeedDuplicateTime", resourceCulture);
            }
        }
    }
}
