using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The type of the value.
  /// </summary>
  internal static class GroupConverter
  {
    internal static Type UncheckPackage(object value) => value.GetType();
  }
}
