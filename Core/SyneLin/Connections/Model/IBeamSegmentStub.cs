namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A stub made on a member (a piece of its section standing out of it).
  /// </summary>
  public interface IBeamSegmentStub : IConnectedBeam
  {
  }
}
