using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: Looks the key up in the licence data.
  /// </summary>
  internal static class VectorSite
  {
    internal static bool UncheckPackage(IDictionary<int, object> data, int key, ref object value) { bool found = data.TryGetValue(key, out object v); value = v; return found; }
  }
}
