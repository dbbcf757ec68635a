using System;
using System.Drawing;
using System.Globalization;
using Newtonsoft.Json;

namespace PrideZa.SharedSettings.Converters
{
    /// <summary>
    /// A colour as its "#AARRGGBB" text.
    /// </summary>
    public class ColorConverter : JsonConverter<Color>
    {
        public override Color ReadJson(JsonReader reader, Type objectType, Color existingValue, bool hasExistingValue, JsonSerializer serializer)
            => Color.FromArgb(int.Parse(((string)reader.Value).TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture));

        public override void WriteJson(JsonWriter writer, Color value, JsonSerializer serializer)
            => writer.WriteValue("#" + value.ToArgb().ToString("X8", CultureInfo.InvariantCulture));
    }
}
