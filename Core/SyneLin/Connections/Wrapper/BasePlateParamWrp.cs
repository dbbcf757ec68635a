using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's BasePlate operation makes for a model.
  /// </summary>
  public class BasePlateParamWrp : ParamWrapper<BasePlateData>
  {
    public BasePlateParamWrp(IConnectionScriptEngine engine, BasePlateData data)
      : base(engine, data)
    {
    }
  }
}
