/*
 * Base for read-only converters that choose the concrete type from the JSON content: ReadJson
 * loads the object, asks Create for an instance, then lets the serializer populate it.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cosmos.Holes.Contracts.Serialization
{
    /// <summary>
    /// This is an abstract class that implements an custom converter.
    /// </summary>
    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        /// <summary>
        /// Gets the requested type and the loaded object; Populate rejects a null target, so an
        /// instance is needed.
        /// </summary>
        protected abstract T Create(Type objectType, JObject jObject);

        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            // Unlike an exact check, this also claims subclasses of T.
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));
            if (serializer == null) throw new ArgumentNullException(nameof(serializer));

            // Returns before JObject.Load, which would fail on a null token.
            if (reader.TokenType == JsonToken.Null) return null;

            // Load the JObject
            var jObject = JObject.Load(reader);

            // Create target object based on JObject
            var target = Create(objectType, jObject);

            // Populate the object properties
            serializer.Populate(jObject.CreateReader(), target);

            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
