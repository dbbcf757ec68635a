using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's MemberCutPlate operation makes for a model.
  /// </summary>
  public class MemberCutPlateWrp : ParamWrapper<MemberCutPlateData>
  {
    public MemberCutPlateWrp(IConnectionScriptEngine engine, MemberCutPlateData data)
      : base(engine, data)
    {
    }
  }
}
