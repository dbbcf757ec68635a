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
  /// Call proxy: an action run on each plate of a list.
  /// </summary>
  internal static class Marker027
  {
    internal static void InvokeMember(List<IPlate> plates, Action<IPlate> action) => plates.ForEach(action);
  }
}
