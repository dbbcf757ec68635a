using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A connection as its operations build it: its members and plates by id.
  /// </summary>
  public class ConnectionModel : IConnectionModel
  {
    public IDictionary<int, IConnectedBeam> Beams { get; } = new Dictionary<int, IConnectedBeam>();

    public IDictionary<int, IPlate> Plates { get; } = new Dictionary<int, IPlate>();

    public IConnectedBeam GetPrimaryBeam(IScriptExecutionContext context, ISolidParam solidParam)
    {
      IConnectedBeam beam = solidParam.GetConnectedBeam();
      if (beam == null || !Beams.Values.Contains(beam))
      {
        throw new ArgumentException("The solid's member is not a member of the connection.", nameof(solidParam));
      }

      return beam;
    }
  }
}
