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
  /// Call proxy: the plane through a point with a normal.
  /// </summary>
  internal static class SingletonHolder0133
  {
    internal static Plane3D Invoke(WM.Point3D point, WM.Vector3D normal) => new Plane3D(point, normal);
  }
}
