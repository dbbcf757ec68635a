using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// An operation of a connection: it runs on the model with its parameters.
  /// </summary>
  public abstract class ConnectionCommandBase
  {
    public abstract object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model);
  }
}
