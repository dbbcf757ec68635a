using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's CutBeam operation makes for a model.
  /// </summary>
  public class CutBeamParamWrp : ParamWrapper<CutBeamData>
  {
    public CutBeamParamWrp(IConnectionScriptEngine engine, CutBeamData data)
      : base(engine, data)
    {
    }
  }
}
