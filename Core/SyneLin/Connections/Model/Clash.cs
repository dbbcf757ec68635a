using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// One place where parts clash: the region they share, the plane it is cut by (its system) and
  /// the thickness the clash is measured against.
  /// </summary>
  public class Clash : IClash
  {
    public IRegion3D Region { get; set; }

    public IMatrix44 CuttingPlane { get; set; }

    public double PlateThickness { get; set; }

    public IRegion3D Geometry => Region;

    public double Thickness => PlateThickness;

    public IRegion3D ClashRegion { get => Region; set => Region = value; }

    public IMatrix44 CoordinateSubSystem { get => CuttingPlane; set => CuttingPlane = value; }

    public double ExpectedWidth { get => PlateThickness; set => PlateThickness = value; }
  }
}
