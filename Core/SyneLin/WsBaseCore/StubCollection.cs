using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: A new text builder.
  /// </summary>
  internal static class StubCollection
  {
    internal static StringBuilder UncheckPackage() => new StringBuilder();
  }
}
