/*
 * Storage client that tracks an opened project id and a security token. Opening, creating a
 * project description and checking availability run asynchronously and answer through callbacks.
 */
using System;

namespace SyneLin.WsBase
{
  public interface IDataStorageWs
  {
    string OpenedProjectId { get; set; }

    bool IsProjOpen { get; }

    bool IsWaitingForService { get; }

    byte[] SecurityToken { get; }

    void Close();

    void GetIsEnableAsync(Action<bool> callback);

    void OpenProjectAsync(string dataType, Action<StorageActionResult> callback);

    void OpenProjectAsync(long projectID, Action<StorageActionResult> callback);

    void GetNewProjDescriptionAsync(string dataType, string projectDescription, Action<StorageActionResult> callback);
  }
}
