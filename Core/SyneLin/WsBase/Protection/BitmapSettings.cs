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
  /// A call proxy of the protection component: Loads the assembly of the file.
  /// </summary>
  internal static class BitmapSettings
  {
    internal static Assembly ClearNode(string path) => Assembly.LoadFrom(path);
  }
}
