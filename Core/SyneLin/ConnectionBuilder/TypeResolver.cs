namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// Call proxy: reads the number of the connection model's members (IConnectionModel.Beams.Count).
  /// </summary>
  internal static class TypeResolver
  {
    internal static int Call(SyneLin.Connections.Model.IConnectionModel model) => model.Beams.Count;
  }
}
