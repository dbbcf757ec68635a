using System.Collections.Generic;
using SyneLin.Connections;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A connection: its members and plates by id.
  /// </summary>
  public interface IConnectionModel
  {
    IDictionary<int, IConnectedBeam> Beams { get; }

    IDictionary<int, IPlate> Plates { get; }

    /// <summary>
    /// The member an operation's solid belongs to; an error when the connection does not hold it.
    /// </summary>
    IConnectedBeam GetPrimaryBeam(IScriptExecutionContext context, ISolidParam solidParam);
  }
}
