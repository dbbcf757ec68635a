using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.Geometry3D;
using SyneLin.Connections.Topology;

namespace SyneLin.BimToConnections.Service
{
  /// <summary>
  /// A design member of the structure that meets a connection: its members in order, whether it
  /// runs against their direction, and the connection's point.
  /// </summary>
  public class ConnectedDesignMember : IConnectedMember
  {
    public IDesignMember DesignMember { get; set; }

    public IList<ConnectedElementDescriptor> Members { get; } = new List<ConnectedElementDescriptor>();

    public bool IsReverseOrientation { get; set; }

    public IPoint3D ConnectionPoint { get; set; }
  }
}
