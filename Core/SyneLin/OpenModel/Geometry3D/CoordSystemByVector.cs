namespace SyneLin.OpenModel.Geometry3D
{
  /// <summary>
  /// Local axes given by their directions.
  /// </summary>
  public class CoordSystemByVector
  {
    public Vector3D VecX { get; set; }

    public Vector3D VecY { get; set; }

    public Vector3D VecZ { get; set; }
  }
}
