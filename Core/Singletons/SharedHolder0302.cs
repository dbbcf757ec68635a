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
  /// Call proxy: a point's signed distance from a plane.
  /// </summary>
  internal static class SharedHolder0302
  {
    internal static double Invoke(Plane3D plane, IPoint3D point) => plane.GetDistanceToPoint(point);
  }
}
