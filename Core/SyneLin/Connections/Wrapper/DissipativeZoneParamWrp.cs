using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's DissipativeZone operation makes for a model.
  /// </summary>
  public class DissipativeZoneParamWrp : ParamWrapper<DissipativeItemCommandData>
  {
    public DissipativeZoneParamWrp(IConnectionScriptEngine engine, DissipativeItemCommandData data)
      : base(engine, data)
    {
    }
  }
}
