/*
 * Resolves a concrete subtype from a "type" attribute of the form assembly simple name, "::", then
 * the type's full name, and writes the same form back. Any malformed, unknown or non-assignable
 * name yields null, so the caller falls back to the declared type.
 */
using System;
using System.Reflection;
using System.Xml;

namespace PrideZa.CssData.Serialization;

internal class ActualXmlDefaultTypeResolver : IActualXmlTypeResolver
{
    private const string TypeAttribute = "type";

    public Type? ReadType(Type superType, XmlReader xmlReader)
    {
        var typeName = xmlReader.GetAttribute(TypeAttribute);

        if (string.IsNullOrEmpty(typeName)) return null;

        try
        {
            // For example "MyLib::A.B" splits into "MyLib" and "A.B". A value with a third "::"
            // part is rejected.
            var split = typeName.Split("::", StringSplitOptions.RemoveEmptyEntries);
            if (split.Length != 2) return null;

            var assemblyName = split[0];
            var typeNameWithoutAssembly = split[1];

            // Only assemblies already loaded into the current domain are searched. None is loaded
            // on demand.
            var assembly = Array.Find(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == assemblyName);
            var type = assembly?.GetType(typeNameWithoutAssembly, false);
            if (type is null || !superType.IsAssignableFrom(type)) return null;

            return type;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public bool WriteType(object obj, Type superType, XmlWriter xmlWriter)
    {
        var type = obj.GetType();
        xmlWriter.WriteAttributeString(TypeAttribute, type.Assembly.GetName().Name + "::" + type.FullName);

        return true;
    }
}
