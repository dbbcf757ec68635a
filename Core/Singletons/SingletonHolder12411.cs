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
  /// Call proxy: whether a member's section is a box welded of plates all around.
  /// </summary>
  internal static class SingletonHolder12411
  {
    internal static bool Invoke(IConnectedBeam beam) => beam.CrossSection is CrossSectionBoxWeb || beam.CrossSection is CrossSectionBoxFl;
  }
}
