namespace CI.Geometry3D
{
  /// <summary>
  /// An item whose geometry is a point or a polyline.
  /// </summary>
  public interface IGeometryElementBase
  {
    object Geometry { get; }
  }
}
