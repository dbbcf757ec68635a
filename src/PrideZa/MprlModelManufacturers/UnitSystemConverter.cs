/*
 * Json converter for doubles that passes each value it reads through the supplied function. It
 * writes values unchanged, so conversion happens only on deserialization.
 */
using System;
using Newtonsoft.Json;

namespace PrideZa.MprlModelManufacturers;

public class UnitSystemConverter : JsonConverter<double>
{
    private readonly Func<double, double> _convertFunction;

    public UnitSystemConverter(Func<double, double> convertFunction)
    {
        _convertFunction = convertFunction;
    }

    public override double ReadJson(JsonReader reader, Type objectType, double existingValue, bool hasExistingValue,
                                    JsonSerializer serializer)
    {
        var value = serializer.Deserialize<double>(reader);
        return _convertFunction.Invoke(value);
    }

    public override void WriteJson(JsonWriter writer, double value, JsonSerializer serializer)
    {
        // No inverse is applied here, so a value that is read and then written stays in converted
        // units. For example, with x => x * 25.4, reading 2 gives 50.8, which is then written as
        // 50.8.
        writer.WriteValue(value);
    }
}
