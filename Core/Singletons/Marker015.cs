using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using WM = System.Windows.Media.Media3D;

namespace Singletons
{
  /// <summary>
  /// Call proxy: the hidden message of a stiffener plane that misses the member (not decoded).
  /// </summary>
  internal static class Marker015
  {
    internal static string Invoke() => ResourceStrings.Get(35612);
  }
}
