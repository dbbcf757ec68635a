using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The Guid the text gives.
  /// </summary>
  internal static class ResourceSet
  {
    internal static void UncheckPackage(ref Guid guid, string value) => guid = new Guid(value);
  }
}
