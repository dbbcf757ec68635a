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
  /// Call proxy: a point moved by a vector.
  /// </summary>
  internal static class StaticHolder0362
  {
    internal static IPoint3D Invoke(IPoint3D point, Vector3D vector) => GeomOperation.Add(point, vector);
  }
}
