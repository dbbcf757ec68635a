using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's Plate2Plate operation makes for a model.
  /// </summary>
  public class Plate2PlateParamWrp : ParamWrapper<Plate2PlateData>
  {
    public Plate2PlateParamWrp(IConnectionScriptEngine engine, Plate2PlateData data)
      : base(engine, data)
    {
    }
  }
}
