namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// Call proxy: the hidden message of a member number out of range, which is not decoded: empty.
  /// </summary>
  internal static class SelfHolder011
  {
    internal static string Invoke() => string.Empty;
  }
}
