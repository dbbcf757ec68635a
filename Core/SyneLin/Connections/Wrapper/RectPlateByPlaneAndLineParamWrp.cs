using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's RectPlateByPlaneAndLine operation makes for a model.
  /// </summary>
  public class RectPlateByPlaneAndLineParamWrp : ParamWrapper<RectPlateByPlaneAndLineData>
  {
    public RectPlateByPlaneAndLineParamWrp(IConnectionScriptEngine engine, RectPlateByPlaneAndLineData data)
      : base(engine, data)
    {
    }
  }
}
