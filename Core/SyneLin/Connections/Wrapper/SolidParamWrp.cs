using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters a solid operation's data makes: the member the solid belongs to (its operation's).
  /// </summary>
  public class SolidParamWrp : ParamWrapper<SolidData>, ISolidParam
  {
    public SolidParamWrp(IConnectionScriptEngine engine, SolidData data)
      : base(engine, data)
    {
      beam = engine.Model.GetMemberFromOperation(data.OperationId);
    }

    private readonly IConnectedBeam beam;

    public IConnectedBeam GetConnectedBeam() => beam;

    public IConnectionPart GetBodyToIntersect() => beam;
  }
}
