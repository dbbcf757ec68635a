namespace SyneLin.MprlManager.Properties
{
  /// <summary>
  /// The library manager's texts.
  /// </summary>
  public static class Resources
  {
    public static string MprlManagerName => "Material and cross-section library";
  }
}
