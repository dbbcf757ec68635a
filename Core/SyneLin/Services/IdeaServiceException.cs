namespace SyneLin.Services
{
  /// <summary>
  /// The fault the project service reports when it cannot open a project.
  /// </summary>
  public class IdeaServiceException
  {
  }
}
