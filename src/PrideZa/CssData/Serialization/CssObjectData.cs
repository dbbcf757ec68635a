/*
 * Holds one shape with its shape-type id and optional parent and component references, and
 * serializes itself through IXmlSerializable. ShapeType is written as its own element first
 * because reading needs it to choose the concrete shape type before reaching the Shape element.
 * Shape, Parent and Component then go through ActualXmlSerializer, with resolvers that map
 * reference kinds, segment subtypes and shape ids to concrete types. On reading, the element order
 * is fixed: ShapeType, Shape, then the optional Parent and Component.
 */
using System;
using PrideZa.CssData.Shapes;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PrideZa.CssData.Serialization;

public class CssObjectData : IXmlSerializable
{
    public Guid ShapeType { get; set; }

    /// <summary>
    /// Shape is required but nullable. The parameterless constructor still exists because
    /// IXmlSerializable needs one, and ReadXml sets Shape afterwards.
    /// </summary>
    public required ICssShape? Shape { get; set; }

    public CssObjectDataRef? Parent { get; set; }

    public CssObjectDataRef? Component { get; set; }

    public CssObjectData()
    {
    }

    [SetsRequiredMembers]
    public CssObjectData(ICssShape shape)
    {
        Shape = shape;
        // ShapeType is matched to the shape only here. Assigning Shape later does not update it.
        ShapeType = ShapeId.GetId(shape);
    }

    public XmlSchema? GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        // These resolvers run before the default one that Fill appends, so the "type", xsi:type
        // and "shape-id" forms are tried first. The Guid value converter lets properties such as
        // TableId and Id round-trip as text.
        var settings = new ActualXmlSerializerSettings
        {
            TypeResolvers =
            [
                new XmlCssObjectDataRefResolver(),
                new XmlSegmentResolver(),
                new XmlShapeResolver()
            ],
            ValueConverters =
            [
                ActualXmlValueConverter.From(
                    x => x.ToString(),
                    x => Guid.Parse(x)
                )
            ]
        };

        // The reader starts on the wrapper element, and ReadStartElement consumes it.
        reader.ReadStartElement();
        reader.MoveToContent();

        reader.ReadStartElement(nameof(ShapeType));
        // The parsed Guid maps through ShapeId.GetType to the concrete type used as the Shape
        // deserialization target.
        ShapeType = Guid.Parse(reader.ReadContentAsString());
        var type = ShapeId.GetType(ShapeType);
        reader.ReadEndElement();

        if (reader.IsStartElement(nameof(Shape)))
        {
            // SkipRoot is false here, so Deserialize reads the Shape element itself and the auto
            // converter consumes it through its end tag.
            Shape = (ICssShape?) ActualXmlSerializer.Deserialize(type, reader, settings)
                    ?? throw new XmlException(
                        $"Expected element '{nameof(Shape)}' with type '{type.FullName}' but found null.");
        }
        else
        {
            throw new XmlException(
                $"Expected element '{nameof(Shape)}' with type '{type.FullName}' but found '{reader.Name}'.");
        }

        if (reader.IsStartElement(nameof(Parent)))
        {
            // CssObjectDataRef is abstract, so the "type" attribute written by
            // XmlCssObjectDataRefResolver must be present for Mprl or Custom to be created.
            Parent = ActualXmlSerializer.Deserialize<CssObjectDataRef>(reader, settings);
        }

        if (reader.IsStartElement(nameof(Component)))
        {
            Component = ActualXmlSerializer.Deserialize<CssObjectDataRef>(reader, settings);
        }

        // Skips trailing whitespace, then consumes the wrapper's end tag.
        reader.MoveToContent();
        reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
        // SkipRoot is true because WriteXml writes its own Shape, Parent and Component elements.
        // Without it, Serialize would add an extra element named after each type.
        var settings = new ActualXmlSerializerSettings
        {
            TypeResolvers =
            [
                new XmlCssObjectDataRefResolver(),
                new XmlSegmentResolver(),
                new XmlShapeResolver()
            ],
            ValueConverters =
            [
                ActualXmlValueConverter.From(
                    x => x.ToString(),
                    x => Guid.Parse(x)
                )
            ],
            SkipRoot = true
        };

        writer.WriteElementString(nameof(ShapeType), ShapeType.ToString());

        writer.WriteStartElement(nameof(Shape), "");
        // The four-argument call passes Shape's runtime type, so WriteType writes no shape-id
        // attribute. The reader relies on the ShapeType element instead.
        ActualXmlSerializer.Serialize(Shape, writer, settings, Shape.GetType());
        writer.WriteEndElement();

        if (Parent is not null)
        {
            writer.WriteStartElement(nameof(Parent));
            // Overload resolution picks the generic Serialize with T as CssObjectDataRef. The
            // declared type then differs from Mprl or Custom, so the type attribute is written.
            ActualXmlSerializer.Serialize(Parent, writer, settings);
            writer.WriteEndElement();
        }

