namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// Call proxy: new ArgumentException with the message.
  /// </summary>
  internal static class ArgumentExceptionThrower
  {
    internal static System.Exception Invoke(string message) => new System.ArgumentException(message);
  }
}
