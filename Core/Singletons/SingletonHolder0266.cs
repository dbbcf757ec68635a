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
  /// Call proxy: a point taken square onto a plane.
  /// </summary>
  internal static class SingletonHolder0266
  {
    internal static WM.Point3D Invoke(Plane3D plane, WM.Point3D point, WM.Point3D planePoint) => plane.ProjectPoint(point, plane.Normal);
  }
}
