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
  /// Call proxy: a section's bounds turned to the stiffener's plane: its x the section's height, its y the section's width.
  /// </summary>
  internal static class InstanceHolder0874
  {
    internal static void Invoke(ref Rect rect) => rect = new Rect(rect.Y, rect.X, rect.Height, rect.Width);
  }
}
