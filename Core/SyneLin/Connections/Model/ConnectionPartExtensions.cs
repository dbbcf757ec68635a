namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Tools of a connection's parts.
  /// </summary>
  public static class ConnectionPartExtensions
  {
    /// <summary>
    /// The id a part is known by as an item of the model: its unique id in the connection.
    /// </summary>
    public static int GetModelItemTag(this IConnectionPart part) => part.UniqueId;
  }
}
