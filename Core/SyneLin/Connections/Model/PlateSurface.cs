using System;
using CI.Geometry3D;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plane of a plate (its mid-plane or one of its faces), which knows the plate it belongs to.
  /// </summary>
  public class PlateSurface : Plane3D
  {
    private readonly IPlate plate;

    public PlateSurface(IPlate plate, WM.Point3D point, WM.Vector3D normal)
      : base(point, normal)
    {
      this.plate = plate;
    }

    public IPlate GetPlate() => plate;

    /// <summary>A new plate, as the stiffener commands start one.</summary>
    public static IPlate Create() => new Plate();
  }
}
