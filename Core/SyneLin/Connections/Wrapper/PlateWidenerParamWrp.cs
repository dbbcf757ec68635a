using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's PlateWidener operation makes for a model.
  /// </summary>
  public class PlateWidenerParamWrp : ParamWrapper<PlateWidenerData>
  {
    public PlateWidenerParamWrp(IConnectionScriptEngine engine, PlateWidenerData data)
      : base(engine, data)
    {
    }
  }
}
