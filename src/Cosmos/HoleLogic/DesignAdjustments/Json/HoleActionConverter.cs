/*
 * A Newtonsoft.Json converter that turns a JSON object into the concrete IHoleAction chosen by its
 * Name field. ReadJson loads the object, and CreateHoleAction maps the name to a new instance.
 * serializer.Populate then fills that instance from the same JSON, so the concrete type's own
 * property mapping applies. An unknown name becomes an InvalidHoleAction that keeps the name.
 */
using System;
using Cosmos.HoleLogic.Abstractions.Rules;
using Cosmos.HoleLogic.DesignAdjustments.Actions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cosmos.HoleLogic.DesignAdjustments.Json
{
    /// <summary>
    /// Reads polymorphic rule actions (IHoleAction) by their Name property; writing uses the
    /// default writer.
    /// </summary>
    public class HoleActionConverter : JsonConverter
    {
        /// <summary>
        /// Because CanWrite is false, Newtonsoft serializes actions with its default handling, and
        /// WriteJson is not reached.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            // Only values declared as IHoleAction use this converter. A property typed as a
            // concrete action class is read normally.
            return objectType == typeof(IHoleAction);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));
            if (serializer == null)
                throw new ArgumentNullException(nameof(serializer));

            // A null entry stays null; validation reports it.
            if (reader.TokenType == JsonToken.Null)
                return null;

            // JObject.Load throws when the current token is not an object, such as a string or an
            // array.
            var jObject = JObject.Load(reader);
            var action = CreateHoleAction(jObject);

            // InvalidHoleAction only keeps its name, so nothing more is read into it.
            if (!(action is InvalidHoleAction))
                serializer.Populate(jObject.CreateReader(), action);

            return action;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new InvalidOperationException("This method should not be run & CanWrite should be false!");
        }

        private static IHoleAction CreateHoleAction(JObject jObject)
        {
            // The property key matches in any case, so "name" works, but the value must match
            // exactly: "taghole" falls through to InvalidHoleAction. A missing Name gives
            // InvalidHoleAction(null).
            var name = (string)jObject.GetValue("Name", StringComparison.OrdinalIgnoreCase);

#pragma warning disable CS0612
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
                default:
                    return new InvalidHoleAction(name);
            }
#pragma warning restore CS0612
        }
    }
}
