/*
 * Two reversible string encodings. ProtectedStringConverter wraps Base64 payloads with Windows
 * DPAPI bound to the current user. XorStringCoder XORs text with a byte key that advances after
 * every byte and writes the result as hex. Encode and DecodeHex undo each other only when given
 * the same starting key and encoding mode.
 */
namespace SyneLin.WsBase
{
    using System;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    using CI.SceneDrw2D;
    using SyneLin.Controls;
    using SyneLin.Common;

    internal class ProtectedStringConverter
	{
		/// <summary>
		/// Extra entropy passed to both Protect and Unprotect; data protected with one value cannot
		/// be unprotected with another.
		/// </summary>
		static byte[] entropy = Encoding.UTF8.GetBytes("ENTROPY_PLACEHOLDER");

		/// <summary>
		/// Takes and returns Base64. A null input gives null, while a malformed or foreign payload
		/// throws from FromBase64String or Unprotect.
		/// </summary>
		internal static string Decrypt(string inputString)
		{
			return inputString != null
				? Convert.ToBase64String(ProtectedData.Unprotect(Convert.FromBase64String(inputString), entropy, DataProtectionScope.CurrentUser))
				: null;
		}

		/// <summary>
		/// The input must itself be Base64 of the raw bytes. Null, empty or any failure yields an
		/// empty string rather than an exception.
		/// </summary>
		internal static string Encrypt(string inputString)
		{
			if (string.IsNullOrEmpty(inputString))
			{
				return string.Empty;
			}

			try
			{
				byte[] data = ProtectedData.Protect(Convert.FromBase64String(inputString), entropy, DataProtectionScope.CurrentUser);
				return Convert.ToBase64String(data);
			}
			catch
			{
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Class for storing string information into the registry files  
	/// </summary>
	internal class XorStringCoder
    {
        internal string Decode(Func<byte[]> GetBinArray, byte key, char encodingMode = '\0')
        {
            var currentEncoding = Encoding.UTF8;
            // '8' selects UTF-16 (Encoding.Unicode); any other value, including the default, uses
            // UTF-8.
            if (encodingMode == '8')
            {
                currentEncoding = Encoding.Unicode;
            }

            var byteArray = GetBinArray();

            // Decodé hexa
            var providerResultBuffer = new byte[byteArray.Length];
            for (var cnt = 0; cnt < byteArray.Length; cnt++)
            {
                // The key rolls per byte: it goes up by one and, once it exceeds 253, restarts at
                // 0. A start of 253 therefore XORs bytes with 253, 254, 0, 1.
                providerResultBuffer[cnt] = (byte)(byteArray[cnt] ^ key);

                // Moc velke cislo
                if (key > 253)
                {
                    key = 0;
                }
                else
                {
                    key++;
                }
            }

            return currentEncoding.GetString(providerResultBuffer);
        }

        internal string Encode(string sOutput, byte key, char encodingMode = '\0')
        {
            var currentEncoding = Encoding.UTF8;
            if (encodingMode == '8')
            {
                currentEncoding = Encoding.Unicode;
            }

            var hexaCode = currentEncoding.GetBytes(sOutput);

            // Decodé hexa
            var providerResultBuffer = new byte[hexaCode.Length];
            for (var cnt = 0; cnt < hexaCode.Length; cnt++)
            {
                providerResultBuffer[cnt] = (byte)(hexaCode[cnt] ^ key);

                // Moc velke cislo
                if (key > 253)
                {
                    key = 0;
                }
                else
                {
                    key++;
                }
            }

            // Two uppercase hex digits per byte, e.g. 10 becomes "0A".
            return string.Concat(providerResultBuffer.Select(b => b.ToString("X2")));
        }

        internal string DecodeHex(string inputString, byte key, char encodingMode = '\0')
        {
			return Decode(
                () => HexToBytes(inputString),
                key,
                encodingMode);
		}

        /// <summary>
        /// Reads characters in pairs from even offsets; an odd-length string makes Substring throw
        /// on the last pair.
        /// </summary>
        internal static byte[] HexToBytes(string hex) => Enumerable
            .Range(0, hex.Length)
            .Where(x => x % 2 == 0)
            .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
            .ToArray();


		/// <summary>
		/// Round-trips the text through UTF-8 and UTF-16 bytes, so for well-formed input the
		/// returned string holds the same characters.
		/// </summary>
		internal static string ToUnicode(string function)
        {
			byte[] utf8Bytes = Encoding.UTF8.GetBytes(function);
			byte[] unicodeBytes = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, utf8Bytes);
			return Encoding.Unicode.GetString(unicodeBytes);
		}
    }
}
