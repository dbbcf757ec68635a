namespace GALVENO.UI.Common.Properties
{
  /// <summary>
  /// The common dialogs' texts (no file of the first commit gives them): plain words written here.
  /// </summary>
  public static class AppStrings
  {
    public static string Cancel => "Cancel";
  }
}
