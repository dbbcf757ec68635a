namespace GALVENO.UI.Common.Properties
{
  /// <summary>
  /// The common dialogs' texts: plain words written here.
  /// </summary>
  public static class AppStrings
  {
    public static string Cancel => "Cancel";
  }
}
