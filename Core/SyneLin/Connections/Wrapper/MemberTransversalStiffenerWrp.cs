using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's MemberTransversalStiffener operation makes for a model.
  /// </summary>
  public class MemberTransversalStiffenerWrp : ParamWrapper<MemberTransversalStiffenerData>
  {
    public MemberTransversalStiffenerWrp(IConnectionScriptEngine engine, MemberTransversalStiffenerData data)
      : base(engine, data)
    {
    }
  }
}
