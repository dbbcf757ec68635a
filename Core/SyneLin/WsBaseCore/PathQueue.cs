using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: Releases the trust data.
  /// </summary>
  internal static class PathQueue
  {
    internal static void UncheckPackage(ViewLayout value) => value.Dispose();
  }
}
