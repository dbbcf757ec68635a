/*
 * Writes objects as XML, mirroring ActualXmlReader. Scalar values are written as text by the first
 * value converter that accepts their runtime type; anything else goes to the first matching
 * structural converter, which calls back into Convert for each child. WriteType lets a reader
 * recover subtypes: it writes nothing when the runtime type equals the declared type, and
 * otherwise asks each resolver in turn until one writes an attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.CssData.Serialization;

public sealed class ActualXmlWriter(
    System.Xml.XmlWriter xmlWriter,
    List<IActualXmlConverter> converters,
    List<IActualXmlValueConverter> valueConverters,
    List<IActualXmlTypeResolver> typeResolvers)
{
    public void Convert(object obj, Type superType)
    {
        var type = obj.GetType();
        // Lookup uses the runtime type, so an int declared as object is still written as text.
        // superType is passed on unchanged so converters can unwrap nullables.
        var valueConverter = valueConverters.FirstOrDefault(x => x.CanConvert(type));
        if (valueConverter is not null)
        {
            xmlWriter.WriteString(valueConverter.Write(superType, obj));
            return;
        }
        
        var converter = converters.FirstOrDefault(x => x.CanConvert(type)) ??
                        throw new InvalidOperationException($"No converter found for type '{type.FullName}'.");
        converter.Write(obj, superType, xmlWriter, this);
    }

    public string ConvertValue(object obj, Type superType)
    {
        var type = obj.GetType();
        var valueConverter = valueConverters.FirstOrDefault(x => x.CanConvert(type));
        if (valueConverter is not null)
        {
            return valueConverter.Write(superType, obj);
        }

        throw new InvalidOperationException($"No converter found for type '{type.FullName}'.");
    }

    public void WriteType(object obj, Type superType)
    {
        // Equal types need no marker, because the reader falls back to the declared type when no
        // resolver matches.
        if (superType == obj.GetType()) return;
        foreach (var resolver in typeResolvers)
        {
            if (resolver.WriteType(obj, superType, xmlWriter))
            {
                return;
            }
        }
    }
}
