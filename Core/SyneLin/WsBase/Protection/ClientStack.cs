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
  /// A call proxy of the protection component: Sets the licence code of the version record.
  /// </summary>
  internal static class ClientStack
  {
    internal static void ClearNode(VersionData data, string value) => data.NALicenseCode = value;
  }
}
