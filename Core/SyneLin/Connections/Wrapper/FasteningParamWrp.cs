using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's Fastening operation makes for a model.
  /// </summary>
  public class FasteningParamWrp : ParamWrapper<FasteningData>
  {
    public FasteningParamWrp(IConnectionScriptEngine engine, FasteningData data)
      : base(engine, data)
    {
    }
  }
}
