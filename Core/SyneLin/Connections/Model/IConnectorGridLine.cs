using CI.Geometry2D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A line of a connector grid; its curve point gives the line's place in the grid's y-z plane.
  /// </summary>
  public interface IConnectorGridLine
  {
    IdaComPoint2D GetCurve();
  }
}
