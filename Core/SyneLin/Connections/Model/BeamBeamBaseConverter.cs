using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Where one member meets another: the plane through the second's axis and the first's plates it meets.
  /// </summary>
  public static class BeamBeamBaseConverter
  {
    /// <summary>
    /// True when the parent member's axis meets the base member's box; the plane is then the
    /// parent's axis plane (its x-z plane), and the base member's plates the axis meets (the
    /// socket's, the faces of its box) when asked for, else none.
    /// </summary>
    public static bool TryGetBeamMiddleLine(IConnectedBeam baseBeam, IConnectedBeam parentBeam, bool detectBeamSocket, bool extend, out Plane3D plane, out ICollection<IPlate> possiblePlates)
    {
      plane = new Plane3D(parentBeam.LCS.Origin.ToPoint3D(), parentBeam.LCS.AxisY.ToMediaVector3D());
      possiblePlates = null;
      var box = baseBeam.CircumscribedBox as CircumscribedBox;
      var line = parentBeam.GetLine();
      var faces = box?.GetIntersectedSurfaces(line);
      if (faces == null)
      {
        return false;
      }
      if (detectBeamSocket)
      {
        var plates = faces.Where(f => f != null).SelectMany(f => f.GetPlates()).Distinct().ToList();
        possiblePlates = plates.Count > 0 ? plates : null;
      }
      return true;
    }
  }
}
