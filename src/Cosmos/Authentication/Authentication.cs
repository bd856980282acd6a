using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using Cosmos.Authentication.Properties;

namespace Cosmos.Authentication {
    /// <summary>
    /// Provides access to the configured Cosmos environments.
    /// </summary>
    public static partial class CosmosConfiguration {
        const string CONFIGURATION_SECTION = "cosmos";

        /// <summary>
        /// The static constructor runs before first use of any member, so Environment is always set
        /// before the URI lookups read it; GetEnvironmentFromSettings always yields Production
        /// here.
        /// </summary>
        static CosmosConfiguration() => Environment = GetEnvironmentFromSettings();

        /// <summary>
        /// The Cosmos environment in use.
        /// </summary>
        public static CosmosEnvironment Environment { get; set; }

        /// <summary>
        /// Returns the URI of the configured authority for the current Cosmos environment.
        /// </summary>
        /// <exception cref="ConfigurationErrorsException" />
        /// <returns>
        /// The URI of the configured authority endpoint for the current Cosmos environment.
        /// </returns>
        public static Uri AuthorityUri() => AuthorityUri(Environment);

        /// <summary>
        /// Returns the URI of the configured authority for the specified Cosmos environment.
        /// </summary>
        /// <param name="environment">The target environment</param>
        /// <exception cref="ConfigurationErrorsException" />
        /// <returns>
        /// The URI of the configured authority endpoint for the specified Cosmos environment.
        /// </returns>
        public static Uri AuthorityUri(CosmosEnvironment environment) {
            // The null-conditional covers both a missing "cosmos" section and an environment with
            // no element; either case gives null and falls through to the exception below.
            var uri = GetEnvironmentElement(environment)?.AuthorityUri;

            // A null URI always becomes a ConfigurationErrorsException, so callers never receive
            // null from this method.
            if (uri == null) {
                // The message names both possible causes because the null check above cannot tell
                // them apart.
                throw new ConfigurationErrorsException($"Required configuration not found in app.config. Either {CONFIGURATION_SECTION} section not defined, or {CosmosEnvironmentElement.AUTHORITYURI_PROPERTY} property not specified for {environment} environment.");
            }

            return uri;
        }

        /// <summary>
        /// Changing the environment is not supported; always throws.
        /// </summary>
        /// <param name="newEnvironment"></param>
        /// <exception cref="InvalidOperationException" />
        public static void ChangeEnvironmentSetting(CosmosEnvironment newEnvironment) {
            // Always throws, whatever value is passed; the only ways Environment changes are its
            // public setter and SetEnvironmentFromSettings.
            throw new InvalidOperationException("Cosmos environment cannot be changed in the current SHOTPlus development environment.");
        }

        /// <summary>
        /// Returns the URI of the external API in the configured authority for the current Cosmos environment.
        /// </summary>
        /// <exception cref="ConfigurationErrorsException" />
        /// <returns>
        /// The URI of the configured authority external API endpoint for the current Cosmos environment.
        /// </returns>
        public static Uri ExternalApiUri() => ExternalApiUri(Environment);

        /// <summary>
        /// Returns the URI of the external API in the configured authority for the specified Cosmos environment.
        /// </summary>
        /// <param name="environment">The target environment</param>
        /// <exception cref="ConfigurationErrorsException" />
        /// <returns>
        /// The URI of the configured authority external API endpoint for the specified Cosmos environment.
        /// </returns>
        public static Uri ExternalApiUri(CosmosEnvironment environment) {
            // Same lookup pattern as AuthorityUri: a missing section or a missing element both end
            // in the exception below.
            var uri = GetEnvironmentElement(environment)?.ExternalApiUri;

            if (uri == null) {
                throw new ConfigurationErrorsException($"Required configuration not found in app.config. Either {CONFIGURATION_SECTION} section not defined, or {CosmosEnvironmentElement.EXTERNALAPIURI_PROPERTY} property not specified for {environment} environment.");
            }

            return uri;
        }

        /// <summary>
        /// Uses whatever Environment holds at call time, so assigning the property redirects later
        /// calls.
        /// </summary>
        public static Uri OdsplatformApiUri() => OdsplatformApiUri(Environment);

