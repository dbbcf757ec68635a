using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's CutPlateParamWrp2 operation makes for a model.
  /// </summary>
  public class CutPlateParamWrp2 : ParamWrapper<CutPlateData2>
  {
    public CutPlateParamWrp2(IConnectionScriptEngine engine, CutPlateData2 data)
      : base(engine, data)
    {
    }
  }
}
