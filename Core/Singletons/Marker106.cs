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
  /// Call proxy: the plane of a member's end section through a point.
  /// </summary>
  internal static class Marker106
  {
    internal static Plane3D Invoke(IConnectedBeam beam, WM.Point3D point) => new Plane3D(point, beam.LCS.AxisX.ToMediaVector3D());
  }
}
