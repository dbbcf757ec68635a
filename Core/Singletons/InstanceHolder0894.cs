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
  /// Call proxy: whether a member runs through the joint.
  /// </summary>
  internal static class InstanceHolder0894
  {
    internal static bool Invoke(IConnectedBeam beam) => (beam.Position & ConnectedBeamPosition.Continuous) != 0;
  }
}
