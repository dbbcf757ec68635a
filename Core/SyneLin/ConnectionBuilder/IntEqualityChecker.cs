namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// Call proxy: whether a member number is past the count (count &lt; number).
  /// </summary>
  internal static class IntEqualityChecker
  {
    internal static bool Call(int count, int number) => count < number;
  }
}
