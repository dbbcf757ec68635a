using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's GussetPlate operation makes for a model.
  /// </summary>
  public class GussetPlateParamWrp : ParamWrapper<GussetPlateData>
  {
    public GussetPlateParamWrp(IConnectionScriptEngine engine, GussetPlateData data)
      : base(engine, data)
    {
    }
  }
}
