namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A short member segment (a stub) that the stub operation adds to a joint; the analysis models it as a member.
  /// </summary>
  public class BeamSegmentStub : ConnectedBeam, IBeamSegmentStub
  {
  }
}
