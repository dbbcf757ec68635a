using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Topology
{
  /// <summary>
  /// A connection's topology (see <see cref="IConnectionTopology"/>): the bearing member first,
  /// then the others by their ids.
  /// </summary>
  public class ConnectionTopology : IConnectionTopology
  {
    public ConnectionTopology()
    {
    }

    public ConnectionTopology(IEnumerable<IConnectedBeam> beams)
    {
      var ordered = beams.OrderByDescending(b => b.IsBearing).ThenBy(b => b.Id).ToList();
      for (int i = 0; i < ordered.Count; i++)
      {
        Members.Add(new ConnectionTopologyMember
        {
          BeamId = ordered[i].Id,
          Order = i + 1,
          IsBearing = ordered[i].IsBearing,
          IsContinuous = (ordered[i].Position & ConnectedBeamPosition.Continuous) != 0,
        });
      }
    }

    public List<ConnectionTopologyMember> Members { get; set; } = new List<ConnectionTopologyMember>();

    public IEnumerable<ConnectionTopologyMember> GetMembers(bool all) => all ? Members : Members.Where(m => !m.IsBearing);

    public ulong GetPartialTypologyChecksum()
    {
      ulong sum = (ulong)Members.Count;
      foreach (var m in Members)
      {
        sum = sum * 31 + (ulong)((m.IsBearing ? 1 : 0) + (m.IsContinuous ? 2 : 0));
      }
      return sum;
    }

    public ConnectionTopology ToConTopology() => this;
  }
}
