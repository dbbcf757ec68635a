using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.Geometry3D;
using SyneLin.Connections.Topology;

namespace SyneLin.BimToConnections.Service
{
  /// <summary>
  /// A design member of the structure that meets a connection: its members in order, whether it
  /// runs against their direction, bears the others or runs on, and the connection's point.
  /// </summary>
  public class ConnectedDesignMember : IConnectedMember
  {
    public IDesignMember DesignMember { get; set; }

    /// <summary>The design member, as a connection descriptor's beams name it.</summary>
    public IDesignMember Beam => DesignMember;

    /// <summary>True for the member the others are joined to.</summary>
    public bool IsBearing { get; set; }

    /// <summary>True where the member runs on through the connection.</summary>
    public bool IsContinuous { get; set; }

    public IList<ConnectedElementDescriptor> Members { get; } = new List<ConnectedElementDescriptor>();

    public bool IsReverseOrientation { get; set; }

    public IPoint3D ConnectionPoint { get; set; }
  }
}
