/*
 * Declares a pluggable XML converter: CanConvert reports which types it takes, and Read and Write
 * handle their XML through the passed reader and writer.
 */
using System;
using System.Xml;

namespace PrideZa.CssData.Serialization;

public interface IActualXmlConverter
{
	bool CanConvert(Type type);
	object Read(Type superType, XmlReader xmlReader, ActualXmlReader reader);
	void Write(object value, Type superType, XmlWriter xmlWriter, ActualXmlWriter writer);
}
