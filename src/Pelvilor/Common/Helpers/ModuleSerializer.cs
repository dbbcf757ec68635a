/*
 * Writes an object to an XML file and reads one back as a given type, using XmlSerializer both
 * ways. Neither method throws: a failure is shown in a message box, and reading then returns null.
 * The two methods share no state.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Pelvilor.Common.Helpers;

public static class ModuleSerializer
{
    /// <summary>
    /// The caller gets no signal when writing fails, since the exception is only logged and shown.
    /// </summary>
    public static void SerializeObject (string filename, object pObject, Type type)
    {
        try {
            XmlSerializer ser = new XmlSerializer(type);
            // FileMode.Create overwrites an existing file; output is UTF-16 with indentation.
            XmlTextWriter writer = new XmlTextWriter(new FileStream(filename, FileMode.Create), Encoding.Unicode);
            writer.Formatting = Formatting.Indented;
            ser.Serialize(writer, pObject);
            writer.Close();
        } catch (Exception e) {
            Console.WriteLine(e);
            MessageBox.Show("Writing of file " + filename + " failed.\r\n" + e.Message, "Error");
        }

    }

    /// <summary>
    /// The result must be cast to type by the caller; a missing file or invalid XML yields null.
    /// </summary>
    public static object DeSerializeObject(string filename, Type type)
    {
        try {
            // FromTypes returns one serializer per type passed, so index 0 matches the requested
            // type.
            var serializers = XmlSerializer.FromTypes(new[] { type });
            var ser = serializers[0];
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
                using (XmlReader reader = XmlReader.Create(stream)) {
                    return ser.Deserialize(reader);
                }
            }
        } catch (Exception e) {
            MessageBox.Show("Reading of file " + filename	+ " failed.\r\n" + e.Message, "Error");
            return null;
        }
    }
}
