using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// An edge of a plate on which a member bears.
  /// </summary>
  public class SupportedEdge
  {
    public SupportedEdge(ISegment3D segment)
    {
      Segment = segment;
    }

    public ISegment3D Segment { get; }
  }
}
