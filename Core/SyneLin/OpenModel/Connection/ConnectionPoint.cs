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

    public List<ConnectedMember> ConnectedMember { get; set; } = new List<ConnectedMember>();

    /// <summary>The member the others are joined to; null where none is.</summary>
    public ReferenceElement BearingMember { get; set; }
  }
}
