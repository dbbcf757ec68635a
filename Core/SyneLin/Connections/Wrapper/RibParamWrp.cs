using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's Rib operation makes for a model.
  /// </summary>
  public class RibParamWrp : ParamWrapper<RibData>
  {
    public RibParamWrp(IConnectionScriptEngine engine, RibData data)
      : base(engine, data)
    {
    }
  }
}
