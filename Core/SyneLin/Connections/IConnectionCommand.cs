using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
  /// <summary>
  /// An operation of a connection, as the builder runs it on the model with its parameters.
  /// </summary>
  public interface IConnectionCommand
  {
    object Execute(IScriptExecutionContext context, object param, IConnectionModel model);
  }
}
