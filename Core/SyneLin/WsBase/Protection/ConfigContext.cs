using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;

namespace SyneLin.WsBase
{
  /// <summary>
  /// A call proxy of the protection component: The three texts joined.
  /// </summary>
  internal static class ConfigContext
  {
    internal static string ClearNode(string a, string b, string c) => string.Concat(a, b, c);
  }
}
