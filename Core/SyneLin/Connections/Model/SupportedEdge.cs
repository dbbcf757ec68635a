using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// An edge of a plate on which a member bears.
  /// </summary>
  public class SupportedEdge
  {
    public SupportedEdge()
    {
    }

    public SupportedEdge(ISegment3D segment)
    {
      Segment = segment;
    }

    public ISegment3D Segment { get; set; }

    /// <summary>The plate whose edge is supported.</summary>
    public IPlate Plate { get; set; }

    /// <summary>Which of the member's ends the edge lies at (0 its start, 1 its end).</summary>
    public double Position { get; set; }

    /// <summary>The directions the edge is held in.</summary>
    public BeamSegmentEndFlags Flags { get; set; }
  }
}
