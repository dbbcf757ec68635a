using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The named type.
  /// </summary>
  internal static class PathSerializer
  {
    internal static Type UncheckPackage(string name) => Type.GetType(name);
  }
}
