/*
 * Exception listing required resources that could not be found, built from one name or many; both
 * constructors clean the names the same way for the message and for ResourceNames.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.SPCommon.Imports {
    public class MissingResourceException : Exception {
        public MissingResourceException(string resourceName) 
            : base("One or more required resources could not be found: " + GetResourceNameListString(resourceName)) {
            ResourceNames = GetResourceNameList(resourceName);
        }
        public MissingResourceException(IEnumerable<string> resourceNames) 
            : base("One or more required resources could not be found: " + GetResourceNameListString(resourceNames)) {
            ResourceNames = GetResourceNameList(resourceNames);
        }

        public IEnumerable<string> ResourceNames { get; private set; }

        /// <summary>
        /// Casting the array selects the IEnumerable overload; without the cast the call would bind
        /// back to this method and recurse.
        /// </summary>
        private static IEnumerable<string> GetResourceNameList(params string[] resourceNames) {
            return GetResourceNameList((IEnumerable<string>)resourceNames);
        }
        private static IEnumerable<string> GetResourceNameList(IEnumerable<string> resourceNames) {
            if(resourceNames == null) {
                return null;
            }
            // Names are trimmed and null or empty results dropped, so "  A", null, "" and "B "
            // become A and B; the query is deferred and reads the source again on each
            // enumeration.
            return resourceNames.Select(n => n?.Trim()).Where(n => !string.IsNullOrEmpty(n));
        }
        private static string GetResourceNameListString(params string[] resourceNames) {
            return GetResourceNameListString((IEnumerable<string>)resourceNames);
        }
        private static string GetResourceNameListString(IEnumerable<string> resourceNames) {
            return string.Join(", ", GetResourceNameList(resourceNames));
        }
    }
}
