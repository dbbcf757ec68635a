using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: Releases the enumerator.
  /// </summary>
  internal static class DockingPaneSerializer
  {
    internal static void UncheckPackage(IEnumerator<KeyValuePair<int, object>> e) => e.Dispose();
  }
}
