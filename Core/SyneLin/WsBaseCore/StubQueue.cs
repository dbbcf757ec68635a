using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The formatted text.
  /// </summary>
  internal static class StubQueue
  {
    internal static string UncheckPackage(string format, object a, object b) => string.Format(format, a, b);
  }
}
