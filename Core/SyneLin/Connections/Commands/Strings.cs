namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The texts of the helper commands' errors, by their numbers.
  /// </summary>
  public static class Strings
  {
    public static string Id35002_CommandIsNotAllowedForSelectedPart => "Command is not allowed for selected part.";

    public static string Id35004_CommandIsNotAllowedForSelectedPart => "Command is not allowed for selected part.";

    public static string Id35009_ParametersHaveWrongType => "Parameters have wrong type.";

    public static string Id35010_InvalidAngleBetweenBeams => "Invalid angle between members ";

    public static string Id35011_InvalidUsageOfHelperCommand => "Invalid usage of helper command ";

    public static string Id35013_NotAllowedForWarpedBeams => "Not allowed for warped members.";

    public static string Id35014_ApiWrapperFailure => "The rib's position falls outside the member's wall.";

    public static string Id35015_ChamferShapeIsnTSupportedForNonOrthogonalBeams => "Chamfer shape isn't supported for non orthogonal members.";

    public static string Id35020_PlateToS => "Plate too small.";
  }
}
