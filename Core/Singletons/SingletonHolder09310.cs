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
  /// Call proxy: a value's size.
  /// </summary>
  internal static class SingletonHolder09310
  {
    internal static double c949c1f9717b25ab294829b24496140f0(double value) => Math.Abs(value);
  }
}
