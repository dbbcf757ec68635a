using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The key of the pair.
  /// </summary>
  internal static class StreamDesigner
  {
    internal static int UncheckPackage(ref KeyValuePair<int, object> pair) => pair.Key;
  }
}
