namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// Call proxy: string.Format(format, arg).
  /// </summary>
  internal static class ExceptionFactory
  {
    internal static string Invoke(string format, object arg) => string.Format(format, arg);
  }
}
