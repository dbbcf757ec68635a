using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's RectPlateByPosOnBeam operation makes for a model.
  /// </summary>
  public class RectPlateByPosOnBeamParamWrp : ParamWrapper<RectPlateByPosOnBeamData>
  {
    public RectPlateByPosOnBeamParamWrp(IConnectionScriptEngine engine, RectPlateByPosOnBeamData data)
      : base(engine, data)
    {
    }
  }
}
