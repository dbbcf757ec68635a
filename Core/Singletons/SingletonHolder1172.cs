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
  /// Call proxy: the vector from one point to another.
  /// </summary>
  internal static class SingletonHolder1172
  {
    internal static Vector3D Invoke(IPoint3D to, IPoint3D from) => to - from;
  }
}
