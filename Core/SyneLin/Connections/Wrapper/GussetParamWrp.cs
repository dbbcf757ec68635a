using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's Gusset operation makes for a model.
  /// </summary>
  public class GussetParamWrp : ParamWrapper<GussetData>
  {
    public GussetParamWrp(IConnectionScriptEngine engine, GussetData data)
      : base(engine, data)
    {
    }
  }
}
