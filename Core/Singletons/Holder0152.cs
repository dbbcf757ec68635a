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
  /// Call proxy: whether two values are equal within the tolerance.
  /// </summary>
  internal static class Holder0152
  {
    internal static bool Invoke(double value, double other, double tolerance) => CI.Extension.IsEqual(value, other, tolerance);
  }
}
