using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A connection point of the open model: its point, the members meeting there and the one
  /// they are joined to.
  /// </summary>
  public class ConnectionPoint
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public ReferenceElement PointRef { get; set; }

    /// <summary>The point, as the connection's export names it: PointRef.</summary>
    public ReferenceElement Node { get => PointRef; set => PointRef = value; }

    public List<ConnectedMember> ConnectedMember { get; set; } = new List<ConnectedMember>();

    /// <summary>The members meeting the point, as the connection's export names them: ConnectedMember.</summary>
    public List<ConnectedMember> ConnectedMembers => ConnectedMember;

    /// <summary>The member the others are joined to; null where none is.</summary>
    public ReferenceElement BearingMember { get; set; }
  }
}
