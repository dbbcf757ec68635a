namespace Singletons
{
  /// <summary>
  /// The connection commands' hidden string table, read by number. The table is not held here, so
  /// nothing is decoded: each entry gives its own number as text.
  /// </summary>
  internal static class ResourceStrings
  {
    internal static string Get(int index) => index.ToString(System.Globalization.CultureInfo.InvariantCulture);
  }
}
