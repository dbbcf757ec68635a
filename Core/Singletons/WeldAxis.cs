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
  /// Where a member's welds start (its node) and the direction along it.
  /// </summary>
  internal static class WeldAxis
  {
    internal static void GetOriginAndDirection(IConnectedBeam beam, out WM.Point3D origin, out WM.Vector3D direction) { origin = beam.LCS.Origin.ToPoint3D(); direction = beam.LCS.AxisX.ToMediaVector3D(); }
  }
}
