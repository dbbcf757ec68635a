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
  /// A call proxy of the protection component: Adds the version record to the list.
  /// </summary>
  internal static class BuilderTree
  {
    internal static void ClearNode(List<VersionData> list, VersionData data) => list.Add(data);
  }
}
