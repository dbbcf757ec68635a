namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The texts of the connection commands' messages to the user.
  /// </summary>
  public static class Tr
  {
    public static string AMemberOfASupportedWebCannotBeStiffened => "A member whose web carries the connection cannot be stiffened.";
  }
}
