using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's WeldData operation makes for a model.
  /// </summary>
  public class WeldDataWrp : ParamWrapper<WeldData>
  {
    public WeldDataWrp(IConnectionScriptEngine engine, WeldData data)
      : base(engine, data)
    {
    }
  }
}
