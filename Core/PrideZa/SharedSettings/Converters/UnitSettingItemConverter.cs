using System;
using CI.Units;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrideZa.SharedSettings.Converters
{
    /// <summary>
    /// A unit setting as an object of its unit sign, decimals and number format.
    /// </summary>
    public class UnitSettingItemConverter : JsonConverter<UnitSettingItem>
    {
        public override UnitSettingItem ReadJson(JsonReader reader, Type objectType, UnitSettingItem existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            JObject item = JObject.Load(reader);
            return new UnitSettingItem
            {
                Key = (string)item["Key"],
                Sign = (string)item["Sign"],
                Decimals = (int)item["Decimals"],
                Format = Enum.Parse<UnitFormat>((string)item["Format"]),
            };
        }

        public override void WriteJson(JsonWriter writer, UnitSettingItem value, JsonSerializer serializer)
        {
            new JObject
            {
                ["Key"] = value.Key,
                ["Sign"] = value.Sign,
                ["Decimals"] = value.Decimals,
                ["Format"] = value.Format.ToString(),
            }.WriteTo(writer);
        }
    }
}
