using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's GeneralWeld operation makes for a model.
  /// </summary>
  public class GeneralWeldParamWrp : ParamWrapper<GeneralWeldData>
  {
    public GeneralWeldParamWrp(IConnectionScriptEngine engine, GeneralWeldData data)
      : base(engine, data)
    {
    }
  }
}
