using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Loading
{
  public class PointLoadOnLine : ModelItem, IPointLoadOnLine
  {
    public IPolyLine3D GeometryPolyLine { get; set; }

    public double RelativePosition { get; set; }

    public double Fx { get; set; }

    public double Fy { get; set; }

    public double Fz { get; set; }
  }
}
