using System.Collections.Generic;
using System.Reflection;

namespace Galmevo.Common.Utilities
{
    public static class AssemblyUtilities
    {
        /// <summary>
        /// The base names (as a ResourceManager takes them) of the compiled ResX resources embedded
        /// in the assembly.
        /// </summary>
        public static IEnumerable<string> GetEmbeddedResxNames(Assembly asm)
        {
            const string suffix = ".resources";
            foreach (string name in asm.GetManifestResourceNames())
            {
                if (name.EndsWith(suffix))
                    yield return name.Substring(0, name.Length - suffix.Length);
            }
        }
    }
}
