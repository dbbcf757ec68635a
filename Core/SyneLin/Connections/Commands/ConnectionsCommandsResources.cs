namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The texts of the plate-cutting command's errors.
  /// </summary>
  public static class ConnectionsCommandsResources
  {
    public static string InvalidParameter => "Invalid parameter.";

    public static string CuttingGeometryNotValid => "The cutting plate is not valid.";

    public static string TargetGeometryNotSpecified => "The target of the cut is not given.";

    public static string ErrorDuringProcess => "An error occurred while cutting.";

    public static string ErrorWhileLogging => "An error occurred while logging.";
  }
}
