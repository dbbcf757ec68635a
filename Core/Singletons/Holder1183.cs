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
  /// Call proxy: whether a member's section is welded of plates.
  /// </summary>
  internal static class Holder1183
  {
    internal static bool Invoke(IConnectedBeam beam) => beam.CrossSection != null && (beam.CrossSection.Fabrication == FabricationType.Welded || beam.CrossSection is CrossSectionWeldedI || beam.CrossSection is CrossSectionWeldedIAsym || beam.CrossSection is CrossSectionWeldedT);
  }
}
