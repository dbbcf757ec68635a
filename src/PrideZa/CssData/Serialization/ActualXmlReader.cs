/*
 * Reads one XML element into an object. Value converters handle elements whose whole text is a
 * scalar. Otherwise the first matching structural converter takes over and calls back into Convert
 * for each nested element. Every converter shares the one XmlReader, so each call must leave it
 * just past the element it consumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace PrideZa.CssData.Serialization;

public sealed class ActualXmlReader(
    XmlReader xmlReader,
    List<IActualXmlConverter> converters,
    List<IActualXmlValueConverter> valueConverters,
    List<IActualXmlTypeResolver> typeResolvers)
{
    public object? Convert(Type superType)
    {
        var valueConverter = valueConverters.FirstOrDefault(x => x.CanConvert(superType));
        if (valueConverter is not null)
        {
            // An empty element has no text, so the value converter receives null. Read steps past
            // the self-closed tag.
            if (xmlReader.IsEmptyElement)
            {
                xmlReader.Read();
                return valueConverter.Read(superType, null);
            }

            return valueConverter.Read(superType, xmlReader.ReadElementContentAsString());
        }

        var converter = converters.FirstOrDefault(x => x.CanConvert(superType)) ??
                        throw new InvalidOperationException($"No converter found for type '{superType.FullName}'.");
        return converter.Read(superType, xmlReader, this);
    }

    public object? ConvertValue(string value, Type superType)
    {
        var valueConverter = valueConverters.FirstOrDefault(x => x.CanConvert(superType));
        if (valueConverter is not null)
        {
            return valueConverter.Read(superType, value);
        }
        throw new InvalidOperationException($"No converter found for type '{superType.FullName}'.");
    }

    public Type? ReadType(Type superType)
    {
        foreach (var resolver in typeResolvers)
        {
            var type = resolver.ReadType(superType, xmlReader);
            // Results are checked against superType again, so no resolver can yield an unrelated
            // type.
            if (type is not null && superType.IsAssignableFrom(type)) return type;
        }

        return null;
    }
}
