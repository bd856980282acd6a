namespace Cosmos.Authentication.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the names of the Cosmos environments.
    /// </summary>
    internal class strResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal strResources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cosmos.Authentication.Properties.strResources", typeof(strResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Development.
        /// </summary>
        internal static string stCosmosEnvironmentDevelopment {
            get {
                return ResourceManager.GetString("stCosmosEnvironmentDevelopment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Production.
        /// </summary>
        internal static string stCosmosEnvironmentProduction {
            get {
                return ResourceManager.GetString("stCosmosEnvironmentProduction", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test.
        /// </summary>
        internal static string stCosmosEnvironmentTest {
            get {
                return ResourceManager.GetString("stCosmosEnvironmentTest", resourceCulture);
            }
        }
    }
}
