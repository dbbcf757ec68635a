/*
 * Json.NET converter that always reads a value as the concrete type T, so a property declared as
 * an interface can be filled with T; writing uses the serializer's normal output.
 */
using Newtonsoft.Json;
using System;

namespace PrideZa.ConDesignProposer.Common.Impl.Utilities
{
    public class ConcreteTypeConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Returns true for every type, so registering it globally would force all values into
            // T.
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize<T>(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
