/*
 * Value converters turn a single scalar into text and back. Structural converters walk
 * dictionaries, lists and arbitrary objects one child element at a time, recursing through
 * ActualXmlReader and ActualXmlWriter. From wraps a pair of delegates for one exact struct type.
 * The default value converter covers primitives, strings and decimals with invariant culture, and
 * the enum converter covers enum names; both accept nullable forms and map an empty element to
 * null. The auto converter fills public properties by element name and has the writer record the
 * concrete type whenever it differs from the declared one.
 */
using System;
using System.Globalization;

namespace PrideZa.CssData.Serialization;

public static class ActualXmlValueConverter
{
    /// <summary>
    /// The result matches only T itself, not Nullable&lt;T&gt;. It is typically used for types such
    /// as Guid that no built-in value converter accepts.
    /// </summary>
    public static IActualXmlValueConverter From<T>(
        Func<T, string> write,
        Func<string, T> read) where T : struct
    {
        return new ActualXmlValueConverterStructWithDefault<T>(write, read);
    }

    private sealed class ActualXmlValueConverterStructWithDefault<T>(
        Func<T, string> write,
        Func<string, T> read) : IActualXmlValueConverter
        where T : struct
    {
        private readonly Func<T, string> _write = write;
        private readonly Func<string, T> _read = read;

        public bool CanConvert(Type type)
        {
            return type == typeof(T);
        }

        public object? Read(Type superType, string? value)
        {
            // An empty element arrives as null and is returned as null without calling the
            // delegate.
            if (value is null) return null;
            return _read(value);
        }

        public string Write(Type superType, object value)
        {
            return _write((T)value);
        }
    }
}

internal class ActualXmlDefaultValueConverter : IActualXmlValueConverter
{
    public bool CanConvert(Type type)
    {
        // unwrap nullable.
        if (Nullable.GetUnderlyingType(type) is { } nullableType) type = nullableType;

        // IsPrimitive covers bool, char and the built-in integer and floating types but not
        // decimal, hence the extra check. Convert.ChangeType supports every type accepted here.
        return type.IsPrimitive || type == typeof(string) || type == typeof(decimal);
    }

    public object? Read(Type superType, string? value)
    {
        // unwrap nullable.
        if (Nullable.GetUnderlyingType(superType) is { } nullableType)
        {
            // For a nullable target an empty element becomes null. For a non-nullable one, null
            // reaches ChangeType, which returns null for string and throws for value types.
            if (value is null) return null;
            superType = nullableType;
        }

        // Invariant culture makes "1.5" parse the same on every machine, matching the format used
        // by Write.
        return Convert.ChangeType(value, superType, CultureInfo.InvariantCulture);
    }

    public string? Write(Type superType, object value)
    {
        // unwrap nullable.
        if (Nullable.GetUnderlyingType(superType) is { } nullableType) superType = nullableType;

        // "G" with invariant culture writes 1.5 as "1.5" whatever the current locale is. Strings
        // are not IFormattable and go through ToString unchanged.
        if (value is IFormattable formattable) return formattable.ToString("G", CultureInfo.InvariantCulture);
        return value.ToString();
    }
}

internal class ActualXmlEnumConverter : IActualXmlValueConverter
{
    public bool CanConvert(Type type)
    {
        // unwrap nullable.
        if (Nullable.GetUnderlyingType(type) is { } nullableType) type = nullableType;

        return type.IsEnum;
    }

    public object? Read(Type superType, string? value)
    {
        // unwrap nullable.
        if (Nullable.GetUnderlyingType(superType) is { } nullableType)
        {
            if (value is null) return null;
            superType = nullableType;
        }

        // This Enum.TryParse overload accepts a member name, matched case-sensitively, or a
        // numeric string.
        Enum.TryParse(superType, value, out var enumValue);
        return enumValue;
    }

    public string? Write(Type superType, object value)
    {
        // unwrap nullable.
        if (Nullable.GetUnderlyingType(superType) is { } nullableType) superType = nullableType;

        // Enum ToString writes the member name, or the number when no member has that value, and
        // TryParse reads either form back.
        return value.ToString();
    }
}

