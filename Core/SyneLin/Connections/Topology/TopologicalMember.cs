namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// A member meeting at a connection, with the beam of the structure it stands for.
  /// </summary>
  public class TopologicalMember : ITopologicalMember
  {
    public int TopologicalId { get; set; }

    public bool IsContinuous { get; set; }

    public IConnectedMember RelatedBeam { get; set; }
  }
}
