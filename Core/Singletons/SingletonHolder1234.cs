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
  /// Call proxy: a section's bounds with their coordinates rounded to 1e-9 m (no floating noise on the plates' faces).
  /// </summary>
  internal static class SingletonHolder1234
  {
    internal static void Invoke(ref Rect rect) => rect = new Rect(Math.Round(rect.X, 9), Math.Round(rect.Y, 9), Math.Round(rect.Width, 9), Math.Round(rect.Height, 9));
  }
}
