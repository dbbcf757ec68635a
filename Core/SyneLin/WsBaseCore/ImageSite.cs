using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The bytes of the Base64 text.
  /// </summary>
  internal static class ImageSite
  {
    internal static byte[] UncheckPackage(string value) => Convert.FromBase64String(value);
  }
}
