using System;
using SyneLin.Connections.Data;

namespace SyneLin.Connections
{
  /// <summary>
  /// Gives the builder the command of an operation's command id and the parameters its data
  /// makes for the model in hand.
  /// </summary>
  public interface IConnectionCommandFactory
  {
    IConnectionCommand GetCommand(Guid commandId);

    object CreateParams(IConnectionScriptEngine engine, ConnectionCmdData data);
  }
}
