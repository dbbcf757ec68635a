using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Structure
{
  public class PointSupportNode : ModelItem, IPointSupportNode
  {
    public IPoint3D GeoPoint { get; set; }

    public SupportTypeInDirrection SupportTypeX { get; set; }

    public SupportTypeInDirrection SupportTypeY { get; set; }

    public SupportTypeInDirrection SupportTypeZ { get; set; }

    public SupportTypeInDirrection SupportTypeRX { get; set; }

    public SupportTypeInDirrection SupportTypeRY { get; set; }

    public SupportTypeInDirrection SupportTypeRZ { get; set; }

    public double FlexibleStiffnessRY { get; set; }
  }
}
