using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's MemberLatTorRestraint operation makes for a model.
  /// </summary>
  public class MemberLatTorRestraintWrp : ParamWrapper<MemberLatTorRestraintData>
  {
    public MemberLatTorRestraintWrp(IConnectionScriptEngine engine, MemberLatTorRestraintData data)
      : base(engine, data)
    {
    }
  }
}
