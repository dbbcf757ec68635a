using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// What the connection commands read of boxes, members, systems and rectangles.
  /// </summary>
  public static class ModelExtensions
  {
    /// <summary>The faces of the box the line passes through (where it enters first).</summary>
    public static IVirtualSurface[] GetCSVirtualSurfacesAlignedWithPoint(this CircumscribedBox box, StraightLine line)
    {
      return box.GetIntersectedSurfaces(line)?.Where(s => s != null).ToArray();
    }

    /// <summary>The members of the connection.</summary>
    public static IEnumerable<IConnectedBeam> GetAllConBeams(this IDictionary<int, IConnectedBeam> beams) => beams.Values;

    /// <summary>The global point in the system.</summary>
    public static IPoint3D FromWorld(this IMatrix44 matrix, IPoint3D point) => matrix.TransformToLCS(point);

    /// <summary>The global vector in the system.</summary>
    public static Vector3D FromWorld(this IMatrix44 matrix, Vector3D vector) => matrix.TransformToLCS(vector);

    /// <summary>The vector turned a quarter turn counter-clockwise.</summary>
    public static Vector Perpendicular(this Vector vector) => new Vector(-vector.Y, vector.X);

    /// <summary>The rectangle's closed outline.</summary>
    public static IPolyLine2D ToPolyLine(this Rect rect) => new Polygon2D(new[] { rect.TopLeft, rect.TopRight, rect.BottomRight, rect.BottomLeft }).ToPolyLine();

    /// <summary>A copy of the polyline.</summary>
    public static PolyLine3D ToPolyLine3D(this IPolyLine3D polyline) => new PolyLine3D(polyline);
  }
}
