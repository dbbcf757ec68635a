using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's WorkPlane operation makes for a model.
  /// </summary>
  public class WorkPlaneParamWrp : ParamWrapper<WorkPlaneData>
  {
    public WorkPlaneParamWrp(IConnectionScriptEngine engine, WorkPlaneData data)
      : base(engine, data)
    {
    }
  }
}
