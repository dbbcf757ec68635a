using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's Cleat operation makes for a model.
  /// </summary>
  public class CleatParamWrp : ParamWrapper<CleatData>
  {
    public CleatParamWrp(IConnectionScriptEngine engine, CleatData data)
      : base(engine, data)
    {
    }
  }
}
