namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// The script engine's hidden string table (its path tokens, member names and messages), which is
  /// not decoded here: every entry gives its own number as text, so no hidden text is read.
  /// </summary>
  internal static class MessageResources
  {
    internal static string GetString(int id) => id.ToString(System.Globalization.CultureInfo.InvariantCulture);
  }
}
