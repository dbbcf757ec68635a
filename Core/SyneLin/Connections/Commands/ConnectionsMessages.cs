namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The texts of the stiffener command's errors.
  /// </summary>
  public static class ConnectionsMessages
  {
    public static string InvalidStiffenerDirection => "The stiffener's direction lies in the member's plane.";

    public static string VirtualSurfaceNotFound => "No face of the member's box is met by the reference member.";
  }
}
