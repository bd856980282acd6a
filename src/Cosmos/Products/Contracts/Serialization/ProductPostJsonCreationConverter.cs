/*
 * Reads JSON into the ProductPost subclass named by its "type" property; ProductPost's own
 * attribute points here. ReadJson loads the object, CreateProductPost builds an empty subclass
 * instance from the type name, and the serializer populates it from that JObject. Unlike
 * ProductJsonCreationConverter, it throws on unknown types instead of falling back.
 */
using System;
using Cosmos.Products.Contracts.Post;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cosmos.Products.Contracts.Serialization
{
    public class ProductPostJsonCreationConverter : JsonConverter
    {
        /// <summary>
        /// Writing falls back to Newtonsoft's default serialization.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return typeof(ProductPost).IsAssignableFrom(objectType);
        }

        public override object ReadJson(
            JsonReader reader,
            Type objectType,
            object existingValue,
            JsonSerializer serializer
        )
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            if (serializer == null)
                throw new ArgumentNullException("serializer");

            // A JSON null yields a null ProductPost.
            if (reader.TokenType == JsonToken.Null) return null;

            var jObject = JObject.Load(reader);
            if (jObject == null)
                throw new ArgumentNullException("jObject");

            // Any casing of the name matches; only a missing property throws here, while a JSON
            // null value fails later in Enum.Parse.
            var typeValue = jObject.GetValue("type", StringComparison.OrdinalIgnoreCase);
            if (typeValue == null)
                throw new ArgumentNullException("type");

            var target = CreateProductPost(jObject);
            // The type value only chose the class; Populate copies the other properties, and
            // defaults such as DetonatorPost's NonElectric survive when absent.
            serializer.Populate(jObject.CreateReader(), target);
            return target;
        }

        private ProductPost CreateProductPost(JObject jObject)
        {
            const StringComparison ignoreCase = StringComparison.OrdinalIgnoreCase;
            var typeString = (string) jObject.GetValue("type", ignoreCase);

            // Enum.Parse ignores case and throws ArgumentException for an unknown name. Example:
            // "Type": "harnesswire" parses to HarnessWire and yields HarnessWirePost.
            var type = (ProductType) Enum.Parse(typeof(ProductType), typeString, true);
            switch (type)
            {
                case ProductType.Air:
                    return new AirPost();
                case ProductType.Bulk:
                    return new BulkPost();
                case ProductType.Packaged:
                    return new PackagedPost();
                case ProductType.Booster:
                    return new BoosterPost();
                case ProductType.Detonator:
                    return new DetonatorPost();
                case ProductType.CombinationDetonator:
                    return new CombinationDetonatorPost();
                case ProductType.SurfaceConnector:
                    return new SurfaceConnectorPost();
                case ProductType.DetonatingCord:
                    return new DetonatingCordPost();
                case ProductType.WirelessAssembly:
                    return new WirelessAssemblyPost();
                case ProductType.Accessory:
                    return new AccessoryPost();
                case ProductType.Stemming:
                    return new StemmingPost();
                case ProductType.Msc:
                    return new MscPost();
                case ProductType.HarnessWire:
                    return new HarnessWirePost();
                // Reached by a numeric string that parses to no listed member, e.g. "99" if no
                // member has that value, giving "Invalid product type: 99".
                default:
                    throw new ArgumentException($"Invalid product type: {typeString}");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Never called by the serializer since CanWrite is false.
            throw new NotSupportedException();
        }
    }
}
