using System.IO;

namespace CI.Common
{
  /// <summary>
  /// Folders of a project's files, relative to the project's working folder: its analysis files, the
  /// modeller's data, and the project folder of a connection's pictures and check summaries.
  /// </summary>
  public static class DefaultFileNames
  {
    public const string AnalysisModelDirectory = "AnalysisModel";

    public const string K2SolverRelativeResultLocation = "K2";

    public const string AxisRelativeResultLocation = "AxisResults";

    public const string ModelerDataDirectory = "ModelerData";

    public const string ProjectDir = "Project";

    public const string SummaryDirectory = "Summary";

    public static string GetAnalysisModelDir(string workingDirectory)
    {
      return Path.Combine(workingDirectory, AnalysisModelDirectory);
    }
  }
}
