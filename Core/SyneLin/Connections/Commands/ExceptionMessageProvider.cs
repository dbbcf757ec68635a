namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The texts of the member command's errors.
  /// </summary>
  public static class ExceptionMessageProvider
  {
    public static string PlacementLcsIsNotCorrect() => "The member's placement system is not correct: two of its axes are parallel or of no length.";

    public static string Unexpected() => "The member could not be made.";
  }
}
