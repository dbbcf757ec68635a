namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// Call proxy: new NotSupportedException with the message.
  /// </summary>
  internal static class SelfHolder017
  {
    internal static System.Exception Invoke(string message) => new System.NotSupportedException(message);
  }
}
