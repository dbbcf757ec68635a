using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The bytes in the other encoding.
  /// </summary>
  internal static class WindowProvider
  {
    internal static byte[] UncheckPackage(Encoding from, Encoding to, byte[] bytes) => Encoding.Convert(from, to, bytes);
  }
}
