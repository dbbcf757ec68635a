namespace SyneLin.Connections
{
  /// <summary>
  /// The texts of the connection model's errors.
  /// </summary>
  public static class ErrorStrings
  {
    public static string PlateOutlineWidthZeroExceptionMsg => "The outline of plate {0} has no width.";

    public static string PlateOutlineHeightZeroExceptionMsg => "The outline of plate {0} has no height.";

    public static string PlateThicknessZeroExceptionMsg => "Plate {0} has no thickness.";
  }
}
