using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The current pair.
  /// </summary>
  internal static class ToolboxResolver
  {
    internal static KeyValuePair<int, object> UncheckPackage(IEnumerator<KeyValuePair<int, object>> e) => e.Current;
  }
}
