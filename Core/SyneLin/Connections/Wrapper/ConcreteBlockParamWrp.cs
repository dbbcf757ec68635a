using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's ConcreteBlock operation makes for a model.
  /// </summary>
  public class ConcreteBlockParamWrp : ParamWrapper<ConcreteBlockData>
  {
    public ConcreteBlockParamWrp(IConnectionScriptEngine engine, ConcreteBlockData data)
      : base(engine, data)
    {
    }
  }
}
