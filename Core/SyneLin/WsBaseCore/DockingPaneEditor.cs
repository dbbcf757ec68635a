using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The text the function gives.
  /// </summary>
  internal static class DockingPaneEditor
  {
    internal static string UncheckPackage(Func<string> source) => source();
  }
}
