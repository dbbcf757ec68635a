using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's CutPlate operation makes for a model.
  /// </summary>
  public class CutPlateParamWrp : ParamWrapper<CutPlateData>
  {
    public CutPlateParamWrp(IConnectionScriptEngine engine, CutPlateData data)
      : base(engine, data)
    {
    }
  }
}
