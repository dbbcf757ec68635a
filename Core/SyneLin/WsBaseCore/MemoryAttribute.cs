using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The length of the text.
  /// </summary>
  internal static class MemoryAttribute
  {
    internal static int UncheckPackage(string value) => value.Length;
  }
}
