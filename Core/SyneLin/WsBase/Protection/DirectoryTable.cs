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
  /// A call proxy of the protection component: The named method of the type.
  /// </summary>
  internal static class DirectoryTable
  {
    internal static MethodInfo ClearNode(Type type, string name, BindingFlags flags) => type.GetMethod(name, flags);
  }
}
