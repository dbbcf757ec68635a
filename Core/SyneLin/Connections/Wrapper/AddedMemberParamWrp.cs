using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's AddedMember operation makes for a model.
  /// </summary>
  public class AddedMemberParamWrp : ParamWrapper<AddedMemberData>
  {
    public AddedMemberParamWrp(IConnectionScriptEngine engine, AddedMemberData data)
      : base(engine, data)
    {
    }
  }
}
