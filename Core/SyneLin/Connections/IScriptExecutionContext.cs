namespace SyneLin.Connections
{
  /// <summary>
  /// The context a connection's operations and scripts run in.
  /// </summary>
  public interface IScriptExecutionContext
  {
  }
}
