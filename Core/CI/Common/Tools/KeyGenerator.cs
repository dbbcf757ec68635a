using System.Security.Cryptography;

namespace CI.Common.Tools
{
    /// <summary>
    /// Random keys of letters and digits.
    /// </summary>
    public static class KeyGenerator
    {
        private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public static string GetUniqueKey(int size)
        {
            return RandomNumberGenerator.GetString(Chars, size);
        }
    }
}
