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
  /// A call proxy of the protection component: The type of the value.
  /// </summary>
  internal static class Bookmark
  {
    internal static Type ClearNode(object value) => value.GetType();
  }
}
