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
  /// Call proxy: a point's distance from a plane.
  /// </summary>
  internal static class StaticHolder006
  {
    internal static double c949c1f9717b25ab294829b24496140f0(Plane3D plane, ref WM.Point3D point) => plane.GetDistanceToPoint(ref point);
  }
}
