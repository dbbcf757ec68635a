using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The bytes of the text.
  /// </summary>
  internal static class NetworkContext
  {
    internal static byte[] UncheckPackage(Encoding encoding, string value) => encoding.GetBytes(value);
  }
}
