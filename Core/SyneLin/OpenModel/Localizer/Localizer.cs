namespace SyneLin.OpenModel.Localizer
{
  /// <summary>
  /// The open model's texts by key; it holds no translations, so a text is its key.
  /// </summary>
  public static class Localizer
  {
    public static string GetString(string key) => key;
  }
}
