using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: Whether the text is empty.
  /// </summary>
  internal static class TreeNodeScope
  {
    internal static bool UncheckPackage(string value) => string.IsNullOrEmpty(value);
  }
}
