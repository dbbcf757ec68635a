using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
  /// <summary>
  /// Makes the script engine of a connection model.
  /// </summary>
  public interface IScriptEngineFactory
  {
    IConnectionScriptEngine CreateScriptEngine(IScriptExecutionContext context, IConnectionModel connectionModel);

    IConnectionScriptEngine CreateConnectionScriptEngine(IScriptExecutionContext context, IConnectionModel connectionModel) => CreateScriptEngine(context, connectionModel);
  }
}
