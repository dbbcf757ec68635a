using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's TonguePlate operation makes for a model.
  /// </summary>
  public class TonguePlateParamWrp : ParamWrapper<TonguePlateData>
  {
    public TonguePlateParamWrp(IConnectionScriptEngine engine, TonguePlateData data)
      : base(engine, data)
    {
    }
  }
}
