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
  /// Call proxy: whether a member's axis leaves the joint (it ends there or it is its ending segment).
  /// </summary>
  internal static class SingletonHolder108
  {
    internal static bool Invoke(IConnectedBeam beam) => (beam.Position & ConnectedBeamPosition.Ended) != 0 || beam.BeamPosition.X0 > 0.5;
  }
}
