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

    public double Mx { get; set; }

    public double My { get; set; }

    public double Mz { get; set; }

    public double Ey { get; set; }

    public double Ez { get; set; }

    public LoadDirection Direction { get; set; }
  }
}
