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

    /// <summary>
    /// Closes a project opened for a task: its model and results are released and, with
    /// deleteWorkingDir, its working folder is deleted.
    /// </summary>
    public static void CloseOpenedProject(IServiceInputParam serviceInputParam, bool deleteWorkingDir)
    {
      string workingDir = serviceInputParam.StructModelWorkingDirectory;
      serviceInputParam.Dispose();
      if (deleteWorkingDir && !string.IsNullOrEmpty(workingDir) && System.IO.Directory.Exists(workingDir))
      {
        System.IO.Directory.Delete(workingDir, true);
      }
    }
  }
}
