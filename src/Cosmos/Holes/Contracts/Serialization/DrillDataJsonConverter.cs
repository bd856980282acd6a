/*
 * Picks the concrete DrillData subtype to create by checking which keys the JSON object has. A toe
 * key wins over a bearing key, and when neither is present it returns null.
 */
using Cosmos.Holes.Contracts.Get;
using Newtonsoft.Json.Linq;
using System;

namespace Cosmos.Holes.Contracts.Serialization
{
    public class DrillDataJsonConverter : JsonCreationConverter<DrillData>
    {
        protected override DrillData Create(Type objectType, JObject jObject)
        {
            if (jObject == null)
            {
                throw new ArgumentNullException("jObject");
            }

            // Only the key's presence matters, so a toe key whose value is JSON null still selects
            // the toe type. Both spellings are checked because JObject key lookup is
            // case-sensitive.
            if ((jObject["toe"] != null) || (jObject["Toe"] != null))
            {
                return new CollarToeDrillData();
            }

            if ((jObject["bearing"] != null) || (jObject["Bearing"] != null))
            {
                return new CollarBearingDrillData();
            }

            return null;            
        }
    }
}
