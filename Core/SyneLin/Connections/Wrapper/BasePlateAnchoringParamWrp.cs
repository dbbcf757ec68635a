using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's BasePlateAnchoring operation makes for a model.
  /// </summary>
  public class BasePlateAnchoringParamWrp : ParamWrapper<BasePlateAnchoringData>
  {
    public BasePlateAnchoringParamWrp(IConnectionScriptEngine engine, BasePlateAnchoringData data)
      : base(engine, data)
    {
    }
  }
}
