using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's ColumnWidener operation makes for a model.
  /// </summary>
  public class ColumnWidenerParamWrp : ParamWrapper<ColumnWidenerData>
  {
    public ColumnWidenerParamWrp(IConnectionScriptEngine engine, ColumnWidenerData data)
      : base(engine, data)
    {
    }
  }
}
