using System;
using System.Configuration;

namespace Cosmos.Authentication {
    public static partial class CosmosConfiguration {
        /// <summary>
        /// Returns the URI of the desktop licensing API for the current Cosmos environment.
        /// </summary>
        /// <exception cref="ConfigurationErrorsException" />
        public static Uri DesktopLicensingApiUri() {
            var uri = GetEnvironmentElement(Environment)?.DesktopLicensingApiUri;

            if (uri == null) {
                throw new ConfigurationErrorsException($"Required configuration not found in app.config. Either {CONFIGURATION_SECTION} section not defined, or {CosmosEnvironmentElement.DESKTOPLICENSINGAPIURI_PROPERTY} property not specified for {Environment} environment.");
            }

            return uri;
        }
    }

    public partial class CosmosEnvironmentElement {
        internal const string DESKTOPLICENSINGAPIURI_PROPERTY = "desktopLicensingApiUri";

        /// <summary>
        /// Gets or sets the URI of the desktop licensing API; optional, so older files still load.
        /// </summary>
        [ConfigurationProperty(DESKTOPLICENSINGAPIURI_PROPERTY, IsRequired = false)]
        public Uri DesktopLicensingApiUri {
            get => (Uri)this[DESKTOPLICENSINGAPIURI_PROPERTY];
            set => this[DESKTOPLICENSINGAPIURI_PROPERTY] = value;
        }
    }
}
