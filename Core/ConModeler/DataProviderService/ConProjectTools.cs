using System.IO;
using System.IO.Compression;
using ConModeler.Data;
using CI.Common;
using PrideZa.ConnectionChecks.Service;

namespace ConModeler.DataProviderService
{
  /// <summary>
  /// Writes connection modeller's projects.
  /// </summary>
  public static class ConProjectTools
  {
    /// <summary>
    /// Writes the project to its file: the data contract goes to the modeller's data in the temp
    /// folder, and the folder (with whatever else it holds) is packed into the project file, which
    /// it replaces; with deleteTempDir the temp folder is deleted after.
    /// </summary>
    public static void WriteProjToFile(ConDataContract dataContract, string tempDir, string projectPath, bool deleteTempDir, string appName)
    {
      Directory.CreateDirectory(Path.Combine(tempDir, DefaultFileNames.ModelerDataDirectory));
      ConnectionDataContractStorage.Save(tempDir, dataContract);
      if (File.Exists(projectPath))
      {
        File.Delete(projectPath);
      }

      ZipFile.CreateFromDirectory(tempDir, projectPath);
      if (deleteTempDir)
      {
        Directory.Delete(tempDir, true);
      }
    }
  }
}
