using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The UTF-8 encoding.
  /// </summary>
  internal static class ActivityTable
  {
    internal static Encoding UncheckPackage() => Encoding.UTF8;
  }
}
