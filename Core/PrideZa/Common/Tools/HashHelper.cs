using System.Security.Cryptography;
using System.Text;

namespace PrideZa.Common.Tools
{
    public static class HashHelper
    {
        /// <summary>
        /// The SHA-256 of the text's UTF-8 bytes.
        /// </summary>
        public static byte[] ComputeHash(string text) => SHA256.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty));
    }
}
