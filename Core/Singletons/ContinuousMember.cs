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
  /// The segment of a continuous member that begins at the joint: the member of the connection with the same section whose axis leaves the node the other way (the member itself when there is none).
  /// </summary>
  internal static class ContinuousMember
  {
    internal static IConnectedBeam GetBeginSegment(IConnectedBeam beam)
    {
      var model = beam.ParentConnectionModel;
      var begin = model?.Beams.Values.FirstOrDefault(b => b != beam && b.CrossSection == beam.CrossSection && (b.LCS.AxisX | beam.LCS.AxisX) < -0.999);
      return begin ?? beam;
    }
  }
}