        if (Component is not null)
        {
            writer.WriteStartElement(nameof(Component));
            ActualXmlSerializer.Serialize(Component, writer, settings);
            writer.WriteEndElement();
        }
    }
}

/// <summary>
/// Abstract base for the two reference kinds. The auto converter cannot create the base itself, so
/// reading depends on the "type" attribute.
/// </summary>
public abstract class CssObjectDataRef
{
    protected CssObjectDataRef()
    {
    }

    public sealed class Mprl : CssObjectDataRef
    {
        [SetsRequiredMembers]
        public Mprl(Guid TableId, string ElementName)
        {
            this.TableId = TableId;
            this.ElementName = ElementName;
        }

        public required Guid TableId { get; set; }

        public required string ElementName { get; set; }

        /// <summary>
        /// The auto converter needs this public parameterless constructor. Child elements then
        /// overwrite both properties.
        /// </summary>
        [SetsRequiredMembers]
        public Mprl() : this(Guid.Empty, string.Empty)
        {
        }
    }

    public sealed class Custom : CssObjectDataRef
    {
        [SetsRequiredMembers]
        public Custom(Guid Id, bool IsGeneralCss = false)
        {
            this.Id = Id;
            this.IsGeneralCss = IsGeneralCss;
        }

        public required Guid Id { get; set; }

        public required bool IsGeneralCss { get; set; }

        [SetsRequiredMembers]
        public Custom() : this(Guid.Empty)
        {
        }
    }
}

/// <summary>
/// Maps the declared type CssObjectDataRef to Mprl or Custom using a "type" attribute of "mprl" or
/// "custom". Any other value, or any other declared type, yields null and leaves the remaining
/// resolvers to try.
/// </summary>
internal class XmlCssObjectDataRefResolver : IActualXmlTypeResolver
{
    public Type? ReadType(Type superType, System.Xml.XmlReader xmlReader)
    {
        if (superType != typeof(CssObjectDataRef)) return null;

        var typeName = xmlReader.GetAttribute("type");
        return typeName switch
        {
            "mprl" => typeof(CssObjectDataRef.Mprl),
            "custom" => typeof(CssObjectDataRef.Custom),
            _ => null
        };
    }

    public bool WriteType(object obj, Type superType, System.Xml.XmlWriter xmlWriter)
    {
        switch (obj)
        {
            case CssObjectDataRef.Mprl:
                xmlWriter.WriteAttributeString("type", "mprl");
                return true;
            case CssObjectDataRef.Custom:
                xmlWriter.WriteAttributeString("type", "custom");
                return true;
            default:
                return false;
        }
    }
}

/// <summary>
/// Segment subtypes use a "type" attribute in the XML Schema instance namespace. Reading checks
/// only that namespace, so an unqualified "type" attribute is not recognised here.
/// </summary>
internal class XmlSegmentResolver : IActualXmlTypeResolver
{
    private const string XmlSchemaInstanceNamespace = "http://www.w3.org/2001/XMLSchema-instance";

    public Type? ReadType(Type superType, System.Xml.XmlReader xmlReader)
    {
        if (superType != typeof(Segment)) return null;

        var typeName = xmlReader.GetAttribute("type", XmlSchemaInstanceNamespace);

        return typeName switch
        {
            "LineSegment" => typeof(LineSegment),
            "CircularArcSegment" => typeof(CircularArcSegment),
            _ => null
        };
    }

    public bool WriteType(object obj, Type superType, System.Xml.XmlWriter xmlWriter)
    {
        switch (obj)
        {
            case LineSegment:
                xmlWriter.WriteAttributeString("type", XmlSchemaInstanceNamespace, "LineSegment");
                return true;
            case CircularArcSegment:
                xmlWriter.WriteAttributeString("type", XmlSchemaInstanceNamespace, "CircularArcSegment");
                return true;
            default:
                return false;
        }
    }
}

/// <summary>
/// Shapes declared as ICssShape carry their id in a "shape-id" attribute. A missing or unparsable
/// id yields null.
/// </summary>
internal class XmlShapeResolver : IActualXmlTypeResolver
{
    public Type? ReadType(Type superType, System.Xml.XmlReader xmlReader)
    {
        if (superType != typeof(ICssShape)) return null;

        var typeName = xmlReader.GetAttribute("shape-id");
        if (!Guid.TryParse(typeName, out var shapeId)) return null;

        return ShapeId.GetType(shapeId);
    }

    public bool WriteType(object obj, Type superType, System.Xml.XmlWriter xmlWriter)
    {
        // This claims every ICssShape, so resolvers after it never see shapes.
        if (obj is ICssShape shape)
        {
            xmlWriter.WriteAttributeString("shape-id", ShapeId.GetId(shape).ToString());
            return true;
        }

        return false;
    }
}
