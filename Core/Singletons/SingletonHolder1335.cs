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
  /// Call proxy: where a member's reference point lies along its whole member.
  /// </summary>
  internal static class SingletonHolder1335
  {
    internal static double InvokeMember(IConnectedBeam beam) => beam.BeamPosition.X0;
  }
}
