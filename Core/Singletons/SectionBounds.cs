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
  /// A section's bounds centred on the web: its y made symmetric about zero.
  /// </summary>
  internal static class SectionBounds
  {
    internal static void CenterOnWeb(ref Rect rect) { double half = Math.Max(Math.Abs(rect.Top), Math.Abs(rect.Bottom)); rect = new Rect(rect.X, -half, rect.Width, 2 * half); }
  }
}
