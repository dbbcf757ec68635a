namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The stub segment a connected beam ends in.
  /// </summary>
  public class BeamSegmentStub : ConnectedBeam, IBeamSegmentStub
  {
  }
}
