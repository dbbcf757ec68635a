using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's EndPlate operation makes for a model.
  /// </summary>
  public class EndPlateParamWrp : ParamWrapper<EndPlateData>
  {
    public EndPlateParamWrp(IConnectionScriptEngine engine, EndPlateData data)
      : base(engine, data)
    {
    }
  }
}
