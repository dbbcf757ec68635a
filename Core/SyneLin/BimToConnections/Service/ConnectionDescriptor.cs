using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Structure;
using PrideZa.OpenModelLink;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;

namespace SyneLin.BimToConnections.Service
{
  /// <summary>
  /// A connection as the structure describes it: its connection point, the design members that
  /// meet there, and the plates and materials it is made with.
  /// </summary>
  public class ConnectionDescriptor
  {
    public IConnectionPoint ConnectionPoint { get; set; }

    public List<ConnectedDesignMember> Beams { get; } = new List<ConnectedDesignMember>();

    internal List<PlateDescriptor> Plates { get; } = new List<PlateDescriptor>();

    internal List<MaterialDescriptor> Materials { get; } = new List<MaterialDescriptor>();

    /// <summary>
    /// The connection's members as the connection model holds them: by their design member's id
    /// and name, bearing, and ended or continuous.
    /// </summary>
    public IEnumerable<IConnectedBeam> CreateConnectedBeams()
    {
      return Beams.Select(b => new ConnectedBeam
      {
        Id = b.Beam.Id,
        Name = b.Beam.Name,
        IsBearing = b.IsBearing,
        Position = b.IsContinuous ? ConnectedBeamPosition.Continuous : ConnectedBeamPosition.Ended,
      }).ToList();
    }

    public IConnectionTopology GetTopology()
    {
      return new ConnectionTopologyFactory().Create(CreateConnectedBeams());
    }
  }
}
