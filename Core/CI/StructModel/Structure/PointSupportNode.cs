using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Structure
{
  public class PointSupportNode : ModelItem, IPointSupportNode
  {
    public IPoint3D GeoPoint { get; set; }

    public double EccentricityX { get; set; }

    public double EccentricityY { get; set; }

    public double EccentricityZ { get; set; }

    public Matrix44 GetCoordinateSystemMatrix()
    {
      return new Matrix44(GeoPoint, new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1));
    }

    public SupportTypeInDirrection SupportTypeX { get; set; }

    public SupportTypeInDirrection SupportTypeY { get; set; }

    public SupportTypeInDirrection SupportTypeZ { get; set; }

    public SupportTypeInDirrection SupportTypeRX { get; set; }

    public SupportTypeInDirrection SupportTypeRY { get; set; }

    public SupportTypeInDirrection SupportTypeRZ { get; set; }

    public double FlexibleStiffnessRY { get; set; }

    public double FlexibleStiffnessY { get; set; }

    public double FlexibleStiffnessRX { get; set; }
  }
}
