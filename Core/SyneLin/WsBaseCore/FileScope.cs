using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The texts joined.
  /// </summary>
  internal static class FileScope
  {
    internal static string UncheckPackage(string[] parts) => string.Concat(parts);
  }
}
