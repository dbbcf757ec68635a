using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The value of the property.
  /// </summary>
  internal static class ImageDesigner
  {
    internal static object UncheckPackage(PropertyInfo property, object target) => property.GetValue(target);
  }
}
