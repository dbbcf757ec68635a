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
  /// A call proxy of the protection component: Enumerates the licence data.
  /// </summary>
  internal static class AddinSet
  {
    internal static IEnumerator<KeyValuePair<int, object>> ClearNode(ICollection<KeyValuePair<int, object>> values) => values.GetEnumerator();
  }
}
