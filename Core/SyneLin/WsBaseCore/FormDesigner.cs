using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The value of the pair.
  /// </summary>
  internal static class FormDesigner
  {
    internal static object UncheckPackage(ref KeyValuePair<int, object> pair) => pair.Value;
  }
}
