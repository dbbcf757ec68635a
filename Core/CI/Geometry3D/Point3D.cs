using CI.DataModel;

namespace CI.Geometry3D
{
  public class Point3D : ModelItem, IPoint3D
  {
    public Point3D()
    {
    }

    public Point3D(IPoint3D source)
      : this(source.X, source.Y, source.Z)
    {
    }

    public Point3D(double x, double y, double z)
    {
      X = x;
      Y = y;
      Z = z;
    }

    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }
  }
}
