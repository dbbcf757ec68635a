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
  /// A call proxy of the protection component: Sets where the version record comes from.
  /// </summary>
  internal static class AssistantList
  {
    internal static void ClearNode(VersionData data, string value) => data.From = value;
  }
}
