namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// Call proxy: new ArgumentOutOfRangeException with the message.
  /// </summary>
  internal static class SelfHolder145
  {
    internal static System.Exception Invoke(string message) => new System.ArgumentOutOfRangeException(null, message);
  }
}
