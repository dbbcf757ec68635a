namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The texts of the member (segment) command.
  /// </summary>
  public static class Resource
  {
    public static string StrErrCreateBeamParamNull => "The member's parameters are missing.";

    public static string StrBeamDefaultName => "Member";

    public static string StrErrCreateBeamParComponentsAreIntersecting => "The components of the section of member {0} ({1} {2}) intersect.";

    public static string CodeCreateBeamParComponentsAreIntersecting => "CreateBeamComponentsIntersecting";
  }
}
