using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: One of the protection component's hidden strings: the hidden string table is not decoded, so it gives empty text.
  /// </summary>
  internal static class XmlFileInfo
  {
    internal static string UncheckPackage(int index) => string.Empty;
  }
}
