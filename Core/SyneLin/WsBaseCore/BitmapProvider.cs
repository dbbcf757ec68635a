using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: Enumerates the licence data.
  /// </summary>
  internal static class BitmapProvider
  {
    internal static IEnumerator<KeyValuePair<int, object>> UncheckPackage(ICollection<KeyValuePair<int, object>> values) => values.GetEnumerator();
  }
}
