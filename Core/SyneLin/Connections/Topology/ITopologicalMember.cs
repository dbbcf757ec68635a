namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// A member meeting at a connection: ended there, or running through it (continuous).
  /// </summary>
  public interface ITopologicalMember
  {
    int TopologicalId { get; }

    bool IsContinuous { get; }

    IConnectedMember RelatedBeam { get; }
  }
}
