using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: Moves to the next pair.
  /// </summary>
  internal static class ToolboxInvoker
  {
    internal static bool UncheckPackage(IEnumerator<KeyValuePair<int, object>> e) => e.MoveNext();
  }
}
