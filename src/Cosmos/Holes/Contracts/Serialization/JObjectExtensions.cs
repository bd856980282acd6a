/*
 * True only when the named property holds a non-empty object or array; a missing, null or
 * primitive value gives false.
 */
using Newtonsoft.Json.Linq;

namespace Cosmos.Holes.Contracts.Serialization
{
    public static class JObjectExtensions
    {
        public static bool HasValue(this JObject jObject, string jsonTag)
        {
            return jObject[jsonTag] != null && jObject[jsonTag].HasValues;
        }
    }
}
