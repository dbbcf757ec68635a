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
  /// A call proxy of the protection component: Where the assembly was loaded from.
  /// </summary>
  internal static class BuilderConverter
  {
    internal static string ClearNode(Assembly assembly) => assembly.Location;
  }
}
