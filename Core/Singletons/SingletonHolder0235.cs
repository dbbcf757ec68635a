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
  /// Call proxy: the point of a line nearest a point.
  /// </summary>
  internal static class SingletonHolder0235
  {
    internal static WM.Point3D InvokeMember(StraightLine line, WM.Point3D point) => line.GetClosestPoint(point);
  }
}
