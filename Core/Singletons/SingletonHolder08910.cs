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
  /// Call proxy: a plate's mid-plane.
  /// </summary>
  internal static class SingletonHolder08910
  {
    internal static Plane3D InvokeMember(IPlate plate) => plate.Plane;

    internal static Plane3D c4b4a9b57e2cf43911d0d352e2916ab93(IPlate plate) => plate.Plane;
  }
}
