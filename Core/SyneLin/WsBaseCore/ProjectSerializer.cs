using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: Appends the text.
  /// </summary>
  internal static class ProjectSerializer
  {
    internal static StringBuilder UncheckPackage(StringBuilder sb, string value) => sb.Append(value);
  }
}
