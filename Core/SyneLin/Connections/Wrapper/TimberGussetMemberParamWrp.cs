using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's TimberGussetMember operation makes for a model.
  /// </summary>
  public class TimberGussetMemberParamWrp : ParamWrapper<TimberGussetMemberData>
  {
    public TimberGussetMemberParamWrp(IConnectionScriptEngine engine, TimberGussetMemberData data)
      : base(engine, data)
    {
    }
  }
}
