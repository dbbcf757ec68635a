/*
 * Declares how the concrete type behind an expected super type is read from XML or recorded into
 * it.
 */
using System;
using System.Xml;

namespace PrideZa.CssData.Serialization;

public interface IActualXmlTypeResolver
{
	Type ReadType(Type superType, XmlReader xmlReader);
	bool WriteType(object obj, Type superType, XmlWriter xmlWriter);
}
