using System.IO;

namespace GALVENO.Services.Common
{
  /// <summary>
  /// Folders of a project's analysis files, relative to the project's working folder.
  /// </summary>
  public static class DefaultFileNames
  {
    public const string AnalysisModelDirectory = "AnalysisModel";

    public const string K2SolverRelativeResultLocation = "K2";

    public const string AxisRelativeResultLocation = "AxisResults";

    public const string ModelerDataDirectory = "ModelerData";

    public static string GetAnalysisModelDir(string workingDirectory)
    {
      return Path.Combine(workingDirectory, AnalysisModelDirectory);
    }
  }
}
