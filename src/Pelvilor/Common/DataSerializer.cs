/*
 * Reads and writes object graphs as XML with DataContractSerializer, which is always set up with
 * no item limit, preserved object references and a SerializationTypeResolver. The file, stream,
 * byte-buffer and string entry points share this setup. The generic DataSerializer<D> adds typed
 * casts and a deep Clone that writes to memory and reads back.
 */
using System;
using System.Xml;
using System.IO;
using System.Runtime.Serialization;

namespace Pelvilor.Common
{
    public static class DataSerializer
    {
        public static object ReadXML(string fileName, Type t)
        {
            // A missing file gives null rather than an exception, so callers must check for it.
            if (!File.Exists(fileName))
                return null;
            using (var stream = new FileStream(fileName, FileMode.Open))
            {
                return ReadXML(stream, t);
            }
        }

        public static object ReadXML(Stream stream, Type t)
        {
            // Max quotas lift the reader's size limits so that large documents can be read.
            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, XmlDictionaryReaderQuotas.Max))
            {
                // Preserving references writes ids and refs, so shared and cyclic references
                // survive the round trip, and the data must be read back with the same setting.
                DataContractSerializer ser = new DataContractSerializer(t, new DataContractSerializerSettings { MaxItemsInObjectGraph = int.MaxValue, PreserveObjectReferences = true, DataContractResolver = new SerializationTypeResolver() });
                // verifyObjectName is false here, so the root element name is not checked against
                // t, unlike in the buffer and string readers.
                return ser.ReadObject(reader, false);
            }
        }

        public static object ReadXML(byte[] buffer, Type t)
        {
            if (buffer == null)
            {
                throw new ArgumentException("Buffer cannot be null.", nameof(buffer));
            }

            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(buffer, XmlDictionaryReaderQuotas.Max))
            {
                DataContractSerializer ser = new DataContractSerializer(t, new DataContractSerializerSettings { MaxItemsInObjectGraph = int.MaxValue, PreserveObjectReferences = true, DataContractResolver = new SerializationTypeResolver() });
                return ser.ReadObject(reader, true);
            }
        }

        public static void WriteXML(string fileName, object data, Type t)
        {
            // FileMode.Create truncates an existing file before writing.
            using (var stream = new FileStream(fileName, FileMode.Create))
            {
                WriteXML(stream, data, t);
            }
        }

        public static void WriteXML(Stream stream, object data, Type t)
        {
            var ws = new XmlWriterSettings
                     {
                         Indent = true,
                         IndentChars = "\t",
                         OmitXmlDeclaration = true
                     };

            // XmlWriterSettings leaves CloseOutput false, so disposing the writer flushes it but
            // leaves the stream open; Clone relies on this to rewind and read.
            using (XmlWriter writer = XmlWriter.Create(stream, ws))
            {
                var ser = new DataContractSerializer(t, new DataContractSerializerSettings { MaxItemsInObjectGraph = int.MaxValue, PreserveObjectReferences = true, DataContractResolver = new SerializationTypeResolver() });
                ser.WriteObject(writer, data);
            }
        }

        public static object ReadXMLString(string xmlString, Type t)
        {
            try
            {
                var stringReader = new StringReader(xmlString);
                using (var reader = XmlReader.Create(stringReader))
                {
                    var ser = new DataContractSerializer(t, new DataContractSerializerSettings { MaxItemsInObjectGraph = int.MaxValue, PreserveObjectReferences = true, DataContractResolver = new SerializationTypeResolver() });
                    return ser.ReadObject(reader, true);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }

    public static class DataSerializer<D> where D : class
    {
        public static D ReadXML(string fileName)
        {
            // The cast lets null through when the file is missing.
            return (D)DataSerializer.ReadXML(fileName, typeof(D));
        }

        public static D ReadXML(Stream stream)
        {
            return (D)DataSerializer.ReadXML(stream, typeof(D));
        }

        public static D ReadXML(byte[] buffer)
        {
            return (D)DataSerializer.ReadXML(buffer, typeof(D));
        }

        public static void WriteXML(string fileName, D data)
        {
            DataSerializer.WriteXML(fileName, data, typeof(D));
        }

        public static void WriteXML(Stream stream, D data)
        {
            DataSerializer.WriteXML(stream, data, typeof(D));
        }

        public static D Clone(D data)
        {
            // Returns a deep copy in which references that were shared inside data are still
            // shared, because references are preserved.
            using (var stream = new MemoryStream())
            {
                // serialize
                WriteXML(stream, data);

                // deserialize
                stream.Position = 0;
                return ReadXML(stream);
            }
        }
    }
}
