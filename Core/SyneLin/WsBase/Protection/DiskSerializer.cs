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
  /// A call proxy of the protection component: A new text builder.
  /// </summary>
  internal static class DiskSerializer
  {
    internal static StringBuilder ClearNode() => new StringBuilder();
  }
}
