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
  /// A call proxy of the protection component: The value as text.
  /// </summary>
  internal static class ActivityContext
  {
    internal static string ClearNode(object value) => value.ToString();
  }
}
