using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Loading
{
  public class LoadOnLine : ModelItem, ILoadOnLine
  {
    public IPolyLine3D GeometryPolyLine { get; set; }

    public double RelativeBeginPosition { get; set; }

    public double RelativeEndPosition { get; set; } = 1.0;

    public LoadImpulse Bimp { get; set; } = new LoadImpulse(0.0, 0.0, 0.0);

    public LoadImpulse Eimp { get; set; } = new LoadImpulse(0.0, 0.0, 0.0);

    public LoadDirection Direction { get; set; }

    public Pelvilor.DataModel.LoadType Type { get; set; }
  }
}
