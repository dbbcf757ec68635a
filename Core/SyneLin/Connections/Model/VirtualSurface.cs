using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A face of a member's circumscribed box (see <see cref="IVirtualSurface"/>).
  /// </summary>
  public class VirtualSurface : IVirtualSurface
  {
    private readonly List<IPlate> plates;

    public VirtualSurface(WM.Point3D point, WM.Vector3D normal, IEnumerable<IPlate> plates)
    {
      Plane = new Plane3D(point, normal);
      this.plates = plates.ToList();
    }

    public VirtualSurface(VirtualSurface source)
    {
      Plane = new Plane3D(source.Plane.Point, source.Plane.Normal);
      plates = new List<IPlate>(source.plates);
    }

    /// <summary>A copy whose plates are taken through the table (by their ids) to another member's.</summary>
    public VirtualSurface(VirtualSurface source, IDictionary<int, IPlate> plateConversionTable)
    {
      Plane = new Plane3D(source.Plane.Point, source.Plane.Normal);
      plates = source.plates.Select(p => plateConversionTable.TryGetValue(p.Id, out var q) ? q : p).ToList();
    }

    public Plane3D Plane { get; }

    public IPlate[] GetPlates() => plates.ToArray();

    public IPlate Plate => plates.FirstOrDefault();
  }
}