internal class ActualXmlDictionaryConverter : IActualXmlConverter
{
    public bool CanConvert(Type type)
    {
        // GenericTypeArguments is empty for non-generic types, including a non-generic subclass of
        // a dictionary. So only types with exactly two type arguments, such as Dictionary<string,
        // int>, qualify.
        return type.IsAssignableTo(typeof(System.Collections.IDictionary)) && type.GenericTypeArguments.Length == 2;
    }

    public object? Read(Type superType, System.Xml.XmlReader xmlReader, ActualXmlReader reader)
    {
        var dictionary =
            (System.Collections.IDictionary?)Activator.CreateInstance(superType) ??
            throw new InvalidOperationException($"Cannot create instance of type '{superType.FullName}'.");

        // An empty element yields an empty dictionary, not null.
        if (xmlReader.IsEmptyElement)
        {
            xmlReader.Read();
            return dictionary;
        }

        // Steps into the first child. Each child is one entry, with its key in the "key" attribute
        // and its value as the content.
        xmlReader.Read();

        var keyType = superType.GetGenericArguments()[0];
        var valueType = superType.GetGenericArguments()[1];
        // MoveToContent skips whitespace and comments, so the loop ends at the parent's end tag.
        // Each Convert consumes one whole child, which keeps the loop advancing.
        while (xmlReader.MoveToContent() == System.Xml.XmlNodeType.Element)
        {
            var keyString = xmlReader.GetAttribute("key") ??
                            throw new InvalidOperationException(
                                $"Attribute 'key' not found in element '{xmlReader.Name}'.");
            // Keys go only through value converters, so the key type must be a scalar such as
            // string, a number, an enum, or a type registered with From.
            var key = reader.ConvertValue(keyString, keyType)
                      ?? throw new InvalidOperationException(
                          $"Cannot convert value '{keyString}' to type '{keyType.FullName}'.");
            // Dictionary<,> throws on a repeated key, so a duplicate key attribute fails the whole
            // read.
            dictionary.Add(key, reader.Convert(valueType));
        }

        xmlReader.ReadEndElement();

        return dictionary;
    }

    public void Write(object value, Type superType, System.Xml.XmlWriter xmlWriter, ActualXmlWriter writer)
    {
        // Element names come from the value type, so Dictionary<string, int> writes <Int32
        // key="a">5</Int32>. Reading ignores element names.
        var keyType = value.GetType().GetGenericArguments()[0];
        var valueType = value.GetType().GetGenericArguments()[1];
        var dictionary = (System.Collections.IDictionary)value;


        foreach (var key in dictionary.Keys)
        {
            xmlWriter.WriteStartElement(valueType.Name);
            xmlWriter.WriteAttributeString("key", writer.ConvertValue(key, keyType));

            // A null value leaves the element empty. On reading, an empty element comes back as
            // null for reference and nullable types.
            if (dictionary[key] is { } o) writer.Convert(o, valueType);

            xmlWriter.WriteEndElement();
        }
    }
}

internal class ActualXmlCollectionConverter : IActualXmlConverter
{
    public bool CanConvert(Type type)
    {
        return type.IsAssignableTo(typeof(System.Collections.IList)) && type.GenericTypeArguments.Length == 1;
    }

    public object? Read(Type superType, System.Xml.XmlReader xmlReader, ActualXmlReader reader)
    {
        var collection = (System.Collections.IList?)Activator.CreateInstance(superType) ??
                         throw new InvalidOperationException(
                             $"Cannot create instance of type '{superType.FullName}'.");

        // An empty element yields an empty list, not null.
        if (xmlReader.IsEmptyElement)
        {
            xmlReader.Read();
            return collection;
        }

        var itemType = superType.GetGenericArguments()[0];

        xmlReader.Read();
        // Every child element becomes one item, whatever its name, in document order.
        while (xmlReader.MoveToContent() == System.Xml.XmlNodeType.Element)
        {
            collection.Add(reader.Convert(itemType));
        }

        xmlReader.ReadEndElement();

