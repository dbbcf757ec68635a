#region Using Directives

using System;
using System.Linq;
using System.Text;
using ConModeler.DataProviderService;
#endregion Using Directives

namespace SyneLin.LTools
{
  internal class StringEncoder
  {
    /// <summary>
    /// Each byte is XORed with a rolling key that goes up by one per byte and wraps to 0 after 254
    /// or 255. Key 253 gives 253, 254, 0, 1. Decoding needs the same starting key and encoding used
    /// to encode.
    /// </summary>
    internal string Decrypt(Func<byte[]> input, byte key, char param = '\0')
    {
      Encoding encoding = MemoryCollection.CloneLine();
      // Only '8' selects UTF-8; any other value keeps the default encoding, so both directions
      // must pass the same value.
      if (param == '8')
      {
        encoding = Encoding.UTF8;
      }
      byte[] array = input();
      byte[] array2 = new byte[array.Length];
      // The key wraps before reaching 255 + 1, so the checked increment cannot overflow.
      checked
      {
        for (int i = 0; i < array.Length; i++)
        {
          array2[i] = (byte)((int)array[i] ^ (int)key);
          if ((int)key > 253)
          {
            key = 0;
          }
          else
          {
            key += 1;
          }
        }
        return encoding.GetString(array2);
      }
    }

    internal string Encrypt(string input, byte key, char param = '\0')
    {
      Encoding encoding = MemoryCollection.CloneLine();
      if (param == '8')
      {
        encoding = Encoding.UTF8;
      }
      byte[] bytes = encoding.GetBytes(input);
      byte[] array = new byte[bytes.Length];
      checked
      {
        for (int i = 0; i < bytes.Length; i++)
        {
          array[i] = (byte)((int)bytes[i] ^ (int)key);
          if ((int)key > 253)
          {
            key = 0;
          }
          else
          {
            key += 1;
          }
        }
        return FunctionLoader.CloneLine(ActionProvider.CloneLine(array), SolutionStack.CloneLine(92), "");
      }
    }

    internal string Decrypt(string input, byte key, char param = '\0')
    {
      return Decrypt(() => StringToByteArray(input), key, param);
    }

    /// <summary>
    /// Reads pairs of hex digits, so "0aFF" gives { 0x0A, 0xFF }; odd-length input throws on the
    /// last Substring.
    /// </summary>
    internal static byte[] StringToByteArray(string hex)
    {
      return (from x in Enumerable.Range(0, hex.Length)
        where x % 2 == 0
        select Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
    }

    internal static string UnicodeToUTF8(string str)
    {
      byte[] bytes = MemoryCollection.CloneLine().GetBytes(str);
      byte[] bytes2 = Encoding.Convert(MemoryCollection.CloneLine(), Encoding.UTF8, bytes);
      return Encoding.UTF8.GetString(bytes2);
    }
  }
}
