/*
 * Reads polymorphic HoleAction entries: each JSON object's Name chooses a concrete subclass, and
 * the serializer then fills that instance from the same object. CanWrite is false, so this
 * converter is never asked to write. A JSON null entry comes back as a null element.
 */
using System;
using Cosmos.Holes.Contracts.LoadingRules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cosmos.Holes.Contracts.Serialization
{
    public class HoleActionConverter : JsonConverter
    {
        public override bool CanWrite => false; // Convert is only used for deserialization.


        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(HoleAction);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null)
            {   
                throw new ArgumentNullException(nameof(reader));
            }

            if (serializer == null)
            {
                throw new ArgumentNullException(nameof(serializer));
            }

            //skip over nulls in the list.....they'll be caught in validation.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // The object is buffered into a JObject because Name must be read before the target
            // type is known. CreateReader then replays the same buffered tokens for Populate.
            var jObject = JObject.Load(reader);

            var loadingRule = CreateHoleAction(jObject);

            serializer.Populate(jObject.CreateReader(), loadingRule);

            return loadingRule;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new InvalidOperationException("This method should not be run & CanWrite should be false!");
        }


        private static HoleAction CreateHoleAction(JObject jObject)
        {
            // The key lookup ignores case, but the switch compares the value case-sensitively, so
            // "taghole" reaches the default branch. A missing Name casts to null, which also goes
            // to default.
            var name = (string)jObject.GetValue("Name", StringComparison.OrdinalIgnoreCase);

            switch (name)
            {
                case "TagHole":
                    return new TagHoleHoleAction();
                case "InsertBackfill":
                    return new InsertBackfillHoleAction();
                case "ChangeDesign":
                    return new ChangeDesignHoleAction();
                case "HoleLengthChangeDesign":
                    return new HoleLengthChangeDesignHoleAction();
                case "ChangeInitiatorDesign":
                    return new ChangeInitiatorDesignHoleAction();
                // Unknown names are not rejected here. They produce an InvalidHoleAction that
                // keeps the received name and is still populated with the rest of the object.
                default:
                    return new InvalidHoleAction()
                    {
                        Name = name
                    };
            }
        }
    }
}
