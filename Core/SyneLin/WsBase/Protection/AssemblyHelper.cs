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
  /// A call proxy of the protection component: A part of the text.
  /// </summary>
  internal static class AssemblyHelper
  {
    internal static string ClearNode(string value, int start, int length) => value.Substring(start, length);
  }
}
