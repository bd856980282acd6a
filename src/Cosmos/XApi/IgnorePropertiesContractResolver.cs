/*
 * Json.NET contract resolver that stops named properties from serializing on listed types and
 * their subtypes. The constructor copies the supplied pairs into its own list, which IgnoreList
 * exposes. CreateProperty checks each property against every entry.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cosmos.XApi
{
    public class IgnorePropertiesContractResolver : DefaultContractResolver
    {
        private readonly List<(Type type, HashSet<string> properties)> ignoreList;

        public IgnorePropertiesContractResolver(IEnumerable<(Type type, HashSet<string> properties)> ignoreList)
        {
            this.ignoreList = new List<(Type type, HashSet<string> properties)>();
            this.ignoreList.AddRange(ignoreList);
        }

        public List<(Type type, HashSet<string> properties)> IgnoreList => ignoreList;

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            foreach (var item in ignoreList)
            {
                if (property.DeclaringType == item.type || item.type.IsAssignableFrom(property.DeclaringType))
                {
                    // The property name is lowercased before lookup, so the sets must hold
                    // lowercase names: "HoleName" matches only "holename".
                    if (item.properties.Contains(property.PropertyName.ToLower()))
                    {
                        // The property stays in the contract, but its value is always skipped.
                        property.ShouldSerialize = instance => { return false; };
                    }
                }
            }

            return property;
        }
    }
}
