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
  /// A call proxy of the protection component: The program's assembly.
  /// </summary>
  internal static class DiskSettings
  {
    internal static Assembly ClearNode() => Assembly.GetExecutingAssembly();
  }
}
