using CI.Geometry3D;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// An opening in a member's web, at a point of its axis.
  /// </summary>
  public interface IWebOpening
  {
    IPointOnLine XPosition { get; }

    double ExcentricityZ { get; }

    WebOpeningShape Shape { get; }

    double Width { get; }

    double Height { get; }

    double Radius { get; }
  }
}
