using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The built text.
  /// </summary>
  internal static class AspectContext
  {
    internal static string UncheckPackage(StringBuilder sb) => sb.ToString();
  }
}
