/*
 * Converts a JSON array to and from a list of interface-typed items by handing every element to
 * one TConverter instance. That lets a list of polymorphic items, such as segments, keep each
 * item's concrete type through whatever tagging the item converter reads and writes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PrideZa.CssData.Shapes;

public class InterfaceListConverter<TInterface, TConverter> : JsonConverter<List<TInterface>>
where TConverter : JsonConverter<TInterface>, new()
{
    /// <summary>
    /// Created once per list converter and reused for every element in both Read and Write.
    /// </summary>
    private readonly JsonConverter<TInterface> _itemConverter;

    public InterfaceListConverter()
    {
        _itemConverter = new TConverter();
    }

    public override List<TInterface> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var list = new List<TInterface>();
        
        using JsonDocument doc = JsonDocument.ParseValue(ref reader);
        
        JsonElement root = doc.RootElement;
        foreach (var element in root.EnumerateArray())
        {
            // Each element is turned back into raw text and read through a fresh reader, because
            // the item converter expects a reader positioned at the start of a single value; an
            // array [a, b] therefore gives two independent reads.
            string json = element.GetRawText();
            var itemReader = new Utf8JsonReader(Encoding.UTF8.GetBytes(json).AsSpan());
            var converted = _itemConverter.Read(ref itemReader, typeof(TInterface), options);
            
            list.Add(converted!);
        }

        return list;
    }
    
    public override void Write(Utf8JsonWriter writer, List<TInterface> value, JsonSerializerOptions options)
    {
        writer.WriteStartArray();
        foreach (var item in value)
        {
            _itemConverter.Write(writer, item, options);
        }
        writer.WriteEndArray();
    }
}