        return collection;
    }

    public void Write(object value, Type superType, System.Xml.XmlWriter xmlWriter, ActualXmlWriter writer)
    {
        var itemType = value.GetType().GetGenericArguments()[0];
        var collection = (System.Collections.IList)value;

        foreach (var item in collection)
        {
            // Items are named after the declared item type, so List<int> writes <Int32>3</Int32>.
            xmlWriter.WriteStartElement(itemType.Name);
            writer.Convert(item, itemType);
            xmlWriter.WriteEndElement();
        }
    }
}

internal class ActualXmlAutoConverter : IActualXmlConverter
{
    private static readonly System.Reflection.NullabilityInfoContext _nullabilityContext = new();

    /// <summary>
    /// This converter accepts every type, so it must stay the last structural converter.
    /// </summary>
    public bool CanConvert(Type type)
    {
        return true;
    }

    public object? Read(Type superType, System.Xml.XmlReader xmlReader, ActualXmlReader reader)
    {
        // The type attribute is read while the reader is still on the start tag, before Read moves
        // past its attributes.
        var type = reader.ReadType(superType) ?? superType;

        // An empty element becomes null even if it carries a type attribute. An object whose
        // writable properties are all skipped is written self-closed and so reads back as null.
        if (xmlReader.IsEmptyElement)
        {
            xmlReader.Read();
            return null;
        }

        // Activator.CreateInstance needs a public parameterless constructor. Properties that the
        // XML omits keep whatever that constructor set.
        var instance = Activator.CreateInstance(type) ??
                       throw new InvalidOperationException($"Cannot create instance of type '{superType.FullName}'.");


        xmlReader.Read();
        while (xmlReader.MoveToContent() == System.Xml.XmlNodeType.Element)
        {
            var name = xmlReader.Name;
            // Child element names must match public instance property names exactly, and an
            // unknown element throws.
            var property = type.GetProperty(name,
                               System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                               System.Reflection.BindingFlags.SetField)
                           ?? throw new InvalidOperationException(
                               $"Property '{name}' not found in type '{type.FullName}'.");

            var propertyType = property.PropertyType;

            var value = reader.Convert(propertyType);

            // Nullable annotations decide whether null is accepted. An empty element for a
            // property declared as non-nullable string throws instead of storing null.
            if (value is null && _nullabilityContext.Create(property).WriteState ==
                System.Reflection.NullabilityState.NotNull)
            {
                throw new InvalidOperationException($"Property '{name}' of type '{type.FullName}' cannot be null.");
            }

            property.SetValue(instance, value);
        }

        xmlReader.ReadEndElement();

        return instance;
    }

    public void Write(object value, Type superType, System.Xml.XmlWriter xmlWriter, ActualXmlWriter writer)
    {
        writer.WriteType(value, superType);


        // Only properties with a setter are written, matching what Read can set back.
        foreach (var property in value.GetType().GetProperties(System.Reflection.BindingFlags.Instance |
                                                               System.Reflection.BindingFlags.Public))
        {
            if (!property.CanWrite) continue;

            xmlWriter.WriteStartElement(property.Name);

            var propertyValue = property.GetValue(value);

            if (propertyValue != null)
            {
                var propertyType = property.PropertyType;
                // unwrap nullable.
                if (Nullable.GetUnderlyingType(propertyType) is { } nullableType) propertyType = nullableType;

                // Scalars are written inline here and never reach the value converters. Registered
                // converters therefore only see non-primitive values such as Guid or enums.
                if (propertyType.IsPrimitive || propertyType == typeof(string) || propertyType == typeof(decimal))
                {
                    xmlWriter.WriteString(propertyValue is IFormattable formattable
                        ? formattable.ToString("G", CultureInfo.InvariantCulture)
                        : propertyValue.ToString());
                }
                else
                {
                    // Other values recurse with the unwrapped declared type as superType. An
                    // instance of a subtype then gets its type attribute from WriteType.
                    writer.Convert(propertyValue, propertyType);
                }
            }

            xmlWriter.WriteEndElement();
        }
    }
}
