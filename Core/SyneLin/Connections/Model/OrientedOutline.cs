using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate's outline with its plane and its box: width along y and height along z of the box
  /// are the outline's extents in the plate's plane, x is the plate's thickness.
  /// </summary>
  public class OrientedOutline
  {
    public OrientedOutline(IPlate plate)
    {
      Plane = plate.Plane;
      BoundingBox = new BoundingBox3D();
      foreach (var point in GeomOperation.GetPoints(plate.Region.Outline))
      {
        IPoint3D local = plate.LCS.TransformToLCS(point);
        BoundingBox.Add(new Point3D(0.0, local.X, local.Y));
      }
      if (BoundingBox.Length < 0)
      {
        BoundingBox.Add(new Point3D(0, 0, 0));
      }
      BoundingBox.Add(new Point3D(plate.Thickness, BoundingBox.MinimumValue.Y, BoundingBox.MinimumValue.Z));
    }

    public Plane3D Plane { get; }

    public BoundingBox3D BoundingBox { get; }
  }
}
