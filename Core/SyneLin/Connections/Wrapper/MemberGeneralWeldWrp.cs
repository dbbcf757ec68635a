using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's MemberGeneralWeld operation makes for a model.
  /// </summary>
  public class MemberGeneralWeldWrp : ParamWrapper<MemberGeneralWeldData>
  {
    public MemberGeneralWeldWrp(IConnectionScriptEngine engine, MemberGeneralWeldData data)
      : base(engine, data)
    {
    }
  }
}
