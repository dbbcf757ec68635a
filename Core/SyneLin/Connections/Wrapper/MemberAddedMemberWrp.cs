using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's MemberAddedMember operation makes for a model.
  /// </summary>
  public class MemberAddedMemberWrp : ParamWrapper<MemberAddedMemberData>
  {
    public MemberAddedMemberWrp(IConnectionScriptEngine engine, MemberAddedMemberData data)
      : base(engine, data)
    {
    }
  }
}
