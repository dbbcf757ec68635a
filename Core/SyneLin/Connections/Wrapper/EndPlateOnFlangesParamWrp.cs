using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's EndPlateOnFlanges operation makes for a model.
  /// </summary>
  public class EndPlateOnFlangesParamWrp : ParamWrapper<EndPlateOnFlangesData>
  {
    public EndPlateOnFlangesParamWrp(IConnectionScriptEngine engine, EndPlateOnFlangesData data)
      : base(engine, data)
    {
    }
  }
}
