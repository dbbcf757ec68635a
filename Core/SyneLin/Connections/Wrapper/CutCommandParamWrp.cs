using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's CutCommand operation makes for a model.
  /// </summary>
  public class CutCommandParamWrp : ParamWrapper<CutCommandData>
  {
    public CutCommandParamWrp(IConnectionScriptEngine engine, CutCommandData data)
      : base(engine, data)
    {
    }
  }
}
