using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's MemberCutBeam operation makes for a model.
  /// </summary>
  public class MemberCutBeamWrp : ParamWrapper<MemberCutBeamData>
  {
    public MemberCutBeamWrp(IConnectionScriptEngine engine, MemberCutBeamData data)
      : base(engine, data)
    {
    }
  }
}
