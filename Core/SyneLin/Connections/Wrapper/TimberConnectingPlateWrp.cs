using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's TimberConnectingPlate operation makes for a model.
  /// </summary>
  public class TimberConnectingPlateWrp : ParamWrapper<TimberConnectingPlateData>
  {
    public TimberConnectingPlateWrp(IConnectionScriptEngine engine, TimberConnectingPlateData data)
      : base(engine, data)
    {
    }
  }
}
