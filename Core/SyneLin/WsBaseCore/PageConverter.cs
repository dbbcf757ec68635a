using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: A part of the text.
  /// </summary>
  internal static class PageConverter
  {
    internal static string UncheckPackage(string value, int start, int length) => value.Substring(start, length);
  }
}
