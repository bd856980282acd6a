/*
 * Reads the app.config section named ncvib as a collection of server elements keyed by their name
 * attribute, which can be enumerated as NcvibServerElement. Configuration() falls back to a new,
 * empty section when the section is absent or of another type, so callers can enumerate Servers
 * without a null check.
 */
using System.Collections.Generic;
using System.Configuration;

namespace Galmevo.SPTunnels.Ncvib
{
    /// <summary>
    /// The NCVIB web service servers listed in the "ncvib" section of app.config:
    /// &lt;server name="https://..." display="..." /&gt; elements. No section gives an empty list.
    /// </summary>
    public class NcvibConfigSection : ConfigurationSection
    {
        public const string SECTION_NAME = "ncvib";

        public static NcvibConfigSection Configuration()
        {
            return ConfigurationManager.GetSection(SECTION_NAME) as NcvibConfigSection ?? new NcvibConfigSection();
        }

        /// <summary>
        /// The empty property name with IsDefaultCollection lets server elements sit directly
        /// inside the section, with no wrapping collection element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public NcvibServerElementCollection Servers => (NcvibServerElementCollection)this[""];
    }

    [ConfigurationCollection(typeof(NcvibServerElement), CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public class NcvibServerElementCollection : ConfigurationElementCollection, IEnumerable<NcvibServerElement>
    {
        /// <summary>
        /// BasicMap together with ElementName "server" makes each server child element an entry of
        /// the collection.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType => ConfigurationElementCollectionType.BasicMap;

        protected override string ElementName => "server";

        protected override ConfigurationElement CreateNewElement() => new NcvibServerElement();

        /// <summary>
        /// The required name attribute is the key, so every entry has one.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) => ((NcvibServerElement)element).Name;

        public new IEnumerator<NcvibServerElement> GetEnumerator()
        {
            // Casting to the non-generic IEnumerable reaches the base enumerator. Calling
            // GetEnumerator here would recurse into this method.
            foreach (var element in (System.Collections.IEnumerable)this)
                yield return (NcvibServerElement)element;
        }
    }

    public class NcvibServerElement : ConfigurationElement
    {
        /// <summary>The server address.</summary>
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name => (string)this["name"];

        /// <summary>The text shown for the server.</summary>
        [ConfigurationProperty("display", IsRequired = false)]
        public string Display => string.IsNullOrEmpty((string)this["display"]) ? Name : (string)this["display"];
    }
}
