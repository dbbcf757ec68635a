using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The text with one part replaced.
  /// </summary>
  internal static class ServerEditor
  {
    internal static string UncheckPackage(string value, string oldValue, string newValue) => value.Replace(oldValue, newValue);
  }
}
