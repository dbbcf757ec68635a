using GALVENO.Services.Common;

namespace SyneLin.IdeaProject
{
  /// <summary>
  /// Opens the structural model of a project working folder.
  /// </summary>
  public static class IdeaProjectTools
  {
    /// <summary>
    /// A new structural model of the working folder, with the purlin builders' load groups.
    /// </summary>
    public static IServiceInputParam OpenProjectFromDir(string projectWorkingPath, MprlManager.MprlManager mprlManager, object projectData, object settings, bool create)
    {
      return ServicesHelper.GetServiceInputParam(projectWorkingPath);
    }
  }
}
