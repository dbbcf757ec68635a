namespace SyneLin.ConnectionBuilder.Properties
{
  /// <summary>
  /// The connection builder's message texts.
  /// </summary>
  public static class Resources
  {
    public static string ConTypologyMismatch => "The template's typology {0} does not match the connection's {1}.";

    public static string TypologyMismatch => "The template's topology does not match the connection's.";
  }
}
