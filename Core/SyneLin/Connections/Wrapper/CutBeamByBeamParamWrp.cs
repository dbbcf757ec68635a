using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's CutBeamByBeam operation makes for a model.
  /// </summary>
  public class CutBeamByBeamParamWrp : ParamWrapper<CutBeamByBeamData>
  {
    public CutBeamByBeamParamWrp(IConnectionScriptEngine engine, CutBeamByBeamData data)
      : base(engine, data)
    {
    }
  }
}
