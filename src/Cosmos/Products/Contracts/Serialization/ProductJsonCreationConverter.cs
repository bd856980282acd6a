/*
 * Reads JSON into the Product subclass named by its "type" property: ReadJson loads the object,
 * CreateProduct picks an empty instance from the case-insensitive type name, and the serializer
 * fills it from the same JObject. Unrecognized names yield UnknownProduct rather than an error;
 * writing is left to default serialization.
 */
using System;
using Cosmos.Products.Contracts.Get;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cosmos.Products.Contracts.Serialization
{
    public class ProductJsonCreationConverter : JsonConverter
    {
        /// <summary>
        /// With CanWrite false Newtonsoft never calls WriteJson.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return typeof(Product).IsAssignableFrom(objectType);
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

            // A JSON null gives a null Product.
            if (reader.TokenType == JsonToken.Null) return null;

            // This consumes the object from the reader, so Populate below needs a new reader over
            // the JObject.
            var jObject = JObject.Load(reader);
            if (jObject == null)
                throw new ArgumentNullException("jObject");

            // Case-insensitive lookup; a missing property throws, but an explicit JSON null passes
            // and later becomes UnknownProduct.
            var typeValue = jObject.GetValue("type", StringComparison.OrdinalIgnoreCase);
            if (typeValue == null)
                throw new ArgumentNullException("type");

            var target = CreateProduct(jObject);
            serializer.Populate(jObject.CreateReader(), target);
            return target;
        }

        private Product CreateProduct(JObject jObject)
        {
            const StringComparison ignoreCase = StringComparison.OrdinalIgnoreCase;
            var typeString = (string) jObject.GetValue("type", ignoreCase);

            // TryParse ignores case, so "bulk" gives ProductType.Bulk and then new Bulk(); a null
            // or unmatched name returns UnknownProduct.
            if (!Enum.TryParse(typeString, true, out ProductType type))
            {
                return new UnknownProduct();
            }

            switch (type)
            {
                case ProductType.Bulk:
                    return new Bulk();
                case ProductType.Packaged:
                    return new Packaged();
                case ProductType.Booster:
                    return new Booster();
                case ProductType.Detonator:
                    return new Detonator();
                case ProductType.CombinationDetonator:
                    return new CombinationDetonator();
                case ProductType.SurfaceConnector:
                    return new SurfaceConnector();
                case ProductType.DetonatingCord:
                    return new DetonatingCord();
                case ProductType.WirelessAssembly:
                    return new WirelessAssembly();
                case ProductType.Accessory:
                    return new Accessory();
                case ProductType.Air:
                    return new Air();
                case ProductType.Stemming:
                    return new Stemming();
                case ProductType.Msc:
                    return new Msc();
                case ProductType.HarnessWire:
                    return new HarnessWire();
                // Numeric strings also parse, so a number matching no case here lands in this
                // branch as UnknownProduct.
                default:
                    return new UnknownProduct();
            }
        }

        /// <summary>
        /// Unreachable through the serializer because CanWrite is false; calling it directly
        /// throws.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
