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
  /// Call proxy: a stiffener plane added to a list.
  /// </summary>
  internal static class SingletonHolder08310
  {
    internal static void InvokeMember(List<(WM.Point3D PointOnStiffenerCenterline, Plane3D StiffenerPlane)> list, (WM.Point3D, Plane3D) item) => list.Add(item);
  }
}
