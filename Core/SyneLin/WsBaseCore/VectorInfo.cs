using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// A call proxy of the protection component: The encoded bytes of a hidden string: the table is not read, so nothing hidden is decoded and the string is empty.
  /// </summary>
  internal static class VectorInfo
  {
    internal static byte[] UncheckPackage(Func<byte[]> source) => Array.Empty<byte>();
  }
}