        /// <summary>
        /// Throws ConfigurationErrorsException rather than returning null when the section, element
        /// or attribute is absent.
        /// </summary>
        public static Uri OdsplatformApiUri(CosmosEnvironment environment) {
            var uri = GetEnvironmentElement(environment)?.OdsplatformApiUri;

            if (uri == null) {
                throw new ConfigurationErrorsException($"Required configuration not found in app.config. Either {CONFIGURATION_SECTION} section not defined, or {CosmosEnvironmentElement.ODSPLATFORMURI_PROPERTY} property not specified for {environment} environment.");
            }

            return uri;
        }

        /// <summary>
        /// Only this overload is public; the environment-specific one below is private, so outside
        /// callers always get the current environment.
        /// </summary>
        public static Uri AvmApiUri() => AvmApiUri(Environment);

        /// <summary>
        /// Same null-to-exception rule as the other URI lookups.
        /// </summary>
        private static Uri AvmApiUri(CosmosEnvironment environment) {
            var uri = GetEnvironmentElement(environment)?.AvmApiUri;

            if (uri == null) {
                throw new ConfigurationErrorsException($"Required configuration not found in app.config. Either {CONFIGURATION_SECTION} section not defined, or {CosmosEnvironmentElement.AVMAPIURI_PROPERTY} property not specified for {environment} environment.");
            }

            return uri;
        }


        /// <summary>
        /// Gets how long to wait for reachability testing before throwing an exception.
        /// </summary>
        /// <returns>
        /// The <see cref="TimeSpan" /> to wait when testing reachability.
        /// </returns>
        public static TimeSpan ProbeTimeout() => TimeSpan.FromSeconds(30);

        /// <summary>
        /// Gets the name of the specified Cosmos environment.
        /// </summary>
        /// <returns>
        /// The name of the specified Cosmos environment.
        /// </returns>
        public static string Name() => Name(Environment);

        /// <summary>
        /// Gets the name of the specified Cosmos environment.
        /// </summary>
        /// <param name="environment">The target environment</param>
        /// <returns>
        /// The name of the specified Cosmos environment.
        /// </returns>
        private static string Name(CosmosEnvironment environment) {
            // The three known values map to localized resource strings; any other value falls back
            // to the enum member name.
            switch (environment) {
                case CosmosEnvironment.Development:
                    return Properties.strResources.stCosmosEnvironmentDevelopment;

                case CosmosEnvironment.Production:
                    return Properties.strResources.stCosmosEnvironmentProduction;

                case CosmosEnvironment.Test:
                    return Properties.strResources.stCosmosEnvironmentTest;

                default:
                    // For a value with no named member, Enum.GetName returns null, so Name can
                    // return null.
                    var name = Enum.GetName(typeof(CosmosEnvironment), environment);

                    return name;
            }
        }

        /// <summary>
        /// The "as" cast yields null both when the section is absent and when it is registered with
        /// a different type; callers treat both as missing configuration.
        /// </summary>
        private static CosmosConfigurationSection GetConfigurationSection() => ConfigurationManager.GetSection(CONFIGURATION_SECTION) as CosmosConfigurationSection;

        /// <summary>
        /// Reads the section through ConfigurationManager on every call rather than caching it.
        /// </summary>
        private static CosmosEnvironmentElement GetEnvironmentElement(CosmosEnvironment environment) {
            // Lookup is by enum value, matching GetElementKey, which keys each element by its
            // parsed Environment.
            var element = GetConfigurationSection()?.Environments[environment];

            return element;
        }

        /// <summary>
        /// Public way to reset Environment after the setter has been used; with the shown
        /// GetEnvironmentFromSettings it always restores Production.
        /// </summary>
        public static void SetEnvironmentFromSettings() => Environment = GetEnvironmentFromSettings();

        private static CosmosEnvironment GetEnvironmentFromSettings() {
            // Settings are not consulted; the environment is fixed to Production.
            return CosmosEnvironment.Production;
        }
    }

    /// <summary>
    /// Represents a Cosmos configuration section in app.config.
    /// </summary>
    /// <seealso cref="System.Configuration.ConfigurationSection" />
    public class CosmosConfigurationSection : ConfigurationSection {
        /// <summary>
        /// Gets the environment elements.
        /// </summary>
        /// <value>
        /// The environment elements.
        /// </value>
        [ConfigurationProperty("", IsDefaultCollection = true, IsRequired = true, IsKey = false)]
        public CosmosEnvironmentElementCollection Environments => (CosmosEnvironmentElementCollection)this[""];
    }

