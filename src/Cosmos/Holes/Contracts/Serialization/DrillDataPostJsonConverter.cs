/*
 * Picks the posted drill-data subtype: a JSON object with a toe value becomes
 * CollarToeDrillDataPost. Anything else, including an object with no keys, becomes
 * CollarBearingDrillDataPost.
 */
using Cosmos.Holes.Contracts.Post;
using Newtonsoft.Json.Linq;
using System;

namespace Cosmos.Holes.Contracts.Serialization
{
    public class DrillDataPostJsonConverter : JsonCreationConverter<DrillDataPost>
    {
        protected override DrillDataPost Create(Type objectType, JObject jObject)
        {
            if (jObject == null)
            {
                throw new ArgumentNullException("jObject");
            }

            if (jObject.HasValue("toe") || jObject.HasValue("Toe"))
            {
                return new CollarToeDrillDataPost();
            }

            return new CollarBearingDrillDataPost();
        }
    }
}
