/*
 * Reads polymorphic hole actions: the JSON object is loaded whole, its Name picks a concrete
 * HoleActionV4 subclass, and the serializer then fills that instance from the same object. Unknown
 * or missing names yield InvalidHoleActionV4 rather than an exception. Writing is switched off.
 */
using System;
using Cosmos.Holes.Contracts.LoadingRules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cosmos.Holes.Contracts.Serialization
{
    public class HoleActionV4Converter : JsonConverter
    {
        /// <summary>
        /// With CanWrite false, Newtonsoft writes actions with its default logic and never calls
        /// WriteJson.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            // Exact match only, so properties typed as a subclass are read without this converter.
            return objectType == typeof(HoleActionV4);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));
            if (serializer == null) throw new ArgumentNullException(nameof(serializer));

            if (reader.TokenType == JsonToken.Null) return null;

            // Loading first lets Name be read before any instance exists; Populate then reads the
            // same tokens again through a fresh reader.
            var jobj = JObject.Load(reader);
            var target = CreateHoleAction(jobj);
            serializer.Populate(jobj.CreateReader(), target);

            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new InvalidOperationException("This method should not be run & CanWrite should be false!");
        }

        private static HoleActionV4 CreateHoleAction(JObject jObject)
        {
            // The property lookup ignores case, but the case labels must match exactly, so
            // "changeDesign" falls to the default; a missing Name gives null there.
            var name = (string)jObject.GetValue("Name", StringComparison.OrdinalIgnoreCase);
            switch (name)
            {
                case "ChangeDesign":
                    return new ChangeDesignHoleActionV4();
                case "HoleLengthChangeDesign":
                    return new HoleLengthChangeDesignHoleActionV4();
                case "ChangeInitiatorDesign":
                    return new ChangeInitiatorDesignHoleActionV4();
                default:
                    return new InvalidHoleActionV4 {Name = name};
            }
        }
    }
}
