using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's PlateOpening operation makes for a model.
  /// </summary>
  public class PlateOpeningParamWrp : ParamWrapper<PlateOpeningData>
  {
    public PlateOpeningParamWrp(IConnectionScriptEngine engine, PlateOpeningData data)
      : base(engine, data)
    {
    }
  }
}
