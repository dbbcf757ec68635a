using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The text of the bytes.
  /// </summary>
  internal static class OutlineScope
  {
    internal static string UncheckPackage(Encoding encoding, byte[] bytes) => encoding.GetString(bytes);
  }
}
