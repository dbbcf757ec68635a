using System.IO;
using CI.DataStorage;

namespace SyneLin.WsLibCssService.LibraryEntities
{
  /// <summary>
  /// Keeps a repository's library entities in memory and writes them to its file (FileRepository).
  /// </summary>
  public class LibEntityStorage : ILibEntityStorage
  {
    private string currentFileName;

    public LibEntityStorage(IWsLibEntityRepository repository)
    {
    }

    public LibEntityRepositoryData CurrentContent { get; } = new LibEntityRepositoryData();

    public bool CanSaveCurrentContent => !File.Exists(currentFileName) || !new FileInfo(currentFileName).IsReadOnly;

    public bool IsModified { get; private set; }

    public string GetCurrentFileName() => currentFileName;

    public void OpenCurrent(string fileName)
    {
      currentFileName = Path.GetFullPath(fileName);
      IsModified = false;
    }

    public void SaveCurrentContent(string fileName = null)
    {
      fileName = Path.GetFullPath(fileName ?? currentFileName);
      ExportToFile(fileName);
      currentFileName = fileName;
      IsModified = false;
    }

    public void ExportToFile(string fileName)
    {
      using (FileStream stream = File.Open(fileName, FileMode.Create, FileAccess.Write))
      {
        FileRepository.WriteToStream(stream, CurrentContent);
      }
    }

    public void SetModified(bool modified)
    {
      IsModified = modified;
    }
  }
}
