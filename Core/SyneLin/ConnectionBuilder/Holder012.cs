namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// Call proxy: reads ConnectionScriptEngine.Model.
  /// </summary>
  internal static class Holder012
  {
    internal static SyneLin.Connections.Model.IConnectionModel Invoke(ConnectionScriptEngine engine) => engine.Model;
  }
}
