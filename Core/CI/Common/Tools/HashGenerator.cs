using System;
using System.Security.Cryptography;
using System.Text;

namespace CI.Common.Tools
{
    /// <summary>
    /// Hashes of texts, as hexadecimal strings.
    /// </summary>
    public static class HashGenerator
    {
        public static string GetHashSha256(string text)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty)));
        }
    }
}
