using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's Splice operation makes for a model.
  /// </summary>
  public class SpliceParamWrp : ParamWrapper<SpliceData>
  {
    public SpliceParamWrp(IConnectionScriptEngine engine, SpliceData data)
      : base(engine, data)
    {
    }
  }
}
