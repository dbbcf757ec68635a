using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's RectPlateByReferencePoint operation makes for a model.
  /// </summary>
  public class RectPlateByReferencePointParamWrp : ParamWrapper<RectPlateByReferencePointData>
  {
    public RectPlateByReferencePointParamWrp(IConnectionScriptEngine engine, RectPlateByReferencePointData data)
      : base(engine, data)
    {
    }
  }
}
