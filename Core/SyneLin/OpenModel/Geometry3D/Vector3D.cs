namespace SyneLin.OpenModel.Geometry3D
{
  /// <summary>
  /// A direction of the open model in global coordinates.
  /// </summary>
  public class Vector3D
  {
    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }
  }
}
