using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's MemberLongitudinalStiffener operation makes for a model.
  /// </summary>
  public class MemberLongitudinalStiffenerWrp : ParamWrapper<MemberLongitudinalStiffenerData>
  {
    public MemberLongitudinalStiffenerWrp(IConnectionScriptEngine engine, MemberLongitudinalStiffenerData data)
      : base(engine, data)
    {
    }
  }
}
