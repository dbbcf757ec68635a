using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The named property of the type.
  /// </summary>
  internal static class MenuList
  {
    internal static PropertyInfo UncheckPackage(Type type, string name, BindingFlags flags) => type.GetProperty(name, flags);
  }
}
