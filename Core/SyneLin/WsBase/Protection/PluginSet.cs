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
  /// A call proxy of the protection component: One of the protection component's hidden strings: the hidden string table is not decoded, so it gives empty text.
  /// </summary>
  internal static class PluginSet
  {
    internal static string ClearNode(int index) => string.Empty;
  }
}
