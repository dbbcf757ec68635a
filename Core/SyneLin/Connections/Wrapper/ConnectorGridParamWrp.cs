using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's ConnectorGrid operation makes for a model.
  /// </summary>
  public class ConnectorGridParamWrp : ParamWrapper<ConnectorGridData>
  {
    public ConnectorGridParamWrp(IConnectionScriptEngine engine, ConnectorGridData data)
      : base(engine, data)
    {
    }
  }
}
