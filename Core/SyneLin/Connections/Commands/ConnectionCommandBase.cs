using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// An operation of a connection: it runs on the model with its parameters.
  /// </summary>
  public abstract class ConnectionCommandBase : IConnectionCommand
  {
    public abstract object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model);

    /// <summary>Runs the operation (its ExecuteCommand).</summary>
    public object Execute(IScriptExecutionContext context, object param, IConnectionModel model) => ExecuteCommand(context, param, model);
  }
}
