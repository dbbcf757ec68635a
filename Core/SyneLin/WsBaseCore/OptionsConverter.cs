using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The number the function gives.
  /// </summary>
  internal static class OptionsConverter
  {
    internal static int UncheckPackage(Func<int> source) => source();
  }
}
