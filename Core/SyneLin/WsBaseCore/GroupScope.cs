using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The number the digits give.
  /// </summary>
  internal static class GroupScope
  {
    internal static byte UncheckPackage(string value, int fromBase) => Convert.ToByte(value, fromBase);
  }
}
