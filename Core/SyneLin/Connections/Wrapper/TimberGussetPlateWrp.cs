using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's TimberGussetPlate operation makes for a model.
  /// </summary>
  public class TimberGussetPlateWrp : ParamWrapper<TimberGussetPlateData>
  {
    public TimberGussetPlateWrp(IConnectionScriptEngine engine, TimberGussetPlateData data)
      : base(engine, data)
    {
    }
  }
}
