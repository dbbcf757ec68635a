using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace CI.DataStorage
{
  /// <summary>
  /// Writes a data contract object to a file's stream and reads it back: an XML element naming the
  /// object's type (one of the program's own) around the object as its data contract gives it.
  /// </summary>
  public static class FileRepository
  {
    private const string RootName = "FileRepository";

    public static void WriteToStream(Stream stream, object data)
    {
      using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false }))
      {
        writer.WriteStartElement(RootName);
        writer.WriteAttributeString("Type", data.GetType().FullName);
        new DataContractSerializer(data.GetType()).WriteObject(writer, data);
        writer.WriteEndElement();
      }
    }

    /// <summary>
    /// The object the stream holds; a stream of another format, or naming a type the program
    /// lacks, throws.
    /// </summary>
    public static object ReadFromStream(Stream stream)
    {
      using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { CloseInput = false, DtdProcessing = DtdProcessing.Prohibit }))
      {
        reader.MoveToContent();
        if (reader.Name != RootName)
        {
          throw new InvalidDataException("Not a repository file: " + reader.Name);
        }
        string typeName = reader.GetAttribute("Type");
        Type type = typeof(FileRepository).Assembly.GetType(typeName ?? string.Empty)
          ?? throw new InvalidDataException("Unknown type in a repository file: " + typeName);
        reader.ReadStartElement(RootName);
        return new DataContractSerializer(type).ReadObject(reader);
      }
    }
  }
}
