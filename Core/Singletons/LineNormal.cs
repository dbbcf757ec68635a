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
  /// A normal made square to a line (its part along the line taken away; the line's direction's normal when nothing is left).
  /// </summary>
  internal static class LineNormal
  {
    internal static WM.Vector3D SquareTo(StraightLine line, WM.Vector3D normal)
    {
      WM.Vector3D d = line.Direction;
      d.Normalize();
      WM.Vector3D n = normal - WM.Vector3D.DotProduct(normal, d) * d;
      if (n.Length < 1e-12)
      {
        n = Math.Abs(d.Z) < 0.9 ? WM.Vector3D.CrossProduct(d, new WM.Vector3D(0, 0, 1)) : WM.Vector3D.CrossProduct(d, new WM.Vector3D(1, 0, 0));
      }
      n.Normalize();
      return n;
    }
  }
}
