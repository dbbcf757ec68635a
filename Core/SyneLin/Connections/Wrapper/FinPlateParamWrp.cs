using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's FinPlate operation makes for a model.
  /// </summary>
  public class FinPlateParamWrp : ParamWrapper<FinPlateData>
  {
    public FinPlateParamWrp(IConnectionScriptEngine engine, FinPlateData data)
      : base(engine, data)
    {
    }
  }
}
