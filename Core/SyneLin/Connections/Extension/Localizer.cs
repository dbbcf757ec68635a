namespace SyneLin.Connections.Extension
{
  /// <summary>
  /// The texts of the stiffener commands.
  /// </summary>
  public static class Localizer
  {
    public static string WebStiffenerCanBeAssignedWebOnly() => "A web stiffener can be placed on a web only.";
  }
}
