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
  /// Call proxy: a section's bounds centred on the web: its y made symmetric about zero.
  /// </summary>
  internal static class SelfHoldingType117
  {
    internal static void Invoke(ref Rect rect) { double half = Math.Max(Math.Abs(rect.Top), Math.Abs(rect.Bottom)); rect = new Rect(rect.X, -half, rect.Width, 2 * half); }
  }
}
