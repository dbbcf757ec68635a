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
  /// A call proxy of the protection component: Creates the named type of the protection component's assembly.
  /// </summary>
  internal static class ActionFactory
  {
    internal static object ClearNode(Assembly assembly, string typeName) => assembly.CreateInstance(typeName);
  }
}
