using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's MemberOpening operation makes for a model.
  /// </summary>
  public class MemberOpeningWrp : ParamWrapper<MemberOpeningData>
  {
    public MemberOpeningWrp(IConnectionScriptEngine engine, MemberOpeningData data)
      : base(engine, data)
    {
    }
  }
}
