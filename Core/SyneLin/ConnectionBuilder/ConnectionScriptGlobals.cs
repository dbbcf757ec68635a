using SyneLin.Connections;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// What a connection script sees: the model it changes and the context it runs in.
  /// </summary>
  public class ConnectionScriptGlobals
  {
    public IConnectionModel Model { get; set; }

    public IScriptExecutionContext Context { get; set; }
  }
}
