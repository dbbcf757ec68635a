/*
 * Builds converter chains and runs ActualXmlReader or ActualXmlWriter over one value.
 * Caller-supplied converters and resolvers are placed ahead of the built-in ones. Every lookup
 * takes the first match, so custom entries override the defaults. SkipRoot decides whether
 * Serialize wraps the value in an element named after its type, and whether Deserialize reads the
 * root itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace PrideZa.CssData.Serialization;

/// <summary>
/// A default instance from new() has null lists and SkipRoot false. Fill treats null lists as
/// having no custom entries.
/// </summary>
public struct ActualXmlSerializerSettings(ActualXmlSerializerSettings settings)
{
    public List<IActualXmlConverter>? Converters { get; set; } = settings.Converters;
    public List<IActualXmlValueConverter>? ValueConverters { get; set; } = settings.ValueConverters;
    public List<IActualXmlTypeResolver>? TypeResolvers { get; set; } = settings.TypeResolvers;

    public bool SkipRoot { get; set; } = settings.SkipRoot;
}

public static class ActualXmlSerializer
{
    private static void Fill(ActualXmlSerializerSettings settings,
        out List<IActualXmlConverter> converters,
        out List<IActualXmlValueConverter> valueConverters,
        out List<IActualXmlTypeResolver> typeResolvers)
    {
        // Order matters here. The auto converter accepts every type, so it must stay last or
        // dictionaries and lists would be read as plain objects.
        converters = (settings.Converters ?? [])
            .Append(new ActualXmlDictionaryConverter())
            .Append(new ActualXmlCollectionConverter())
            .Append(new ActualXmlAutoConverter())
            .ToList();
        valueConverters = (settings.ValueConverters ?? [])
            .Append(new ActualXmlDefaultValueConverter())
            .Append(new ActualXmlEnumConverter())
            .ToList();
        typeResolvers = (settings.TypeResolvers ?? [])
            .Append(new ActualXmlDefaultTypeResolver())
            .ToList();
    }

    public static T? Deserialize<T>(XmlReader xmlReader, ActualXmlSerializerSettings settings = new())
    {
        return (T?)Deserialize(typeof(T), xmlReader, settings);
    }

    public static object? Deserialize(Type type, XmlReader xmlReader, ActualXmlSerializerSettings settings = new())
    {
        Fill(settings, out var converters, out var valueConverters, out var typeResolvers);

        var reader = new ActualXmlReader(xmlReader, converters, valueConverters, typeResolvers);

        // A fresh reader has NodeType None. One Read moves it to the first node, and false means
        // the input has no nodes.
        if (xmlReader.NodeType == XmlNodeType.None && !xmlReader.Read())
        {
            throw new InvalidOperationException("XML reader is empty or not positioned at a valid node.");
        }

        xmlReader.MoveToContent();
        // MoveToElement returns from an attribute to its owning element, so Convert starts on the
        // element itself.
        if (!settings.SkipRoot) xmlReader.MoveToElement();
        return reader.Convert(type);
    }

    public static void Serialize<T>(T value, XmlWriter xmlWriter, ActualXmlSerializerSettings settings = new())
    {
        Serialize(value, xmlWriter, settings, typeof(T));
    }

    public static void Serialize(object value, XmlWriter xmlWriter, ActualXmlSerializerSettings settings = new(),
        Type? type = null)
    {
        Fill(settings, out var converters, out var valueConverters, out var typeResolvers);

        var writer = new ActualXmlWriter(xmlWriter, converters, valueConverters, typeResolvers);

        // With no type given, the runtime type is used. WriteType then finds declared and runtime
        // types equal and writes no type attribute for the root.
        type ??= value.GetType();

        if (!settings.SkipRoot)
        {
            xmlWriter.WriteStartElement(type.Name);
        }

        writer.Convert(value, type);

        if (!settings.SkipRoot)
        {
            xmlWriter.WriteEndElement();
        }
    }
}
