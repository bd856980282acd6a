/*
 * Hides listed properties when writing: each property Newtonsoft builds is checked against
 * SerializationConstants.PropertiesToIgnore and, on a match, never serializes. Reading is
 * unaffected.
 */
using Newtonsoft.Json.Serialization;
using System;
using Newtonsoft.Json;

namespace Cosmos.Holes.Contracts.Serialization
{
    public class RuleContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            foreach (var (type, propertiesToIgnore) in SerializationConstants.PropertiesToIgnore)
            {
                // Matches the declaring type or its subclasses and compares the lower-cased JSON
                // name, so "Precedence" on HoleAction matches "precedence".
                if ((property.DeclaringType == type || type.IsAssignableFrom(property.DeclaringType))
                    && propertiesToIgnore.Contains(property.PropertyName.ToLowerInvariant()))
                {
                    property.ShouldSerialize = instance => false;
                }
            }

            return property;
        }

        /// <summary>
        /// One shared instance lets Newtonsoft reuse its cached contracts.
        /// </summary>
        public static readonly RuleContractResolver Instance = new RuleContractResolver();
    }
}
