namespace CI.Geometry3D
{
  /// <summary>
  /// A point on a polyline, at a position along it.
  /// </summary>
  public interface IPointOnLine : IPoint3D
  {
    IPolyLine3D PolyLine { get; }

    /// <summary>
    /// The position along the polyline, from 0 at its start to 1 at its end.
    /// </summary>
    double Position { get; }

    double RelativePositionFromStart { get; }
  }
}