    /// <summary>
    /// Represents a collection of CosmosEnvironmentElements in app.config.
    /// </summary>
    /// <seealso cref="System.Configuration.ConfigurationElementCollection" />
    /// <seealso cref="System.Collections.Generic.IEnumerable{CosmosEnvironmentElement}" />
    [ConfigurationCollection(typeof(CosmosEnvironmentElement), CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public class CosmosEnvironmentElementCollection : ConfigurationElementCollection, IEnumerable<CosmosEnvironmentElement> {
        /// <summary>
        /// When overridden in a derived class, gets the type of the
        /// <see cref="T:System.Configuration.ConfigurationElementCollection" />.
        /// </summary>
        /// <value>
        /// The
        /// <see cref="T:System.Configuration.ConfigurationElementCollectionType" />
        /// of this collection.
        /// </value>
        public override ConfigurationElementCollectionType CollectionType => ConfigurationElementCollectionType.BasicMapAlternate;

        /// <summary>
        /// Gets the keys of the environment elements.
        /// </summary>
        /// <value>
        /// An <see cref="IEnumerable{String}"/>
        /// object containing the element keys.
        /// </value>
        public IEnumerable<string> Keys => BaseGetAllKeys().Select(k => k?.ToString());

        /// <summary>
        /// When overridden in a derived class, gets the name used to identify this collection of
        /// elements in the configuration file when overridden in a derived class.
        /// </summary>
        /// <value>
        /// The name of the collection; otherwise, an empty string. The default is an empty string.
        /// </value>
        protected override string ElementName => "environment";

        /// <summary>
        /// Gets the CosmosEnvironmentElement at the specified index.
        /// </summary>
        /// <value>
        /// CosmosEnvironmentElement at the specified index.
        /// </value>
        public CosmosEnvironmentElement this[int index] => (CosmosEnvironmentElement)BaseGet(index);

        /// <summary>
        /// Gets the CosmosEnvironmentElement with the specified name.
        /// </summary>
        /// <value>
        /// CosmosEnvironmentElement with the specified name.
        /// </value>
        public CosmosEnvironmentElement this[string name] {
            get {
                // Enum.TryParse also accepts numeric strings such as "1", and is case-sensitive,
                // so "production" does not match Production.
                if (Enum.TryParse(name, out CosmosEnvironment environment)) {
                    return this[environment];
                }

                // An unparseable name returns null instead of throwing, as an absent key does.
                return null;
            }
        }

        /// <summary>
        /// Gets the CosmosEnvironmentElement of the specified environment.
        /// </summary>
        /// <value>
        /// CosmosEnvironmentElement of the specified environment.
        /// </value>
        public CosmosEnvironmentElement this[CosmosEnvironment environment] => (CosmosEnvironmentElement)BaseGet(environment);

        /// <summary>
        /// Compares against the keys as strings; Keys converts the enum values stored by
        /// GetElementKey to their names.
        /// </summary>
        public bool ContainsKey(string key) => Keys.Contains(key);

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="IEnumerator{CosmosEnvironmentElement}"/> object that can be used to
        /// iterate through the collection.
        /// </returns>
        public new IEnumerator<CosmosEnvironmentElement> GetEnumerator() => this.OfType<CosmosEnvironmentElement>().GetEnumerator();

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the
        /// <see cref="System.Configuration.ConfigurationElementCollection"/> is read only.
        /// </summary>
        /// <value>
        /// True if the <see cref="ConfigurationElementCollection"/> is read only.
        /// </value>
        /// <returns>
        /// Always returns false.
        /// </returns>
        public override bool IsReadOnly() => false;

        /// <summary>
        /// When overridden in a derived class, creates a new CosmosEnvironmentElement.
        /// </summary>
        /// <returns>
        /// Returns a new <see cref="CosmosEnvironmentElement"/>.
        /// </returns>
        protected override ConfigurationElement CreateNewElement() => new CosmosEnvironmentElement();

        /// <summary>
        /// Gets the element key for a specified configuration element when overridden in a derived class.
        /// </summary>
        /// <param name="element">The <see cref="ConfigurationElement"/> to return the key for.</param>
        /// <returns>
        /// An <see cref="object"/> that acts as the key for the specified <see cref="ConfigurationElement"/>.
        /// </returns>
        protected override object GetElementKey(ConfigurationElement element) => (element as CosmosEnvironmentElement)?.Environment;

        /// <summary>
        /// Determines whether the specified element name is the
        /// name of an element that can be stored in this collection.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <returns>
        /// Returns a value indicating whether the specified element name is
        /// the name of an element that can be stored in this collection.
        /// </returns>
        protected override bool IsElementName(string elementName) => string.Equals(elementName, ElementName);
    }

    /// <summary>
    /// Represents a CosmosEnvironmentElement in app.config.
    /// </summary>
    /// <seealso cref="System.Configuration.ConfigurationElement" />
    public partial class CosmosEnvironmentElement : ConfigurationElement {
        /// <summary>
        /// These names are the XML attribute names in app.config and are also quoted in the error
        /// messages, so renaming one breaks existing configuration files.
        /// </summary>
        internal const string AUTHORITYURI_PROPERTY = "authorityUri";
        internal const string ELEMENT_NAME = "environment";
        internal const string EXTERNALAPIURI_PROPERTY = "externalApiUri";
        internal const string AVMAPIURI_PROPERTY = "avmApiUri";
        internal const string ODSPLATFORMURI_PROPERTY = "odsplatformApiUri";
        internal const string NAME_PROPERTY = "name";

        /// <summary>
        /// Gets or sets the URI of the configured authority.
        /// </summary>
        /// <value>
        /// The URI of the configured authority.
        /// </value>
        [ConfigurationProperty(AUTHORITYURI_PROPERTY, IsRequired = true)]
        public Uri AuthorityUri {
            get => (Uri)this[AUTHORITYURI_PROPERTY];
            set => this[AUTHORITYURI_PROPERTY] = value;
        }

        /// <summary>
        /// Gets or sets the name of this Cosmos environment.
        /// </summary>
        /// <value>
        /// The name of this Cosmos environment.
        /// </value>
        [ConfigurationProperty(NAME_PROPERTY, IsRequired = true)]
        public CosmosEnvironment Environment {
            // The "name" attribute is converted to the enum by the configuration system; a value
            // that matches no member fails when the file is loaded.
            get => (CosmosEnvironment)this[NAME_PROPERTY];

            set => this[NAME_PROPERTY] = value;
        }

        /// <summary>
        /// Gets or sets the URI of the external API in the configured authority.
        /// </summary>
        /// <value>
        /// The URI of the external API in the configured authority.
        /// </value>
        [ConfigurationProperty(EXTERNALAPIURI_PROPERTY, IsRequired = true)]
        public Uri ExternalApiUri {
            get => (Uri)this[EXTERNALAPIURI_PROPERTY];
            set => this[EXTERNALAPIURI_PROPERTY] = value;
        }

        /// <summary>
        /// Gets or sets the ODS-Platform URI of the configured authority.
        /// </summary>
        /// <value>
        /// The URI of the configured authority.
        /// </value>
        [ConfigurationProperty(ODSPLATFORMURI_PROPERTY, IsRequired = true)]
        public Uri OdsplatformApiUri {
            get => (Uri)this[ODSPLATFORMURI_PROPERTY];
            set => this[ODSPLATFORMURI_PROPERTY] = value;
        }

        /// <summary>
        /// Marked required like the other URIs, so an environment element without avmApiUri fails
        /// validation when the section loads.
        /// </summary>
        [ConfigurationProperty(AVMAPIURI_PROPERTY, IsRequired = true)]
        public Uri AvmApiUri {
            get => (Uri)this[AVMAPIURI_PROPERTY];
            set => this[AVMAPIURI_PROPERTY] = value;
        }
        /// <summary>
        /// Gets the name of this Cosmos environment.
        /// </summary>
        /// <value>
        /// The name of this Cosmos environment.
        /// </value>
        public string Name => Enum.GetName(typeof(CosmosEnvironment), Environment);
    }

    /// <summary>
    /// Exception thrown when specific Cosmos services aren't available.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class CosmosUnreachableException : Exception {
        /// <summary>
        /// The parameterless and inner-exception-only constructors share one default message.
        /// </summary>
        public CosmosUnreachableException() : base("Cosmos could not be reached.") { }
        public CosmosUnreachableException(string message) : base(message) { }
        public CosmosUnreachableException(string message, Exception innerException) : base(message, innerException) { }
        public CosmosUnreachableException(Exception innerException) : base("Cosmos could not be reached.", innerException) { }
    }
}
