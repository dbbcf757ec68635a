using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Services
{
    public class JsonSerializerService : ISerializerService
    {
        private readonly JsonSerializer serializer;

        public JsonSerializerService(IConvertersProvider convertersProvider)
        {
            serializer = JsonSerializer.Create(new JsonSerializerSettings { Converters = convertersProvider.Converters });
        }

        public IEnumerable<T> Deserialize<T>(string json, SortedSet<KeyWithType> keys, Func<Key, object, T> select)
        {
            JObject document = JObject.Parse(json);
            foreach (KeyWithType key in keys)
            {
                JToken token = document[key.Key.ToString()];
                object value = token == null || token.Type == JTokenType.Null ? null : token.ToObject(key.Type, serializer);
                yield return select(key.Key, value);
            }
        }

        public IEnumerable<T> Deserialize<T>(string json, Func<Key, object, T> select)
        {
            foreach (JProperty property in JObject.Parse(json).Properties())
                yield return select(property.Name, property.Value.ToObject<object>(serializer));
        }

        public string Serialize(SortedDictionary<Key, object> items) => Serialize("{}", items);

        public string Serialize(string json, SortedDictionary<Key, object> items)
        {
            JObject document = string.IsNullOrWhiteSpace(json) ? new JObject() : JObject.Parse(json);
            foreach (var item in items)
                document[item.Key.ToString()] = item.Value == null ? JValue.CreateNull() : JToken.FromObject(item.Value, serializer);
            return document.ToString(Formatting.Indented);
        }
    }
}
