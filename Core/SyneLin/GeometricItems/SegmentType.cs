namespace SyneLin.GeometricItems
{
  /// <summary>
  /// The kinds of segment of a <see cref="Polyline"/>: its start (or centre start), a straight
  /// line, a circular arc.
  /// </summary>
  public enum SegmentType
  {
    Start2,
    CenterStart2,
    Line2,
    GeneralLine2,
    ArcCenter2,
    GeneralArcCenter2,
  }
}
