using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The bytes as Base64 text.
  /// </summary>
  internal static class PaneToken
  {
    internal static string UncheckPackage(byte[] bytes) => Convert.ToBase64String(bytes);
  }
}
