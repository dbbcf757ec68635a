using System;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// An operation of the connection library that no part of the program holds: it stands
  /// registered so that its data loads and a connection naming it can be read, and running it
  /// refuses with a message naming it (the builder reports it as the operation's error).
  /// </summary>
  public abstract class NotHeldCommand : ConnectionCommandBase
  {
    public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
    {
      throw new NotSupportedException(string.Format("The operation {0} is not held in this build.", GetType().Name));
    }
  }
}
