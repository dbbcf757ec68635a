/*
 * Converts objects to and from DataContractSerializer output in two encodings: indented text XML
 * and the binary XML format of XmlDictionaryWriter. Each encoding has file, stream and byte-array
 * entry points. The file and array variants open a stream and hand it to the stream variant, which
 * does the actual serialization. Readers check that the root element matches the contract of the
 * requested type. The generic DataSerializer<D> wraps each call with typeof(D) and a cast, so
 * callers get typed results.
 */
using System;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace SyneLin.Common {
    public static class DataSerializer {
        #region XML
        /// <summary>
        /// Returns null instead of throwing when the file does not exist; otherwise the whole file
        /// is deserialized as type t.
        /// </summary>
        public static object ReadXML(string fileName, Type t) {
            if (File.Exists(fileName) == false) return null;
            using (FileStream reader = new FileStream(fileName, FileMode.Open)) {
                var r = ReadXML(reader, t);
                reader.Close();
                return r;
            }
        }
        public static object ReadXML(Stream stream, Type t) {
            object data = null;
            try {
                // Max quotas lift the reader's limits on depth, string length and array size, so
                // large documents are not rejected for size.
                using (XmlDictionaryReader xmlReader = XmlDictionaryReader.CreateTextReader(stream, XmlDictionaryReaderQuotas.Max)) {
                    // Passing true makes ReadObject check that the root element's name and
                    // namespace match the data contract of t, and throw otherwise.
                    data = new DataContractSerializer(t).ReadObject(xmlReader, true);
                    xmlReader.Close();
                }
            }
            catch (Exception) {
                throw;
            }
            return data;
        }
        public static object ReadXML(byte[] buffer, Type t) {
            // A null buffer yields null rather than an exception.
            if (buffer == null) return null;
            object data = null;
            try {
                using (XmlDictionaryReader xmlReader = XmlDictionaryReader.CreateTextReader(buffer, XmlDictionaryReaderQuotas.Max)) {
                    data = new DataContractSerializer(t).ReadObject(xmlReader, true);
                    xmlReader.Close();
                }
            }
            catch (Exception) {
                throw;
            }
            return data;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file first, so the old content is gone even if
        /// serialization then fails.
        /// </summary>
        public static void WriteXML(string fileName, Object data, Type t) {
            using (FileStream writer = new FileStream(fileName, FileMode.Create)) {
                WriteXML(writer, data, t);
                writer.Close();
            }
        }

        public static async Task WriteXMLAsync(string fileName, Object data, Type t) {
            using (FileStream writer = new FileStream(fileName, FileMode.Create)) {
                await WriteXMLAsync(writer, data, t);
                writer.Close();
            }
        }

        public static void WriteXML(Stream stream, Object data, Type t) {
            // Tab indentation and no XML declaration: the output starts directly with the root
            // element.
            XmlWriterSettings setting = new XmlWriterSettings();
            setting.Indent = true;
            setting.IndentChars = "\t";
            setting.OmitXmlDeclaration = true;
            // A writer from XmlWriter.Create leaves the caller's stream open when it is disposed,
            // and WriteToXmlString relies on this to read the result back.
            using (XmlWriter writer = XmlWriter.Create(stream, setting)) {
                new DataContractSerializer(t).WriteObject(writer, data);
            }
        }

        public static async Task WriteXMLAsync(Stream stream, Object data, Type t) {
            // Same layout as WriteXML; Async must be true, or XmlWriter refuses the FlushAsync
            // call below.
            XmlWriterSettings setting = new XmlWriterSettings() { Indent = true, IndentChars = "\t", OmitXmlDeclaration = true, Async = true };
            using (XmlWriter xmlw = XmlWriter.Create(stream, setting)) {
                new DataContractSerializer(t).WriteObject(xmlw, data);
                // The serializer writes into the writer's buffer; this flush pushes the buffered
                // text into the stream before the writer is disposed.
                await xmlw.FlushAsync();
            }
        }

        /// <summary>
        /// Parses XML held in a string, the counterpart of WriteToXmlString, again checking the
        /// root element against the contract of t.
        /// </summary>
        public static object ReadXMLString(string xmlString, Type t) {
            object data = null;
            try {
                using (XmlReader xmlReader = XmlReader.Create(new StringReader(xmlString))) {
                    data = new DataContractSerializer(t).ReadObject(xmlReader, true);
                    xmlReader.Close();
                }
            }
            catch (Exception) {
                throw;
            }
            return data;
        }

        /// <summary>
        /// Serializes with the runtime type of data, so data must not be null.
        /// </summary>
        public static string WriteToXmlString(object data) {
            using (Stream stream = new MemoryStream()) {
                WriteXML(stream, data, data.GetType());
                // Rewinding is required: after writing, the position is at the end, and ReadToEnd
                // would return nothing.
                stream.Position = 0;
                StreamReader reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }
        }
        #endregion

        #region BIN  
        /// <summary>
        /// Same contract as the XML file reader: a missing file gives null.
        /// </summary>
        public static object ReadBIN(string fileName, Type t) {
            if (File.Exists(fileName) == false) return null;
            using (FileStream reader = new FileStream(fileName, FileMode.Open)) {
                var r = ReadBIN(reader, t);
                reader.Close();
                return r;
            }
        }

        public static object ReadBIN(Stream stream, Type t) {
            object data = null;
            try {
                // The input must be binary XML as WriteBIN produces it; text XML is not read by
                // this reader.
                using (XmlDictionaryReader xmlReader = XmlDictionaryReader.CreateBinaryReader(stream, XmlDictionaryReaderQuotas.Max)) {
                    data = new DataContractSerializer(t).ReadObject(xmlReader, true);
                    xmlReader.Close();
                }
            }
            catch (Exception) {
                throw;
            }
            return data;
        }

        public static void WriteBIN(string fileName, Object data, Type t) {
            using (FileStream writer = new FileStream(fileName, FileMode.Create)) {
                WriteBIN(writer, data, t);
                writer.Close();
            }
        }

        public static void WriteBIN(Stream stream, Object data, Type t) {
            try {
                XmlDictionaryWriter xmlw = XmlDictionaryWriter.CreateBinaryWriter(stream);
                new DataContractSerializer(t).WriteObject(xmlw, data);
                // Flush moves the buffered binary output into the stream; without it the stream
                // could be left short of the serialized data.
                xmlw.Flush();
            }
            catch (Exception) {
                throw;
            }
        }

        public static byte[] WriteBIN(Object data, Type t) {
            using (MemoryStream stream = new MemoryStream()) {
                WriteBIN(stream, data, t);
                // GetBuffer returns the whole internal array, which can be longer than the data
                // written; shrinking Capacity to Length first makes the returned array exactly the
                // serialized bytes. Example: 37 bytes written into a 256-byte buffer come back as
                // a 37-byte array.
                stream.Capacity = (int)stream.Length;
                return stream.GetBuffer();
            }

        }

        /// <summary>
        /// A null array gives null, as the file reader does for a missing file.
        /// </summary>
        public static object ReadBIN(byte[] data, Type t) {
            if (data == null) return null;
            using (Stream stream = new MemoryStream(data)) {
                return ReadBIN(stream, t);
            }
        }
        #endregion
    }

    /// <summary>
    /// Each member passes typeof(D) to DataSerializer and casts the result; the class constraint
    /// lets a null result, from a missing file or null array, pass through the cast.
    /// </summary>
    public static class DataSerializer<D> where D : class {

        public static D ReadXML(string fileName) => (D)DataSerializer.ReadXML(fileName, typeof(D));

        public static D ReadXML(Stream stream) => (D)DataSerializer.ReadXML(stream, typeof(D));

        public static D ReadXML(byte[] buffer) => (D)DataSerializer.ReadXML(buffer, typeof(D));

        public static D ReadXmlFromString(string xmlString) => (D)DataSerializer.ReadXMLString(xmlString, typeof(D));

        public static void WriteXML(string fileName, D data) => DataSerializer.WriteXML(fileName, data, typeof(D));

        public static async Task WriteXMLAsync(string fileName, D data) => await DataSerializer.WriteXMLAsync(fileName, data, typeof(D));

        public static void WriteXML(Stream stream, D data) => DataSerializer.WriteXML(stream, data, typeof(D));
        /// <summary>
        /// Unlike the non-generic version, obj is written against the contract of D rather than its
        /// runtime type.
        /// </summary>
        public static string WriteToXmlString(D obj) {
            using (Stream stream = new MemoryStream()) {
                DataSerializer.WriteXML(stream, obj, typeof(D));
                stream.Position = 0;
                StreamReader reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }

        }
        #region BIN            
        public static D ReadBIN(string fileName) => (D)DataSerializer.ReadBIN(fileName, typeof(D));

        public static D ReadBIN(Stream stream) => (D)DataSerializer.ReadBIN(stream, typeof(D));

        public static void WriteBIN(string fileName, D data) => DataSerializer.WriteBIN(fileName, data, typeof(D));

        public static void WriteBIN(Stream stream, D data) => DataSerializer.WriteBIN(stream, data, typeof(D));

        public static byte[] WriteBIN(D data) => DataSerializer.WriteBIN(data, typeof(D));

        public static D ReadBIN(byte[] data) => (D)DataSerializer.ReadBIN(data, typeof(D));
        #endregion
    }
}
