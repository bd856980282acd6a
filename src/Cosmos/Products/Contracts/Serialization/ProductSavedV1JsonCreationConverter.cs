/*
 * Reads JSON into the ProductSavedV1 event subclass named by its "type" property. ReadJson
 * validates the reader, loads the object into a JObject and requires a type property;
 * CreateProductSaved then chooses the event class, falling back to UnknownProductSavedV1, and the
 * serializer populates that instance from the JObject. The mapping mirrors
 * ProductJsonCreationConverter for the same thirteen types.
 */
using System;
using Cosmos.Products.Contracts.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cosmos.Products.Contracts.Serialization
{
    public class ProductSavedV1JsonCreationConverter : JsonConverter
    {
        /// <summary>
        /// Writing saved events as JSON is left to default serialization because this converter
        /// does not write.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return typeof(ProductSavedV1).IsAssignableFrom(objectType);
        }

        public override object ReadJson(
            JsonReader reader,
            Type objectType,
            object existingValue,
            JsonSerializer serializer
        )
        {
            // A null reader or serializer throws ArgumentNullException before any reading.
            if (reader == null)
                throw new ArgumentNullException("reader");

            if (serializer == null)
                throw new ArgumentNullException("serializer");

            // A JSON null token returns null without loading anything.
            if (reader.TokenType == JsonToken.Null) return null;

            // JObject.Load takes the whole object off the reader, so population below reads from
            // the JObject.
            var jObject = JObject.Load(reader);
            if (jObject == null)
                throw new ArgumentNullException("jObject");

            // Name matching ignores case; no type property throws, though "type": null passes and
            // maps to UnknownProductSavedV1.
            var typeValue = jObject.GetValue("type", StringComparison.OrdinalIgnoreCase);
            if (typeValue == null)
                throw new ArgumentNullException("type");

            var target = CreateProductSaved(jObject);
            serializer.Populate(jObject.CreateReader(), target);
            return target;
        }

        private ProductSavedV1 CreateProductSaved(JObject jObject)
        {
            const StringComparison ignoreCase = StringComparison.OrdinalIgnoreCase;
            var typeString = (string) jObject.GetValue("type", ignoreCase);
            // Case-insensitive parse: "stemming" gives ProductType.Stemming and a
            // StemmingProductSavedV1; null or unrecognized names give UnknownProductSavedV1, so
            // reading does not fail on them.
            if (!Enum.TryParse(typeString, true, out ProductType type))
            {
                return new UnknownProductSavedV1();
            }

            switch (type)
            {
                case ProductType.Bulk:
                    return new BulkProductSavedV1();
                case ProductType.Packaged:
                    return new PackagedProductSavedV1();
                case ProductType.Booster:
                    return new BoosterProductSavedV1();
                case ProductType.Detonator:
                    return new DetonatorProductSavedV1();
                case ProductType.CombinationDetonator:
                    return new CombinationDetonatorProductSavedV1();
                case ProductType.SurfaceConnector:
                    return new SurfaceConnectorProductSavedV1();
                case ProductType.DetonatingCord:
                    return new DetonatingCordProductSavedV1();
                case ProductType.WirelessAssembly:
                    return new WirelessAssemblyProductSavedV1();
                case ProductType.Accessory:
                    return new AccessoryProductSavedV1();
                case ProductType.Air:
                    return new AirProductSavedV1();
                case ProductType.Stemming:
                    return new StemmingProductSavedV1();
                case ProductType.Msc:
                    return new MscProductSavedV1();
                case ProductType.HarnessWire:
                    return new HarnessWireProductSavedV1();
                default:
                    // Covers numeric strings that parse to a value no case lists.
                    return new UnknownProductSavedV1();
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
