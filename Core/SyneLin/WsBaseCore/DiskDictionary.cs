using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The bytes as hexadecimal text.
  /// </summary>
  internal static class DiskDictionary
  {
    internal static string UncheckPackage(byte[] bytes) => BitConverter.ToString(bytes);
  }
}
