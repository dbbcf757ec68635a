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
  /// Call proxy: a plane turned to a normal.
  /// </summary>
  internal static class SingletonHolder1262
  {
    internal static void InvokeMember(Plane3D plane, WM.Vector3D normal) => plane.Normal = normal;
  }
}
