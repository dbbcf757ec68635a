namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// A member's id in a connection's topology.
  /// </summary>
  public class ConnectionTopologyMemberId
  {
    public ConnectionTopologyMemberId(int memberId)
    {
      MemberId = memberId;
    }

    public int MemberId { get; }
  }
}
