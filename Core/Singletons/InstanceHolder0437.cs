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
  /// Call proxy: a member's axis segments.
  /// </summary>
  internal static class InstanceHolder0437
  {
    internal static IList<ISegment3D> InvokeMember(IConnectedBeam beam) => beam.Segments;
  }
}
