/*
 * Reads and writes a segment as a JSON object tagged with a "Type" property that names its
 * concrete class. Read picks the class from that tag and deserializes the whole object as it.
 * Write serializes the value as its runtime type and puts the tag in front of those properties.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PrideZa.CssData.Shapes;

public class SegmentConverter : JsonConverter<Segment>
{
    public override Segment Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        using JsonDocument doc = JsonDocument.ParseValue(ref reader);
        
        JsonElement root = doc.RootElement;
        if (root.TryGetProperty("Type", out var typeProp))
        {
            string typeName = typeProp.GetString() ?? "";
            string json = root.GetRawText();
            
            // The tag must equal a class name exactly; any other value, including the empty string
            // used for a null tag, raises JsonException.
            return typeName switch
            {
                nameof(LineSegment) => JsonSerializer.Deserialize<LineSegment>(json, options)!,
                nameof(CircularArcSegment) => (JsonSerializer.Deserialize<CircularArcSegment>(json, options))!,
                _ => throw new JsonException($"Unknown type: {typeName}")
            };
        }
        
        throw new JsonException($"Missing type information.");
    }
    
    public override void Write(Utf8JsonWriter writer, Segment value, JsonSerializerOptions options)
    {
        string typeName = value.GetType().Name;

        using JsonDocument doc = JsonDocument.Parse(JsonSerializer.Serialize(value, value.GetType(), options));
        writer.WriteStartObject();
        writer.WriteString("Type", typeName);
        foreach (JsonProperty property in doc.RootElement.EnumerateObject())
        {
            property.WriteTo(writer);
        }
        writer.WriteEndObject();
    }
}
