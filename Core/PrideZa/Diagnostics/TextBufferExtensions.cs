using System.Text;

namespace PrideZa.Diagnostics
{
    public static class TextBufferExtensions
    {
        /// <summary>
        /// The text's UTF-8 bytes, without a byte order mark.
        /// </summary>
        public static byte[] CreateUTF8Buffer(this string text) => Encoding.UTF8.GetBytes(text);
    }
}
