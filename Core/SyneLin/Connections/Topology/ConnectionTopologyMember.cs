namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// A member in a connection's topology: its id in the connection, its place in the topology's
  /// order and how it stands.
  /// </summary>
  public class ConnectionTopologyMember
  {
    public int BeamId { get; set; }

    public int Order { get; set; }

    public bool IsBearing { get; set; }

    public bool IsContinuous { get; set; }

    /// <summary>The member's id in the topology: its place in order (1 the bearing member).</summary>
    public ConnectionTopologyMemberId CreateTopologyStructuralMemberID() => new ConnectionTopologyMemberId(Order);
  }
}
