using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The numbers from start on.
  /// </summary>
  internal static class StoreSite
  {
    internal static IEnumerable<int> UncheckPackage(int start, int count) => Enumerable.Range(start, count);
  }
}
