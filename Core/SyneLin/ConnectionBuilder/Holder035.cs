namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// Call proxy: the hidden message of an unsupported path step, which is not decoded: empty.
  /// </summary>
  internal static class Holder035
  {
    internal static string Invoke() => string.Empty;
  }
}
