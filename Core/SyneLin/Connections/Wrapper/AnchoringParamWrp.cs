using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's Anchoring operation makes for a model.
  /// </summary>
  public class AnchoringParamWrp : ParamWrapper<AnchoringData>
  {
    public AnchoringParamWrp(IConnectionScriptEngine engine, AnchoringData data)
      : base(engine, data)
    {
    }
  }
}
