namespace SyneLin.WsLibCssService.LibraryEntities
{
  /// <summary>
  /// Keeps a repository's library entities and the file they are saved to.
  /// </summary>
  public interface ILibEntityStorage
  {
    /// <summary>The entities now open, which the repository's maps edit.</summary>
    LibEntityRepositoryData CurrentContent { get; }

    /// <summary>False while the open file may not be written (it is read-only).</summary>
    bool CanSaveCurrentContent { get; }

    bool IsModified { get; }

    /// <summary>The file now open; null when none is.</summary>
    string GetCurrentFileName();

    /// <summary>Takes the file as the one now open, its content read and unchanged.</summary>
    void OpenCurrent(string fileName);

    /// <summary>Writes the content to the file (the open one when none is given), which is then the one open.</summary>
    void SaveCurrentContent(string fileName = null);

    /// <summary>Writes the content to a file, the open one staying open.</summary>
    void ExportToFile(string fileName);

    void SetModified(bool modified);
  }
}
