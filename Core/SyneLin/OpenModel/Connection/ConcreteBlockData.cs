using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A concrete block of a connection: its material's name, depth, outline in its own plane (points and
  /// an SVG path), origin, centre and axes.
  /// </summary>
  public class ConcreteBlockData
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public string Material { get; set; }

    public double Depth { get; set; }

    public List<Geometry2D.Point2D> OutlinePoints { get; set; }

    public string Region { get; set; }

    public Geometry3D.Point3D Origin { get; set; }

    public Geometry3D.Point3D Center { get; set; }

    public Geometry3D.Vector3D AxisX { get; set; }

    public Geometry3D.Vector3D AxisY { get; set; }

    public Geometry3D.Vector3D AxisZ { get; set; }
  }
}
