using System;
using System.Linq;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;
using Galmevo.Common.Utilities;

namespace Galmevo.Common.Localisation
{

    /// <summary>
    /// Behaviour which returns the description associated with a given enum constant. This attempts to lookup
    /// the description from the embedded ResX resources of an assembly and falls back on the enum
    /// constant's name if no association is found.
    /// </summary>
    public static class EnumDescription
    {
        /// <summary>
        /// Resource managers are built once per assembly and kept for the life of the process.
        /// </summary>
        static Dictionary<Assembly, IEnumerable<ResourceManager>> ResourceManagerCache = new Dictionary<Assembly, IEnumerable<ResourceManager>>();
        /// <summary>
        /// Looked-up texts are cached per culture, keyed by "TypeName_ConstantName"; the fallback
        /// constant name is cached too, so a miss is never searched again.
        /// </summary>
        static Dictionary<CultureInfo, Dictionary<string, string>> DescriptionCache = new Dictionary<CultureInfo, Dictionary<string, string>>();

        /// <summary>
        /// Gets the name of any enumaration constant, taking into account the current culture. This will check any ResX resource files within
        /// the assembly where the enum type is defined
        /// </summary>
        /// <param name="e"></param>
        /// <returns>The name of the enumeration constant</returns>
        public static string GetDescription(this Enum e)
        {
            return GetDescription(e, CultureInfo.CurrentCulture, null);
        }

        /// <summary>
        /// Gets the name of any enumeration constant, taking into account the current culture. This will check any ResX resource files within
        /// the caller's assembly
        /// </summary>
        /// <param name="e"></param>
        /// <param name="asm">The calling assembly where the enum type is defined</param>
        /// <returns></returns>
        public static string GetDescription(this Enum e, Assembly asm)
        {
            return GetDescription(e, CultureInfo.CurrentCulture, asm);
        }

        /// <summary>
        /// Gets the name of any enumaration constant, taking into account the given culture. This will check any ResX resource files within
        /// the assembly where the enum type is defined
        /// </summary>
        /// <param name="e"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum e, CultureInfo culture)
        {
            return GetDescription(e, culture, null);
        }

        /// <summary>
        /// Gets the name of any enumaration constant, taking into account the given culture. This will check ResX resources within
        /// the assembly given.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="culture"></param>
        /// <param name="asm"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum e, CultureInfo culture, Assembly asm)
        {
            string ret;

            var type = e.GetType();
            // Key format: for a constant Red of enum Colour the resource key is "Colour_Red". Only
            // the type's simple name is used, so same-named enums in different namespaces share a
            // key.
            var resName = string.Format("{0}_{1}", type.Name, e.ToString());
            
            // Both caches are plain dictionaries, so all reads and writes happen under one lock.
            lock (_cacheLock)
            {
                // TryGetDescription also creates the per-culture dictionary on a miss, which the
                // assignment at the end of this block relies on.
                if (TryGetDescription(resName, culture, out ret)) return ret;

                // The assembly is only resolved after the cache check, so a cached text is
                // returned even if a different assembly was passed.
                if (asm == null) asm = type.Assembly;

                if (!ResourceManagerCache.ContainsKey(asm))
                {
                    // The query is stored unevaluated, so new ResourceManager objects are created
                    // each time this entry is enumerated.
                    var rms = from name in AssemblyUtilities.GetEmbeddedResxNames(asm)
                              select new ResourceManager(name, asm);

                    ResourceManagerCache.Add(asm, rms);
                }

                foreach (var resManager in ResourceManagerCache[asm])
                {
                    ret = resManager.GetString(resName, culture);
                    // The first resource file holding a non-empty text for the key wins; order
                    // follows GetEmbeddedResxNames.
                    if (!string.IsNullOrEmpty(ret)) break;
                }

                if (string.IsNullOrEmpty(ret))
                {
                    // Empty or absent resource texts both fall back to the constant's own name.
                    ret = e.ToString();
                }

                DescriptionCache[culture][resName] = ret;
            }

            return ret;
        }

        private static bool TryGetDescription(string resName, CultureInfo culture, out string description)
        {
            description = null;

            if (DescriptionCache.ContainsKey(culture))
            {
                var cultureCache = DescriptionCache[culture];
                if (cultureCache.ContainsKey(resName))
                {
                    description = cultureCache[resName];
                    return true;
                }
            }
            else
            {
                DescriptionCache.Add(culture, new Dictionary<string, string>());
            }
            return false;
        }

        /// <summary>
        /// Shared by every GetDescription overload, so lookups for all enums and cultures are
        /// serialised.
        /// </summary>
        private static object _cacheLock = new Object();
    }
}
