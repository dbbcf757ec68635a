using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's LateralTorsionalRestraint operation makes for a model.
  /// </summary>
  public class LateralTorsionalRestraintWrp : ParamWrapper<LateralTorsionalRestraintData>
  {
    public LateralTorsionalRestraintWrp(IConnectionScriptEngine engine, LateralTorsionalRestraintData data)
      : base(engine, data)
    {
    }
  }
}
