namespace SyneLin.Connections.Model
{
  /// <summary>
  /// How a connected member's ends are held in the joint's analysis.
  /// </summary>
  public class BeamProperties
  {
    /// <summary>The member's position in the joint (ended or continuous).</summary>
    public ConnectedBeamPosition SupportCode { get; set; }

    /// <summary>The conditions of the member's supported edges, together.</summary>
    public BeamSegmentEndFlags SegmentEndBehavior { get; set; }
  }
}
