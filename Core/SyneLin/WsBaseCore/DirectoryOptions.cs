using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: Releases the file information.
  /// </summary>
  internal static class DirectoryOptions
  {
    internal static void UncheckPackage(DomainOptions value) => value.Dispose();
  }
}
