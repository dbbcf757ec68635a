using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The data unprotected for the user.
  /// </summary>
  internal static class TextFileOptions
  {
    internal static byte[] UncheckPackage(byte[] data, byte[] entropy, DataProtectionScope scope) => ProtectedData.Unprotect(data, entropy, scope);
  }
}
